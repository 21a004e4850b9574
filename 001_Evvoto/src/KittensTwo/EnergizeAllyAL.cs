/*
 * Adds energy directly to the single ally returned by Team.KittenWithHighestEnergy, with a yellow
 * glow and the energy buff sound.
 */
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class EnergizeAllyAL : CastBuffAL
	{
		protected override BuffTargetType BuffTargetType 
		{
			get { return BuffTargetType.SINGLE; }
		}

		protected override string BuffEffectName
		{
			get { return "Buff Energy"; }
		}

		protected override SoundIdentifier BuffSound
		{
			get { return SoundIdentifier.BUFF_ENERGY; }
		}

		protected override GlowColour GlowColour
		{
			get { return GlowColour.YELLOW; }
		}

		protected override void DoActionOnKitten (IBattleKitten kitten, bool isLastKitten)
		{
			base.DoActionOnKitten(kitten, isLastKitten);

			// Null targets get nothing; otherwise the gain is a fraction of the target's own
			// MaxEnergy, truncated to uint: MaxEnergy 80 with multiplier 0.25 adds 20.
			if (kitten == null)
				return;

			// Directly add energy
			
			kitten.Energy += (uint)((float)kitten.MaxEnergy * Kitten.SecondaryMultiplier);
		}

		protected override IBattleKitten KittenSelectedToCast 
		{
			get { return Kitten.Team.KittenWithHighestEnergy(); }
		}
	}
}
