/*
 * Casts a one-turn damage debuff on enemies, since IsActingOnAllies is false, with a red glow and
 * the power debuff sound.
 */
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class DmgDownSingleAL : CastBuffAL 
	{
		protected override bool IsActingOnAllies
		{
			get { return false; }
		}

		protected override string BuffEffectName
		{
			get { return "Debuff Power"; }
		}

		protected override SoundIdentifier BuffSound
		{
			get { return SoundIdentifier.DEBUFF_POWER; }
		}

		protected override GlowColour GlowColour
		{
			get { return GlowColour.RED; }
		}

		protected override void DoActionOnKitten (IBattleKitten kitten, bool isLastKitten)
		{
			base.DoActionOnKitten(kitten, isLastKitten);

			// Null targets are skipped; the debuff is the caster's SecondaryMultiplier times its
			// MagicalAttack, truncated: 0.25 × 43 = 10.75 gives 10.
			if (kitten == null)
				return;

			// Add damage debuff
			//	1 turn
			
			kitten.AddEffect(new DamageDeBuffBE(kitten, 1, 
                (int)(Kitten.SecondaryMultiplier * Kitten.MagicalAttack)));
		}
	}
}
