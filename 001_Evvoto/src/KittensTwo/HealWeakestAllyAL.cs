/*
 * Heals the single ally returned by Team.KittenWithLowestHP, with a green glow and the second
 * recovery sound.
 */
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class HealWeakestAllyAL : CastBuffAL 
	{
		protected override BuffTargetType BuffTargetType
		{
			get { return BuffTargetType.SINGLE; }
		}

		protected override string BuffEffectName
		{
			get { return "Heal 2"; }
		}

		protected override SoundIdentifier BuffSound
		{
			get { return SoundIdentifier.RECOVERY_2; }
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

			// The amount is the caster's SecondaryMultiplier times MagicalAttack, truncated to
			// uint, so 2.0 × 35 heals 70; no stat of the target enters the formula.
			uint healAmount = (uint)(Kitten.SecondaryMultiplier * Kitten.MagicalAttack);
			
			kitten.Heal (healAmount);
		}

		protected override IBattleKitten KittenSelectedToCast 
		{
			get 
			{	
				return Kitten.Team.KittenWithLowestHP();
			}
		}
	}
}
