/*
 * Plays a tornado attack with a sequence of coroutines. The caster turns to face the enemy centre,
 * and a tornado effect spawns at the caster's start position. The tornado travels forward, growing
 * and fading in, while the caster rises and spins forward behind it. When the caster comes within
 * 9 units of the enemy centre on the ground plane, the tornado slows and fades out, and the
 * enemies are flung one by one, each taking a delayed magical hit. After the last throw the caster
 * drops back from above its start position and returns to idle. The coroutines are started and
 * stopped by name, and they share the tornado's speed, scale and alpha properties.
 */
using System.Collections;
using UnityEngine;

namespace Evvoto.KittensTwo
{
    public class TornadoAttackAL : KittenAnimationLogic
    {
        /// <summary>
        /// Unity's string-based StartCoroutine and StopCoroutine look these names up as method
        /// names, so each constant must match its coroutine exactly or that routine will not start
        /// or stop.
        /// </summary>
        private const string ROUTINE_RISING_AND_SPINNING	= "RisingAndSpinning";
        private const string ROUTINE_TORNADO_APPEAR			= "TornadoAppear";
        private const string ROUTINE_TORNADO_UPDATE			= "TornadoUpdate";
        private const string ROUTINE_TORNADO_REACHED_TARGETS	= "TornadoReachedTargets";
        
        /// <summary>
        /// Texture scroll speed in UV units per second, so at 1.5 the offset wraps about every 0.67
        /// s; DelayHitOnEnemy also passes it as the camera shake value.
        /// </summary>
        private const float TornadoTextureSpeed = 1.5f;

        private GameObject Tornado { get; set; }
        private Renderer TornadoMesh { get; set; }

        private float TornadoTextureOffset { get; set; }
        /// <summary>
        /// Shared tornado velocity: TornadoUpdate applies it every frame, and TornadoReachedTargets
        /// slows it to zero.
        /// </summary>
        private Vector3 ForwardSpeed { get; set; }

        /// <summary>
        /// Fade level from 0 to 1. It starts at the default 0, so the tornado is invisible on its
        /// first frame and then fades in at TornadoAlphaSpeed.
        /// </summary>
        private float TornadoAlpha { get; set; }
        private float TornadoAlphaTarget { get; set; }
        private float TornadoAlphaSpeed { get; set; }

        private float TornadoScaleWidth { get; set; }
        private float TornadoScaleHeight { get; set; }

        public override void Run()
        {
            base.Run();

            Cam.SetToTornadoView();

            KittenView.LookAt(KittenView.EnemyCentre);
            // The tornado and the caster both start with this velocity. RisingAndSpinning takes a
            // struct copy, so slowing the tornado later does not slow the caster.
            ForwardSpeed = KittenView.FacingDirection * 25f;

            Tornado = InstantiateTornado();
            Tornado.transform.position = KittenView.OriginalPos;
            // The prefab must contain a child named MESH_tornado; Find returns null otherwise, and
            // this line throws.
            TornadoMesh = Tornado.transform.Find("MESH_tornado").GetComponent<Renderer>();

            TornadoScaleWidth = 1f;
            // The tornado starts flat, 0.1 high and 1 wide. TornadoAppear grows it toward 1.6 high
            // in about 1.9 s and toward 6 wide in about 4.3 s.
            TornadoScaleHeight = 0.1f;
            DisplayScale();

            TornadoAlphaTarget = 1f;
            // At speed 3 the fade from 0 to 1 takes about 0.33 s.
            TornadoAlphaSpeed = 3f;
            DisplayAlpha();

            // TornadoAppear and TornadoUpdate run until TornadoReachedTargets stops them;
            // RisingAndSpinning runs until FallBackToGround stops it.
            StartCoroutine(ROUTINE_TORNADO_APPEAR);
            StartCoroutine(ROUTINE_TORNADO_UPDATE);
            StartCoroutine(ROUTINE_RISING_AND_SPINNING);
        }

        private GameObject InstantiateTornado()
        {
            const string PREFAB_NAME = "Tornado";
            string prefabDirectory = Framework.Path.ForEffectPrefab(PREFAB_NAME);
            return GameObjectsFactory.InstantiatePrefab(prefabDirectory, null);
        }

