/*
 * One loot portrait in an inventory row: an icon plus a count. A tap opens a screen that depends
 * on the kind of loot. UpdateWithLoot must run before Info, because Info reads the stored loot.
 */
using Evvoto.Framework;
using Evvoto.KittensTwo;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class InventoryLootPortraitView : InjectedView
	{
		
		[SerializeField]
		private BFSprite LootSprite;
		
		[SerializeField]
		private BFLabel QttyLabel;

		private ILoot Loot{ get; set; }		
  		
  		public void UpdateWithLoot(ILoot loot, uint qtty)
		{
	    		this.Loot = loot;
	    		
			BFDebug.AssertNotNull (this.QttyLabel);
			BFDebug.AssertNotNull (this.LootSprite);

			LootSprite.ReloadWithName( loot.IconName);
			
			this.QttyLabel.Text = qtty.ToString();
			// The count shows only above one, so a single item, or zero, shows just the icon.
			this.QttyLabel.Visible = qtty > 1;
    	}

		public void Info()
		{
    		// Matches exact runtime types, so a subclass of these definitions opens nothing. Armor
    		// opens the craft screen without a kitten, so equipping is hidden there.
    		if( Loot.GetType().Equals(typeof(ArmorDef))){
			    IScreen screen = ScreenFactory.GetScreen();
			    CraftItemView civ = screen.Open<CraftItemView>();
			    civ.UpdateWith((ArmorDef) Loot);
			}
			else if( Loot.GetType().Equals(typeof(IngredientDef))){

				IngredientDef ingredient = (IngredientDef) Loot;

				if (ingredient.CraftBase1 > 0)
				{
				    IScreen screen = ScreenFactory.GetScreen();
				    CraftIngredientView cic = screen.Open<CraftIngredientView>();
				    cic.InitializeWithIngredient(ingredient);
				}
	    		  else
				{
				    IScreen screen = ScreenFactory.GetScreen();
				IngredientDetailsView idv = screen.Open<IngredientDetailsView>();
				    idv.UpdateWithIngredient(ingredient);
	            }

			}
			else if( Loot.GetType().Equals(typeof(KittenDef))){

			    IScreen screen = ScreenFactory.GetScreen();
				MoreTreatsView screenView = screen.Open<MoreTreatsView>();

				// A new treat instance gets the kitten definition's code and is passed to the
				// treats screen.
				ITreat treat = InstanceProvider.GetInstance<ITreat>();
				treat.Code = ((KittenDef)Loot).Code;
				screenView.UpdateWithKittenTreat(treat);
			}

		}
	}
}
