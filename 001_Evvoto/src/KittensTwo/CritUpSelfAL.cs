/*
 * Casts a critical buff through the default single-target ally flow, where KittenSelectedToCast
 * makes the caster the target.
 */
using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class CritUpSelfAL : CastBuffAL
	{
		public CritUpSelfAL()
		{
		}

		protected override string BuffEffectName
		{
			get { return "Buff Crit"; }
		}

		protected override SoundIdentifier BuffSound
		{
			get { return SoundIdentifier.BUFF_CRIT; }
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

			// The strength is the secondary multiplier as a truncated percentage, so 0.15 gives
			// 15.
			int amount = (int)(Kitten.SecondaryMultiplier * 100.0f);
			kitten.AddEffect(new CriticalBuffBE(kitten, 1u, amount));
		}
	}
}
