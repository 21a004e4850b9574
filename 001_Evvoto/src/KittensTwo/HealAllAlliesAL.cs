/*
 * Heals every ally, as the target type is ALL, by an amount from the caster's stats, with a green
 * glow and the first recovery sound.
 */
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class HealAllAlliesAL : CastBuffAL
	{
		protected override BuffTargetType BuffTargetType
		{
			get { return BuffTargetType.ALL; }
		}

		protected override string BuffEffectName
		{
			get { return "Heal 1"; }
		}

		protected override SoundIdentifier BuffSound
		{
			get { return SoundIdentifier.RECOVERY_1; }
		}

		protected override GlowColour GlowColour
		{
			get { return GlowColour.GREEN; }
		}

		protected override void DoActionOnKitten (IBattleKitten kitten, bool isLastKitten)
		{
			base.DoActionOnKitten(kitten, isLastKitten);

			if (kitten == null)
				return;

			// Heal for secondary multiplier multiplied by magic attack

			uint healAmount = (uint)(Kitten.SecondaryMultiplier * Kitten.MagicalAttack);
			
			// Each target gets the same amount, SecondaryMultiplier times the caster's
			// MagicalAttack truncated to uint: 1.5 × 40 = 60.
			kitten.Heal(healAmount);
		}
	}
}
