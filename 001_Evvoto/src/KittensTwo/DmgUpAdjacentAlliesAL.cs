/*
 * Gives a one-turn damage buff to the targeted ally and its neighbours, sized from the caster's
 * stronger attack stat, with the base sound turned off and played here instead.
 */
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class DmgUpAdjacentAlliesAL : CastBuffAL
	{
		protected override bool DoesPlaySound
		{
			get { return false; }
		}

		protected override BuffTargetType BuffTargetType
		{
			get { return BuffTargetType.ADJACENT; }
		}

		protected override string BuffEffectName
		{
			get { return "Buff Power 1"; }
		}

		protected override GlowColour GlowColour
		{
			get { return GlowColour.RED; }
		}

		protected override void DoActionOnKitten (IBattleKitten kitten, bool isLastKitten)
		{
			base.DoActionOnKitten(kitten, isLastKitten);

			if (kitten == null)
				return;

			// Only the call flagged as last plays the sound; neighbour calls pass false, so they
			// never trigger it.
			if (isLastKitten)
			{
				SoundPlayer.PlaySound(SoundIdentifier.BUFF_POWER_1);	
			}
			
			// Add damage buff
			//	1 turn
			//  Based of primary attack
			
			int dmgBoost = (int)(Kitten.SecondaryMultiplier * Mathf.Max((float)Kitten.MagicalAttack, (float)Kitten.PhysicalAttack));
			// Multiplier 0.5 with MagicalAttack 30 and PhysicalAttack 41 gives 20, as 20.5 is
			// truncated.
			kitten.AddEffect(new DamageBuffBE(kitten, 1, dmgBoost));
		}

		protected override void DoActionOnAdjacentKitten (IBattleKitten kitten, bool isKittenOnTheLeft)
		{
			DoActionOnKitten(kitten, false);
		}
	}
}
