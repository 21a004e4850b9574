/*
 * Drives the squad screen: a table lists kitten definitions, and one selected kitten fills the
 * detail area, armor slots, stars, treat bar and upgrade buttons. Initialize builds the tab
 * colors, sorts the definitions, makes this the table's data source, selects the first unlocked
 * kitten and opens the skills tab, in that order. KittenUpdated is the central refresh; the
 * filter, armor and hero callbacks then reuse SelectedKitten. Table rows are built on demand from
 * the sorted Kittens list, and the row whose definition matches SelectedKitten is highlighted.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class SquadView : ScreenView, Tacticsoft.ITableViewDataSource
	{
		[Inject] public IHero Hero { get; set; }
		[Inject] public IInventory Inventory { get; set; }
		[Inject] public IViewFactory ViewFactory { get; set; }
		[Inject] public IScreen Screen { get; set; }
		[Inject] public IDefinitionsContainer DefinitionsContainer { get; set; }
		[Inject] public SquadViewSignals.EnterSquad EnterSquadSignal { get; set; }
		[Inject] public SquadViewSignals.SquadClosed ClosedSignal { get; set; }
		[Inject] public ITutorials Tutorials { get; set; }
		
		[SerializeField] Tacticsoft.TableView KittensTableView;
		[SerializeField] Button SkillsButton;
		[SerializeField] Button StatsButton;
		[SerializeField] Button RanksButton;
		[SerializeField] Button BreadButton;
		[SerializeField] BFButton UpgradePromotionButton;
		[SerializeField] BFButton UpgradeEvolutionButton;
		[SerializeField] Image PromotionNotifIcon;
		[SerializeField] Image EvolutionNotifIcon;
		[SerializeField] RectTransform SkillsView;
		[SerializeField] RectTransform StatsView;
		[SerializeField] RectTransform RanksView;
		[SerializeField] RectTransform BreadsView;
		[SerializeField] RectTransform PanelPosition;
		[SerializeField] SquadKittenView SquadKittenView;
		[SerializeField] ArmorEquipView Armor1;
		[SerializeField] ArmorEquipView Armor2;
		[SerializeField] ArmorEquipView Armor3;
		[SerializeField] ArmorEquipView Armor4;
		[SerializeField] ArmorEquipView Armor5;
		[SerializeField] Text CatNameLabel;
		[SerializeField] Text CatTypeLabel;
		[SerializeField] Text CatTrait1Label;
		[SerializeField] Text CatTrait2Label;
		[SerializeField] Text LevelLabel;
		[SerializeField] Text PromotionLevelLabel;
		[SerializeField] Text RarityLevelLabel;
		[SerializeField] Text TreatsLabel;
		[SerializeField] ProgressBar TreatsProgressBar;
		[SerializeField] BFImageSpriteLoader Star1;
		[SerializeField] BFImageSpriteLoader Star2;
		[SerializeField] BFImageSpriteLoader Star3;
		[SerializeField] BFImageSpriteLoader Star4;
		[SerializeField] BFImageSpriteLoader Star5;
		[SerializeField] Text RaiseLabel;
		[SerializeField] Text RaiseCostLabel;
		[SerializeField] Image RaiseCostIcon;
		[SerializeField] Text UpgradeLabel;
		[SerializeField] Text UpgradeCostLabel;
		[SerializeField] Image UpgradeCostIcon;
		[SerializeField] RectTransform BackgroundView;
		[SerializeField] RectTransform BasicInfoView;
		[SerializeField] RectTransform ExtraInfoView;
		
		/// <summary>
		/// Tab button palettes: the active tab gets HighlightColor (plain white) and the other tabs
		/// get NormalColor (a warm tint); both are built in Initialize.
		/// </summary>
		ColorBlock NormalColor;
		ColorBlock HighlightColor;
		/// <summary>
		/// Sorted once in Initialize; row indices in the table map directly into this list.
		/// </summary>
		List<KittenDef> Kittens;
		/// <summary>
		/// Set only by KittenUpdated(IKitten); the filters, upgrade actions and cell highlighting
		/// all read it, so it must be set before they run.
		/// </summary>
		IKitten SelectedKitten;
	
		public void Initialize()
		{
			NormalColor = new ColorBlock();
			NormalColor.normalColor = new Color32(255, 234, 200, 255);
			NormalColor.highlightedColor = new Color32(255, 255, 255, 255);
			NormalColor.pressedColor = new Color32(200, 200, 200, 255);
			NormalColor.disabledColor = new Color32(111, 111, 111, 255);
			NormalColor.colorMultiplier = 1;
			NormalColor.fadeDuration = 0.1f;
			
			HighlightColor = new ColorBlock();
			HighlightColor.normalColor = new Color32(255, 255, 255, 255);
			HighlightColor.highlightedColor = new Color32(255, 255, 255, 255);
			HighlightColor.pressedColor = new Color32(200, 200, 200, 255);
			HighlightColor.disabledColor = new Color32(111, 111, 111, 255);
			HighlightColor.colorMultiplier = 1;
			HighlightColor.fadeDuration = 0.1f;
			
			// Only definitions with Code below 1000 become rows.
			Kittens = DefinitionsContainer.AllDefinitions<KittenDef>().FindAll(k => k.Code < 1000);
			// Row order: locked kittens with enough treats to unlock come first, then unlocked
			// kittens, then the remaining locked ones by treats held (most first), and ties go by
			// Code ascending. Example: A locked 10/10, B unlocked, C locked 4/10, D locked 7/10
			// sorts as A, B, D, C.
			Kittens.Sort(delegate(KittenDef k1, KittenDef k2) 
				{
					int requiredTreats1 = (int)k1.TreatsForUnlock;
					// Held treats are capped at the requirement, so 15 of 10 counts as 10 and
					// reads as full.
					int availableTreats1 = Mathf.Min(requiredTreats1, (int)Inventory.NumberOfTreatsForKitten(k1));
					int requiredTreats2 = (int)k2.TreatsForUnlock;
					int availableTreats2 = Mathf.Min(requiredTreats2, (int)Inventory.NumberOfTreatsForKitten(k2));
					
					bool fullTreats1 = (availableTreats1 >= requiredTreats1);
					bool fullTreats2 = (availableTreats2 >= requiredTreats2);
					
					bool unlocked1 = Hero.UnlockedKittens.Exists(k => k.Definition.Code == k1.Code);
					bool unlocked2 = Hero.UnlockedKittens.Exists(k => k.Definition.Code == k2.Code);
					
					// An unlocked kitten never counts as "full", so one with surplus treats still
					// sorts in the unlocked group.
					if(unlocked1) fullTreats1 = false;
					if(unlocked2) fullTreats2 = false;
					
					if(fullTreats1 != fullTreats2)
						return fullTreats2.CompareTo(fullTreats1);
					if(unlocked1 != unlocked2) 
						return unlocked2.CompareTo(unlocked1);
					if(!unlocked1 && !unlocked2 && (availableTreats2 != availableTreats1))
						return availableTreats2.CompareTo(availableTreats1);
					
					return k1.Code.CompareTo(k2.Code);
				});
			
			// Must be set before KittenUpdated, which ends with ReloadData.
			KittensTableView.dataSource = this;
			// Hero.UnlockedKittens must not be empty, and its first kitten must be among the
			// listed definitions. Being unlocked, it goes through the IKitten overload and becomes
			// SelectedKitten.
			KittenUpdated(Kittens.Find(k => Hero.UnlockedKittens[0].Code == k.Code));
			// Runs after the selection so the skills panel is filled with a real kitten.
			FilterSkills();
			
			EnterSquadSignal.Dispatch(this);
		}
		
		/// <summary>
		/// All three must hold: tutorial (6, 1) is finished, the kitten is below the maximum
		/// evolution, and the treats held cover TreatsForNextEvolution.
		/// </summary>
		bool CanUpgradeEvolutionOfKitten(IKitten kitten)
		{
			return (Tutorials.HasFinishedTutorial(6, 1) &&
				kitten.EvolutionLevel < Constants.Kitten.MaxEvolutionLevel &&
				Inventory.NumberOfTreatsForKitten(kitten.Definition) >= kitten.TreatsForNextEvolution);
		}
		
		bool CanUpgradePromotionOfKitten(IKitten kitten)
		{
			// Promotion also needs either the required armors already equipped or the ability to
			// craft every armor still missing.
			return (Tutorials.HasFinishedTutorial(3, 4) &&
				kitten.PromotionLevel < Constants.Kitten.MaxPromotionLevel &&
				(kitten.HasArmorsNecessaryForPromotionUpgrade || MissingArmorsOnInventoryFor(kitten)));
		}
		
		/// <summary>
		/// Returns false at once if any of the five armors required by the current promotion needs
		/// a higher level than the kitten has. Otherwise it counts, per armor definition, how many
		/// empty slots need it, subtracts the armors held in the inventory, and adds up the
		/// crafting ingredients for the shortfall. It returns true only if the inventory covers
		/// every ingredient total, so it is also true when nothing is missing.
		/// </summary>
		bool MissingArmorsOnInventoryFor(IKitten kitten)
		{
			IArmor equiped1 = kitten.ArmorAt(0);
			IArmor equiped2 = kitten.ArmorAt(1);
			IArmor equiped3 = kitten.ArmorAt(2);
			IArmor equiped4 = kitten.ArmorAt(3);
			IArmor equiped5 = kitten.ArmorAt(4);
			ArmorDef requiredArmor1 = kitten.CurrentPromotionDef.Armor1Def;
			ArmorDef requiredArmor2 = kitten.CurrentPromotionDef.Armor2Def;
			ArmorDef requiredArmor3 = kitten.CurrentPromotionDef.Armor3Def;
			ArmorDef requiredArmor4 = kitten.CurrentPromotionDef.Armor4Def;
			ArmorDef requiredArmor5 = kitten.CurrentPromotionDef.Armor5Def;
			
			if(requiredArmor1.RequiredLevel > kitten.Level 
				|| requiredArmor2.RequiredLevel > kitten.Level 	
				|| requiredArmor3.RequiredLevel > kitten.Level 
				|| requiredArmor4.RequiredLevel > kitten.Level 
				|| requiredArmor5.RequiredLevel > kitten.Level)
			{
				return false;
			}
			
			Dictionary<ArmorDef, uint> armorsToCheck = new Dictionary<ArmorDef, uint>();
			// Equipped slots are skipped; two empty slots wanting the same definition count it
			// twice. Example: slots 2 and 4 both empty and needing X gives X → 2.
			if(equiped1 == null) armorsToCheck[requiredArmor1] = 1;
			if(equiped2 == null)
				if(armorsToCheck.ContainsKey(requiredArmor2)) armorsToCheck[requiredArmor2]++;
				else armorsToCheck[requiredArmor2] = 1;
			if(equiped3 == null)
				if(armorsToCheck.ContainsKey(requiredArmor3)) armorsToCheck[requiredArmor3]++;
				else armorsToCheck[requiredArmor3] = 1;
			if(equiped4 == null)
				if(armorsToCheck.ContainsKey(requiredArmor4)) armorsToCheck[requiredArmor4]++;
				else armorsToCheck[requiredArmor4] = 1;
			if(equiped5 == null)
				if(armorsToCheck.ContainsKey(requiredArmor5)) armorsToCheck[requiredArmor5]++;
				else armorsToCheck[requiredArmor5] = 1;
			
			bool hasEnoughIngredients = true;
			List<ArmorDef> missingArmors = new List<ArmorDef>();
			foreach(ArmorDef armor in armorsToCheck.Keys)
			{
				// A surplus in the inventory gives zero or a negative value here, so no entry is
				// added for that armor.
				int missingArmorQtty = (int)(armorsToCheck[armor] - Inventory.NumberOfArmors(armor));
				if(missingArmorQtty > 0)
				{	
					for(int i = 0; i < missingArmorQtty; i++)
					{
						missingArmors.Add(armor);
					}
				}
			}
			
			// Ingredient needs are summed per definition across every missing copy. Example: 1
			// missing X, with X crafted from 3 of I, needs 3 I; 2 missing copies need 6 I.
			Dictionary<IngredientDef, uint> ingredientsToCheck = new Dictionary<IngredientDef, uint>();
			foreach(ArmorDef armor in missingArmors)
			{
				//check ingr1
				if(armor.CraftIngredient1 > 0)
				{
					if(ingredientsToCheck.ContainsKey(armor.CraftIngredient1Def))
						ingredientsToCheck[armor.CraftIngredient1Def] += armor.CraftIngredient1Qtty;
					else ingredientsToCheck[armor.CraftIngredient1Def] = armor.CraftIngredient1Qtty;
				}
				//check ingr2
				if(armor.CraftIngredient2 > 0)
				{
					if(ingredientsToCheck.ContainsKey(armor.CraftIngredient2Def))
						ingredientsToCheck[armor.CraftIngredient2Def] += armor.CraftIngredient2Qtty;
					else ingredientsToCheck[armor.CraftIngredient2Def] = armor.CraftIngredient2Qtty;
				}
				//check ingr3
				if(armor.CraftIngredient3 > 0)
				{
					if(ingredientsToCheck.ContainsKey(armor.CraftIngredient3Def))
						ingredientsToCheck[armor.CraftIngredient3Def] += armor.CraftIngredient3Qtty;
					else ingredientsToCheck[armor.CraftIngredient3Def] = armor.CraftIngredient3Qtty;
				}
			}
			
			// Stops at the first ingredient that is short; an empty dictionary leaves the result
			// true.
			foreach(IngredientDef ingredient in ingredientsToCheck.Keys)
			{
				if(ingredientsToCheck[ingredient] > Inventory.NumberOfIngredients(ingredient))
				{
					hasEnoughIngredients = false;
					break;
				}
			}
			
			return hasEnoughIngredients;
		}
    	
        public void OnHeroUpdated()
        {			
    		KittensTableView.ReloadData();
        }
		
		/// <summary>
		/// Handles a tap on a row's definition. An unlocked kitten is forwarded to the IKitten
		/// overload and becomes selected. A locked one leaves the selection as it is and opens
		/// either the unlock confirmation (treats held ≥ TreatsForUnlock) or the more-treats
		/// screen, fed a treat whose Code is the kitten's code.
		/// </summary>
		public void KittenUpdated(KittenDef k)
		{
			IKitten hk = Hero.UnlockedKittens.Find(kitten => kitten.Definition.Code == k.Code);
			
			if(hk == null)
			{
				uint availableTreats = Inventory.NumberOfTreatsForKitten(k);
				uint requiredTreats = k.TreatsForUnlock;
				IScreen screen = ScreenFactory.GetScreen();
				if(availableTreats >= requiredTreats) {
					ConfirmUnlockView confirm = screen.Open<ConfirmUnlockView>();
					confirm.UpdateWithKitten(k);
				} else {
					MoreTreatsView moreTreats = screen.Open<MoreTreatsView>();
					ITreat treat = InstanceProvider.GetInstance<ITreat>();
					treat.Code = k.Code;
					moreTreats.UpdateWithKittenTreat(treat);
				}
			}
			else
				KittenUpdated(hk);
		}
		
		/// <summary>
		/// Only the promotion button and its notification are recomputed; evolution state is left
		/// as it is. The bread panel is refreshed only while it is shown.
		/// </summary>
		public void OnArmorUpdated()
		{
			UpgradePromotionButton.IsEnabled = CanUpgradePromotionOfKitten(SelectedKitten);
			
			PromotionNotifIcon.gameObject.SetActive(UpgradePromotionButton.IsEnabled);
			
			if(BreadsView.gameObject.activeInHierarchy)
				BreadsView.GetComponent<SquadBreadsView>().UpdateWithKitten(SelectedKitten);
			
			KittensTableView.ReloadData();
		}
		
    	/// <summary>
    	/// Central refresh for a selection. Only the tab panel that is active in the hierarchy is
    	/// updated here; hidden panels are updated by their Filter method when they are shown.
    	/// </summary>
    	public void KittenUpdated(IKitten k)
    	{
			SelectedKitten = k;
    		
			if(SkillsView.gameObject.activeInHierarchy)
    			SkillsView.GetComponent<SquadSkillsView>().UpdateWithKitten(SelectedKitten);
			if(StatsView.gameObject.activeInHierarchy)
    			StatsView.GetComponent<SquadStatsView>().UpdateWithKitten(SelectedKitten);
			if(RanksView.gameObject.activeInHierarchy)
    			RanksView.GetComponent<SquadRanksView>().UpdateWithKitten(SelectedKitten);
			if(BreadsView.gameObject.activeInHierarchy)
    			BreadsView.GetComponent<SquadBreadsView>().UpdateWithKitten(SelectedKitten);
			
			SquadKittenView.UpdateWithKitten(SelectedKitten);
			
			Armor1.UpdateWithKitten(SelectedKitten);
			Armor2.UpdateWithKitten(SelectedKitten);
			Armor3.UpdateWithKitten(SelectedKitten);
			Armor4.UpdateWithKitten(SelectedKitten);
			Armor5.UpdateWithKitten(SelectedKitten);
			
			CatNameLabel.text = SelectedKitten.Definition.Name;
			CatTypeLabel.text = SelectedKitten.Definition.Breed;
			
			CatTrait1Label.text = SelectedKitten.Definition.Trait1Def.Name;
			CatTrait2Label.text = SelectedKitten.Definition.Trait2Def.Name;
			
			CatTrait1Label.color = SelectedKitten.Definition.Trait1Def.Color;
			CatTrait2Label.color = SelectedKitten.Definition.Trait2Def.Color;
			
			LevelLabel.text = "Lv " + SelectedKitten.Level;
			
			PromotionLevelLabel.text = Language.Get("Promotion_" + SelectedKitten.PromotionLevel);
			RarityLevelLabel.text = Language.Get("Rarity_" + SelectedKitten.EvolutionLevel);
			RarityLevelLabel.color = SelectedKitten.EvolutionColor;
			
			// Heart tier by promotion: 1–5 bronze, 6–10 silver, 11 and above gold.
			string starImage = "bk_heart_bronze_sm";
			if(SelectedKitten.PromotionLevel > 5)
				starImage = "bk_heart_silver_sm";
			if(SelectedKitten.PromotionLevel > 10)
				starImage = "bk_heart_gold_sm";
			
			// Position within the current tier of five. Example: promotion 7 gives ((7-1)%5)+1 =
			// 2, so two silver hearts; promotion 10 gives 5.
			uint promotionLevel = ((SelectedKitten.PromotionLevel - 1) % 5) + 1;
			
			// Star1 is always reloaded and never toggled here; Stars 2–5 are enabled only up to
			// the tier position and reloaded only when shown.
			Star1.AssetName = starImage;
			Star1.ReloadAsset();
			Star2.GetComponent<Image>().enabled = promotionLevel > 1;
			Star3.GetComponent<Image>().enabled = promotionLevel > 2;
			Star4.GetComponent<Image>().enabled = promotionLevel > 3;
			Star5.GetComponent<Image>().enabled = promotionLevel > 4;
			if(promotionLevel > 1)
			{
				Star2.AssetName = starImage;
				Star2.ReloadAsset();
			}
			if(promotionLevel > 2)
			{
				Star3.AssetName = starImage;
				Star3.ReloadAsset();
			}
			if(promotionLevel > 3)
			{
				Star4.AssetName = starImage;
				Star4.ReloadAsset();
			}
			if(promotionLevel > 4)
			{
				Star5.AssetName = starImage;
				Star5.ReloadAsset();
			}
			
			// TreatsForNextEvolution of 0 shows a full bar and an empty label. Otherwise the bar
			// is capped at 1 while the label shows the raw count, e.g. 30 held of 20 gives a full
			// bar and "30/20".
			if(SelectedKitten.TreatsForNextEvolution > 0)
			{
				float treatsProgress = Inventory.NumberOfTreatsForKitten(SelectedKitten.Definition);
				float treatsNeeded = SelectedKitten.TreatsForNextEvolution;
				
				if(treatsProgress < treatsNeeded) TreatsProgressBar.NonAnimatedCurrentProgress = treatsProgress / treatsNeeded;
				else TreatsProgressBar.NonAnimatedCurrentProgress = 1;
				
				TreatsLabel.text = Inventory.NumberOfTreatsForKitten(SelectedKitten.Definition) + "/" + SelectedKitten.TreatsForNextEvolution;
			}
			else
			{
				TreatsProgressBar.NonAnimatedCurrentProgress = 1;
				TreatsLabel.text = string.Empty;
			}
			
			// k is the same object as SelectedKitten here.
			UpgradeEvolutionButton.IsEnabled = CanUpgradeEvolutionOfKitten(k);
			EvolutionNotifIcon.gameObject.SetActive(UpgradeEvolutionButton.IsEnabled);
			
			UpgradePromotionButton.IsEnabled = CanUpgradePromotionOfKitten(k);
			PromotionNotifIcon.gameObject.SetActive(UpgradePromotionButton.IsEnabled);
			
			// At maximum promotion, the raise button shows "Max", centred, with its cost icon and
			// cost label hidden; the evolution block below follows the same rule.
			if(k.PromotionLevel < Constants.Kitten.MaxPromotionLevel)
			{
				RaiseLabel.text = Language.Get("Raise");
				RaiseLabel.alignment = TextAnchor.UpperCenter;
				RaiseCostIcon.gameObject.SetActive(true);
				RaiseCostLabel.gameObject.SetActive(true);
				RaiseCostLabel.text = k.UpgradePromotionCost.ToString();
			}
			else
			{
				RaiseLabel.text = "Max";
				RaiseLabel.alignment = TextAnchor.MiddleCenter;
				RaiseCostIcon.gameObject.SetActive(false);
				RaiseCostLabel.gameObject.SetActive(false);
			}
			
			if(k.EvolutionLevel < Constants.Kitten.MaxEvolutionLevel)
			{
				UpgradeLabel.text = Language.Get("Upgrade");
				UpgradeLabel.alignment = TextAnchor.UpperCenter;
				UpgradeCostIcon.gameObject.SetActive(true);
				UpgradeCostLabel.gameObject.SetActive(true);
				UpgradeCostLabel.text = k.UpgradeEvolutionCost.ToString();
			}
			else
			{
				UpgradeLabel.text = "Max";
				UpgradeLabel.alignment = TextAnchor.MiddleCenter;
				UpgradeCostIcon.gameObject.SetActive(false);
				UpgradeCostLabel.gameObject.SetActive(false);
			}
			
			// Redraws the rows so the highlight moves to the new selection.
			if(KittensTableView != null)
				KittensTableView.ReloadData();
    	}
    	
    	public void UpgradeKittenEvolution()
    	{
    		IScreen screen = ScreenFactory.GetScreen();
			ConfirmRarityUpView confirm = screen.Open<ConfirmRarityUpView>();
			confirm.UpdateWithKitten(SelectedKitten);
    	}
    	
    	public void UpgradeKittenPromotion()
    	{
			// Opens through the injected Screen, whereas the other actions fetch a screen from
			// ScreenFactory.
			ConfirmRankUpView confirm = Screen.Open<ConfirmRankUpView>();
			confirm.UpdateWithKitten(SelectedKitten);
    	}
    	
    	/// <summary>
    	/// Opens the more-treats screen for the selected kitten's treat, built the same way as for
    	/// a locked kitten in KittenUpdated(KittenDef).
    	/// </summary>
    	public void UpgradeKittenEvolutionInfo()
    	{
    		IScreen screen = ScreenFactory.GetScreen();
			MoreTreatsView moreTreats = screen.Open<MoreTreatsView>();
			ITreat treat = InstanceProvider.GetInstance<ITreat>();
			treat.Code = SelectedKitten.Code;
			moreTreats.UpdateWithKittenTreat(treat);
    	}
    	
    	public void UpgradeKittenPromotionInfo()
    	{
    		IScreen screen = ScreenFactory.GetScreen();
			screen.Open<RankPromotionView>();
    	}
    	
    	/// <summary>
    	/// Each Filter method highlights its own button, keeps its panel active and deactivates the
    	/// other three, moves the panel to PanelPosition and fills it with SelectedKitten.
    	/// </summary>
    	public void FilterSkills()
    	{
    		SkillsButton.colors = HighlightColor;
         	StatsButton.colors = NormalColor;
         	RanksButton.colors = NormalColor;
         	BreadButton.colors = NormalColor;
    		SkillsView.gameObject.SetActive(true);
         	StatsView.gameObject.SetActive(false);
         	RanksView.gameObject.SetActive(false);
         	BreadsView.gameObject.SetActive(false);
    		SkillsView.anchoredPosition = PanelPosition.anchoredPosition;
    		SkillsView.GetComponent<SquadSkillsView>().UpdateWithKitten(SelectedKitten);
    	}
    	
    	public void FilterStats()
    	{
    		SkillsButton.colors = NormalColor;
         	StatsButton.colors = HighlightColor;
         	RanksButton.colors = NormalColor;
         	BreadButton.colors = NormalColor;
         	SkillsView.gameObject.SetActive(false);
         	StatsView.gameObject.SetActive(true);
         	RanksView.gameObject.SetActive(false);
         	BreadsView.gameObject.SetActive(false);
    		StatsView.anchoredPosition = PanelPosition.anchoredPosition;
    		StatsView.GetComponent<SquadStatsView>().UpdateWithKitten(SelectedKitten);
    	}
    	
    	public void FilterRanks()
    	{
    		SkillsButton.colors = NormalColor;
         	StatsButton.colors = NormalColor;
         	RanksButton.colors = HighlightColor;
         	BreadButton.colors = NormalColor;
         	SkillsView.gameObject.SetActive(false);
         	StatsView.gameObject.SetActive(false);
         	RanksView.gameObject.SetActive(true);
         	BreadsView.gameObject.SetActive(false);
    		RanksView.anchoredPosition = PanelPosition.anchoredPosition;
    		RanksView.GetComponent<SquadRanksView>().UpdateWithKitten(SelectedKitten);
    	}
    	
    	public void FilterBread()
    	{
    		SkillsButton.colors = NormalColor;
         	StatsButton.colors = NormalColor;
         	RanksButton.colors = NormalColor;
         	BreadButton.colors = HighlightColor;
         	SkillsView.gameObject.SetActive(false);
         	StatsView.gameObject.SetActive(false);
         	RanksView.gameObject.SetActive(false);
         	BreadsView.gameObject.SetActive(true);
    		BreadsView.anchoredPosition = PanelPosition.anchoredPosition;
    		BreadsView.GetComponent<SquadBreadsView>().UpdateWithKitten(SelectedKitten);
    	}
		
		/// <summary>
		/// Collapses the screen to the basic block only: the extra info is hidden and the
		/// background is set to a fixed 220 × 300.
		/// </summary>
		public void Shrink()
		{
			BasicInfoView.anchoredPosition = Vector2.zero;
			ExtraInfoView.gameObject.SetActive(false);
			BackgroundView.sizeDelta = new Vector2(220, 300);
		}
		
		/// <summary>
		/// Holds the table at scroll 0 by rescheduling itself every 0.02 s; nothing here stops the
		/// chain, and each extra call starts another one.
		/// </summary>
		public void FreezeTableView()
		{
			KittensTableView.scrollY = 0;
			Invoke("FreezeTableView", 0.02f);
		}

		public override void Close()
		{
			// Listeners are notified before the base close runs.
			ClosedSignal.Dispatch();
			base.Close();
		}
		
		public int GetNumberOfRowsForTableView(Tacticsoft.TableView tableView)
		{
			return Kittens.Count;
		}
		
		/// <summary>
		/// Every row has a fixed height of 50.
		/// </summary>
		public float GetHeightForRowInTableView(Tacticsoft.TableView tableView, int row)
		{
			return 50f;
		}
		
		public Tacticsoft.TableViewCell GetCellForRowInTableView(Tacticsoft.TableView tableView, int row)
		{
			// Reuses a pooled cell when the table offers one, otherwise creates a new one.
			SquadKittenCell cell = tableView.GetReusableCell<SquadKittenCell>();
			if (cell == null) cell = ViewFactory.CreateView<SquadKittenCell>();
			
			// The highlight flag compares the row definition with SelectedKitten's definition
			// using ==, so SelectedKitten must be set before any reload.
			cell.UpdateWithKitten(Kittens[row], Inventory, Hero, Kittens[row] == SelectedKitten.Definition);
			
			return cell;
		}
	}
}
