/*
 * Shows one crafting ingredient row with its icon, its name, and how many the inventory holds
 * against how many are required, and routes a tap to a detail screen. UpdateWithIngredient stores
 * the ingredient and amount, so UpdateView can later redraw with fresh inventory counts. Info
 * picks the screen by whether the ingredient has a craft base.
 */
using Evvoto.Framework;
using Evvoto.KittensTwo;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
	public class CraftItemIngredientView : InjectedView
	{
    
  		IngredientDef Ingredient;
		uint Required;

		[SerializeField]
		public BFImageSpriteLoader IconSpriteLoader;

		[SerializeField]
		public BFImageSpriteLoader BackgroundSpriteLoader;

		[SerializeField]
		public Text NameLabel;
    	
		[SerializeField]
		public Text QttyLabel;
    
		[Inject]
		public IInventory Inventory { get; set; }
    
    	public void Initialize()
		{
		}
    	
		public void UpdateView()
		{
			// Skips inactive rows, because unused slots are hidden and may never have had an
			// ingredient set.
			if(isActiveAndEnabled) UpdateWithIngredient(Ingredient, Required);
    	}
    	
    	public void UpdateWithIngredient(IngredientDef ingredient, uint required)
		{
    		Ingredient = ingredient;
    		Required = required;

    		IconSpriteLoader.AssetName = Ingredient.IconName;
    		IconSpriteLoader.ReloadAsset();
    		NameLabel.text = Ingredient.Name;
			uint num = Inventory.NumberOfIngredients(Ingredient);
			// For example, holding 3 of 5 required shows "3/5" in the shortfall colour over the
			// grey panel; holding 5 of 5 switches both the colour and the panel.
			QttyLabel.text = num + "/" + Required;
			QttyLabel.color = (Color)((num < Required) ? new Color32(208, 2, 27, byte.MaxValue) : new Color32(81, 173, 0, byte.MaxValue));
			BackgroundSpriteLoader.AssetName = ( (num >= Required) ? "bk_panel_white_translucent" : "bk_panel_grey_translucent" );
			BackgroundSpriteLoader.ReloadAsset();
    	}

		public void Info()
		{
			if (Ingredient.CraftBase1 > 0)
			{
			    IScreen screen = ScreenFactory.GetScreen();
			    CraftIngredientView cic = screen.Open<CraftIngredientView>();
			    cic.InitializeWithIngredient(Ingredient);
			}
  		  else
			{
			    IScreen screen = ScreenFactory.GetScreen();
			IngredientDetailsView idv = screen.Open<IngredientDetailsView>();
			    idv.UpdateWithIngredient(Ingredient);
            }
    	}
	}
}
