/*
 * Acts on every enemy: before the base run it gives the caster a one-turn LifeStealBE of 20, then
 * each target takes a magical attack at SecondaryMultiplier with a basic hit effect, red glow and
 * HP debuff sound.
 */
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class LeechAllAL : CastBuffAL
	{
		protected override bool IsActingOnAllies
		{
			get { return false; }
		}

		protected override BuffTargetType BuffTargetType
		{
			get { return BuffTargetType.ALL; }
		}

		protected override string BuffEffectName
		{
			get { return "Debuff HP"; }
		}

		protected override SoundIdentifier BuffSound
		{
			get { return SoundIdentifier.DEBUFF_HP; }
		}

		protected override GlowColour GlowColour
		{
			get { return GlowColour.RED; }
		}

		public override void Run ()
		{
			// Added ahead of base.Run, so the caster holds the effect before the base run starts.
			Kitten.AddEffect(new LifeStealBE(Kitten, 1, 20));

			base.Run();
		}
		
		protected override void DoActionOnKitten (IBattleKitten kitten, bool isLastKitten)
		{
			base.DoActionOnKitten(kitten, isLastKitten);

			if (kitten == null)
				return;
			
			KittenView.HitAnimationType = HitAnimationType.Default;
			Kitten.DoMagicalAttackTo(kitten, Kitten.SecondaryMultiplier, true, true);
            
            var enemyView = ViewOfKitten(kitten);
            
            // The enemy is turned back to its original rotation rather than toward the caster.
            enemyView.SetRotationTarget(enemyView.OriginalRot);
            
            FXPool.PlayBasicHit(enemyView);
		}
	}
}
