/*
 * Runs the home screen. Start shows the treasure chest from the merchant's subscription flag and
 * keeps re-checking it every second. Start also gates the missions button on hero level and fades
 * out any loading or region screen objects held in the cross-scene container. Initialize, called
 * by the mediator, starts the home music, keeps the device awake and, after 0.4 seconds,
 * dispatches EnterHome with this view. Button handlers dispatch the matching signals, and
 * AnimateOut plays the exit transition before destroying the loading screen object.
 */
using UnityEngine;
using Evvoto.Framework;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using System.Collections;

namespace Evvoto.KittensTwo
{
    public class HomeView : ScreenView
    {
        [SerializeField] Animator TransitionAnimator;
        [SerializeField] BFSprite TreasureChest;
        [SerializeField] BFButton MerchantBtn;
        [SerializeField] BFButton TreasureBtn;
        [SerializeField] BFButton MissionsBtn;
        [SerializeField] RectTransform MissionsBlocked;
        [SerializeField] BFSprite TreasureNotification;


        [Inject] public IHero Hero { get; set; }
        [Inject] public HomeSignals.MerchantButtonTapped MerchantButtonTapped { get; set; }
        [Inject] public ScenesSignals.OpenSceneSignal OpenSceneSignal { get; set; }
        [Inject] public HomeSignals.EnterHome EnterHomeSignal { get; set; }
        [Inject] public MenuSignals.OpenMissions OpenMissionsSignal { get; set; }

        [Inject] public IMessagePopup MessagePopup { get; set; }
        [Inject] public IScreen Screen { get; set; }

        [Inject] public ScenesSignals.OpenRegionScene SignalOpenRegionScene { get; set; }

        [Inject] public ICrossScenesGameObjectContainer CrossScenesContainer { get; set; }
        [Inject] public MerchantSignals.ClaimDailyRewardButtonTapped ClaimButtonTapped { get; set; }

        [Inject] public TutorialSignals.PreloadTestAllKittens PreloadTestAllKittensSignal { get; set; }
        [Inject] public IMerchant Merchant { get; set; }

        [Inject] public IScreen ChestNotReadyScreen { get; set; }

        /// <summary>
        /// Reschedules itself one second later on each call, so chest visibility keeps following
        /// HasPurchasedSubscriptionChest without a per-frame check.
        /// </summary>
        private void UpdateTreasureChest()
        {
            TreasureChest.Visible = Merchant.HasPurchasedSubscriptionChest;
            Invoke("UpdateTreasureChest",1);
        
        }

        protected override void Start()
        {
            base.Start();

            UpdateTreasureChest();
            Invoke("UpdateTreasureChest", 1);


            // Missions unlock at hero level 10: at level 9 the button is disabled and the blocked
            // overlay is shown; at level 10 it is the reverse.
            MissionsBtn.IsEnabled = Hero.Level >= 10;
            MissionsBlocked.gameObject.SetActive(Hero.Level < 10);

            // Open transition from home
            if (CrossScenesContainer.HasGameObjectWithKey("Loading Screen"))
            {
                GameObject loadingScene = CrossScenesContainer.GameObjectWithKey("Loading Screen");
                LoadingView loadingView = loadingScene.GetComponent<LoadingView>();
                loadingView.FadeOutAndDestroy();
            }

            // A region screen object held in the container is faded out and destroyed the same way
            // as the loading screen.
            if (CrossScenesContainer.HasGameObjectWithKey("Region Screen"))
            {
                GameObject regionScene = CrossScenesContainer.GameObjectWithKey("Region Screen");
                RegionView regionView=regionScene.GetComponent<RegionView>();
                regionView.FadeOutAndDestroy();
            }
        }

        public void Initialize()
		{
			Invoke ("PostInit", 0.4f);
            SoundPlayer.PlayMusicWithName("home");
            // NeverSleep keeps the device screen from dimming while home is shown.
            UnityEngine.Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}

        public void PostInit()
        {
            EnterHomeSignal.Dispatch(this);
        }

        protected override void Update()
        {
            base.Update();
            // Checked every frame: the notification appears only when the daily reward countdown
            // has reached zero.
            TreasureNotification.Visible = Merchant.SecondsUntilDailyRewardIsReady == 0;
        }

        /// <summary>
        /// Empty overrides: the home screen plays no opening sound and ignores the back button.
        /// </summary>
        public override void PlayOpeningSound()
        {
            
        }

        public override void BackButtonPushed()
        {

		}

		public void AnimateOut () {

			StartCoroutine (GoOut ());
		}

		IEnumerator GoOut() {

            // START TRASITION ANIMATION
			BFDebug.AssertNotNull(TransitionAnimator);
			TransitionAnimator.enabled = true;
			// Waits one second after starting "Out" so the animation plays before the loading
			// screen object is destroyed.
			TransitionAnimator.Play ("Out");

			// WAIT
			yield return new WaitForSeconds (1f);

            // DESTROY BLACK TRANSITION SCREEN
            CrossScenesContainer.DestroyObjectWithKey("Loading Screen");
        }

        public void ClaimReward()
        {
            // When the reward is not ready, the chest-not-ready popup opens instead of dispatching
            // the claim.
            if (Merchant.IsDailyRewardReady)
            {
                ClaimButtonTapped.Dispatch();
            }
            else
            {
                ChestNotReadyScreen.Open<ChestNotReadyPopupView>();
            }
        }

        public void OpenMerchant()
        {
			MerchantButtonTapped.Dispatch ();
        }

		public void OpenMissions()
		{
			OpenMissionsSignal.Dispatch();
		}

		public void OpenAdventureMode()
		{
			SignalOpenRegionScene.Dispatch ();
		}
	
	}
}
