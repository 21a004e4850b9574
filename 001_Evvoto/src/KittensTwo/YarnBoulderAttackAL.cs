/*
 * Plays a boulder attack. A yarn ball spawns above and behind the enemy centre and, after 0.4 s,
 * falls under gravity, lands and rolls across the stage, squashing each enemy it reaches. Run sets
 * YarnDirX from the caster's right direction, and movement, hit tests and scale all depend on it.
 * BoulderDeform writes YarnDeformMult, which BoulderMoveUpdate applies through DisplayScale every
 * frame. The caster's turn ends when the ball passes x = ±21, and the ball and its shadow are
 * removed past ±60.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Evvoto.KittensTwo
{
    public class YarnBoulderAttackAL : KittenAnimationLogic
    {
        private const float YarnScaleDefault = 2.5f;

        /// <summary>
        /// Must match the BoulderDeform method name, because the routine is started and stopped by
        /// string.
        /// </summary>
        private const string ROUTINE_DEFORM = "BoulderDeform";
        private const string DustStr		= "Dust";
        private const string YarnMeshStr	= "Yarn";

        /// <summary>
        /// An enemy is squashed once the ball's x comes within 5.5 of the enemy's start x, measured
        /// in the travel direction.
        /// </summary>
        private float SQUASH_DISTANCE = 5.5f;

        private GameObject YarnBoulder { get; set; }
        private Renderer YarnMesh { get; set; }
        private MeshDefinition YarnMeshDefinition { get; set; }
        private Shadow YarnShadow { get; set; }
        private ParticleSystem YarnDust { get; set; }

        private float YarnDirX { get; set; }

        private float YarnDeformMult { get; set; }

        public override void Run()
        {
            base.Run();

            // Resets the height factor so the ball starts at full height before any landing
            // squash.
            YarnDeformMult = 1f;
            
            KittenView.SetRotationTarget(KittenView.OriginalRot);
            Animator.CrossFade("Cast Ultimate", 0.15f);
            
            CreateYarnBoulder();
            StartCoroutine(RoutineMoveWait());

            float x = -42.5f;
            float y = 16f;
            YarnDirX = KittenView.RightDirection.x;

            // Starts 42.5 units behind the enemy centre along the travel direction and 16 units
            // up; with YarnDirX = 1 it sits at x = centre − 42.5.
            YarnBoulder.transform.position = KittenView.EnemyCentre + (new Vector3(YarnDirX, 0, 0) * x) + (new Vector3(0, y, 0));
            DisplayScale();

            BattleView.HighlightKitten(KittenView);
            BattleView.DarkenStage(1f);
        }

        #region Creation_Functions

        private void CreateYarnBoulder()
        {
            YarnBoulder = CreateEffect("Yarn Boulder");

            YarnMesh = GetMeshRenderer(YarnMeshStr, YarnBoulder.transform);

            var texture = GetEffectTexture("Yarn Ball");
            YarnMeshDefinition = new MeshDefinition(YarnMesh, texture, MeshMaterialType.TOON_OPAQUE);
            YarnMeshDefinition.SetBaseColours(Constants.ColourSettings.ToonDefault.MainColour, Constants.ColourSettings.ToonDefault.ShadowColour, Constants.ColourSettings.ToonDefault.HighlightColour);

            YarnDust =  GetParticleSystem(DustStr, YarnBoulder.transform);

            YarnShadow = BattleView.ShadowPool.GetShadowFromPool();
            // The pool may return null, so every shadow call in this class checks for it.
            if (YarnShadow != null) YarnShadow.Initiate(1.9f);
        }

        #endregion Creation_Functions

        #region Animation_Event_Functions

        public void Cast_Ultimate() { }

        #endregion

        #region Coroutine_Functions

        private IEnumerator RoutineMoveWait()
        {
            yield return new WaitForSeconds(0.4f);

            StartCoroutine(BoulderMoveUpdate());
            StartCoroutine(BoulderSquash());
        }

        /// <summary>
        /// Each frame the ball moves 26 units per second horizontally, spins its mesh, and falls
        /// under gravity of 60 until it lands. From 16 units up it lands after about 0.73 s, having
        /// moved roughly 19 units sideways.
        /// </summary>
        private IEnumerator BoulderMoveUpdate() 
        {
            float ySpeed = 0f;
            float xSpeed = 26f;

            float grav = 60f;

            float outOfBounds0X = 21f;
            float outOfBounds1X = 60f;

            bool isOutOfBounds = false;
            bool isOutOfBounds0 = false;
            bool isOutOfBounds1 = false;
            bool hasHitGround = false;

            if (YarnShadow != null) YarnShadow.Grow(0.75f);

            while (!isOutOfBounds)
            {
                YarnMesh.transform.Rotate(Vector3.up * xSpeed * 20f * Time.deltaTime);
                YarnBoulder.transform.position += (Vector3.right * YarnDirX) * xSpeed * Time.deltaTime;

                if (!hasHitGround)
                    ySpeed -= grav * Time.deltaTime;

                YarnBoulder.transform.position += Vector3.up * ySpeed * Time.deltaTime;

                // After landing, y is clamped to 0 and ySpeed stays 0, so this block runs only
                // once. The shake, impact, sounds, dust and squash wobble all start on that one
                // frame.
                if (YarnBoulder.transform.position.y < 0f)
                {
                    hasHitGround = true;
                    ySpeed = 0f;
                    Cam.StartShake(2.25f);
                    YarnBoulder.transform.position = new Vector3(YarnBoulder.transform.position.x, 0f, YarnBoulder.transform.position.z);
                    FXPool.PlayGroundImpactBig(YarnBoulder.transform.position);
                    SoundPlayer.PlaySound(SoundIdentifier.YARN_BALL_CRASH);
                    SoundPlayer.PlaySound(SoundIdentifier.YARN_BALL_ROLL_LOOP);
                    YarnDust.Play();
                    StartCoroutine(ROUTINE_DEFORM);
                }

                // Any YarnDirX other than exactly 1 takes the leftward branch.
                if (YarnDirX == 1)
                {
                    if (!isOutOfBounds0)
                    {
                        if (YarnBoulder.transform.position.x > outOfBounds0X)
                        {
                            isOutOfBounds0 = true;
                            // Ends the caster's turn while the ball keeps rolling toward the far
                            // bound.
                            FinishTurn();
                        }
                    }

                    if (YarnBoulder.transform.position.x > outOfBounds1X)
                    {
                        isOutOfBounds1 = true;
                    }
                }
                else
                {
                    if (!isOutOfBounds0)
                    {
                        if (YarnBoulder.transform.position.x < -outOfBounds0X)
                        {
                            isOutOfBounds0 = true;
                            FinishTurn();
                        }
                    }

                    if (YarnBoulder.transform.position.x < -outOfBounds1X)
                    {
                        isOutOfBounds1 = true;
                    }
                }
                    
                DisplayScale();
                if (YarnShadow != null) YarnShadow.UpdatePosition(YarnBoulder.transform.position);

                // Past the far bound, the wobble stops before the ball is destroyed, the shadow
                // goes back to the pool, and the loop ends.
                if (isOutOfBounds1)
                {
                    StopCoroutine(ROUTINE_DEFORM);
                    Destroy(YarnBoulder.gameObject);

                    if (YarnShadow != null)
                        BattleView.ShadowPool.ReturnShadowToPool(YarnShadow);

                    isOutOfBounds = true;
                }

                yield return null;
            }
        }

        /// <summary>
        /// Drops the height factor to 0.6 at 2 per second (0.2 s), springs back to 1, then wobbles
        /// between 1 and 0.8 at 1.25 per second (0.16 s each way) until stopped. The exact
        /// comparisons work because MoveTowards lands exactly on the target.
        /// </summary>
        private IEnumerator BoulderDeform()
        {
            int state = 0;
            
            float deformSpeed = 2f;
            float deformTarget = 0.6f;
            while (true)
            {
                YarnDeformMult = Mathf.MoveTowards(YarnDeformMult, deformTarget, Time.deltaTime * deformSpeed);

                if (YarnDeformMult == deformTarget)
                {
                    if (state == 0)
                    {
                        deformTarget = 1f;
                        ++state;
                    }
                    else if (state == 1)
                    {
                        deformTarget = 0.8f;
                        
                        state = 0;
                        deformSpeed = 1.25f;
                    }
                }

                yield return null;
            }
        }

        private bool ShouldHitEnemy(BattleKittenView enemyView)
        {
            bool shouldHit = false;

            // Hits any enemy whose start x the ball has passed or come within SQUASH_DISTANCE of,
            // in the direction of travel.
            if (YarnDirX == 1)
            {
                if (YarnBoulder.transform.position.x > enemyView.OriginalPos.x - SQUASH_DISTANCE)
                {
                    shouldHit = true;
                }
            }
            if (YarnDirX == -1)
            {
                if (YarnBoulder.transform.position.x < enemyView.OriginalPos.x + SQUASH_DISTANCE)
                {
                    shouldHit = true;
                }
            }

            return shouldHit;
        }

        /// <summary>
        /// Each frame, checks every enemy not yet hit and squashes those the ball has reached; the
        /// list limits each enemy to one hit. Once the number hit equals the current enemy count,
        /// the loop ends and the stage is lightened.
        /// </summary>
        private IEnumerator BoulderSquash()
        {
            List<IBattleKitten> hitEnemies = new List<IBattleKitten>();

            while (hitEnemies.Count < Kitten.AllEnemies.Count)
            {
                foreach (IBattleKitten enemy in Kitten.AllEnemies)
                {
                    if (!hitEnemies.Contains(enemy))
                    {
                        BattleKittenView enemyView = ViewOfKitten(enemy);

                        bool targetHit = ShouldHitEnemy(enemyView);

                        if (targetHit)
                        {
                            // Each hit rolls a factor from 1.0 to 1.5 and scales it by the
                            // ultimate multiplier: a roll of 1.2 with a multiplier of 2 gives 2.4.
                            float damageMultiplier = UnityEngine.Random.Range(1.0f, 1.5f) * Kitten.UltimateMultiplier;

                            // The squashed hit type is set before the attack call.
                            enemyView.HitAnimationType = HitAnimationType.Squashed;
                            Kitten.DoMagicalAttackTo(enemy, damageMultiplier, true, false);
                            FXPool.PlayGroundImpact(enemyView.transform.position);
                            enemyView.SetRotationTarget(enemyView.OriginalRot);
                            FXPool.PlayHeavyHit(enemyView);
                            SoundPlayer.PlaySound(SoundIdentifier.FLATTEN);

                            hitEnemies.Add(enemy);
                        }
                    }
                }

                yield return null;
            }


            BattleView.LightenStage(0.75f);
        }

        #endregion Coroutine_Functions

        private void DisplayScale()
        {
            // X is scaled by −YarnDirX to mirror the ball for its direction. Height is 2.5 ×
            // YarnDeformMult, for example 1.5 at the 0.6 squash.
            YarnBoulder.transform.localScale = new Vector3(YarnScaleDefault * -YarnDirX, YarnScaleDefault * YarnDeformMult, YarnScaleDefault);
        }

        /// <summary>
        /// Called once, from BoulderMoveUpdate; it fades out the rolling loop and returns the
        /// caster to idle.
        /// </summary>
        private void FinishTurn()
        {
            SoundPlayer.FadeOutSound(SoundIdentifier.YARN_BALL_ROLL_LOOP, 0.825f);
            
            KittenView.PlayIdleAnim();
            KittenView.ReturnToIdle();
        }
    }
}
