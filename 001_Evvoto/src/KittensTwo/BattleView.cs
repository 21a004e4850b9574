/*
 * Runs the battle screen: it places kitten views for the player team and the enemy waves, fills
 * the HUD slots, drives the camera and stage lighting, pops damage numbers and collects hearts.
 * Initialize starts everything: it subscribes to signals, creates the shadow pool and
 * damage-number ring, then starts the intro coroutines, which spawn both teams and dispatch the
 * intro-finished signal. MoveToNextWave moves BattleCentre forward, pans the camera and spawns the
 * next enemy team through the same SpawnTeam path. TearDown must balance the two listeners
 * Initialize adds. KittenViews is the shared list of live views, kept in step by the kitten-died
 * signal.
 */
using Evvoto.Framework;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
    public class BattleView : ScreenView
    {
        /// <summary>
        /// Size of the ring of reusable damage-number containers; a ninth number reuses the first
        /// container.
        /// </summary>
        private const int DamageNumberTotal = 8;
        [SerializeField] private Text TimerLabel;
        [SerializeField] private BFButton AutoButton;
        [SerializeField] private BFButton PauseButton;
        [SerializeField] private Animator EnterBattleAnimator;
        [SerializeField] public RectTransform TheCanvasRect;

        [SerializeField] public PlayerKittenHudView PlayerKittenHudView_1;
        [SerializeField] public PlayerKittenHudView PlayerKittenHudView_2;
        [SerializeField] public PlayerKittenHudView PlayerKittenHudView_3;
        [SerializeField] public PlayerKittenHudView PlayerKittenHudView_4;
        [SerializeField] public EnemyKittenHudView EnemyKittenHudView_1;
        [SerializeField] public EnemyKittenHudView EnemyKittenHudView_2;
        [SerializeField] public EnemyKittenHudView EnemyKittenHudView_3;
        [SerializeField] public EnemyKittenHudView EnemyKittenHudView_4;

        [Inject] public ITutorials Tutorials { get; set; }
        [Inject] public KittensHolder KittensHolder { get; set; }
        [Inject] public ICrossScenesGameObjectContainer CrossScenesContainer { get; set; }
        [Inject("GameObjectFactory.RootGameObject")] public GameObject RootGO { get; set; }
        [Inject] public IBattleCam Cam { get; set; }
        [Inject] public ISceneLight Light { get; set; }

        protected override void Start()
        {
            base.Start();
        }

        [Inject] public BattleSignals.BattleOpenChestFinished SignalBattleOpenChestFinished { get; set; }

        /// <summary>
        /// Centre of the current fight: the camera aims here and every kitten position is measured
        /// from it. It moves forward by one wave distance per new wave.
        /// </summary>
        public Vector3 BattleCentre { get; set; }
        /// <summary>
        /// Live kitten views of both teams; entries are added on spawn and removed when the died
        /// signal fires.
        /// </summary>
        private List<BattleKittenView> KittenViews { get; set; }
        private IBattleTeam PlayerTeam;
        private List<DamageNumberContainer> DamageNumberContainers { get; set; }
        /// <summary>
        /// Index of the next damage container to use, always kept inside
        /// 0..DamageNumberContainers.Count-1.
        /// </summary>
        private int DamageNumberCurrent { get; set; }

        [Inject] public TutorialSignals.Check_Tutorial_2_1 SignalCheck_Tutorial_2_1 { get; set; }


        public bool UseSimpleBG;
        public int WaveNumber;

        [Inject] public BattleViewSignals.BattleFinishedIntro SignalFinishedIntro { get; set; }
        [Inject] public BattleViewSignals.HeartPickedUp SignalHeartPickedUp { get; set; }
        [Inject] public BattleViewSignals.BattleKittenViewDied SignalBattleKittenDied { get; set; }


        private CosmeticBreadSpawner CosmeticBreadSpawner { get; set; }
        public ShadowPool ShadowPool { get; set; }
        /// <summary>
        /// Both teams and Light must be set before this call. Signal listeners are added here and
        /// removed in TearDown, so each Initialize needs a matching TearDown.
        /// </summary>
        public void Initialize(IBattleTeam playerTeam, IBattleTeam enemyTeam)
        {
            BFDebug.AssertNotNull(playerTeam);
            BFDebug.AssertNotNull(enemyTeam);
            BFDebug.AssertNotNull(Light);
            SignalBattleKittenDied.AddListener(OnBattleKittenDied);
            PlayerTeam = playerTeam;
            CosmeticBreadSpawner = gameObject.AddComponent<CosmeticBreadSpawner>();

            // On a second Initialize, views left from the earlier run are destroyed, except the
            // one showing the first enemy kitten, and the HUD children are cleared before the list
            // is rebuilt.
            if (KittenViews != null)
            {
                foreach (var bkv in KittenViews)
                {
                    if (bkv.Kitten != enemyTeam.Kittens[0]) Destroy(bkv.gameObject);
                }

                KittenHudView[] kittenHudViews = GetComponentsInChildren<KittenHudView>();
                foreach (KittenHudView kittenHudView in kittenHudViews)
                {
                    Destroy(kittenHudView.gameObject);
                }

            }

            var shadowPoolGO = GameObjectsFactory.InstantiatePrefab(Path.ForEffectPrefab("Shadows"));
            ShadowPool = shadowPoolGO.GetComponent<ShadowPool>();

            KittenViews = new List<BattleKittenView>();
            Cam.Initiate();
            Cam.Centre = BattleCentre;
            Cam.SetToDefaultView(0);
            SignalHeartPickedUp.AddListener(OnHeartPickedUp);
            InitializeDamageNumbers();
            ShowBattleStartWith(playerTeam, enemyTeam);

            // Pause and auto stay hidden until both tutorial steps (2, 3) and (3, 4) are finished.
            if (!Tutorials.HasFinishedTutorial(2, 3) || !Tutorials.HasFinishedTutorial(3, 4))
            {
                PauseButton.Visible = false;
                AutoButton.Visible = false;
            }

            SoundPlayer.PlayMusicWithName("battle");
        }

        public void TearDown()
        {
            SignalBattleKittenDied.RemoveListener(OnBattleKittenDied);
            SignalHeartPickedUp.RemoveListener(OnHeartPickedUp);
        }

        public void SetTimerLabelText(string text)
        {
            TimerLabel.text = text;
        }

        /// <summary>
        /// Keeps KittenViews limited to living kittens, so HighlightKitten and ViewOfKitten skip
        /// dead ones.
        /// </summary>
        private void OnBattleKittenDied(BattleKittenView view)
        {
            BFDebug.Assert(KittenViews.Contains(view));
            KittenViews.Remove(view);
        }

        /// <summary>
        /// A heart heals the whole team: each living player kitten glows green for 0.2 s and takes
        /// the pickup.
        /// </summary>
        private void OnHeartPickedUp()
        {
            foreach (var k in PlayerTeam.Kittens)
            {
                if (k.IsAlive)
                {
                    var v = ViewOfKitten(k);
                    v.Glow(GlowColour.GREEN, .2f);
                    k.PickupHeart();
                }
            }
        }

        /// <summary>
        /// Returns null when no live view shows this kitten, for example after its died signal
        /// removed it.
        /// </summary>
        public BattleKittenView ViewOfKitten(IBattleKitten k)
        {
            BFDebug.AssertNotNull(KittenViews);
            return KittenViews.Find((BattleKittenView view) => { return view.Kitten == k; });
        }

        public void ShowBattleWin()
        {
            BFDebug.Trace();
        }

        public void ShowBattleLose()
        {
            BFDebug.Trace();
        }

        /// <summary>
        /// The wave move runs as a coroutine, and leftover hearts are collected after half a second
        /// in parallel.
        /// </summary>
        public void MoveToNextWave(IBattleTeam nextWaveTeam)
        {
            StartCoroutine(CoroutineMoveToNextWave(nextWaveTeam));
            AutoCollectHearts(.5f);
        }

        public void DarkenStage(float darkenTime)
        {
            Light.DarkenStage(darkenTime);
        }

        public void LightenStage(float lightenTime)
        {
            Light.LightenStage(lightenTime);
        }

        /// <summary>
        /// Every other live view is un-highlighted first, so only one kitten stands out afterwards.
        /// </summary>
        public void HighlightKitten(BattleKittenView kittenToHighlight)
        {
            foreach (var k in KittenViews)
            {
                if (k != kittenToHighlight)
                {
                    k.UnHighlightKitten();
                }
            }
            kittenToHighlight.HighlightKitten();
        }

        public void OpenPause()
        {
            var screen = ScreenFactory.GetScreen();
            screen.Open<PauseView>();
        }

        /// <summary>
        /// Containers are used round-robin: with 8 containers, calls 1 to 8 use indexes 0 to 7 and
        /// call 9 reuses index 0.
        /// </summary>
        public void ShowDamageNumber(uint damage, bool isHeal, Vector3 targetPos)
        {
            DamageNumberContainers[DamageNumberCurrent].ShowDamage(damage, targetPos, isHeal);
            MoveToNextDamageNumberContainer();
        }

        public void ShowMiss(Vector3 targetPos)
        {
            DamageNumberContainers[DamageNumberCurrent].ShowText(targetPos, "MISS");
            SoundPlayer.PlaySound(SoundIdentifier.MISS);
            MoveToNextDamageNumberContainer();
        }

        private void MoveToNextDamageNumberContainer()
        {
            DamageNumberCurrent++;
            if (DamageNumberCurrent == DamageNumberContainers.Count) DamageNumberCurrent = 0;
        }


        /// <summary>
        /// Auto is one shared flag: the first kitten's current value is negated and written to
        /// every kitten, then the button sprite shows the new state.
        /// </summary>
        public void ToggleAuto()
        {
            bool enable = !PlayerTeam.Kittens[0].IsUltimateAttackEnabledForever;
            foreach (var k in PlayerTeam.Kittens)
            {
                k.IsUltimateAttackEnabledForever = enable;
            }

            AutoButton.ReloadWithName(enable ? "bk_btn_auto_sm_down" : "bk_button_auto_sm");
        }

        /// <summary>
        /// The chest prefab gets this view and the sound player; ChestFinished later dispatches the
        /// signal that ends the chest step.
        /// </summary>
        public void MoveToChest(TreatChestDef chest, List<ILoot> loots)
        {
            Debug.Log("Showing Chest! Region:" + chest.RegionDef.Name);

            var treasureChestBattleGO = GameObjectsFactory.InstantiatePrefab(Path.ForTreasureChestPrefab("Treasure Chest Battle"));
            var chestView = treasureChestBattleGO.GetComponent<TreasureChestBattle>();
            chestView.InitiateBattle(chest, SoundPlayer, this);
            AutoCollectHearts(.25f);
        }

        public void ChestFinished()
        {
            SignalBattleOpenChestFinished.Dispatch();
        }

        public override void PlayOpeningSound()
        {
        }

        public override void BackButtonPushed()
        {
        }

        /// <summary>
        /// Reuses the kitten view already kept by KittensHolder under this id rather than creating
        /// one, moves it under the root object and links it back to this screen.
        /// </summary>
        private GameObject ConfigureKittenPrefab(string kittenId)
        {
            BFDebug.AssertNotNull(kittenId);
            var kittenView = KittensHolder.KittenWithId(kittenId);
            BFDebug.AssertNotNull(kittenView);
            GameObject kittenGO = kittenView.gameObject;

            kittenGO.transform.SetParent(RootGO.transform);
            kittenView.BattleView = this;

            return kittenView.gameObject;
        }

        /// <summary>
        /// Places one kitten. Players stand 21 units before the centre and enemies 21 units past
        /// it, each starting 40 units further back for the intro run.
        /// </summary>
        private BattleKittenView InitiateKittenView(string teamPrefix, IBattleKitten kitten, bool isEnemy, int order, int total, bool isFront, int viewOrder)
        {
            // Centres the row on x = 0; see GetSpacedPosition for the numbers.
            float positionStart = GetSpacedPosition(viewOrder, total, 8.25f);
            float battleCentresOffset = 21;
            float preBattlePositionHide = 40;

            // Enemies are looked up by wave prefix and index, such as "Wave 2 Enemy 0"; player
            // kittens by prefix and GUID.
            string kittenPrefabName = teamPrefix + order;
            if (!isEnemy) kittenPrefabName = teamPrefix + kitten.Kitten.GUID;
            GameObject battleKittenGO = ConfigureKittenPrefab(kittenPrefabName);
            BattleKittenView battleKitten = battleKittenGO.GetComponent<BattleKittenView>();
            KittenViews.Add(battleKitten);

            // Front kittens stand closer to the centre: a player front kitten ends at centre.z -
            // 16.75 and a back one at centre.z - 24.1.
            float zOffset = isFront ? 4.25f : -3.1f;


            int kittenIdOrder = order;
            if (!isEnemy)
            {
                battleKitten.OriginalPos = new Vector3(positionStart, 0, BattleCentre.z - battleCentresOffset + zOffset);
                battleKitten.EnemyCentre = BattleCentre + Vector3.forward * battleCentresOffset;
                battleKittenGO.transform.position = battleKitten.OriginalPos - Vector3.forward * preBattlePositionHide;


                BuildHudFor<PlayerKittenHudView>(kitten, viewOrder, isEnemy);
                CosmeticBreadSpawner.CreateBread(kitten.Kitten.BreadCode, battleKitten.KittenBody);
            }
            else
            {
                battleKitten.OriginalPos = new Vector3(positionStart, 0, BattleCentre.z + battleCentresOffset - zOffset);
                battleKitten.EnemyCentre = BattleCentre - Vector3.forward * battleCentresOffset;

                // Enemies face the player side, turned 180 degrees, and get id order -1 instead of
                // their index.
                battleKittenGO.transform.position = battleKitten.OriginalPos + Vector3.forward * preBattlePositionHide;
                battleKitten.OriginalRot = 180;
                battleKitten.transform.rotation = Quaternion.Euler(0, 180, 0);
                kittenIdOrder = -1;

                BuildHudFor<EnemyKittenHudView>(kitten, viewOrder, isEnemy);



            }


            battleKitten.Kitten = kitten;
            battleKitten.BattleStarted(kittenIdOrder);
            battleKitten.SnapToRotation(battleKitten.OriginalRot);
            return battleKitten;
        }

        /// <summary>
        /// Only slots 0 to 3 have a serialized HUD, so a team's HUD can show at most four kittens.
        /// </summary>
        private void BuildHudFor<T>(IBattleKitten kitten, int order, bool isEnemy)
        {
            KittenHudView kittenHudView = null;
            if (isEnemy)
            {
                switch (order)
                {
                    case 0:
                        kittenHudView = EnemyKittenHudView_1;
                        break;
                    case 1:
                        kittenHudView = EnemyKittenHudView_2;
                        break;
                    case 2:
                        kittenHudView = EnemyKittenHudView_3;
                        break;
                    case 3:
                        kittenHudView = EnemyKittenHudView_4;
                        break;
                }
            }
            else
            {
                switch (order)
                {
                    case 0:
                        kittenHudView = PlayerKittenHudView_1;
                        break;
                    case 1:
                        kittenHudView = PlayerKittenHudView_2;
                        break;
                    case 2:
                        kittenHudView = PlayerKittenHudView_3;
                        break;
                    case 3:
                        kittenHudView = PlayerKittenHudView_4;
                        break;
                }
            }
            kittenHudView.gameObject.SetActive(true);
            kittenHudView.Kitten = kitten;
            kittenHudView.Slot = order;
            kittenHudView.Redraw();
        }

        /// <summary>
        /// Spreads total items evenly around zero: with total 4 and spacing 8.25, i = 0..3 gives
        /// -12.375, -4.125, 4.125 and 12.375.
        /// </summary>
        private float GetSpacedPosition(int i, int total, float spacing)
        {
            float positionStart = 0;
            positionStart = i * spacing - (spacing * total * .5f) + (spacing * .5f);
            return positionStart;
        }

        /// <summary>
        /// viewOrder maps a team index to a screen slot: with four kittens it is [0, 2, 3, 1], so
        /// IndexOf sends kitten 1 to slot 3, kitten 2 to slot 1 and kitten 3 to slot 2; with three
        /// it sends kitten 1 to slot 2.
        /// </summary>
        private IEnumerator SpawnTeam(string teamPrefix, IBattleTeam team, bool isEnemy = false)
        {
            yield return new WaitForSeconds(.5f);

            List<int> viewOrder = new List<int>();
            if (team.Kittens.Count > 0)
            {
                viewOrder.Add(0);
            }
            if (team.Kittens.Count > 2)
            {
                viewOrder.Add(2);
            }
            if (team.Kittens.Count > 3)
            {
                viewOrder.Add(3);
            }
            if (team.Kittens.Count > 1)
            {
                viewOrder.Add(1);
            }


            int i = 0;
            List<BattleKittenView> kittenViews = new List<BattleKittenView>();
            foreach (var kitten in team.Kittens)
            {
                // The same slot picks both the x position and the HUD, so a kitten's HUD matches
                // its place on screen.
                BattleKittenView kv = InitiateKittenView(teamPrefix, kitten, isEnemy, i, team.Kittens.Count, team.IsKittenInFront(kitten), viewOrder.IndexOf(i));
                kittenViews.Add(kv);
                kitten.Id = i; i++;
            }

            // Reordering by slot (0, 2, 3, 1) makes the intro animations run left to right, one
            // every 0.25 s.
            List<BattleKittenView> orderedKittenViews = new List<BattleKittenView>();
            if (kittenViews.Count > 0)
            {
                orderedKittenViews.Add(kittenViews[0]);
            }
            if (kittenViews.Count > 2)
            {
                orderedKittenViews.Add(kittenViews[2]);
            }
            if (kittenViews.Count > 3)
            {
                orderedKittenViews.Add(kittenViews[3]);
            }
            if (kittenViews.Count > 1)
            {
                orderedKittenViews.Add(kittenViews[1]);
            }


            //Animate stuff
            foreach (var kv in orderedKittenViews)
            {
                kv.RunIntroAnimation();
                yield return new WaitForSeconds(.25f);
            }
            // The closing wait lets the last intro finish before a caller waiting on this
            // coroutine continues.
            yield return new WaitForSeconds(2f);
        }

        /// <summary>
        /// The two coroutines run side by side: the intro signal fires after 3.3 s whether or not
        /// the teams have finished spawning.
        /// </summary>
        private void ShowBattleStartWith(IBattleTeam playerTeam, IBattleTeam enemyTeam)
        {
            WaveNumber = 1;
            PlayerKittenHudView_1.Visible = false;
            PlayerKittenHudView_2.Visible = false;
            PlayerKittenHudView_3.Visible = false;
            PlayerKittenHudView_4.Visible = false;

            EnemyKittenHudView_1.Visible = false;
            EnemyKittenHudView_2.Visible = false;
            EnemyKittenHudView_3.Visible = false;
            EnemyKittenHudView_4.Visible = false;

            StartCoroutine(MoveCameraForIntro(playerTeam, enemyTeam));
            StartCoroutine(WaitAndInitiateBattle());
        }

        private IEnumerator WaitAndInitiateBattle()
        {
            EnterBattleAnimator.enabled = true;
            EnterBattleAnimator.Play("Enter");
            yield return new WaitForSeconds(3.3f);
            SignalFinishedIntro.Dispatch();
        }

        /// <summary>
        /// WaveNumber goes up before the spawn, so the second wave loads its "Wave 2 Enemy " views.
        /// The intro signal fires only once the camera move and the whole spawn, waits included,
        /// are done.
        /// </summary>
        private IEnumerator CoroutineMoveToNextWave(IBattleTeam team)
        {
            EnemyKittenHudView_1.Visible = false;
            EnemyKittenHudView_2.Visible = false;
            EnemyKittenHudView_3.Visible = false;
            EnemyKittenHudView_4.Visible = false;

            BattleCentre += Vector3.forward * Constants.Battle.DistanceToNextWave;
            WaveNumber++;
            yield return StartCoroutine(MoveCameraForWave());

            yield return StartCoroutine(SpawnTeam("Wave " + WaveNumber + " Enemy ", team, true));
            SignalFinishedIntro.Dispatch();

            // Reaching the third wave raises a tutorial check.
            if (WaveNumber == 3)
            {
                SignalCheck_Tutorial_2_1.Dispatch();
            }
        }

        public void AutoCollectHearts(float collectDelay)
        {
            StartCoroutine(RoutineAutoCollectHeartsDelay(collectDelay));

        }

        private IEnumerator RoutineAutoCollectHeartsDelay(float collectDelay)
        {

            yield return new WaitForSeconds(collectDelay);
            StartCoroutine(RoutineAutoCollectHearts());
        }

        /// <summary>
        /// Collects the first heart still tagged "Heart" every 0.15 s and stops once a search finds
        /// none.
        /// </summary>
        private IEnumerator RoutineAutoCollectHearts()
        {
            bool collectingHearts = true;
            while (collectingHearts)
            {
                GameObject[] allHearts = GameObject.FindGameObjectsWithTag("Heart");
                if (allHearts == null)
                {
                    collectingHearts = false;
                }
                else
                {
                    if (allHearts.Length > 0)
                    {
                        HeartPickup heartPickup = allHearts[0].GetComponent<HeartPickup>();
                        BFDebug.AssertNotNull(heartPickup);
                        heartPickup.Collect();
                    }
                    else
                    {
                        collectingHearts = false;
                    }
                }
                yield return new WaitForSeconds(.15f);

            }
        }

        public void SetVisibilityOfAllHearts(bool visible)
        {
            GameObject[] allHearts = GameObject.FindGameObjectsWithTag("Heart");
            foreach (GameObject heart in allHearts)
            {
                heart.GetComponent<Pickup>().SetVisibility(visible);
            }
        }

        public void DestroyAllHearts()
        {
            GameObject[] allHearts = GameObject.FindGameObjectsWithTag("Heart");
            GameObject[] heartsToDestroy = (GameObject[])allHearts.Clone();
            for (int i = 0; i < allHearts.Length; i++)
            {
                Destroy(heartsToDestroy[i].gameObject);
            }
        }

        //Camera
        private IEnumerator MoveCameraForIntro(IBattleTeam playerTeam, IBattleTeam enemyTeam)
        {
            // The enemy team and the player team spawn 1.3 s into the intro camera, while the
            // camera eases to its default view over 0.8 s.
            Cam.StartIntroCam();
            yield return new WaitForSeconds(1.3f);

            Cam.SetToDefaultView(.8f);
            StartCoroutine(SpawnTeam("Wave 1 Enemy ", enemyTeam, true));
            StartCoroutine(SpawnTeam("Player Kitten ", playerTeam, false));
        }

        /// <summary>
        /// Waits 0.75 s, then eases the camera over 0.65 s to the BattleCentre that the caller just
        /// moved.
        /// </summary>
        private IEnumerator MoveCameraForWave()
        {
            yield return new WaitForSeconds(.75f);
            Cam.Centre = BattleCentre;
            Cam.SetToDefaultView(.65f);
        }

        /// <summary>
        /// Creates DamageNumberTotal containers under the canvas once, so later damage numbers
        /// reuse them.
        /// </summary>
        private void InitializeDamageNumbers()
        {
            DamageNumberContainers = new List<DamageNumberContainer>();
            for (int i = 0; i < DamageNumberTotal; i++)
            {
                var dncGO = GameObjectsFactory.InstantiatePrefab(Path.ForUIPrefab("Damage Number Container"));
                // The scale is set back to one after moving under the canvas.
                dncGO.transform.SetParent(TheCanvasRect.transform);
                dncGO.transform.localScale = Vector3.one;

                var dnc = dncGO.GetComponent<DamageNumberContainer>();
                dnc.Initiate(Cam, TheCanvasRect, GameObjectsFactory);
                DamageNumberContainers.Add(dnc);
            }


        }
    }
}
