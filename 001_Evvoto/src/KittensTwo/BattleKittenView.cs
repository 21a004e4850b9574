/*
 * Drives one kitten's on-screen presence in battle: animation, facing, hops, HP bar, shadow, dust,
 * trail and the looping ultimate-charge effect. Setup happens in order: Awake scales the object
 * and creates a hidden facing helper, Initialize fetches the Animator, body and trail, and
 * BattleStarted adds the HP bar, shadow and attack logics and then dispatches the initialized
 * signal. Turning is indirect: callers rotate the helper object, and Update eases the real
 * transform toward it each frame and adds SpinX on top. Attack logics call back into ReturnToIdle
 * or ReturnToIdleInMultiTurnAttack, and the second form keeps the logic so KittenComeback can
 * resume it. Each frame Update also compares the model's ultimate flag with a cached copy to fire
 * charge effects once per change.
 */
namespace Evvoto.KittensTwo
{
    using System;
    using System.Collections;
    using Evvoto.Framework;
    using UnityEngine;

    public class BattleKittenView : InjectedView, IBattleKittenView
    {
        /// <summary>
        /// Serialized, but Initialize replaces it with the Animator found on this same object.
        /// </summary>
        [SerializeField] private Animator Animator;

        /// <summary>
        /// The five animation logics are wired to this view, the battle view and the Animator in
        /// BattleStarted, so none of them should run before that.
        /// </summary>
        [SerializeField] private KittenAnimationLogic BasicAttack;

        [SerializeField] private KittenAnimationLogic SpecialAttack;

        [SerializeField] private KittenAnimationLogic UltimateAttack;

        [SerializeField] private KittenAnimationLogic Intro;

        [SerializeField] private KittenAnimationLogic MoveForward;

        [SerializeField] public float KittenScale;

        public BattleKittenView()
        {
        }

        /// <summary>
        /// Holds the logic paused by ReturnToIdleInMultiTurnAttack until KittenComeback resumes it;
        /// ReturnToIdle clears it.
        /// </summary>
        private KittenAnimationLogic CurrentMultiTurnAttack { get; set; }

        public bool IsOffScreen { get; set; }

        [Inject]
        public ParticleSystemsPool FXPool { get; set; }

        [Inject]
        public BattleViewSignals.BattleKittenViewInitializedAfterBattleStart InitializedAfterBattleStartSignal
        {
            get;
            set;
        }

        /// <summary>
        /// Set in Awake to KittenScale * 3.5, so a scale of 2 gives 7; GetTargetDestination uses
        /// the enemy's value to stop short of its body.
        /// </summary>
        public float RadiusOfKitten { get; set; }

        public BattleViewSignals.BattleKittenViewReturnedToIdle SignalKittenViewReturnedToIdle { get; set; }

        public BattleViewSignals.BattleKittenViewDied SignalBattleKittenViewDied { get; set; }

        public HitAnimationType HitAnimationType { get; set; }

        public BattleView BattleView { get; set; }

        public IBattleKitten Kitten { get; set; }

        private ParticleControl UltimateChargeLoopFX { get; set; }

        public float SpinX { get; set; }

        /// <summary>
        /// Hidden helper parented to the kittens container; its rotation is the target facing that
        /// Update eases toward, and GetTargetDestination also moves it to work out positions.
        /// </summary>
        private GameObject FacingDirectionObject { get; set; }

        /// <summary>
        /// The eased rotation without SpinX, kept apart so the spin is applied fresh each frame
        /// instead of piling up.
        /// </summary>
        private Quaternion CurrentRotation { get; set; }

        public Vector3 OriginalPos { get; set; }

        public float OriginalRot { get; set; }

        private KittenDashDust _DashDust;

        /// <summary>
        /// Taken from the FX pool on first read and tied back to this view; later reads reuse the
        /// same instance unless the setter replaces it.
        /// </summary>
        public KittenDashDust DashDust
        {
            get
            {
                if (_DashDust == null)
                {
                    _DashDust = FXPool.GetDashDust();
                    _DashDust.KittenView = this;
                }
                return _DashDust;
            }
            set
            {
                _DashDust = value;
            }
        }

