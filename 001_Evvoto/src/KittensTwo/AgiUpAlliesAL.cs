/*
 * Casts an agility buff on each ally. Because the target type is ALL and the ally flag keeps its
 * default, the base class runs the self-cast animation, visits each ally in turn, and adds the
 * buff after the shared visuals.
 */
using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class AgiUpAlliesAL : CastBuffAL
	{
		public AgiUpAlliesAL()
		{

		}

		protected override BuffTargetType BuffTargetType
		{
			get { return KittensTwo.BuffTargetType.ALL; }
		}

		protected override string BuffEffectName
		{
			get { return "Buff Agility"; }
		}

		protected override SoundIdentifier BuffSound
		{
			get { return SoundIdentifier.BUFF_AGI; }
		}
		
		protected override GlowColour GlowColour
		{
			get { return GlowColour.YELLOW; }
		}

		protected override void DoActionOnKitten(IBattleKitten kitten, bool isLastKitten)
		{
			base.DoActionOnKitten(kitten, isLastKitten);

			// This is reached when the ally list was empty and the base call received the null
			// kitten.
			if(kitten == null)
			{
				return;
			}

			// The strength is the secondary multiplier times 100, truncated.
			kitten.AddEffect(new AgilityBuffBE(kitten, 1u, (int)(Kitten.SecondaryMultiplier * 100.0f)));
		}
	}
}
