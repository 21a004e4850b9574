/*
 * Raises hit points through a HitPointsBuffBE sized from the target's own TotalHitPoints, with a
 * green glow and the HP buff sound.
 */
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class IncreaseMaxHPSelfAL : CastBuffAL 
	{
		protected override string BuffEffectName
		{
			get { return "Buff HP"; }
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

			if (kitten == null)
				return;

			// Rounded to nearest rather than truncated, so 256 × 0.1 = 25.6 becomes 26; unlike the
			// timed buffs, this constructor takes no turn count.
			float hpBoost = Mathf.Round((float)kitten.TotalHitPoints * Kitten.SecondaryMultiplier);
			kitten.AddEffect(new HitPointsBuffBE(kitten, (int)hpBoost));
		}
	}
}