        private KittenTrail Trail { get; set; }

        public KittenBody KittenBody { get; set; }

        public Vector3 EnemyCentre { get; set; }

        private bool IsFainting { get; set; }

        private KittenHPBar HPBar { get; set; }

        private Shadow Shadow { get; set; }

        private GameObject _KittensContainer { get; set; }
        /// <summary>
        /// Found by the object name "Kittens Container" on first read and then cached;
        /// GameObject.Find returns null when no active object has that name, which Awake would then
        /// fail on.
        /// </summary>
        public GameObject KittensContainer
        {
            get
            {
                if (_KittensContainer == null)
                {
                    _KittensContainer = GameObject.Find("Kittens Container");
                }
                return _KittensContainer;
            }
            private set
            {
                _KittensContainer = value;
            }
        }

        /// <summary>
        /// Cached copy of the model's ultimate flag; UpdateUltimateFX acts only when the two
        /// differ, so charge effects play once per change.
        /// </summary>
        private bool IsUltimateAttackForNextTurn { get; set; }

        /// <summary>
        /// Name of the last state passed to RunAnimation; UpdateUltimateFX reads it to switch from
        /// Idle to Wiggle.
        /// </summary>
        private string AnimState { get; set; }

        protected override void Awake()
        {
            base.Awake();
            this.transform.localScale = new Vector3(KittenScale, KittenScale, KittenScale);
            this.FacingDirectionObject = new GameObject("FacingDirectionObject");
            this.FacingDirectionObject.transform.SetParent(this.KittensContainer.transform);
            // The radius grows with the scale so attackers stop farther from larger kittens.
            this.RadiusOfKitten = this.KittenScale * 3.5f;
        }

        public void Initialize()
        {
            BFDebug.AssertNotNull(this.GameObjectsFactory);
            // Overrides the serialized Animator, so the Animator must sit on the same object as
            // this view.
            this.Animator = GetComponent<Animator>();
            this.SetupKittenMesh();
            this.SetupTrail();
        }

        private bool HasBattleStarted { get; set; }

        public void BattleStarted(int ultimateChargeLoopId)
        {
            // Set first so Update starts using the HP bar and shadow, which are created just below
            // within this same call.
            HasBattleStarted = true;
            this.SetupHPBar();
            this.SetupShadow();
            this.SetupAnimationLogics();
            // A negative id means no charge-loop effect; the field then stays null, and every use
            // of it checks for null.
            if (ultimateChargeLoopId >= 0)
            {
                this.UltimateChargeLoopFX = this.FXPool.UltimateChargeLoopSystems[ultimateChargeLoopId].GetComponent<ParticleControl>();
            }
            
            // Dispatched last so listeners see a view that is fully set up.
            this.InitializedAfterBattleStartSignal.Dispatch(this);
        }

        /// <summary>
        /// The shadow goes back to the shared pool because it is reused; the HP bar is destroyed
        /// because SetupHPBar made it for this view alone.
        /// </summary>
        public void TearDown()
        {
            Destroy(this.FacingDirectionObject.gameObject);
            if (HPBar != null)
            {
                Destroy(HPBar.gameObject);
            }

            if (this.Shadow != null)
            {
                this.BattleView.ShadowPool.ReturnShadowToPool(Shadow);
            }
        }

        protected override void Update()
        {
            base.Update();

            if (HasBattleStarted)
            {
                // Slerp with factor deltaTime * 10 closes about a sixth of the gap per frame at 60
                // fps, an eased turn rather than a fixed-speed one.
                this.CurrentRotation = Quaternion.Slerp(this.CurrentRotation, this.FacingDirectionObject.transform.rotation, Time.deltaTime * 10f);
                this.transform.rotation = this.CurrentRotation;
                this.transform.Rotate(Vector3.up * this.SpinX);

                this.CurrentRotation = Quaternion.Slerp(this.CurrentRotation, this.FacingDirectionObject.transform.rotation, Time.deltaTime * 10f);
                this.transform.rotation = this.CurrentRotation;
                this.transform.Rotate(Vector3.up * this.SpinX);

                HPBar.UpdatePosition();
                this.UpdateShadowPosition();
                this.UpdateUltimateFX();
            }
        }

