/*
 * Sacrifices a tenth of the caster's total hit points to give energy to allies. Run plays a red
 * damage effect on the caster, hits it, and then starts a hop home. The ally loop from the base
 * class gives every other ally a share of its maximum energy.
 */
using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class ConvertHPToEnergyForAlliesAL : CastBuffAL
	{
		public ConvertHPToEnergyForAlliesAL()
		{

		}

		protected override BuffTargetType BuffTargetType
		{
			get { return KittensTwo.BuffTargetType.ALL; }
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

		public override void Run()
		{
			base.Run();
			KittenView.Glow(GlowColour.RED, 0.75f);
			SoundPlayer.PlaySound(SoundIdentifier.DEBUFF_HP);
			ParticleControl particle = CreateControlledParticle("Debuff HP");
			particle.SetPosition(KittenView.OriginalPos);
			particle.Play();
			// For example, 250 total HP costs 25. The result is truncated, so 9 HP costs 0.
			Kitten.Hit((uint)((float)(Kitten.TotalHitPoints) * 0.1f));
			StartCoroutine(ReturnToIdle(0.5f));
		}

		protected override void DoActionOnKitten(IBattleKitten kitten, bool isLastKitten)
		{
			// The caster is skipped, so its own cast gives it no visuals and no energy.
			if(kitten != Kitten)
			{
				base.DoActionOnKitten(kitten, isLastKitten);

				if(kitten == null)
				{
					return;
				}
				
				// The energy is the multiplier times the ally's maximum energy, truncated, so 0.2
				// × 50 gives 10.
				kitten.Energy += (uint)(Kitten.SecondaryMultiplier * (float)(kitten.MaxEnergy));
			}
		}
	}
}
