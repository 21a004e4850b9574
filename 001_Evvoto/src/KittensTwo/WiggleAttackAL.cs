/*
 * Plays a self-buff. Run darkens the stage and starts Wiggle, which after 0.4 s applies a critical
 * buff to the caster itself as the last target. That triggers FinishWiggle, which lightens the
 * stage and returns the caster to idle 0.55 s later.
 */
using System.Collections;
using UnityEngine;

namespace Evvoto.KittensTwo
{
    public class WiggleAttackAL : KittenAnimationLogic
    {
        public override void Run()
        {
            base.Run();

            BattleView.HighlightKitten(KittenView);
            BattleView.DarkenStage(0.4f);

            StartCoroutine(Wiggle());
        }
            
        protected override void DoActionOnKitten(IBattleKitten kitten, bool isLastKitten)
        {
            if (kitten == null) return;

            SoundPlayer.PlaySound(SoundIdentifier.BUFF_CRIT);

            BattleKittenView kittenView = ViewOfKitten(kitten);
            ParticleControl particle = CreateControlledParticle("Buff Crit");
            particle.SetPosition(kittenView.OriginalPos);
            particle.Play();
            kittenView.Glow(GlowColour.YELLOW, 0.75f);

            // The last value is the ultimate multiplier as a truncated percentage, for example
            // 1.25 gives 125.
            kitten.AddEffect(new CriticalBuffBE(kitten, 3u, (int)(Kitten.UltimateMultiplier * 100)));
            
            // Only the last target ends the move, and Wiggle always passes true.
            if (isLastKitten)
                StartCoroutine(FinishWiggle());
        }

        #region Coroutine_Functions

        private IEnumerator Wiggle()
        {
            RunAnimation("Wiggle", 0.2f);
            SoundPlayer.PlaySound(SoundIdentifier.CAT_MEOW_1);

            yield return new WaitForSeconds(0.4f);

            DoActionOnKitten(Kitten, isLastKitten:true);
        }

        private IEnumerator FinishWiggle()
        {
            BattleView.LightenStage(0.5f);

            yield return new WaitForSeconds(0.55f);

            KittenView.PlayIdleAnim();
            KittenView.ReturnToIdle();
        }
            
        #endregion Coroutine_Functions
    }
}
