/*
 * Casts a two-turn DefenseBuffBE on a single target with a blue glow and the shield sound.
 */
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class ShieldSelfAL : CastBuffAL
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

			// Null targets are skipped; the boost is SecondaryMultiplier times the larger of the
			// target's MagicalDefense and PhysicalDefense, truncated, so 0.4 × max(25, 40) = 16.
			if (kitten == null)
				return;

			// Defence boost based of primary defence

			int defenceBoost = (int)(Kitten.SecondaryMultiplier * Mathf.Max((float)kitten.MagicalDefense, (float)kitten.PhysicalDefense));	

			// Add effect

			kitten.AddEffect(new DefenseBuffBE(kitten, 2, defenceBoost));
		}
	}
}