        public void RunIntroAnimation()
        {
            this.Intro.Run();
        }

        public void ShowDamageNumber(uint damage)
        {
            this.BattleView.ShowDamageNumber(damage, false, this.transform.position);
            // Passes the change as a negative number so ShowHPBar can add it to the current hit
            // points.
            this.ShowHPBar(-(int)damage);
        }

        public void ShowHealNumber(uint heal)
        {
            this.BattleView.ShowDamageNumber(heal, true, this.transform.position);
            this.ShowHPBar((int)heal);
        }
        
        public void Hide()
        {
            this.KittenBody.Hide();
        }
        
        public void Show()
        {
            this.KittenBody.Show();
        }

        public Vector3 FacingDirection
        {
            get
            {
                // Directions come from the helper's target rotation, not from the eased body, so
                // they are already final during a turn.
                return this.FacingDirectionObject.transform.forward;
            }
        }

        public Vector3 RightDirection
        {
            get
            {
                return this.FacingDirectionObject.transform.right;
            }
        }

        public float FacingRotationY
        {
            get
            {
                return this.FacingDirectionObject.transform.localEulerAngles.y;
            }
        }

        public Renderer GetMeshRenderer(string meshName, Transform parent)
        {
            // Transform.Find with a plain name searches only direct children, so the named MESH_
            // or BONE_ object must sit right under parent.
            return parent.transform.Find("MESH_" + meshName).GetComponent<Renderer>();
        }

        public Transform GetBoneTransform(string boneName, Transform parent)
        {
            return parent.transform.Find("BONE_" + boneName).transform;
        }

        public ParticleSystem GetParticleSystem(string particleName, Transform parent)
        {
            return parent.transform.Find(particleName).GetComponent<ParticleSystem>();
        }
        
        public void StartTrail(TrailType t)
        {
            this.Trail.StartTrail(t);
        }


        public void EndTrail(TrailType t)
        {
            this.Trail.EndTrail(t);
        }

        public Vector3 Position
        {
            get
            {
                return this.transform.position;
            }

            set
            {
                this.transform.position = value;
            }
        }
        
        /// <summary>
        /// Faces the enemy from the original spot, puts the helper on the enemy's original
        /// position, then pulls it back along the new forward by the enemy radius plus attackRange.
        /// Example: radius 7 and range 3 give a point 10 units short of the enemy, and
        /// distanceDecimal 0.5 returns the midpoint between OriginalPos and that point. It also
        /// sets the rotation target as a side effect.
        /// </summary>
        public Vector3 GetTargetDestination(float attackRange, float distanceDecimal, IBattleKittenView enemyView)
        {
            float angle = this.GetAngleBetweenPoints(new Vector2(this.OriginalPos.x, this.OriginalPos.z), new Vector2(enemyView.OriginalPos.x, enemyView.OriginalPos.z));
            this.SetRotationTarget(angle);
            this.FacingDirectionObject.transform.position = enemyView.OriginalPos;
            this.FacingDirectionObject.transform.position -= this.FacingDirectionObject.transform.forward * (enemyView.RadiusOfKitten + attackRange);
            return Vector3.Lerp(this.OriginalPos, this.FacingDirectionObject.transform.position, distanceDecimal);
        }

        public void SetRotationTarget(float yRotation)
        {
            this.FacingDirectionObject.transform.rotation = Quaternion.Euler(0, yRotation, 0);
        }
        
        /// <summary>
        /// Unlike SetRotationTarget, this also sets CurrentRotation and the transform, so Update
        /// has nothing left to ease and the turn is instant.
        /// </summary>
        public void SnapToRotation(float yRotation)
        {
            this.FacingDirectionObject.transform.rotation = Quaternion.Euler(0, yRotation, 0);

            this.CurrentRotation = this.FacingDirectionObject.transform.rotation;
            this.transform.rotation = this.FacingDirectionObject.transform.rotation;
        }
        
