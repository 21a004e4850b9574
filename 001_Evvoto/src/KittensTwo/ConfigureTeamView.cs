/*
 * Lets the player browse unlocked kittens in a table of five per row, filter them by main stat,
 * see the four-slot adventure team, and then dispatch the signal that opens a campaign-mode
 * battle. Initialize must run first: it sets the table's data source and fills Kittens, which the
 * table callbacks, the filters and TeamUpdated all read. Each filter replaces Kittens, sorts it,
 * scrolls to the top, reloads the table and recolors the filter buttons so the chosen one is
 * opaque. TeamUpdated is the refresh point after the team changes: it redraws the team HUDs, the
 * confirm button and the table's in-team flags.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using Tacticsoft;
using strange.extensions.signal.impl;
using System.Collections.Generic;
using System.Linq;
using Evvoto.Framework;


namespace Evvoto.KittensTwo
{
    public class ConfigureTeamView : ScreenView, ITableViewDataSource
    {
        #region Shortcuts

        [SerializeField]
        protected SmallKittenHudView TeamKitten1HudView;
        [SerializeField]
        protected SmallKittenHudView TeamKitten2HudView;
        [SerializeField]
        protected SmallKittenHudView TeamKitten3HudView;
        [SerializeField]
        protected SmallKittenHudView TeamKitten4HudView;
        [SerializeField]
        private TableView KittensTableView;
        [SerializeField]
        private BFButton ConfirmButton;
        [SerializeField]
        private Button AllBtn;
        [SerializeField]
        private Button StrengthBtn;
        [SerializeField]
        private Button AgilityBtn;
        [SerializeField]
        private Button FortitudeBtn;
        [SerializeField]
        private Button IntellectBtn;


        #endregion

        #region Properties

        [Inject]
        public IHero Hero { get; set; }
        [Inject]
        public IViewFactory ViewFactory { get; set; }
        [Inject]
        public RegionSignals.ConfigureTeam.Opened ConfigureTeamOpenedSignal { get; set; }
        [Inject]
        public RegionSignals.ConfigureTeam.PlayButtonTapped PlayButtonTapped { get; set; }
        [Inject]
        public ScenesSignals.OpenBattleInCampaignMode SignalOpenBattleInCampaignMode { get; set; }
        [Inject]
        public ConfigureTeamViewSignals.TeamUpdatedSignal TeamUpdatedSignal { get; set; }

        /// <summary>
        /// The list the table pages through. After FilterAll it is whatever UnlockedKittens
        /// returned; after a stat filter it is a new list built by FindAll.
        /// </summary>
        private List<IKitten> Kittens { get; set; }

        #endregion

        #region Public Operations

        public void Initialize()
        {
            TeamKitten1HudView.ShowLevel = true;
            TeamKitten2HudView.ShowLevel = true;
            TeamKitten3HudView.ShowLevel = true;
            TeamKitten4HudView.ShowLevel = true;

            Kittens = Hero.UnlockedKittens;
            // The data source is set before FilterAll reloads the table, because reloading asks
            // this view for its rows and cells.
            KittensTableView.dataSource = this;
            FilterAll();
            // TeamUpdated runs after Kittens is filled because it also reloads the table, and it
            // draws the four team HUDs from the hero's current team.
            TeamUpdated();

            ConfigureTeamOpenedSignal.Dispatch();
        }

        public void FilterAll()
        {
            // Sort reorders in place whatever list UnlockedKittens returned. The stat filters
            // differ: they sort a fresh list from FindAll.
            Kittens = Hero.UnlockedKittens;
            SortKittens();
            // Scroll is reset to the top before reloading, so the new list is shown from its first
            // row.
            KittensTableView.scrollY = 0;
            KittensTableView.ReloadData();

            // ColorBlock is a struct, so each button's colors are copied, changed and assigned
            // back. Editing the copy alone would change nothing on screen.
            ColorBlock selectedBtn = AllBtn.colors;
            selectedBtn.normalColor = Color.white;
            selectedBtn.highlightedColor = Color.white;
            AllBtn.colors = selectedBtn;

            // One copy of the Strength button's ColorBlock, set to half alpha, is written to all
            // four stat buttons. Their other color fields therefore become the Strength button's
            // values too.
            ColorBlock disabledStatBtn = StrengthBtn.colors;
            disabledStatBtn.normalColor = new Color(1, 1, 1, 0.5f);
            disabledStatBtn.highlightedColor = new Color(1, 1, 1, 0.5f);
            StrengthBtn.colors = disabledStatBtn;
            AgilityBtn.colors = disabledStatBtn;
            FortitudeBtn.colors = disabledStatBtn;
            IntellectBtn.colors = disabledStatBtn;
        }

        public void FilterStrength()
        {
            Filter(KittenStat.Strength);
        }

        public void FilterAgility()
        {
            Filter(KittenStat.Agility);
        }

        public void FilterFortitude()
        {
            Filter(KittenStat.Fortitude);
        }

        public void FilterIntellect()
        {
            Filter(KittenStat.Intellect);
        }

        /// <summary>
        /// Call after any change to the hero's adventure team. Slots 0 and 1 show back kittens and
        /// slots 2 and 3 show front kittens; an empty slot passes null to its HUD.
        /// </summary>
        public void TeamUpdated()
        {
            IKitten kitten1 = AdventureTeamKittenAtIndex(0);
            IKitten kitten2 = AdventureTeamKittenAtIndex(1);
            IKitten kitten3 = AdventureTeamKittenAtIndex(2);
            IKitten kitten4 = AdventureTeamKittenAtIndex(3);

            TeamKitten1HudView.UpdateWithKittenInfo(kitten1);
            TeamKitten2HudView.UpdateWithKittenInfo(kitten2);
            TeamKitten3HudView.UpdateWithKittenInfo(kitten3);
            TeamKitten4HudView.UpdateWithKittenInfo(kitten4);

            // Battle can only be confirmed with at least one kitten in the team.
            ConfirmButton.IsEnabled = Hero.AdventureTeam.AllKittens.Count > 0;
            // Reloading redraws each cell's in-team flags, which come from HasKittenWithInfo.
            KittensTableView.ReloadData();
            TeamUpdatedSignal.Dispatch();
        }

        /// <summary>
        /// The battle signal goes out one second after the screen is hidden. Invoke finds DoConfirm
        /// by its name string, so renaming that method breaks this call without a compile error.
        /// </summary>
        public void Confirm()
        {
            PlayButtonTapped.Dispatch();
            gameObject.SetActive(false);

            Invoke("DoConfirm", 1f);
        }

        public void DoConfirm()
        {
            SignalOpenBattleInCampaignMode.Dispatch();
        }

        public int GetNumberOfRowsForTableView(TableView tableView)
        {
            // Rows are the kitten count divided by five, rounded up. For example, 11 kittens give
            // 1 + 10 / 5 = 3 rows, 10 give 1 + 9 / 5 = 2, and an empty list gives 0.
            return Kittens.Count > 0 ? (1 + (Kittens.Count - 1) / 5) : 0;
        }

        public float GetHeightForRowInTableView(TableView tableView, int row)
        {
            return 56f;
        }

        public TableViewCell GetCellForRowInTableView(TableView tableView, int row)
        {
            // A recycled cell is reused when the table has one; otherwise a new cell comes from
            // the view factory.
            TeamKittenCell c = tableView.GetReusableCell<TeamKittenCell>() as TeamKittenCell;
            c = c == null ? ViewFactory.CreateView<TeamKittenCell>() : c;

            // Row r shows indexes 5r to 5r+4, and past the end KittenAtIndex gives null. With 11
            // kittens, row 2 holds index 10 and four nulls.
            IKitten kitten1 = KittenAtIndex(row * 5);
            IKitten kitten2 = KittenAtIndex(row * 5 + 1);
            IKitten kitten3 = KittenAtIndex(row * 5 + 2);
            IKitten kitten4 = KittenAtIndex(row * 5 + 3);
            IKitten kitten5 = KittenAtIndex(row * 5 + 4);

            // The in-team flag is looked up only for real kittens; empty places get false.
            c.UpdateWithKittens(kitten1, kitten2, kitten3, kitten4, kitten5,
                kitten1 == null ? false : Hero.AdventureTeam.HasKittenWithInfo(kitten1),
                kitten2 == null ? false : Hero.AdventureTeam.HasKittenWithInfo(kitten2),
                kitten3 == null ? false : Hero.AdventureTeam.HasKittenWithInfo(kitten3),
                kitten4 == null ? false : Hero.AdventureTeam.HasKittenWithInfo(kitten4),
                kitten5 == null ? false : Hero.AdventureTeam.HasKittenWithInfo(kitten5)
            );
            return c;
        }

        #endregion

        #region Private Mehods

        /// <summary>
        /// Returns null for any index at or past the end of Kittens, which pads the last table row.
        /// </summary>
        private IKitten KittenAtIndex(int idx)
        {
            IKitten kitten = null;

            if (idx < Kittens.Count)
            {
                kitten = Kittens[idx];
            }

            return kitten;
        }

        /// <summary>
        /// Maps team slots 0 and 1 to BackKittens[0] and [1], and slots 2 and 3 to FrontKittens[0]
        /// and [1]. A slot with no kitten in that list gives null. With one back and two front
        /// kittens, for example, slot 1 is null and slot 3 is FrontKittens[1].
        /// </summary>
        private IKitten AdventureTeamKittenAtIndex(int idx)
        {
            IKitten kitten = null;

            if (idx < 2 && idx < Hero.AdventureTeam.BackKittens.Count)
            {
                kitten = Hero.AdventureTeam.BackKittens[idx];
            }
            else if (idx >= 2 && idx - 2 < Hero.AdventureTeam.FrontKittens.Count)
            {
                kitten = Hero.AdventureTeam.FrontKittens[idx - 2];
            }

            return kitten;
        }

        /// <summary>
        /// Orders by Level, then EvolutionLevel, then PromotionLevel, each highest first, and
        /// breaks full ties by Code in ascending order. A level 5 kitten therefore comes before a
        /// level 4 one whatever their other values.
        /// </summary>
        private void SortKittens()
        {
            Kittens.Sort((k1, k2) =>
            {
                if (k1.Level != k2.Level)
                {
                    return k2.Level.CompareTo(k1.Level);
                }
                else if (k1.EvolutionLevel != k2.EvolutionLevel)
                {
                    return k2.EvolutionLevel.CompareTo(k1.EvolutionLevel);
                }
                else if (k1.PromotionLevel != k2.PromotionLevel)
                {
                    return k2.PromotionLevel.CompareTo(k1.PromotionLevel);
                }
                else
                {
                    return k1.Code.CompareTo(k2.Code);
                }
            });
        }

        /// <summary>
        /// Keeps only unlocked kittens whose definition's MainStat is the chosen stat, then sorts,
        /// scrolls and reloads as FilterAll does.
        /// </summary>
        private void Filter(KittenStat stat)
        {
            Kittens = Hero.UnlockedKittens.FindAll(k => k.Definition.MainStat == stat);
            SortKittens();
            KittensTableView.scrollY = 0;
            KittensTableView.ReloadData();

            // The All button is dimmed to half alpha while a stat filter is on.
            ColorBlock selectedBtn = AllBtn.colors;
            selectedBtn.normalColor = new Color(1, 1, 1, 0.5f);
            selectedBtn.highlightedColor = new Color(1, 1, 1, 0.5f);
            AllBtn.colors = selectedBtn;

            // Each stat button is opaque white only when it matches the chosen stat. Its
            // highlighted color is kept equal to its normal color.
            ColorBlock selectedStatBtn = StrengthBtn.colors;
            selectedStatBtn.normalColor = stat == KittenStat.Strength ? Color.white : new Color(1, 1, 1, 0.5f);
            selectedStatBtn.highlightedColor = selectedStatBtn.normalColor;
            StrengthBtn.colors = selectedStatBtn;

            selectedStatBtn = AgilityBtn.colors;
            selectedStatBtn.normalColor = stat == KittenStat.Agility ? Color.white : new Color(1, 1, 1, 0.5f);
            selectedStatBtn.highlightedColor = selectedStatBtn.normalColor;
            AgilityBtn.colors = selectedStatBtn;

            selectedStatBtn = FortitudeBtn.colors;
            selectedStatBtn.normalColor = stat == KittenStat.Fortitude ? Color.white : new Color(1, 1, 1, 0.5f);
            selectedStatBtn.highlightedColor = selectedStatBtn.normalColor;
            FortitudeBtn.colors = selectedStatBtn;

            selectedStatBtn = IntellectBtn.colors;
            selectedStatBtn.normalColor = stat == KittenStat.Intellect ? Color.white : new Color(1, 1, 1, 0.5f);
            selectedStatBtn.highlightedColor = selectedStatBtn.normalColor;
            IntellectBtn.colors = selectedStatBtn;
        }

        #endregion;


    }
}
