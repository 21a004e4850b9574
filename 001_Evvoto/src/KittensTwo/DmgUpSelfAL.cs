using UnityEngine;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// Casts a one-turn damage buff with a red glow and the first power buff sound.
	/// </summary>
	public class DmgUpSelfAL : CastBuffAL 
	{
		protected override string BuffEffectName
		{
			get { return "Buff Power 1"; }
		}

		protected override SoundIdentifier BuffSound
		{
			get { return SoundIdentifier.BUFF_POWER_1; }
		}

		protected override GlowColour GlowColour
		{
			get { return GlowColour.RED; }
		}

		protected override void DoActionOnKitten (IBattleKitten kitten, bool isLastKitten)
		{
			base.DoActionOnKitten(kitten, isLastKitten);

			if (kitten == null)
				return;

			// Add damage buff
			//	1 turn
			//  Based of primary attack
			
			int dmgBoost = (int)(Kitten.SecondaryMultiplier * Mathf.Max((float)Kitten.MagicalAttack, (float)Kitten.PhysicalAttack));
			// The larger of the caster's MagicalAttack and PhysicalAttack times
			// SecondaryMultiplier, truncated: 0.2 × max(50, 35) = 10.
			kitten.AddEffect(new DamageBuffBE(kitten, 1, dmgBoost));
		}
	}
}
