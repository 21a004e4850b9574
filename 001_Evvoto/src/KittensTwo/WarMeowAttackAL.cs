/*
 * Plays a war-cry buff. Run creates the wave particle, starts the Meow animation and darkens the
 * stage, and the public methods MeowAL_Meow and MeowAL_MeowEnd drive the rest. MeowAL_Meow
 * attaches the wave to the head bone, then schedules the ally buffs after 0.2 s and the wave's
 * destruction after 3 s. MeowAL_MeowEnd stops the wave, lightens the stage and returns to idle
 * after 0.95 s. MeowWave must exist before either method runs, so Run has to come first.
 */
using System.Collections;
using UnityEngine;

namespace Evvoto.KittensTwo
{
    public class WarMeowAttackAL : KittenAnimationLogic
    {
        private ParticleSystem MeowWave { get; set; }

        public override void Run()
        {
            base.Run();

            CreateWarMeowEffects();

            Animator.CrossFade("Meow", 0.05f);

            KittenView.SetRotationTarget(KittenView.OriginalRot);

            BattleView.HighlightKitten(KittenView);
            BattleView.DarkenStage(0.5f);
        }

        /// <summary>
        /// A null target is skipped. Extra power is the target's own physical attack times the
        /// caster's ultimate multiplier, truncated: 40 × 1.5 gives 60.
        /// </summary>
        protected override void DoActionOnKitten(IBattleKitten kitten, bool isLastKitten)
        {
            if (kitten == null) return;

            const int	COMBAT_POINT	= 2;
            int			extraPower = (int)(kitten.PhysicalAttack * Kitten.UltimateMultiplier);

            DamageBuffBE effect = new DamageBuffBE(kitten, COMBAT_POINT, extraPower);
            kitten.AddEffect(effect);

            BattleKittenView kittenView = ViewOfKitten(kitten);
            ParticleControl particle = CreateControlledParticle("Buff Power 1");
            particle.SetPosition(kittenView.OriginalPos);
            particle.Play();
            kittenView.Glow(GlowColour.RED, 0.75f);

            SoundPlayer.PlaySound(SoundIdentifier.BUFF_POWER_1);
        }

        #region Animation_Event_Functions

        public void MeowAL_Meow()
        {
            SoundPlayer.PlaySound(SoundIdentifier.CAT_WAR_CRY);

            KittenView.SetExpression(ExpressionType.MEOW);

            // The bone path is fixed. Parenting the wave to the head makes it follow the head as
            // the animation plays.
            Transform bone_head = transform.Find("PIVOT/BONE_core/BONE_spine_0/BONE_spine_1/BONE_neck/BONE_head");

            MeowWave.transform.SetParent(bone_head.transform);
            MeowWave.transform.localPosition = new Vector3(-0.5f, -4.5f, 0f);
            MeowWave.transform.localEulerAngles = new Vector3(0f, 0f, 180f);
            MeowWave.transform.localScale = new Vector3(1f, 1f, 1f);

            MeowWave.Play();

            StartCoroutine(MeowBuffWait());
            StartCoroutine(RemoveEffectsWait());
        }

        public void MeowAL_MeowEnd()
        {
            MeowWave.Stop();

            KittenView.SetExpression(ExpressionType.NORMAL);

            StartCoroutine(ReturnToIdleDelay());

            BattleView.LightenStage(0.75f);
        }

        #endregion Animation_Event_Functions

        private void CreateWarMeowEffects()
        {
            MeowWave = CreateParticle("War Meow Wave");
        }

        #region Coroutine_Functions

        private IEnumerator MeowBuffWait()
        {
            yield return new WaitForSeconds(0.2f);

            // All allies are handed to the base class with 0.165 as its timing argument.
            StartCoroutine(CallDoActionOnKittens(Kitten.AllAllies, 0.165f));
        }

        private IEnumerator ReturnToIdleDelay()
        {
            yield return new WaitForSeconds(0.95f);

            KittenView.ReturnToIdle();
        }

        private IEnumerator RemoveEffectsWait()
        {
            yield return new WaitForSeconds(3f);

            Destroy(MeowWave.gameObject);
        }

        #endregion Coroutine_Functions
    }
}
