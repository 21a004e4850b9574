/*
 * Casts an agility debuff on one enemy. The inherited casting flow picks a random enemy and plays
 * the particle, sound and yellow glow, and then this class attaches the debuff effect.
 */
using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class AgiDownSingleAL : CastBuffAL
	{
		public AgiDownSingleAL()
		{
			
		}

		protected override bool IsActingOnAllies
		{
			get { return false; }
		}

		protected override string BuffEffectName
		{
			get { return "Debuff Agility"; }
		}

		protected override SoundIdentifier BuffSound
		{
			get { return SoundIdentifier.DEBUFF_AGI; }
		}
		
		protected override GlowColour GlowColour
		{
			get { return GlowColour.YELLOW; }
		}

		protected override void DoActionOnKitten(IBattleKitten kitten, bool isLastKitten)
		{
			base.DoActionOnKitten(kitten, isLastKitten);

			if(kitten == null)
			{
				return;
			}
			
			// The strength is the secondary multiplier as a truncated percentage, so 0.257 gives
			// 25.
			kitten.AddEffect(new AgilityDeBuffBE(kitten, 2u, (int)(Kitten.SecondaryMultiplier * 100.0f)));
		}
	}
}
