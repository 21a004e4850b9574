/*
 * Narrows DefenseBuffBE to physical defense only; the amount passes through unchanged, and timing
 * and icon come from DefenseBuffBE.
 */
namespace Evvoto.KittensTwo
{
	using Evvoto.Framework;

	public class PhysicalDefenseBuffBE : DefenseBuffBE
	{

        public PhysicalDefenseBuffBE(IBattleKitten kitten, uint timeout, int ammount) : base(kitten, timeout, ammount)
		{

		}

		#region implemented abstract members of BattleKittenEffect

		protected override bool ShouldFilter (IStat Stat)
		{
			BFDebug.AssertNotNull(Stat);
			return Stat.StatType == StatType.PhysicalDefense;
		}
		#endregion
	}
}
