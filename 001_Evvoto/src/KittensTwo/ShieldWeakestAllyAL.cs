/*
 * Puts a one-turn MagicDefenseBuffBE on the single ally returned by Team.KittenWithLowestHP, with
 * a blue glow and the shield sound.
 */
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class ShieldWeakestAllyAL : CastBuffAL
	{
		protected override BuffTargetType BuffTargetType
		{
			get { return BuffTargetType.SINGLE; }
		}

		protected override string BuffEffectName
		{
			get { return "Buff Shield"; }
		}

		protected override SoundIdentifier BuffSound
		{
			get { return SoundIdentifier.BUFF_SHIELD; }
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

			// SecondaryMultiplier times 100, truncated, so 0.5 gives 50, using no stat of caster
			// or target.
			int defenceBoost = (int)(Kitten.SecondaryMultiplier * 100);	

			// Add effect

			kitten.AddEffect(new MagicDefenseBuffBE(kitten, 1, defenceBoost));
		}

		protected override IBattleKitten KittenSelectedToCast 
		{
			get { return Kitten.Team.KittenWithLowestHP(); }
		}
	}
}