        public void LookAt(Vector3 lookPoint)
        {
            // Uses the current position, while GetTargetDestination uses OriginalPos.
            float yRotation = this.GetAngleBetweenPoints(new Vector2(this.transform.position.x, this.transform.position.z), new Vector2(lookPoint.x, lookPoint.z));
            this.SetRotationTarget(yRotation);
        }
        
        public void FlingIntoTheAir(float airTime)
        {
            // Height grows with air time: 1 second gives a 35-unit hop, which lands back on
            // OriginalPos.
            float hopHeight = airTime * 35f;
            this.RunAnimation("Aerial Panic", 0.25f);
            this.Hop(this.OriginalPos, hopHeight, airTime);
        }
        
        public void Hop(Vector3 destination, float hopHeight, float time)
        {
            this.StartCoroutine(this.HopRoutine(destination, hopHeight, time));
        }
        
        public void Flash(MeshFXFlashColour flashColour, int numberOfFlashes)
        {
            this.KittenBody.Flash(flashColour, numberOfFlashes);
        }

        public void Blink(int numberOfBlinks)
        {
            this.KittenBody.Blink(numberOfBlinks);
        }

        public void Glow(GlowColour glowColour, float glowDuration)
        {
            this.KittenBody.Glow(glowColour, glowDuration);
        }

        public void SetExpression(ExpressionType newExpression)
        {
            this.KittenBody.SetExpression(newExpression);
        }
        
        /// <summary>
        /// Called when a hurt reaction ends, to restore the face set by PlayHitAnimation.
        /// </summary>
        public void HurtFinish()
        {
            this.SetExpression(ExpressionType.NORMAL);
        }
        
        public void CatFaintFinish()
        {
            // Blinks, then destroys the object after half a second, so nothing should use this
            // view after a faint ends.
            this.StartCoroutine(this.FaintFadeOut());
        }
        
        public void ReturnToIdleInMultiTurnAttack(KittenAnimationLogic multiTurnAttack)
        {
            BFDebug.AssertNotNull(multiTurnAttack);
            CurrentMultiTurnAttack = multiTurnAttack;
            // Stores the logic before dispatching, so a listener that calls KittenComeback
            // straight away finds it set.
            this.SignalKittenViewReturnedToIdle.Dispatch(this);
        }
        
        public void ReturnToIdle()
        {
            this.CurrentMultiTurnAttack = null;
            this.SignalKittenViewReturnedToIdle.Dispatch(this);
        }
        
        public BattleKittenView ViewOfKitten(IBattleKitten k)
        {
            return this.BattleView.ViewOfKitten(k);
        }
        
        /// <summary>
        /// Clears both the model flag and the cached flag, so the next UpdateUltimateFX sees no
        /// change and does not replay the charge effects.
        /// </summary>
        public void BattleWon()
        {
            if (this.UltimateChargeLoopFX != null)
            {
                this.UltimateChargeLoopFX.Stop();
            }
            this.Kitten.IsUltimateAttackForNextTurn = false;
            this.IsUltimateAttackForNextTurn = false;
            this.PlayIdleAnim();
        }
        
        /// <summary>
        /// A kitten holding a charged ultimate idles with Wiggle and a cheeky face instead of the
        /// plain idle.
        /// </summary>
        public void PlayIdleAnim()
        {
            if (!this.IsUltimateAttackForNextTurn)
            {
                this.RunAnimation("Idle", 0.25f);
                this.SetExpression(ExpressionType.NORMAL);
            }
            else
            {
                this.RunAnimation("Wiggle", 0.25f);
                this.SetExpression(ExpressionType.CHEEKY);
            }
        }

