/*
 * Drives the sliding menu panel and its notification badges. Button handlers forward taps as
 * dispatched signals, and ToggleOnOff tweens the buttons panel between two Y positions captured in
 * Initialize. CheckNotifications recomputes badge visibility from the injected hero, world,
 * inventory and definitions: the quests badge shows when a completed quest is not yet collected,
 * the kittens badge when a kitten can be unlocked, evolved or promoted, and the menu badge when
 * either of them is on.
 */
using System.Collections.Generic;
using Evvoto.Framework;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo {
	/// <summary>
	/// Menu panel.
	/// </summary>
	public class MenuView : InjectedView {

		#pragma warning disable 649

		[SerializeField]
		private RectTransform ButtonsPanel;

		[SerializeField]
		private Image MenuNotif;

		[SerializeField]
		private Image QuestsNotif;

		[SerializeField]
		private Image KittensNotif;

		#pragma warning restore 649

		/// <summary>
		/// The inventory tapped signal.
		/// </summary>
		[Inject]
		public MenuSignals.InventoryTapped InventoryTappedSignal { get; set; }

		/// <summary>
		/// The squad tapped signal.
		/// </summary>
		[Inject]
		public MenuSignals.SquadTapped SquadTappedSignal { get; set; }

		/// <summary>
		/// The quests tapped signal.
		/// </summary>
		[Inject]
		public MenuSignals.QuestsTapped QuestsTappedSignal { get; set; }

		/// <summary>
		/// The settings tapped signal.
		/// </summary>
		[Inject]
		public MenuSignals.SettingsTapped SettingsTappedSignal {
			get; set;
		}

		[Inject]
		public IMessagePopup MessagePopup { get; set; }

		[Inject]
		public IHero Hero { get; set; }

		[Inject]
		public IWorld World { get; set; }

		[Inject]
		public IDefinitionsContainer DefinitionsContainer { get; set; }

		[Inject]
		public IInventory Inventory { get; set; }

		/// <summary>
		/// The open position.
		/// </summary>
		float OpenPos;

		/// <summary>
		/// The closed position.
		/// </summary>
		float ClosedPos;

		/// <summary>
		/// Whether or not the menu is open.
		/// </summary>
		/// <value><c>true</c> if this instance is open; otherwise, <c>false</c>.</value>
		public bool IsOpen { get; private set; }

		/// <summary>
		/// Initialize this menu.
		/// </summary>
		public void Initialize() {
			CheckNotifications();

			// Initialize must run while the panel sits at its open layout position: that local Y
			// is stored as the open position, the panel is moved to anchored Y -100, and the
			// resulting local Y is stored as the closed position, so the menu starts closed with
			// IsOpen false.
			OpenPos = ButtonsPanel.localPosition.y;
			ButtonsPanel.anchoredPosition = new Vector3(ButtonsPanel.anchoredPosition.x, -100, 0);
			ClosedPos = ButtonsPanel.localPosition.y;
		}

		/// <summary>
		/// Open the Settings.
		/// </summary>
		public void OpenSettings() {
			SettingsTappedSignal.Dispatch();
		}

		/// <summary>
		/// Open the Quests panel.
		/// </summary>
		public void OpenQuests() {
			QuestsTappedSignal.Dispatch();
		}

		/// <summary>
		/// Open the Inventory menu.
		/// </summary>
		public void OpenInventory() {
			InventoryTappedSignal.Dispatch();
		}

		/// <summary>
		/// Open the Squad panel.
		/// </summary>
		public void OpenSquad() {
			SquadTappedSignal.Dispatch();
		}

		/// <summary>
		/// Toggles the menu open/closed.
		/// </summary>
		public void ToggleOnOff() {
			BFDebug.AssertNotNull(ButtonsPanel);
			if(IsOpen) {
				// Both directions tween local Y over half a second; IsOpen flips at once rather
				// than when the tween finishes.
				LeanTween.moveLocalY(ButtonsPanel.gameObject, ClosedPos, .5f).setEase(LeanTweenType.easeOutExpo);
			} else {
				LeanTween.moveLocalY(ButtonsPanel.gameObject, OpenPos, .5f).setEase(LeanTweenType.easeOutExpo);
			}
			IsOpen = !IsOpen;
		}

		public void CheckNotifications() {
			bool questNotifOn = QuestNotifOn;
			bool kittensNotifOn = KittensNotifOn;

			// The menu badge is on when either sub-badge is on; each property is read once above,
			// so its scan is not evaluated twice.
			MenuNotif.gameObject.SetActive(questNotifOn || kittensNotifOn);
			QuestsNotif.gameObject.SetActive(questNotifOn);
			KittensNotif.gameObject.SetActive(kittensNotifOn);
		}

		private bool QuestNotifOn {
			get {
				// Scans every quest definition and stops at the first one that is completed but
				// not yet collected.
				foreach(var quest in DefinitionsContainer.AllDefinitions<QuestDef>()) {
					if(!Hero.HasCollectedQuest(quest) && quest.CompletedFor(Hero, World)) {
						return true;
					}
				}

				return false;
			}
		}

		private bool KittensNotifOn {
			get {
				// Only kitten definitions with a Code below 1000 count toward unlock
				// notifications.
				var allKittenDefs = DefinitionsContainer.AllDefinitions<KittenDef>().FindAll(k => k.Code < 1000);
				foreach(var kitten in allKittenDefs) {
					// Kittens that are already unlocked are skipped; a locked kitten turns the
					// badge on once the inventory holds at least its unlock treat count.
					if(Hero.UnlockedKittens.Exists(k => k.Definition.Code == kitten.Code)) {
						continue;
					}
					
					if(Inventory.NumberOfTreatsForKitten(kitten) >= kitten.TreatsForUnlock) {
						return true;
					}
				}

				// In a second pass, any unlocked kitten that can evolve or be promoted also turns
				// the badge on.
				foreach(var kitten in Hero.UnlockedKittens) {
					if(CanUpgradeEvolutionOfKitten(kitten) || CanUpgradePromotionOfKitten(kitten)) {
						return true;
					}
				}

				return false;
			}
		}

		private bool CanUpgradeEvolutionOfKitten(IKitten kitten) {
			// Evolution needs a level below the maximum and at least the treats required for the
			// next step.
			return (kitten.EvolutionLevel < Constants.Kitten.MaxEvolutionLevel) && (Inventory.NumberOfTreatsForKitten(kitten.Definition) >= kitten.TreatsForNextEvolution);
		}

		private bool CanUpgradePromotionOfKitten(IKitten kitten) {
			// Promotion needs a level below the maximum and either all required armors already
			// present or enough inventory and ingredients to fill the empty slots.
			return (kitten.PromotionLevel < Constants.Kitten.MaxPromotionLevel) && (kitten.HasArmorsNecessaryForPromotionUpgrade || MissingArmorsOnInventoryFor(kitten));
		}

		/// <summary>
		/// Returns true when every empty armor slot can be filled from owned armors or crafted from
		/// owned ingredients. Slot index i maps to Armor(i+1)Def of the current promotion.
		/// </summary>
		private bool MissingArmorsOnInventoryFor(IKitten kitten) {
			var a0 = kitten.ArmorAt(0);
			var a1 = kitten.ArmorAt(1);
			var a2 = kitten.ArmorAt(2);
			var a3 = kitten.ArmorAt(3);
			var a4 = kitten.ArmorAt(4);

			var armor1Def = kitten.CurrentPromotionDef.Armor1Def;
			var armor2Def = kitten.CurrentPromotionDef.Armor2Def;
			var armor3Def = kitten.CurrentPromotionDef.Armor3Def;
			var armor4Def = kitten.CurrentPromotionDef.Armor4Def;
			var armor5Def = kitten.CurrentPromotionDef.Armor5Def;

			// Any promotion armor above the kitten's level returns false, even when that slot is
			// already filled.
			if(armor1Def.RequiredLevel > kitten.Level || armor2Def.RequiredLevel > kitten.Level || armor3Def.RequiredLevel > kitten.Level || armor4Def.RequiredLevel > kitten.Level || armor5Def.RequiredLevel > kitten.Level) {
				return false;
			}

			// Counts how many of each armor definition the empty slots need; the same definition
			// in two empty slots counts 2.
			Dictionary<ArmorDef, uint> armorPromotionsNeeded = new Dictionary<ArmorDef, uint>();

			if(a0 == null) {
				armorPromotionsNeeded[armor1Def] = 1;
			}

			if(a1 == null) {
				if(armorPromotionsNeeded.ContainsKey(armor2Def)) {
					armorPromotionsNeeded[armor2Def]++;
				} else {
					armorPromotionsNeeded[armor2Def] = 1;
				}
			}

			if(a2 == null) {
				if(armorPromotionsNeeded.ContainsKey(armor3Def)) {
					armorPromotionsNeeded[armor3Def]++;
				} else {
					armorPromotionsNeeded[armor3Def] = 1;
				}
			}

			if(a3 == null) {
				if(armorPromotionsNeeded.ContainsKey(armor4Def)) {
					armorPromotionsNeeded[armor4Def]++;
				} else {
					armorPromotionsNeeded[armor4Def] = 1;
				}
			}

			if(a4 == null) {
				if(armorPromotionsNeeded.ContainsKey(armor5Def)) {
					armorPromotionsNeeded[armor5Def]++;
				} else {
					armorPromotionsNeeded[armor5Def] = 1;
				}
			}

			bool canUpgrade = true;

			System.Collections.Generic.List<ArmorDef> missingArmorsToCraft = new System.Collections.Generic.List<ArmorDef>();

			foreach(var armorNeed in armorPromotionsNeeded.Keys) {
				// Shortfall is need minus owned, e.g. need 2 and own 0 adds two armors to craft,
				// while need 1 and own 3 adds none. The cast to int makes a surplus come out as a
				// count of zero or less.
				int q = (int)(armorPromotionsNeeded[armorNeed] - Inventory.NumberOfArmors(armorNeed));
				if(q > 0) {
					for(int j = 0; j < q; j++) {
						missingArmorsToCraft.Add(armorNeed);
					}
				}
			}

			System.Collections.Generic.Dictionary<IngredientDef, uint> requiredIngredients = new System.Collections.Generic.Dictionary<IngredientDef, uint>();

			// Sums each ingredient over all armors to craft, skipping ingredient slots whose code
			// is 0 or less; an armor listed twice adds its quantities twice.
			foreach(var armor in missingArmorsToCraft) {
				if(armor.CraftIngredient1 > 0) {
					if(requiredIngredients.ContainsKey(armor.CraftIngredient1Def)) {
						requiredIngredients[armor.CraftIngredient1Def] += armor.CraftIngredient1Qtty;
					} else {
						requiredIngredients[armor.CraftIngredient1Def] = armor.CraftIngredient1Qtty;
					}
				}

				if(armor.CraftIngredient2 > 0) {
					if(requiredIngredients.ContainsKey(armor.CraftIngredient2Def)) {
						requiredIngredients[armor.CraftIngredient2Def] += armor.CraftIngredient2Qtty;
					} else {
						requiredIngredients[armor.CraftIngredient2Def] = armor.CraftIngredient2Qtty;
					}
				}

				if(armor.CraftIngredient3 > 0) {
					if(requiredIngredients.ContainsKey(armor.CraftIngredient3Def)) {
						requiredIngredients[armor.CraftIngredient3Def] += armor.CraftIngredient3Qtty;
					} else {
						requiredIngredients[armor.CraftIngredient3Def] = armor.CraftIngredient3Qtty;
					}
				}
			}

			// Promotion is possible only if the inventory covers every summed ingredient; with
			// nothing to craft the dictionary is empty and the result is true.
			foreach(var ingN in requiredIngredients.Keys) {
				if(requiredIngredients[ingN] > Inventory.NumberOfIngredients(ingN)) {
					canUpgrade = false;
					break;
				}
			}

			return canUpgrade;
		}
	}
}
