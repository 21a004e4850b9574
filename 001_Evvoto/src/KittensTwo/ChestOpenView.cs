/*
 * Displays the contents of an opened chest one reward at a time, for either a daily reward or a
 * purchased merchant chest. UpdateWithDailyReward or UpdateWithChest fills four queues (new
 * kittens, kittens converted to treats, treats with quantities, other loot), spawns a treasure
 * chest object and starts it opening. ChestHasOpened shows the first reward. Each
 * ShowNextOrCloseTapped pops the next one in the fixed order kittens, converted kittens, treats,
 * items, and closes the view once every queue is empty. The treat, item and converted-kitten Show
 * methods remove their entry before refreshing the remaining-count label.
 */
using System;
using System.Collections.Generic;
using System.Linq;

// Unity
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
    /// <summary>
    /// Rewards and Chest Popup
    /// </summary>
    public class ChestOpenView : Evvoto.Framework.ScreenView
    {
		// -----------------
		// VARIABLES
		// -----------------

		#region UI
		[SerializeField]
        private Evvoto.Framework.BFLabel ConvertedLabel;
		[SerializeField]
		private Evvoto.Framework.BFLabel ItemsCount;
		[SerializeField]
        private Evvoto.Framework.BFLabel ItemName;
        [SerializeField]
        private Evvoto.Framework.BFSprite ItemIcon;
        [SerializeField]
        private Evvoto.Framework.BFSprite IconFrame;
		[SerializeField]
		private GameObject TreasureChestObj;
		#endregion

		[Inject]
		public Evvoto.Framework.IScreen Screen { get; set; }
		[Inject]
		public IHero Hero { get; set; }
        /// <summary>
        /// Set only by UpdateWithDailyReward; its Catnip and Coins values feed ShowCatnip and
        /// ShowCoins.
        /// </summary>
        private IDailyReward Reward { get; set; }
        /// <summary>
        /// Set only by UpdateWithChest; the kitten Show methods assert it is non-null, so kittens
        /// can only be shown for a merchant chest.
        /// </summary>
        private IMerchantChest MerchantChest { get; set; }
		/// <summary>
		/// The chest instance spawned by CreateTreasureChest; it is replaced on each Update call
		/// and destroyed in Close.
		/// </summary>
		private TreasureChestView TreasureChest { get; set; }
        /// <summary>
        /// Chooses the branch in ChestHasOpened: true after UpdateWithDailyReward, false after
        /// UpdateWithChest.
        /// </summary>
        private bool IsDailyReward { get; set; }
        private List<IKitten> _ConvertedKittens { get; set; }
        /// <summary>
        /// This and the three collections below are created on first read, so callers never see
        /// null. Nothing in this class clears them, so each Update call appends to what they
        /// already hold.
        /// </summary>
        public List<IKitten> ConvertedKittens {
            get {
                if (_ConvertedKittens == null) {
                    _ConvertedKittens = new List<IKitten>();
                }
                return _ConvertedKittens;
            }
            private set { _ConvertedKittens = value;  }
        }
        private List<IKitten> _KittensToShow { get; set; }
		public List<IKitten> KittensToShow {
			get {
				if (_KittensToShow == null) {
					_KittensToShow = new List<IKitten>();
				}
				return _KittensToShow;
			}
			private set { _KittensToShow = value; }
		}
        /// <summary>
        /// Maps each distinct treat to how many were received; a treat counts once in AllItemsCount
        /// however large its quantity is.
        /// </summary>
        private Dictionary<ITreat, uint> _TreatsWithQtty { get; set; }
        public Dictionary<ITreat, uint> TreatsWithQtty {
            get {
                if (_TreatsWithQtty == null) {
                    _TreatsWithQtty = new Dictionary<ITreat, uint>();
                }
                return _TreatsWithQtty;
            }
            private set { _TreatsWithQtty = value; }
        }
        private List<ILoot> _ItemsToShow { get; set; }
        public List<ILoot> ItemsToShow {
            get {
                if (_ItemsToShow == null) {
                    _ItemsToShow = new List<ILoot>();
                }
                return _ItemsToShow;
            }
            private set { _ItemsToShow = value; }
        }
        /// <summary>
        /// Number of rewards still queued, counted per list or dictionary entry. Example: 1 kitten,
        /// 0 converted, 2 distinct treats (one of them x3) and 1 item gives 4. The Show methods
        /// read it after removing the current entry, so the label shows what is left.
        /// </summary>
        private uint AllItemsCount {
            get {
                return (uint)(KittensToShow.Count + ConvertedKittens.Count + TreatsWithQtty.Count + ItemsToShow.Count);
            }
        }

		// -----------------
		// UI METHODS
		// -----------------

		#region Show Rewards

		/// <summary>
		/// Shows Catnip
		/// </summary>
		private void ShowCatnip() {
            // Daily-reward catnip is not part of any queue, so the count shown here is all treats
            // and items still waiting after it.
            IconFrame.Visible = false;
            ItemsCount.Text = ""+ AllItemsCount;
			ItemIcon.ReloadWithName("bk_icon_catnip");
			ItemName.Text = Reward.Catnip + " Catnip";
			this.TreasureChest.CreateRewardSprite("bk_icon_catnip");
			SoundPlayer.PlaySound(SoundIdentifier.TREASURE_ITEM);
        }

		/// <summary>
		/// Shows Coins
		/// </summary>
		private void ShowCoins() {
            IconFrame.Visible = false;
            ItemsCount.Text = ""+AllItemsCount;
			ItemIcon.ReloadWithName("bk_icon_coins");
            ItemName.Text = Reward.Coins + " Coins";
			this.TreasureChest.CreateRewardSprite("bk_icon_coins");
			SoundPlayer.PlaySound(SoundIdentifier.TREASURE_ITEM);
        }

		/// <summary>
		/// Shows next Treat
		/// </summary>
		private void ShowNextTreat() {
            // Takes the first entry in the dictionary's enumeration order and removes it before
            // the count label is updated.
            IconFrame.Visible = true;
            KeyValuePair<ITreat, uint> nextTreatWithQtty = TreatsWithQtty.ElementAt(0);
            ITreat nextTreat = nextTreatWithQtty.Key;
            uint nextTreatQtty = nextTreatWithQtty.Value;

            TreatsWithQtty.Remove(nextTreat);
            ItemsCount.Text = "" + AllItemsCount;
            ItemIcon.ReloadWithName(nextTreat.IconName);
            // The frame comes from the rarity of the kitten the treat belongs to.
            IconFrame.ReloadWithName(nextTreat.Kitten.RarityFrameName);
            ItemName.Text = "Treat: " + nextTreat.Kitten.Breed + " x" + nextTreatQtty;
			this.TreasureChest.CreateRewardSprite(nextTreat.IconName);
			SoundPlayer.PlaySound(SoundIdentifier.TREASURE_ITEM);
            // Hides the conversion note that ShowNextConvertedKitten may have left visible.
            ConvertedLabel.Visible = false;
        }

		/// <summary>
		/// Shows next Item
		/// </summary>
		private void ShowNextItem() {
            IconFrame.Visible = true;
            ILoot nextItem = ItemsToShow.First();
            ItemsToShow.Remove(nextItem);
            ItemsCount.Text = "" + AllItemsCount;
            ItemIcon.ReloadWithName(nextItem.IconName);
            // Loot whose runtime type name contains "Treat" gets a "Treat " prefix on its title;
            // other loot shows its title unchanged.
            ItemName.Text = nextItem.GetType().Name.Contains("Treat") ? "Treat " + nextItem.Title : nextItem.Title;
			this.TreasureChest.CreateRewardSprite(nextItem.IconName);
			SoundPlayer.PlaySound(SoundIdentifier.TREASURE_ITEM);
            ConvertedLabel.Visible = false;
        }

		#endregion

		/// <summary>
		/// Sorts each loot entry into the treat dictionary or the item list. It then spawns the
		/// chest with the subscription prefab when isSubscriptionReward is true and the standard
		/// prefab otherwise. The kitten queues are not touched.
		/// </summary>
		public void UpdateWithDailyReward(IDailyReward r, bool isSubscriptionReward = false) {
            Evvoto.Framework.BFDebug.AssertNotNull(r);
            this.Reward = r;
            // List of items
            foreach (ILoot i in r.TreatsAndItems) {
                // Matches by interface name, so any loot implementing an interface named ITreat is
                // grouped and counted by AddTreatToDictionary rather than shown on its own.
                if (i.GetType().GetInterface("ITreat") != null) {
                    AddTreatToDictionary((ITreat)i);
                } else {
                    ItemsToShow.Add(i);
                }
            }
            string prefabName = "Chest Standard";

            if (isSubscriptionReward)
            {
                prefabName = "Chest Special";
            }

            CreateTreasureChest ();

            this.TreasureChest.Chest.InitiateMerchant(prefabName, this, this.SoundPlayer);
            this.TreasureChest.Chest.OpenChest (2f,true);

            this.IsDailyReward = true;
        }

        /// <summary>
        /// Chooses the first reward. For a daily reward it shows catnip when Reward.Catnip is above
        /// zero and coins otherwise. For a merchant chest it shows the head of the first non-empty
        /// queue in the order kittens, converted kittens, treats, items. With every queue empty it
        /// shows nothing.
        /// </summary>
        public void ChestHasOpened() {
            if (IsDailyReward) {
                if (Reward.Catnip > 0) {
                    ShowCatnip();
                } else {
                    ShowCoins();
                }
            } else {
                
                if (KittensToShow.Count > 0) {
                    ShowNextKitten();
                } else if (ConvertedKittens.Count > 0) {
                    ShowNextConvertedKitten();
                } else if (TreatsWithQtty.Count > 0) {
                    ShowNextTreat();
                } else if (ItemsToShow.Count > 0) {
                    ShowNextItem();
                }
            }
        }

        /// <summary>
        /// With the chest open, shows the next queued reward in the same order as ChestHasOpened,
        /// or closes the view when all four queues are empty. With the chest still closed, it
        /// starts opening it unless it is already opening.
        /// </summary>
        public void ShowNextOrCloseTapped() {

            if(this.TreasureChest.Chest.IsOpen) {

                if(KittensToShow.Count == 0 && ConvertedKittens.Count == 0 && TreatsWithQtty.Count == 0 && ItemsToShow.Count == 0) {
                    Close();
                } else {
                    if (KittensToShow.Count > 0) {
                        ShowNextKitten();
                    } else if (ConvertedKittens.Count > 0) {
                        ShowNextConvertedKitten();
                    } else if (TreatsWithQtty.Count > 0) {
                        ShowNextTreat();
                    } else {
                        // Reached only when the other three queues are empty, and the check above
                        // guarantees that ItemsToShow has an entry.
                        ShowNextItem();
                    }
                }
            } else {

                if (!this.TreasureChest.Chest.IsOpening) {
                    this.TreasureChest.Chest.OpenChest (0);
                }
            }
        }

        /// <summary>
        /// A new key starts at count, which defaults to 1; a key already present goes up by one.
        /// </summary>
        private void AddTreatToDictionary(ITreat t, uint count = 1) {
            if (TreatsWithQtty.ContainsKey(t)) {
                TreatsWithQtty[t]++;
            } else {
                TreatsWithQtty[t] = count;
            }
        }

		/// <summary>
		/// Chooses the prefab from the chest tier (gold, then silver, else bronze) and starts the
		/// chest opening. It then queues the chest's treats, new kittens and kittens converted to
		/// treats.
		/// </summary>
		public void UpdateWithChest(IMerchantChest chest) {

            Evvoto.Framework.BFDebug.AssertNotNull(chest);
            Evvoto.Framework.BFDebug.AssertNotNull(Screen);
            IsDailyReward = false;
            this.MerchantChest = chest;

            CreateTreasureChest ();

            string prefab = chest.IsGold ? "Chest Merchant Gold" : chest.IsSilver ? "Chest Merchant Silver" : "Chest Merchant Bronze";
			this.TreasureChest.Chest.InitiateMerchant(prefab, this, this.SoundPlayer);
			this.TreasureChest.Chest.OpenChest(0);

			// Chest Content
            foreach (ITreat t in chest.Treats) {
                AddTreatToDictionary(t);
            }
				
            foreach (IKitten k in chest.KittensAddedToHero)
            {
                KittensToShow.Add(k);
            }

			foreach (IKitten k in chest.KittensConvertedToTreats)
			{
                ConvertedKittens.Add(k);
			}
        }

        /// <summary>
        /// Opens KittenUnlockView for the next kitten instead of using the item fields. Its close
        /// action calls ShowNextOrCloseTapped, so closing each kitten view advances the sequence.
        /// </summary>
        private void ShowNextKitten() {
            Evvoto.Framework.BFDebug.AssertNotNull(MerchantChest);
            IKitten k = KittensToShow.First();
            KittensToShow.Remove(k);
            KittenUnlockView view = Screen.Open<KittenUnlockView>();
			view.OnCloseAction = () => { 
				ShowNextOrCloseTapped();
			};
            view.SelectedKitten = k;
            ConvertedLabel.Visible = false;
        }

		/// <summary>
		/// Spawns a fresh copy of the TreasureChestObj prefab at world origin and initializes its
		/// TreasureChestView; each Update method calls it once.
		/// </summary>
		private void CreateTreasureChest()
		{
			GameObject obj = GameObject.Instantiate (this.TreasureChestObj);
			obj.transform.position = Vector3.zero;
			this.TreasureChest = obj.GetComponent<TreasureChestView> ();
			this.TreasureChest.Initialize ();
		}

		private void ShowNextConvertedKitten() {
            Evvoto.Framework.BFDebug.AssertNotNull(MerchantChest);
            IKitten kitten = ConvertedKittens.First();
            ConvertedKittens.Remove(kitten);

            // The note text comes from the localized format filled with
            // Constants.Kitten.KittenToTreats.
            string convertedTo = string.Format(Language.Get("ConvertedToTreatsFormat"), Constants.Kitten.KittenToTreats);
            ConvertedLabel.Text = convertedTo;
            ConvertedLabel.Visible = true;
			
			IconFrame.Visible = true;
            // Uses the kitten's evolution-level frame, where treats use the rarity frame.
            IconFrame.ReloadWithName(kitten.EvolutionLevelFrameName);
			ItemsCount.Text = "" + AllItemsCount;
            ItemIcon.ReloadWithName(kitten.Definition.IconName);
            ItemName.Text = kitten.Definition.Breed;
        }

        public void Initialize() {
            
        }

		/// <summary>
		/// Destroys the chest instance after the base close. An Update method must have run first,
		/// since only CreateTreasureChest sets TreasureChest.
		/// </summary>
		public override void Close () {
			base.Close ();
			Destroy (this.TreasureChest.gameObject);
		}
    }
}