        public void PlayHitAnimation()
        {
            BFDebug.Assert(!this.IsFainting);
            string hitAnimation = "Hurt";
            // HitAnimationType picks the reaction state; any other value falls back to "Hurt".
            if (this.HitAnimationType == HitAnimationType.Squashed)
            {
                hitAnimation = "Flattened";
            }
            else if (this.HitAnimationType == HitAnimationType.SquashedSideways)
            {
                hitAnimation = "Crushed Sideways";
            }
            this.RunAnimation(hitAnimation, 0.05f);
            this.SetExpression(ExpressionType.SHOCKED);
            this.Flash(MeshFXFlashColour.WHITE, 2);
        }

        public void PlayDashAnim(float dashDustTime)
        {
            this.RunAnimation("Dash", 0.15f);
            this.SetExpression(ExpressionType.NORMAL);
            // An emission rate of 20 for dashes, with a timed stop so the dust ends after
            // dashDustTime.
            this.StartDashDust(20f, dashDustTime);
        }

        /// <summary>
        /// A duration of 0, the default, schedules no stop, so the caller must end the dust itself.
        /// </summary>
        public void StartDashDust(float emitionRate, float duration = 0)
        {
            BFDebug.AssertNotNull(this.DashDust);
            this.DashDust.PlayWithEmissionRate(emitionRate);

            if (duration > 0)
            {
                this.DashDust.StopAfterDelay(duration);
            }
        }
        
        private void PlayFaintAnim()
        {
            string faintAnimation = "Faint";
            if (this.HitAnimationType == HitAnimationType.Squashed)
            {
                faintAnimation = "Flattened Faint";
            }
            this.RunAnimation(faintAnimation, 0.05f);
            this.SetExpression(ExpressionType.HURT);
            // Set after the faint starts; from then on highlight calls go to the assertion branch
            // instead of the body.
            this.IsFainting = true;

            bool catWhining = true;
            // The dramatic camera finish runs only for an enemy kitten whose team is now all dead
            // during wave 3; it also stops flashing, clears the hearts and skips the whine.
            if (!this.Kitten.IsPlayerKitten && this.Kitten.Team.AllDead)
            {
                if (this.BattleView.WaveNumber == 3)
                {
                    BattleCam battleCam = Camera.main.GetComponent<BattleCam>();
                    battleCam.InitiateDramaticFinish(this);
                    this.KittenBody.StopFlash();
                    this.BattleView.DestroyAllHearts();
                    catWhining = false;
                }
            }

            if (catWhining)
            {
                float whineRoll = UnityEngine.Random.value;
                // Random.value lies in [0, 1], so a whine plays about 60% of the time.
                if (whineRoll > 0.4f)
                {
                    SoundIdentifier[] sounds = { SoundIdentifier.CAT_HURT_0, SoundIdentifier.CAT_HURT_1, SoundIdentifier.CAT_HURT_2, SoundIdentifier.CAT_HURT_3, SoundIdentifier.CAT_HURT_4 };
                    // The integer Range excludes its upper bound, so i is 0 to 4 and always a
                    // valid index.
                    int i = UnityEngine.Random.Range(0, sounds.Length);
                    SoundPlayer.PlaySound(sounds[i]);
                }
            }
        }


        public void DramaticCamFinish()
        {
        }
        
        public void PlayScaredAnim()
        {
            this.RunAnimation("Scared", 0.05f);
            this.Flash(MeshFXFlashColour.WHITE, 2);
        }
        
        public void KittenComeback()
        {
            BFDebug.AssertNotNull(this.CurrentMultiTurnAttack);
            // Valid only after ReturnToIdleInMultiTurnAttack; ReturnToIdle nulls the stored logic.
            this.CurrentMultiTurnAttack.Resume();
        }
        
        public void RunBasicAttack()
        {
            this.BasicAttack.Run();
        }
        
        public void RunSpecialAttack()
        {
            // Starting a special attack stops the charge-loop effect first.
            if (this.UltimateChargeLoopFX != null)
            {
                this.UltimateChargeLoopFX.Stop();
            }
            this.SpecialAttack.Run();
        }

