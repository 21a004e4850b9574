/*
 * Mission setup screen, where the player picks kittens from a table of unlocked kittens that are
 * not on a running mission. It shows which mission traits the team covers, the success chance and
 * the reward, and lets the player start the mission. UpdateWithMission must run before Initialize,
 * because it stores the mission that Initialize reads. Every team change goes through OnAssign or
 * a RemoveKitten method, which writes straight into the mission and calls TeamChanged to redraw.
 */
using Evvoto.Framework;
using System.Collections.Generic;
using Tacticsoft;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
    public class MissionConfigView : ScreenView, ITableViewDataSource
	{
        [SerializeField]
        private TableView KittensTableView;
        [SerializeField]
        private Text MissionNameLabel;
        [SerializeField]
        private Text MissionTimeLabel;
        [SerializeField]
        private Text MissionChanceLabel;

        [SerializeField]
        private Image Trait1BG;
        [SerializeField]
        private BFSprite Trait1Icon;
        [SerializeField]
        private BFSprite Trait1CheckIcon;
        [SerializeField]
        private Image Trait2BG;
        [SerializeField]
        private BFSprite Trait2Icon;
        [SerializeField]
        private BFSprite Trait2CheckIcon;
        [SerializeField]
        private Image Trait3BG;
        [SerializeField]
        private BFSprite Trait3Icon;
        [SerializeField]
        private BFSprite Trait3CheckIcon;
        [SerializeField]
        private Image Trait4BG;
        [SerializeField]
        private BFSprite Trait4Icon;
        [SerializeField]
        private BFSprite Trait4CheckIcon;

        [SerializeField]
        private BFSprite BGKitten1;
        [SerializeField]
        private BFSprite BGKitten2;
        [SerializeField]
        private BFSprite BGKitten3;
        [SerializeField]
        private SmallKittenHudView KittenHud1;
        [SerializeField]
        private SmallKittenHudView KittenHud2;
        [SerializeField]
        private SmallKittenHudView KittenHud3;

        [SerializeField]
        private BFSprite LootSprite1;
        [SerializeField]
        private Text LootText;
        [SerializeField]
        private BFSprite LootSprite2;
        [SerializeField]
        private Text CoinsQttyLabel;

        [SerializeField]
        private BFButton StartBtn;

        [Inject]
        public ILootFactory LootFactory { get; set; }
        [Inject]
        public IHero Hero { get; set; }
        [Inject]
        public IMissions Missions { get; set; }
        [Inject]
        public IViewFactory ViewFactory { get; set; }
        [Inject]
        public MissionsViewSignals.StartAvailableMission StartMissionSignal { get; set; }

        /// <summary>
        /// The mission being configured. Team changes are written directly into its three kitten
        /// slots, and Close clears them.
        /// </summary>
        private IMission Mission { get; set; }
        /// <summary>
        /// Unlocked kittens that are not on any in-progress mission. This is the table's data; it
        /// is built once in Initialize and is not rebuilt when the team changes.
        /// </summary>
        private List<IKitten> Kittens;

        public void Initialize()
        {
            // The list must exist before TeamChanged reloads the table, because the reload reads
            // the row count from Kittens.
            FilterAvailableKittens();

            KittensTableView.dataSource = this;
            // Sets the initial trait checks, chance, colour and start button from whatever kittens
            // the mission already holds.
            TeamChanged();

            List<ILoot> loots = LootFactory.CalculateLootsWithCodes(Mission.Definition.RewardDef.Drops, false);

            // Debug check that the drops yield exactly one loot or that the reward carries catnip.
            BFDebug.Assert(loots.Count == 1 || Mission.Definition.RewardDef.Catnip > 0);

            // Only the first loot's icon is shown. With no loot, the catnip icon and the catnip
            // amount are shown instead.
            if (loots.Count > 0)
            {
                LootSprite1.ReloadWithName(loots[0].IconName);
                LootText.text = string.Empty;
            }
            else
            {
                LootSprite1.ReloadWithName("bk_icon_catnip_sm");
                LootText.text = Mission.Definition.RewardDef.Catnip.ToString();
            }

            // The coin icon and amount are set only when the reward includes coins; otherwise the
            // second reward slot is left as it is.
            if(Mission.Definition.RewardDef.Coins > 0)
            {
                LootSprite2.ReloadWithName("bk_icon_coins");
                CoinsQttyLabel.text = Mission.Definition.RewardDef.Coins.ToString();
            }
            
            // The extra team backgrounds follow the team size. For example, a mission for 2
            // kittens shows background 2 and hides background 3; slot 1's background is never
            // changed.
            BGKitten2.gameObject.SetActive(Mission.Definition.NumberOfKittens > 1);
            BGKitten3.gameObject.SetActive(Mission.Definition.NumberOfKittens > 2);
        }

        public void UpdateWithMission(IMission mission)
        {
            this.Mission = mission;

            BFDebug.AssertNotNull(this.Mission);

            MissionNameLabel.text = Language.Get("MissionName_" + this.Mission.Code);

            // The duration is treated as minutes and shown in whole hours when it reaches 60. For
            // example, 120 gives hr 2 and "2 hr", while 45 gives hr 0 and "45 min". A value such
            // as 90 shows "1 hr" and trips the debug assert, because it is not a multiple of 60.
            int hr = this.Mission.Definition.Duration / 60;
            int min = this.Mission.Definition.Duration;

            if(hr > 0)
            {
                MissionTimeLabel.text = Language.Get("Duration") + " " + hr + " hr";
                BFDebug.Assert(min % 60 == 0);
            }
            else
            {
                MissionTimeLabel.text = Language.Get("Duration") + " " + min + " min";
            }

            // Each of the three positive trait slots, and the negative slot, is shown with its
            // icon only when its trait id is above zero.
            if (Mission.Definition.PossitiveTrait1 > 0)
            {
                Trait1BG.gameObject.SetActive(true);
                Trait1Icon.ReloadWithName(Mission.Definition.PossitiveTrait1Def.IconName);
            }
            else
            {
                Trait1BG.gameObject.SetActive(false);
            }

            if (Mission.Definition.PossitiveTrait2 > 0)
            {
                Trait2BG.gameObject.SetActive(true);
                Trait2Icon.ReloadWithName(Mission.Definition.PossitiveTrait2Def.IconName);
            }
            else
            {
                Trait2BG.gameObject.SetActive(false);
            }

            if (Mission.Definition.PossitiveTrait3 > 0)
            {
                Trait3BG.gameObject.SetActive(true);
                Trait3Icon.ReloadWithName(Mission.Definition.PossitiveTrait3Def.IconName);
            }
            else
            {
                Trait3BG.gameObject.SetActive(false);
            }

            if (Mission.Definition.NegativeTrait > 0)
            {
                Trait4BG.gameObject.SetActive(true);
                Trait4Icon.ReloadWithName(Mission.Definition.NegativeTraitDef.IconName);
            }
            else
            {
                Trait4BG.gameObject.SetActive(false);
            }

            // All three team slots start hidden with no level; OnAssign shows each slot as a
            // kitten fills it.
            KittenHud1.ShowLevel = false;
            KittenHud2.ShowLevel = false;
            KittenHud3.ShowLevel = false;

            KittenHud1.gameObject.SetActive(false);
            KittenHud2.gameObject.SetActive(false);
            KittenHud3.gameObject.SetActive(false);
        }

        /// <summary>
        /// Toggles a kitten. If the mission already holds it, the slot holding it is cleared.
        /// Otherwise the kitten goes into the first free slot, checked in the order 1, 2, 3, where
        /// slots 2 and 3 are open only if NumberOfKittens exceeds 1 and 2. For example, with
        /// NumberOfKittens 2 and slot 1 filled, the kitten goes to slot 2; with both slots filled,
        /// it is ignored.
        /// </summary>
        public void OnAssign(IKitten kitten)
        {
            if (Mission.ContainsKitten(kitten))
            {
                if (Mission.Kitten1 == kitten)
                {
                    RemoveKitten1();
                }
                else if (Mission.Kitten2 == kitten)
                {
                    RemoveKitten2();
                }
                else if (Mission.Kitten3 == kitten)
                {
                    RemoveKitten3();
                }
            }
            else
            {
                if (Mission.Kitten1 == null)
                {
                    Mission.Kitten1 = kitten;
                    KittenHud1.gameObject.SetActive(true);
                    KittenHud1.UpdateWithKittenInfo(kitten);
                }
                else if(Mission.Kitten2 == null && Mission.Definition.NumberOfKittens > 1)
                {
                    Mission.Kitten2 = kitten;
                    KittenHud2.gameObject.SetActive(true);
                    KittenHud2.UpdateWithKittenInfo(kitten);
                }
                else if(Mission.Kitten3 == null && Mission.Definition.NumberOfKittens > 2)
                {
                    Mission.Kitten3 = kitten;
                    KittenHud3.gameObject.SetActive(true);
                    KittenHud3.UpdateWithKittenInfo(kitten);
                }
            }

            // Runs even when nothing was added. On a removal it runs a second time, since each
            // RemoveKitten method already calls TeamChanged.
            TeamChanged();
        }

        /// <summary>
        /// Closing without starting clears the whole team from the mission, so no kittens stay
        /// assigned to it.
        /// </summary>
        public override void Close()
        {
            this.Mission.Kitten1 = null;
            this.Mission.Kitten2 = null;
            this.Mission.Kitten3 = null;
            
            base.Close();
        }

        public void StartMission()
        {
            StartMissionSignal.Dispatch(this.Mission);

            // Calls base.Close rather than this class's Close, so the team dispatched with the
            // start signal is not cleared from the mission.
            base.Close();
        }

        /// <summary>
        /// Hides slot 1, clears it in the mission and redraws; RemoveKitten2 and RemoveKitten3 do
        /// the same for their own slots.
        /// </summary>
        public void RemoveKitten1()
        {
            this.KittenHud1.gameObject.SetActive(false);
            this.Mission.Kitten1 = null;
            TeamChanged();
        }

        public void RemoveKitten2()
        {
            this.KittenHud2.gameObject.SetActive(false);
            this.Mission.Kitten2 = null;
            TeamChanged();
        }

        public void RemoveKitten3()
        {
            this.KittenHud3.gameObject.SetActive(false);
            this.Mission.Kitten3 = null;
            TeamChanged();
        }

        /// <summary>
        /// Keeps a kitten unless some in-progress mission contains it, preserving the order of
        /// Hero.UnlockedKittens.
        /// </summary>
        private void FilterAvailableKittens()
        {
            Kittens = new List<IKitten>();

            foreach(IKitten each in Hero.UnlockedKittens)
            {
                //Filter kittens in progress
                IKitten k = each;
                bool isInProgress = Missions.InProgresssMissions.Find(m => m.ContainsKitten(k)) != null;

                if (!isInProgress)
                {
                    Kittens.Add(k);
                }
            }
        }

        private void TeamChanged()
        {            
            // Reloading the table calls GetCellForRowInTableView again, which refreshes each row's
            // selected overlay from the mission's current team.
            this.KittensTableView.ReloadData();

            // The assigned kittens in slot order; positive-trait matching removes kittens from
            // this list as it goes.
            List<IKitten> selectedKittens = new List<IKitten>();

            if (Mission.Kitten1 != null)
            {
                selectedKittens.Add(Mission.Kitten1);
            }

            if (Mission.Kitten2 != null)
            {
                selectedKittens.Add(Mission.Kitten2);
            }

            if (Mission.Kitten3 != null)
            {
                selectedKittens.Add(Mission.Kitten3);
            }

            //Check Traits
            IKitten possitiveT1 = selectedKittens.Find(k => k.Definition.Trait1Def == Mission.Definition.PossitiveTrait1Def);

            // Each positive trait is matched against a kitten's first trait, and a kitten that
            // matches is removed so it cannot cover a second positive trait. For example, if slots
            // 1 and 2 both need trait A and only one kitten has A, only slot 1 gets its check
            // icon.
            if (possitiveT1 != null)
            {
                Trait1CheckIcon.gameObject.SetActive(true);
                selectedKittens.Remove(possitiveT1);
            }
            else
            {
                Trait1CheckIcon.gameObject.SetActive(false);
            }

            // Slots 2 and 3 are evaluated only when the mission has that trait; otherwise their
            // check icon is left alone, and UpdateWithMission has already hidden the slot.
            if (Mission.Definition.PossitiveTrait2 > 0)
            {
                IKitten possitiveT2 = selectedKittens.Find(k => k.Definition.Trait1Def == Mission.Definition.PossitiveTrait2Def);

                if (possitiveT2 != null)
                {
                    Trait2CheckIcon.gameObject.SetActive(true);
                    selectedKittens.Remove(possitiveT2);
                }
                else
                {
                    Trait2CheckIcon.gameObject.SetActive(false);
                }
            }

            if (Mission.Definition.PossitiveTrait3 > 0)
            {
                IKitten possitiveT3 = selectedKittens.Find(k => k.Definition.Trait1Def == Mission.Definition.PossitiveTrait3Def);

                if (possitiveT3 != null)
                {
                    Trait3CheckIcon.gameObject.SetActive(true);
                    selectedKittens.Remove(possitiveT3);
                }
                else
                {
                    Trait3CheckIcon.gameObject.SetActive(false);
                }
            }

            // The negative trait is compared with each assigned kitten's second trait, without
            // removing any kitten; a single match shows its icon.
            bool negitiveT = Mission.Kitten1 != null && Mission.Kitten1.Definition.Trait2Def == Mission.Definition.NegativeTraitDef
                || Mission.Kitten2 != null && Mission.Kitten2.Definition.Trait2Def == Mission.Definition.NegativeTraitDef
                || Mission.Kitten3 != null && Mission.Kitten3.Definition.Trait2Def == Mission.Definition.NegativeTraitDef;

            Trait4CheckIcon.gameObject.SetActive(negitiveT);

            // Readiness and chance are read from the mission, which already holds the updated
            // team.
            StartBtn.IsEnabled = Mission.ReadyToStart;

            MissionChanceLabel.text = Mission.SuccessChance + "%";

            // Colour bands: red below 50, amber from 50 up to but not including 89, and green from
            // 89. For example, 49 is red, 50 is amber and 89 is green.
            if (Mission.SuccessChance < 50)
            {
                MissionChanceLabel.color = new Color32(208, 2, 27, 255);
            }
            else if(Mission.SuccessChance < 89)
            {
                MissionChanceLabel.color = new Color32(242, 165, 1, 255);
            }
            else
            {
                MissionChanceLabel.color = new Color32(81, 173, 0, 255);
            }
        }

        #region ITableViewDataSource Methods
        public int GetNumberOfRowsForTableView(TableView tableView)
        {
            return Kittens.Count;
        }

        /// <summary>
        /// Every kitten row has a fixed height of 50.
        /// </summary>
        public float GetHeightForRowInTableView(TableView tableView, int row)
        {
            return 50;
        }

        public TableViewCell GetCellForRowInTableView(TableView tableView, int row)
        {
            // Reuses a recycled row when the table has one; otherwise it creates a new row through
            // the view factory.
            MissionConfigCell cell = tableView.GetReusableCell<MissionConfigCell>();

            if (cell == null)
            {
                cell = ViewFactory.CreateView<MissionConfigCell>();
            }

            // The row index maps directly into Kittens.
            cell.UpdateWith(Kittens[row], Mission);

            return cell;
        }
        #endregion
    }
}