        /// <summary>
        /// Spin rate ramps from 500 to 1300 in 0.5 s and upward speed from 0 to 30 in about 1.33 s.
        /// Horizontal motion stays at the starting ForwardSpeed, and the loop never exits on its
        /// own.
        /// </summary>
        private IEnumerator RisingAndSpinning()
        {
            // Set animation
            Animator.CrossFade("Tornado Spin", 0.6f);

            // Set initial variables
            float ySpeed = 0f;

            float spinSpeed = 500;
            Vector3 catSpeed = ForwardSpeed;
            Vector3 destination = KittenView.EnemyCentre;

            bool hasReachedTargets = false;

            // Darken
            BattleView.HighlightKitten(KittenView);
            BattleView.DarkenStage(0.75f);
            KittenView.ShrinkShadow(1.2f);

            while (true)
            {
                // Speed
                spinSpeed = Mathf.MoveTowards(spinSpeed, 1300, Time.deltaTime * 1600);
                ySpeed = Mathf.MoveTowards(ySpeed, 30, Time.deltaTime * 22.5f);

                // Wait till targets are reached to run routine
                if (!hasReachedTargets)
                {
                    // Distance is measured in the XZ plane only, so the caster's rising height
                    // does not delay the trigger.
                    float dist = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(destination.x, destination.z));
                    if (dist <= 9f)
                    {
                        StartCoroutine(ROUTINE_TORNADO_REACHED_TARGETS);
                        StartCoroutine(TornadoFlingTargets());
                        Cam.SetToDefaultView(1);
                        // The flag makes the arrival branch fire once; without it, the two
                        // coroutines would be started again on every frame.
                        hasReachedTargets = true;
                    }
                }

                // Apply Movement
                KittenView.SpinX -= spinSpeed * Time.deltaTime;
                transform.position += catSpeed * Time.deltaTime;
                transform.position += Vector3.up * ySpeed * Time.deltaTime;

                yield return null;
            }
        }
            
        /// <summary>
        /// Runs every frame until TornadoReachedTargets stops it by name, just before the tornado
        /// object is destroyed.
        /// </summary>
        private IEnumerator TornadoUpdate()
        {
            while (true)
            {
                // Move tornado
                UpdateTextureOffset();
                Tornado.transform.position += ForwardSpeed * Time.deltaTime;

                // Update alpha if needed
                if (TornadoAlpha != TornadoAlphaTarget)
                    UpdateAlpha();
                
                yield return null;
            }
        }

        private void UpdateTextureOffset()
        {
            TornadoTextureOffset += Time.deltaTime * TornadoTextureSpeed;
            // Keeps the offset in [0,1): for example, 0.98 plus a 0.03 step gives 1.01, which
            // becomes 0.01.
            if (TornadoTextureOffset >= 1f)
                TornadoTextureOffset--;

            TornadoMesh.material.SetTextureOffset("_MainTex", new Vector2(TornadoTextureOffset, 0f));
        }

        private void UpdateAlpha()
        {
            TornadoAlpha = Mathf.MoveTowards(TornadoAlpha, TornadoAlphaTarget, Time.deltaTime * TornadoAlphaSpeed);
            DisplayAlpha();
        }