        public void RunUltimateAttack()
        {
            this.UltimateAttack.Run();
        }

        public void RunMoveForward()
        {
            // Regeneration is applied to the model before the move-forward animation starts.
            this.Kitten.Heal(this.Kitten.HPRegeneration);
            this.Kitten.ReceiveEnergy(this.Kitten.EnergyRegeneration);
            this.MoveForward.Run();
        }
        
        public void HighlightKitten()
        {
            if (!this.IsFainting)
            {
                this.KittenBody.HighlightKitten();
            }
            else
            {
                BFDebug.Assert(false);
            }
        }

        public void UnHighlightKitten()
        {
            if (!this.IsFainting)
            {
                this.KittenBody.UnHighlightKitten();
            }
            else
            {
                BFDebug.Assert(false);
            }
        }

        public void UpdateShadowPosition()
        {
            if (this.Shadow != null)
            {
                this.Shadow.UpdatePosition(this.Position);
            }
        }

        public void ShrinkShadow(float duration)
        {
            if (this.Shadow != null)
            {
                this.Shadow.Shrink(duration);
            }
        }

        public void GrowShadow(float duration)
        {
            if (this.Shadow != null)
            {
                this.Shadow.Grow(duration);
            }
        }

        public void Die()
        {
            // Faint first, so IsFainting is set before the died signal reaches listeners.
            this.PlayFaintAnim();
            if (this.UltimateChargeLoopFX != null)
            {
                this.UltimateChargeLoopFX.Stop();
            }
            this.SignalBattleKittenViewDied.Dispatch(this);
        }
        
        private void SetupTrail()
        {
            this.Trail = new KittenTrail(this);
            this.Trail.Setup();
        }

        private void SetupShadow()
        {
            // The pool may hand back null, so every later shadow call checks for it.
            this.Shadow = this.BattleView.ShadowPool.GetShadowFromPool();
            if (this.Shadow != null)
            {
                this.Shadow.Initiate(this.KittenScale);
            }
        }
        
        private void SetupHPBar()
        {
            // The bar is parented under the battle view with reset local position and scale, not
            // under the kitten; it tracks the kitten through UpdatePosition in Update.
            GameObject hpBarGO = this.GameObjectsFactory.InstantiatePrefab(Path.ForUIPrefab("HP Bar"), null);
            hpBarGO.transform.SetParent(this.BattleView.transform);
            hpBarGO.transform.localPosition = Vector3.zero;
            hpBarGO.transform.localScale = new Vector3(1, 1, 1);
            this.HPBar = hpBarGO.GetComponent<KittenHPBar>();
            this.HPBar.Initiate(this, this.BattleView);
        }

        private void ShowHPBar(int value)
        {
            // Adds the signed change to the model's current hit points, clamps to
            // 0..TotalHitPoints and shows the fraction. Example: 50 of 100 with 70 damage gives
            // -20, clamped to 0, so 0.0; 90 of 100 healed by 30 gives 120, clamped to 100, so 1.0.
            int total = (int)this.Kitten.HitPoints + value;
            total = Mathf.Clamp(total, 0, (int)this.Kitten.TotalHitPoints);
            float decimalHP = total / (float)this.Kitten.TotalHitPoints;
            this.HPBar.UpdateHP(decimalHP);
        }

        private float GetAngleBetweenPoints(Vector2 startPos, Vector2 targetPos)
        {
            // Turns a math angle (counter-clockwise from +x) into a Unity yaw (clockwise from +z):
            // a target straight along +z gives atan2 = 90, then -90 + 90 = 0; a target along +x
            // gives 0, then 0 + 90 = 90.
            float angle = Mathf.Atan2(targetPos.y - startPos.y, targetPos.x - startPos.x) * Mathf.Rad2Deg;
            angle *= -1;
            angle += 90f;
            return angle;
        }

