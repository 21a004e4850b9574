/*
 * One-shot heal that runs the base Execute and then heals the kitten by its TotalHitPoints.
 */
using Evvoto.Framework;


namespace Evvoto.KittensTwo
{
	public class HealBE : BattleKittenEffect
	{
        public HealBE(IBattleKitten kitten) : base(kitten)
		{
			
		}

		#region implemented abstract members of BattleKittenEffect

		public override void Execute ()
		{
			base.Execute ();

			this.BattleKitten.Heal(this.BattleKitten.TotalHitPoints);
		}

		#endregion
	}
}
