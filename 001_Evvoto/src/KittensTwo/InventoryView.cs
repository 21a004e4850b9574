/*
 * Inventory screen with three tabs (treats, armor and ingredients) shown in a table of six items
 * per row. Each filter method rebuilds CurrentLoot from the inventory's codes through definition
 * lookups, records CurrentFilter, scrolls to the top, reloads the table, highlights its own tab
 * and toggles the empty label. GetCellForRowInTableView uses CurrentFilter to pick both the cast
 * type and which inventory count to show, so the list and the filter must change together.
 * Initialize must run first, since it creates the list the filters clear.
 */
using System;
using System.Collections.Generic;
using Evvoto.Framework;
using Evvoto.KittensTwo;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
	public class InventoryView : ScreenView, global::Tacticsoft.ITableViewDataSource
	{		
		[Inject]
		public IInventory Inventory {get;set;}
    	
    	[Inject]
		public IHero Hero {get;set;}
    	
    	[Inject]
		public IViewFactory ViewFactory {get;set;}
    	
		[Inject]
		public IDefinitionsContainer DefinitionsContainer {get;set;}
    	
    	
    	/// <summary>
    	/// Definitions for the active tab, in the order the inventory returns them. Index n sits in
    	/// row n/6, slot n%6.
    	/// </summary>
    	private List<ILoot> CurrentLoot { get; set; }
    	
		[SerializeField] private Button TreatsBtn;
		[SerializeField] private Button ArmorBtn;
		[SerializeField] private Button IngredientsBtn;

		[SerializeField] private BFLabel EmptyLabel;
    	
		[SerializeField] private global::Tacticsoft.TableView TableView;
    	
    	/// <summary>
    	/// Decides how cells cast and count the loot, so it must match what CurrentLoot holds.
    	/// </summary>
    	private InventoryViewFilters CurrentFilter{ get; set; }
    	
    	public void Initialize()
		{
			this.CurrentLoot = new List<ILoot>();
			this.TableView.dataSource = this;
			this.FilterTreats();
    	}
    	
    	public void FilterTreats()
		{
    		this.CurrentFilter = InventoryViewFilters.Treats;
			this.CurrentLoot.Clear();
    		// Each code is turned into its definition, one entry per code.
    		foreach(int code in this.Inventory.AllTreatsCodes())
			{
    			KittenDef kd = DefinitionsContainer.DefinitionWithCode<KittenDef>(code);
    			this.CurrentLoot.Add(kd);
    		}
			// Scrolls back to the top, since the new list may have fewer rows than the old scroll
			// position reached.
			TableView.scrollY = 0;
			TableView.ReloadData();
			
			// The active tab gets plain white as its normal colour and the other two get half
			// alpha. The armor and ingredient filters repeat this pattern for their own tab.
			ColorBlock cb = TreatsBtn.colors;
			cb.normalColor = Color.white;
			TreatsBtn.colors = cb;

			cb = ArmorBtn.colors;
			cb.normalColor = new Color(1f, 1f, 1f, 0.5f);
			ArmorBtn.colors = cb;

			cb = IngredientsBtn.colors;
			cb.normalColor = new Color(1f, 1f, 1f, 0.5f);
			IngredientsBtn.colors = cb;

			// Shown only when the filtered list is empty, in which case the table reports zero
			// rows.
			EmptyLabel.Visible = this.CurrentLoot.Count==0;
    	}
    	
    	public void FilterArmor()
		{
    		this.CurrentFilter = InventoryViewFilters.Armor;
			this.CurrentLoot.Clear();
    		foreach(int code in this.Inventory.AllArmorsCodes())
			{
    			ArmorDef ad = DefinitionsContainer.DefinitionWithCode<ArmorDef>(code);
    			this.CurrentLoot.Add(ad);
    		}
			TableView.scrollY = 0;
			TableView.ReloadData();

			ColorBlock cb = TreatsBtn.colors;
			cb.normalColor = new Color(1f, 1f, 1f, 0.5f);
			TreatsBtn.colors = cb;

			cb = ArmorBtn.colors;
			cb.normalColor = Color.white;
			ArmorBtn.colors = cb;

			cb = IngredientsBtn.colors;
			cb.normalColor = new Color(1f, 1f, 1f, 0.5f);
			IngredientsBtn.colors = cb;

			EmptyLabel.Visible = this.CurrentLoot.Count==0;
   		}
    	
    	public void FilterIngredients()
		{
    		this.CurrentFilter = InventoryViewFilters.Ingredients;
			this.CurrentLoot.Clear();
    		foreach(int code in this.Inventory.AllIngredientsCodes())
			{
    			IngredientDef id = DefinitionsContainer.DefinitionWithCode<IngredientDef>(code);
    			this.CurrentLoot.Add(id);
    		}
			TableView.scrollY = 0;
			TableView.ReloadData();

			ColorBlock cb = TreatsBtn.colors;
			cb.normalColor = new Color(1f, 1f, 1f, 0.5f);
			TreatsBtn.colors = cb;

			cb = ArmorBtn.colors;
			cb.normalColor = new Color(1f, 1f, 1f, 0.5f);
			ArmorBtn.colors = cb;

			cb = IngredientsBtn.colors;
			cb.normalColor = Color.white;
			IngredientsBtn.colors = cb;

			EmptyLabel.Visible = this.CurrentLoot.Count==0;
   		}

		public int GetNumberOfRowsForTableView(global::Tacticsoft.TableView tableView)
		{
    		// Ceiling division by six: 13 items give 1 + 12/6 = 3 rows, 6 items give 1, 7 give 2,
    		// and 0 give no rows.
    		if(this.CurrentLoot.Count > 0)
				return 1+((this.CurrentLoot.Count-1)/6);
			return 0;
		}

		public float GetHeightForRowInTableView(global::Tacticsoft.TableView tableView, int row)
		{
			return 44;
		}

		public global::Tacticsoft.TableViewCell GetCellForRowInTableView(global::Tacticsoft.TableView tableView, int row)
		{
			// Takes a pooled cell when one is available and otherwise creates one. UpdateWith then
			// rewrites all six slots.
			InventoryCell inventoryCell = tableView.GetReusableCell<InventoryCell>() as InventoryCell;

			if( inventoryCell == null)
				inventoryCell = ViewFactory.CreateView<InventoryCell>();
    		
    		// Row r covers indexes 6r to 6r+5. For example, with 13 items row 2 gets index 12 and
    		// five nulls.
    		ILoot loot01 = LootAtIdx(row*6);
    		ILoot loot02 = LootAtIdx((row*6)+1);
    		ILoot loot03 = LootAtIdx((row*6)+2);
    		ILoot loot04 = LootAtIdx((row*6)+3);
    		ILoot loot05 = LootAtIdx((row*6)+4);
    		ILoot loot06 = LootAtIdx((row*6)+5);
    		
    		// Nulls past the end get a count of 0 and are hidden by the cell. The casts rely on
    		// CurrentFilter matching the list.
    		switch(CurrentFilter){
    			case InventoryViewFilters.Armor:
    				uint qtty1 = (loot01 == null)?0:Inventory.NumberOfArmors((ArmorDef) loot01);
    				uint qtty2 = (loot02 == null)?0:Inventory.NumberOfArmors((ArmorDef) loot02);
    				uint qtty3 = (loot03 == null)?0:Inventory.NumberOfArmors((ArmorDef) loot03);
    				uint qtty4 = (loot04 == null)?0:Inventory.NumberOfArmors((ArmorDef) loot04);
    				uint qtty5 = (loot05 == null)?0:Inventory.NumberOfArmors((ArmorDef) loot05);
    				uint qtty6 = (loot06 == null)?0:Inventory.NumberOfArmors((ArmorDef) loot06);
					
    				inventoryCell.UpdateWith(loot01, qtty1, loot02, qtty2, loot03, qtty3, loot04, qtty4, loot05, qtty5, loot06, qtty6);
    				break;
    			case InventoryViewFilters.Ingredients:
    				uint qtty11 = (loot01 == null)?0:Inventory.NumberOfIngredients((IngredientDef) loot01);
    				uint qtty12 = (loot02 == null)?0:Inventory.NumberOfIngredients((IngredientDef) loot02);
    				uint qtty13 = (loot03 == null)?0:Inventory.NumberOfIngredients((IngredientDef) loot03);
    				uint qtty14 = (loot04 == null)?0:Inventory.NumberOfIngredients((IngredientDef) loot04);
    				uint qtty15 = (loot05 == null)?0:Inventory.NumberOfIngredients((IngredientDef) loot05);
    				uint qtty16 = (loot06 == null)?0:Inventory.NumberOfIngredients((IngredientDef) loot06);
					
    				inventoryCell.UpdateWith(loot01, qtty11, loot02, qtty12, loot03, qtty13, loot04, qtty14, loot05, qtty15, loot06, qtty16);

    				break;
    			case InventoryViewFilters.Treats:
    				uint qtty21 = (loot01 == null)?0:Inventory.NumberOfTreatsForKitten((KittenDef) loot01);
    				uint qtty22 = (loot02 == null)?0:Inventory.NumberOfTreatsForKitten((KittenDef) loot02);
    				uint qtty23 = (loot03 == null)?0:Inventory.NumberOfTreatsForKitten((KittenDef) loot03);
    				uint qtty24 = (loot04 == null)?0:Inventory.NumberOfTreatsForKitten((KittenDef) loot04);
    				uint qtty25 = (loot05 == null)?0:Inventory.NumberOfTreatsForKitten((KittenDef) loot05);
    				uint qtty26 = (loot06 == null)?0:Inventory.NumberOfTreatsForKitten((KittenDef) loot06);
					
    				inventoryCell.UpdateWith(loot01, qtty21, loot02, qtty22, loot03, qtty23, loot04, qtty24, loot05, qtty25, loot06, qtty26);

    				break;
    		}
			return inventoryCell;
		}
		
		/// <summary>
		/// Returns null for any index at or beyond the count, which pads the last row.
		/// </summary>
		private ILoot LootAtIdx(int idx)
		{
    		if(idx < this.CurrentLoot.Count)
    			return this.CurrentLoot[idx];
			return null;
		}
    	/// <summary>
    	/// The tabs this view can show; Initialize starts on Treats.
    	/// </summary>
    	enum InventoryViewFilters { Treats, Armor, Ingredients }
	}
}
