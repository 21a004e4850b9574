/*
 * Casts a two-turn magic defence buff with a blue glow and the shield sound.
 */
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class MagicalShieldSelfAL : CastBuffAL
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

			// After the null check the boost comes from the caster's MagicalDefense and is added
			// to the caster itself: 0.5 × 60 gives 30.
			if (kitten == null)
				return;

			// Defence boost based of magic defence

			var defenceBoost = (int)(Kitten.SecondaryMultiplier * Kitten.MagicalDefense);	

			// Add effect

			Kitten.AddEffect(new MagicDefenseBuffBE(Kitten, 2, defenceBoost));
		}
	}
}