        private IEnumerator HopRoutine(Vector3 destination, float hopHeight, float time)
        {
            bool hopping = false;
            if (hopping)
            {
                yield break;
            }
            hopping = true;
            Vector3 startPos = this.transform.position;
            // The timer is normalized from 0 to 1 over time seconds; the height sin(pi * t) *
            // hopHeight is 0 at both ends and peaks at t = 0.5.
            float timer = 0;
            while (timer <= 1f)
            {
                this.UpdateLeapAnimation(timer);
                float height = Mathf.Sin(Mathf.PI * timer) * hopHeight;
                this.transform.position = Vector3.Lerp(startPos, destination, timer) + (Vector3.up * height);
                timer += Time.deltaTime / time;
                yield return null;
            }
            // The loop can end with the timer past 1 before drawing a frame at exactly 1, so the
            // final position is set outright.
            this.transform.position = destination;
            hopping = false;
        }

        private void UpdateLeapAnimation(float time)
        {
            // Feeds the hop progress (0 to 1) to the Animator's YSpeed parameter to drive the leap
            // animation.
            this.Animator.SetFloat("YSpeed", time);
        }

        private void UpdateUltimateFX()
        {
            // Acts only when the model's flag changes. Gaining the charge plays the burst, a
            // yellow flash, the sound and the loop, and swaps Idle for Wiggle. Losing it only
            // stops the loop.
            if (this.IsUltimateAttackForNextTurn != this.Kitten.IsUltimateAttackForNextTurn)
            {
                this.IsUltimateAttackForNextTurn = this.Kitten.IsUltimateAttackForNextTurn;
                if (this.IsUltimateAttackForNextTurn)
                {
                    if (this.AnimState == "Idle")
                    {
                        this.PlayIdleAnim();
                    }
                    this.FXPool.PlayUltimateCharge(this.Position);
                    this.Flash(MeshFXFlashColour.YELLOW, 2);
                    SoundPlayer.PlaySound(SoundIdentifier.ULTIMATE_CHARGE_UP);
                    if (this.UltimateChargeLoopFX != null)
                    {
                        this.UltimateChargeLoopFX.Play();
                    }
                }
                else if (this.UltimateChargeLoopFX != null)
                {
                    this.UltimateChargeLoopFX.Stop();
                }
            }
            // While charged, the loop effect follows the kitten every frame.
            if (this.IsUltimateAttackForNextTurn && this.UltimateChargeLoopFX != null)
            {
                this.UltimateChargeLoopFX.SetPosition(this.Position);
            }
        }

        private IEnumerator FaintFadeOut()
        {
            // A large blink count keeps it blinking until the destroy half a second later.
            this.Blink(999);
            yield return new WaitForSeconds(0.5f);
            Destroy(this.gameObject);
        }

        public void RunAnimation(string stateName, float transitionDuration)
        {
            // Layer -1 plays the first state with this name in any layer, and normalized time 0
            // starts it from the beginning.
            this.Animator.CrossFade(stateName, transitionDuration, -1, 0.0f);
            // Only RunAnimation records the state name, so states started on the Animator directly
            // leave AnimState unchanged.
            this.AnimState = stateName;
        }
        
        private void SetupAnimationLogic(KittenAnimationLogic logic)
        {
            BFDebug.AssertNotNull(logic);
            logic.KittenView = this;
            logic.BattleView = this.BattleView;
            logic.Animator = this.Animator;
        }
        
        private void SetupAnimationLogics()
        {
            this.SetupAnimationLogic(this.BasicAttack);
            this.SetupAnimationLogic(this.SpecialAttack);
            this.SetupAnimationLogic(this.UltimateAttack);
            // All five logics are required; each goes through the null assertion in
            // SetupAnimationLogic.
            this.SetupAnimationLogic(this.MoveForward);
            this.SetupAnimationLogic(this.Intro);
        }

        private void SetupKittenMesh()
        {
            // KittenBody must sit on the same object; Hide, Show, Flash, Blink, Glow and the
            // expression calls all go through it.
            this.KittenBody = this.gameObject.GetComponent<KittenBody>();
            BFDebug.AssertNotNull(this.KittenBody);
        }
    }
}
