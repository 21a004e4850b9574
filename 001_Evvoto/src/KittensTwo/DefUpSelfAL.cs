/*
 * Casts a defense buff on the caster through the single-target ally flow, scaled by the caster's
 * higher defense stat.
 */
using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class DefUpSelfAL : CastBuffAL
	{
		public DefUpSelfAL()
		{

		}

		protected override BuffTargetType BuffTargetType
		{
			get { return KittensTwo.BuffTargetType.SINGLE; }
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
		
		protected override void DoActionOnKitten(IBattleKitten kitten, bool isLastKitten)
		{
			base.DoActionOnKitten(kitten, isLastKitten);

			if(kitten == null)
			{
				return;
			}
			
			// The larger of magical and physical defense is used, so magical 30, physical 50 and
			// multiplier 0.4 give 20.
			int amount = (int)(Kitten.SecondaryMultiplier * Mathf.Max((float)Kitten.MagicalDefense, (float)Kitten.PhysicalDefense));
			kitten.AddEffect(new DefenseBuffBE(kitten, 2u, amount));
		}
	}
}
