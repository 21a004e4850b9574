/*
 * Casts a one-turn physical defence buff on the single ally returned by Team.KittenWithLowestHP,
 * with a blue glow and the defence buff sound.
 */
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class DefUpWeakestAllyAL : CastBuffAL
	{
		protected override BuffTargetType BuffTargetType
		{
			get { return BuffTargetType.SINGLE; }
		}

		protected override string BuffEffectName
		{
			get { return "Buff Defence"; }
		}

		protected override SoundIdentifier BuffSound
		{
			get { return SoundIdentifier.BUFF_DEF; }
		}

		protected override GlowColour GlowColour
		{
			get { return GlowColour.BLUE; }
		}

		protected override void DoActionOnKitten (IBattleKitten kitten, bool isLastKitten)
		{
			base.DoActionOnKitten(kitten, isLastKitten);

			if (kitten == null)
				return;

			// Add physical defence buff
			//	1 turn
			
			int defenceBoost = (int)(Kitten.SecondaryMultiplier * 100);
			// The boost is SecondaryMultiplier times 100, truncated, so a multiplier of 0.5 gives
			// 50, and no stat of caster or target is used.
			kitten.AddEffect(new PhysicalDefenseBuffBE(kitten, 1, defenceBoost));	
		}

		protected override IBattleKitten KittenSelectedToCast 
		{
			get { return Kitten.Team.KittenWithLowestHP(); }
		}
	}
}
