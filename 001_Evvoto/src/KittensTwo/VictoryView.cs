/*
 * Victory screen shown after a battle. Initialize fills the kitten XP panels, the elite-only star
 * rating, the hero XP label and the intro animations, and enables dismissal after one second. The
 * view is also the data source for the loot table, whose rows are the distinct loot items followed
 * by optional catnip and coin rows from the treat chest. Close takes effect only once dismissal is
 * enabled, and then signals that the results were closed.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using Evvoto.KittensTwo;
using Evvoto.Framework;
using System.Collections.Generic;
using Tacticsoft;

namespace Evvoto.KittensTwo
{
    public class VictoryView : ScreenView, ITableViewDataSource
    {

        [SerializeField]
        private TableView LootTableView;

        [SerializeField]
        private RectTransform KittenViewsContainer;

		[SerializeField]
        private VictoryKittenView KittenView_1;

        [SerializeField]
        private VictoryKittenView KittenView_2;

        [SerializeField]
        private VictoryKittenView KittenView_3;

        [SerializeField]
        private VictoryKittenView KittenView_4;

        [SerializeField]
        private RectTransform Star1;

        [SerializeField]
        private RectTransform Star2;

        [SerializeField]
        private RectTransform Star3;

        [SerializeField]
        private RectTransform StarburstBG;

        [SerializeField]
        private RectTransform VictoryTitle;

        [SerializeField]
        private Text PlayerXPLabel;

        [SerializeField]
        private Text TapToDismisssLabel;

        /// <summary>
        /// Distinct loot items from the battle stats in first-seen order; each one becomes a table
        /// row.
        /// </summary>
        private List<ILoot> LootList;

		// Injection

		[Inject]
		public IHero Hero { get; set; }

		[Inject]
		public IWorld World { get; set; }

		[Inject]
		public IBattleStats BattleStats { get; set; }

		[Inject]
		public BattleSignals.BattleResultsClosed SignalResultsScreenClosed { get; set; }

        [Inject]
        public IViewFactory ViewFactory { get; set; }

        public void Initialize()
        {
            LootList = new List<ILoot>();
            foreach (ILoot loot in BattleStats.Loots)
            {
                // Contains compares by the loot's equality, so repeated equal loots collapse into
                // one row whose quantity is counted when the cell is built.
                if (!LootList.Contains(loot))
                    LootList.Add(loot);
            }

            LootTableView.dataSource = this;

            #region KittenViews
            List<IKitten> kittens = Hero.AdventureTeam.AllKittens;
            // The first panel is always filled, so the adventure team needs at least one kitten;
            // panels beyond the team size are hidden. The container then shifts left by 30 per
            // extra kitten, from x 90 with one kitten to 0 with four.
            KittenView_1.UpdateWithKitten(kittens[0], BattleStats.KittensXPWon);
            if (kittens.Count > 1)
                KittenView_2.UpdateWithKitten(kittens[1], BattleStats.KittensXPWon);
            else
                KittenView_2.gameObject.SetActive(false);

            if (kittens.Count > 2)
                KittenView_3.UpdateWithKitten(kittens[2], BattleStats.KittensXPWon);
            else
                KittenView_3.gameObject.SetActive(false);

            if (kittens.Count > 3)
                KittenView_4.UpdateWithKitten(kittens[3], BattleStats.KittensXPWon);
            else
                KittenView_4.gameObject.SetActive(false);
            //Move Kittens position depending on count of heroes
            KittenViewsContainer.anchoredPosition = new Vector2(90 - 30 * (kittens.Count - 1), 15);
            #endregion

            #region Result stars
            BFDebug.AssertNotNull(Star1);
            BFDebug.AssertNotNull(Star2);
            BFDebug.AssertNotNull(Star3);

            BFDebug.AssertNotNull(Star1.gameObject);
            BFDebug.AssertNotNull(Star2.gameObject);
            BFDebug.AssertNotNull(Star3.gameObject);

            Color transparent = new Color(1, 1, 1, 0);

            // Stars show only for elite locations. Star1 is always on, Star3 stands for the second
            // star and Star2 for the third, so a two-star result shows Star1 and Star3.
            if (World.CurrentLocation.IsElite)
            {
                Star1.gameObject.SetActive(true);
                Star2.gameObject.SetActive(BattleStats.StarsWon == 3);
                Star3.gameObject.SetActive(BattleStats.StarsWon >= 2);

                // If only 2 stars, we need to center them
                if (BattleStats.StarsWon == 2)
                {
                    Star1.anchoredPosition = new Vector2(-20, 134);
                    Star3.anchoredPosition = new Vector2(20, 134);
                }
                // Else, we position them on the center
                else if (BattleStats.StarsWon == 1)
                {
                    Star1.anchoredPosition = new Vector2(0, 134);
                }

                // Each visible star fades in over 0.4 seconds, starting 1.3 seconds in and 0.3
                // seconds apart, so three stars start at 1.3, 1.6 and 1.9.
                float delay = 1.3f;
                Star1.GetComponent<Image>().color = transparent;
                LeanTween.color(Star1, Color.white, 0.4f).setDelay(delay);
                delay += 0.3f;

                if (Star2.gameObject.activeSelf)
                {
                    Star2.GetComponent<Image>().color = transparent;
                    LeanTween.color(Star2, Color.white, 0.4f).setDelay(delay);
                    delay += 0.3f;
                }
                if (Star3.gameObject.activeSelf)
                {
                    Star3.GetComponent<Image>().color = transparent;
                    LeanTween.color(Star3, Color.white, 0.4f).setDelay(delay);
                }
            }
            else
            {
                Star1.gameObject.SetActive(false);
                Star2.gameObject.SetActive(false);
                Star3.gameObject.SetActive(false);
            }
            #endregion
            PlayerXPLabel.text = Language.Get("Player") + " XP +" + BattleStats.HeroXPWon;

            // Initialize bonus box before animation
            StarburstBG.GetComponent<Image>().color = transparent;
            StarburstBG.localScale = new Vector3(0.1f, 0.1f, 0.1f);

            // Play animation
            LeanTween.color(StarburstBG, Color.white, 0.8f);
            // 36000 degrees over 200 seconds gives a steady spin of 180 degrees per second.
            LeanTween.rotate(StarburstBG, 36000, 200);
            LeanTween.scale(StarburstBG, Vector3.one, 0.8f);

            VictoryTitle.GetComponent<Text>().color = transparent;
            // The title fades in once the 0.8 second starburst animation has finished.
            LeanTween.textColor(VictoryTitle, Color.white, 0.5f).setDelay(0.8f);

            TapToDismisssLabel.gameObject.SetActive(false);
            // Invoke finds EnableDismiss by its name string, so that method must keep this name;
            // Close only acts once the label it activates is showing.
            Invoke("EnableDismiss", 1.0f);

            SoundPlayer.PlayMusicWithName("battle_win");
        }

        private void EnableDismiss()
        {
            TapToDismisssLabel.gameObject.SetActive(true);
        }

        // ************** TableView Implementation for Loot ************** //
        public int GetNumberOfRowsForTableView(TableView tableView)
        {
            // For example, three distinct loots plus both treat-chest catnip and coins give 3 + 1
            // + 1 = 5 rows.
            int numKittenCoins = WonCoins;
            int numKittenCatnip = WonCatnip;
            return LootList.Count + numKittenCoins + numKittenCatnip;
        }

        public float GetHeightForRowInTableView(TableView tableView, int row)
        {
            return 46;
        }

        /// <summary>
        /// Each is 1 when the treat chest gave any of that currency and 0 otherwise, which is the
        /// number of extra rows it needs.
        /// </summary>
        int WonCoins { get { return BattleStats.Reward.CoinsWonByOpeningTreatChest > 0 ? 1 : 0; } }
        int WonCatnip { get { return BattleStats.Reward.CatnipWonByOpeningTreatChest > 0 ? 1 : 0; } }

        public TableViewCell GetCellForRowInTableView(TableView tableView, int row)
        {
            // SpoilsCell takes care of all 3 cases; (1) quest item, (2) catnip, (3) Boucles de chat :)
            SpoilsCell cell = (SpoilsCell)tableView.GetReusableCell<SpoilsCell>();
            // A new cell is created only when the table has no reusable one.
            if (cell == null)
            {
                cell = ViewFactory.CreateView<SpoilsCell>();
            }

            // Special case for Kitten Coins and Catnip
            if (WonCatnip > 0 && WonCoins > 0 && row >= LootList.Count)
            {
                // With both extra rows present, catnip takes the second-to-last row and coins the
                // last; in the five-row example row 3 is catnip and row 4 is coins.
                if (row == GetNumberOfRowsForTableView(tableView) - 2)
                    cell.UpdateWithCatnip(BattleStats.Reward.CatnipWonByOpeningTreatChest);
                else if (row == GetNumberOfRowsForTableView(tableView) - 1)
                    cell.UpdateWithCoins(BattleStats.Reward.CoinsWonByOpeningTreatChest);
            }
            else if (WonCatnip > 0 && (row == GetNumberOfRowsForTableView(tableView) - 1))
                cell.UpdateWithCatnip(BattleStats.Reward.CatnipWonByOpeningTreatChest);
            else if (WonCoins > 0 && (row == GetNumberOfRowsForTableView(tableView) - 1))
                cell.UpdateWithCoins(BattleStats.Reward.CoinsWonByOpeningTreatChest);
            else
            {
                // The quantity counts the entries in BattleStats.Reward.Loots equal to this row's
                // item, so equal items merged into one row still show how many were won.
                uint qty = (uint) BattleStats.Reward.Loots.FindAll(l => l.Equals(LootList[row])).Count;
                cell.UpdateWithLoot(LootList[row], qty);
            }
            return cell;
        }

        // ************** Screen Implementation ************** //
        public override void Close()
        {
            // Prevent from closing until "TapToDismisss" is printed
            if (TapToDismisssLabel.gameObject.activeSelf)
            {
				SignalResultsScreenClosed.Dispatch();
				base.Close();
			}
        }
    }
}
