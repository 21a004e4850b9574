/*
 * Drives the location details screen. Initialize fills the static parts from the assigned
 * LocationDef: name, energy cost, hero energy, and enemy and loot portraits. It caches the world's
 * location entity only if that location is unlocked. Every frame, Update refreshes what can
 * change: stars, chances left, the reset countdown and whether Play is enabled. Play spends
 * nothing itself; it either opens team configuration for this location or raises the energy-needed
 * signal.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class LocationInfoView : ScreenView
	{
        // Editor Set
        [SerializeField] private Animator SlideAnimator;

        [SerializeField] private BFLabel LocationNameLabel;
        [SerializeField] private BFLabel EnergyLabel;

        [SerializeField] private SmallKittenHudView[] EnemiesPortraits;

		[SerializeField] private SmallLootPortraitView[] LootPortraits;

        [SerializeField] private BFLabel SecondsUntilAbleToPlayLabel;
        [SerializeField] private BFLabel ChancesLabel;

        [SerializeField] private BFSprite Star1BG;
        [SerializeField] private BFSprite Star2BG;
        [SerializeField] private BFSprite Star3BG;

        [SerializeField] private BFSprite Star1;
        [SerializeField] private BFSprite Star2;
        [SerializeField] private BFSprite Star3;

        [SerializeField] private BFButton PlayButton;
        [SerializeField] private Text CostLabel; 

        [Inject]
        public IBattleCam BattleCam { get; set; }

        /// <summary>
        /// Assigned by OpenLocationInfoCommand on the view returned by Screen.Open; Initialize
        /// asserts it is not null.
        /// </summary>
        public LocationDef LocationDef { get; set; }

        /// <summary>
        /// The world's entity for this location; it stays null for a locked location, and Update
        /// then hides stars and chances and disables Play.
        /// </summary>
        private ILocation Location { get; set; }

        private bool NeedsToResetChances { get; set; }

		[Inject]
		public Evvoto.Framework.IScreen Screen { get; set; }

		[Inject]
		public ILootFactory Factory { get; set; }

        [Inject]
        public Evvoto.Framework.IEntitiesFactory EntitiesFactory { get; set; }

		[Inject]
		public IWorld World { get; set; }
		[Inject]
		public IBank Bank { get; set; }
		[Inject]
		public IHero Hero { get; set; }

		[Inject]
		public RegionSignals.LocationInfo.ConfigureTeamButtonTapped ConfigureTeamTapped { get; set; }
		[Inject]
		public RegionSignals.LocationInfo.Closed LocationInfoClosedSignal { get; set; }
		[Inject]
		public RegionSignals.LocationInfo.Opened LocationInfoOpenedSignal { get; set; }

		[Inject]
		public MerchantSignals.EnergyNeeded EnergyNeededSignal { get; set; }


        public void Initialize()
        {
            BFDebug.AssertNotNull(Hero);
            BFDebug.AssertNotNull(World);
            BFDebug.AssertNotNull(Bank);

            BFDebug.AssertNotNull(LocationDef);

            BFDebug.AssertNotNull(LocationNameLabel);
            BFDebug.AssertNotNull(EnergyLabel);
            BFDebug.AssertNotNull(EnemiesPortraits);
			BFDebug.AssertNotNull(LootPortraits);

            BFDebug.AssertNotNull(Star1BG);
            BFDebug.AssertNotNull(Star2BG);
            BFDebug.AssertNotNull(Star3BG);

            BFDebug.AssertNotNull(Star1);
            BFDebug.AssertNotNull(Star2);
            BFDebug.AssertNotNull(Star3);

            BFDebug.AssertNotNull(PlayButton);

            UpdateLocationDefInfo();


            // Only unlocked locations have a world entity, so for locked ones Location stays null.
            if(World.HasUnlockedLocationWithCode((uint)LocationDef.Code))
            {
                Location = World.LocationWithCode((uint)LocationDef.Code);
            }

			LocationInfoOpenedSignal.Dispatch(LocationDef);
        }

		public override void Close ()
		{
			base.Close();
			// Closed fires after the base close and carries the same definition that the opened
			// signal sent.
			LocationInfoClosedSignal.Dispatch(LocationDef);
		}

        public void Play()
        {
            // Compares against the entity's energy cost, while the cost label shows the
            // definition's cost; Location must be non-null here, and Update disables the Play
            // button whenever it is null.
            if (Hero.Energy >= Location.EnergyCost)
            {
                ConfigureTeamTapped.Dispatch(this);
                World.CurrentLocation = World.LocationWithCode((uint)LocationDef.Code);
                Screen.Open<ConfigureTeamView>();
            }
            else
            {
				EnergyNeededSignal.Dispatch();
            }
        }

        protected override void Update()
        {
            base.Update();

            UpdateLocationInfo();
        }

        void UpdateLocationInfo()
        {
            if (Location != null)
            {
                UpdateTimeToPlay();

                // Elite locations show earned stars and chances: Stars = 2 lights Star1 and Star2
                // and hides Star3. The star backgrounds are left unchanged in this branch.
                if (Location.IsElite)
                {
                    Star1.Visible = Location.Stars >= 1u;
                    Star2.Visible = Location.Stars >= 2u;
                    Star3.Visible = Location.Stars >= 3u;

                    ChancesLabel.Visible = true;
                    // The format gets chances left and the maximum, for example 2 left out of
                    // Constants.Location.MaxChances.
                    ChancesLabel.Text = string.Format(Language.Get("location.chances.left"), Location.ChancesLeft, Constants.Location.MaxChances);
                }
                else
                {
                    Star1BG.Visible = false;
                    Star2BG.Visible = false;
                    Star3BG.Visible = false;

                    Star1.Visible = false;
                    Star2.Visible = false;
                    Star3.Visible = false;

                    ChancesLabel.Visible = false;
                }

                // Play is enabled only while chances remain, for elite and normal locations alike.
                PlayButton.IsEnabled = (Location.ChancesLeft != 0);

            }
            else
            {
                // A locked location shows no stars, chances or countdown and cannot be played.
                Star1BG.Visible = false;
                Star2BG.Visible = false;
                Star3BG.Visible = false;

                Star1.Visible = false;
                Star2.Visible = false;
                Star3.Visible = false;

                PlayButton.IsEnabled = false;

                ChancesLabel.Visible = false;
                SecondsUntilAbleToPlayLabel.Visible = false;
            }
        }

        void UpdateTimeToPlay()
        {
            // A location below its maximum chances is waiting for a reset.
            bool locationIsResetable = Location.HasMaxChancesLeft == false;

			// When the countdown hits zero and a reset is pending, chances are restored and the
			// label keeps its last text. Otherwise the label gets an HH:MM:SS countdown, even with
			// no reset pending, but stays hidden in that case.
			if(Location.SecondsUntilChancesAreReset == 0u && locationIsResetable)
			{
				Location.ResetChancesLeft();
			}
			else
			{
				SecondsUntilAbleToPlayLabel.Text = Language.Get("location.reset.in").AppendFormatHHMMSS(Location.SecondsUntilChancesAreReset);
			}

            SecondsUntilAbleToPlayLabel.Visible = locationIsResetable;     
        }

		void UpdateLocationDefInfo()
		{        
            // These values are read once at Initialize and not refreshed by Update; the energy
            // label reads, for example, "7 / 20".
            CostLabel.text = LocationDef.EnergyCost.ToString();
            LocationNameLabel.Text = LocationDef.Name;
            EnergyLabel.Text = Hero.Energy + " / " + Hero.MaxEnergy;

			// Every enemy portrait is hidden first, so slots beyond the enemy count stay empty.
			foreach(SmallKittenHudView kittenHud in EnemiesPortraits)
			{
				kittenHud.Visible = false;
			}
            
            int index = 0;
            var localizedEnemies = new System.Collections.Generic.List<IKittenInfo>(LocationDef.Enemies);
            var orderedEnemies = localizedEnemies.OrderBy(x => x.Level);
			// Enemies fill portraits in definition order, and the first is marked as the boss;
			// there must be at least as many portraits as enemies, or EnemiesPortraits[index] runs
			// past the array.
			foreach (IKittenInfo enemyDef in localizedEnemies)
			{
				SmallKittenHudView kittenHud = EnemiesPortraits[index];
				kittenHud.Visible = true;
				kittenHud.IsBossPortrait = (index == 0);
				kittenHud.UpdateWithKittenInfo(enemyDef);

				++index;
			}

			foreach(SmallLootPortraitView lootPortrait in LootPortraits)
			{
				lootPortrait.Visible = false;
			}

			index = 0;
            var localizedLoots = Factory.CalculateLootsWithCodes(LocationDef.LootCodes, false);
            // Loots fill portraits the same way, so each loot needs a portrait slot at its index;
            // the assertion expects at most five.
            BFDebug.Assert(localizedLoots.Count <= 5);
			foreach (ILoot loot in localizedLoots)
			{
				SmallLootPortraitView lootPortrait = LootPortraits[index];
				lootPortrait.Visible = true;
				lootPortrait.UpdateWithLoot(loot);

				++index;
			}
		}
	}
}