        private void DisplayAlpha()
        {
            // Tint alpha is half of TornadoAlpha, so a full fade-in shows the tornado at 0.5
            // opacity.
            TornadoMesh.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, TornadoAlpha * 0.5f));
        }

        private void DisplayScale()
        {
            Tornado.transform.localScale = new Vector3(TornadoScaleWidth, TornadoScaleHeight, TornadoScaleWidth);
        }
            
        private IEnumerator TornadoAppear()
        {
            SoundPlayer.FadeInSound(SoundIdentifier.TORNADO_LOOP, 0.65f);

            while (true)
            {
                TornadoScaleHeight = Mathf.MoveTowards(TornadoScaleHeight, 1.6f, Time.deltaTime * 0.8f);
                TornadoScaleWidth = Mathf.MoveTowards(TornadoScaleWidth, 6f, Time.deltaTime * 1.15f);
                DisplayScale();
                yield return null;
            }
        }

        /// <summary>
        /// Slows the tornado by 4.75 units per second every frame. Phase 0 waits for the width to
        /// reach 3.5, about 2.2 s after Run, then starts a fade to 0 at 0.55 per second (about 1.8
        /// s) and fades out the loop sound. Phase 1 waits for the fade to finish, then stops the
        /// growth, the movement and this routine, and destroys the tornado.
        /// </summary>
        private IEnumerator TornadoReachedTargets()
        {
            int phase = 0;
            while (true)
            {
                ForwardSpeed = Vector3.MoveTowards(ForwardSpeed, Vector3.zero, (Time.deltaTime) * 4.75f);

                if (phase == 0 && TornadoScaleWidth >= 3.5f)
                {
                    TornadoAlphaTarget = 0f;
                    TornadoAlphaSpeed = 0.55f;
                    SoundPlayer.FadeOutSound(SoundIdentifier.TORNADO_LOOP, 0.9f);
                    phase = 1;
                }
                else if (phase == 1 && TornadoAlpha == TornadoAlphaTarget)
                {
                    // This routine was started by name, so it can stop itself by name; the Destroy
                    // below still runs in this same step.
                    StopCoroutine(ROUTINE_TORNADO_REACHED_TARGETS);
                    StopCoroutine(ROUTINE_TORNADO_APPEAR);
                    StopCoroutine(ROUTINE_TORNADO_UPDATE);

                    Destroy(Tornado.gameObject);
                }
                yield return null;
            }
        }

        /// <summary>
        /// Throws each enemy in list order, 0.2 s apart, and schedules each hit for when its 0.85 s
        /// air time ends. With three enemies, hits land at 0.85, 1.05 and 1.25 s, and the fall
        /// starts at 1.45 s. With no enemies, the fall and the lighten start at once.
        /// </summary>
        private IEnumerator TornadoFlingTargets()
        {
            var allEnemies = Kitten.AllEnemies;

            float timeBetweenEachHit = 0.2f;
            float airTime = 0.85f;

            int kittenCurrent = 0;
            while (kittenCurrent < allEnemies.Count)
            {
                BattleKittenView enemy = ViewOfKitten(allEnemies[kittenCurrent]);
                enemy.FlingIntoTheAir(airTime);

                StartCoroutine(DelayHitOnEnemy(allEnemies[kittenCurrent], airTime));

                kittenCurrent++;
                yield return new WaitForSeconds(timeBetweenEachHit);
            }

            // Fall back to the ground after all targets have been thrown
            StartCoroutine(FallBackToGroundDelay(airTime));
            BattleView.LightenStage(0.75f);
        }
            
        /// <summary>
        /// Waits out the enemy's air time, then resets its animation and sets the default hit type
        /// before the magical attack. Impact effects, sound and a camera shake follow.
        /// </summary>
        private IEnumerator DelayHitOnEnemy(IBattleKitten battleKitten, float waitTime)
        {
            yield return new WaitForSeconds(waitTime);

            BattleKittenView enemy = ViewOfKitten(battleKitten);
            enemy.PlayIdleAnim();
            enemy.HitAnimationType = HitAnimationType.Default;

            Kitten.DoMagicalAttackTo(battleKitten, Kitten.UltimateMultiplier, true, false);
            FXPool.PlayGroundImpactBig(enemy.transform.position);
            SoundPlayer.PlaySound(SoundIdentifier.HIT_THE_GROUND);
            Cam.StartShake(TornadoTextureSpeed);
        }

        private IEnumerator FallBackToGroundDelay(float airTime)
        {
            yield return new WaitForSeconds(airTime);

            StartCoroutine(FallBackToGround());
        }

        /// <summary>
        /// Stops RisingAndSpinning first, so it no longer moves or spins the caster. Then it resets
        /// the rotation, places the caster 40 units above its start, and tweens it down over 0.35 s
        /// before the ground impact and the return to idle.
        /// </summary>
        private IEnumerator FallBackToGround()
        {
            float fallTime = 0.35f;

            StopCoroutine(ROUTINE_RISING_AND_SPINNING);

            KittenView.SpinX = 0f;
            KittenView.SnapToRotation(KittenView.OriginalRot);
            
            KittenView.GrowShadow(0.35f);
            KittenView.UpdateShadowPosition();

            Animator.SetFloat("YSpeed", 1f);
            Animator.CrossFade("Leap", 0.1f);
            transform.position = KittenView.OriginalPos + (Vector3.up * 40f);

            LeanTween.move(gameObject, KittenView.OriginalPos, fallTime);

            yield return new WaitForSeconds(fallTime);

            FXPool.PlayGroundImpact(transform.position);

            KittenView.PlayIdleAnim();
            KittenView.ReturnToIdle();
        }
    }
}
