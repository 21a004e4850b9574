/*
 * Puts a three-turn heal-over-time on the single ally returned by Team.KittenWithLowestHP, with a
 * green glow and the HP buff sound.
 */
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class RegenWeakestAllyAL : CastBuffAL 
	{
		protected override BuffTargetType BuffTargetType
		{
			get { return BuffTargetType.SINGLE; }
		}

		protected override string BuffEffectName
		{
			get { return "Buff Regen"; }
		}

		protected override SoundIdentifier BuffSound
		{
			get { return SoundIdentifier.BUFF_HP; }
		}

		protected override GlowColour GlowColour
		{
			get { return GlowColour.GREEN; }
		}

		protected override void DoActionOnKitten (IBattleKitten kitten, bool isLastKitten)
		{
			base.DoActionOnKitten(kitten, isLastKitten);

			// Null targets are skipped; the caster's SecondaryMultiplier times MagicalAttack is
			// divided by three and truncated: 1.5 × 40 / 3 = 20.
			if (kitten == null)
				return;

			// Add over time effect
			//	3 turns

			kitten.AddEffect(new HealOverTimeBE(kitten, 3, 
			    (int)((Kitten.SecondaryMultiplier * (float)Kitten.MagicalAttack) / 3.0f)));
		}

		protected override IBattleKitten KittenSelectedToCast 
		{
			get { return Kitten.Team.KittenWithLowestHP(); }
		}
	}
}
