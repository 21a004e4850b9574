/*
 * Shows a craftable armor with its three possible ingredient slots, its owned count, its non-zero
 * stats and its level requirement, and lets the player craft or equip it. One of the UpdateWith
 * overloads must set Armor before Initialize or UpdateView run, because UpdateWithArmor
 * dereferences it. The three-argument form also sets the kitten and slot that Equip and the level
 * colouring use. The craft button state and Craft both rely on the same summed check in CanCraft.
 */
using System.Text;
using System.Collections.Generic;
using Evvoto.KittensTwo;
using UnityEngine;
using UnityEngine.UI;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class CraftItemView : ScreenView {

		[SerializeField]
		public CraftItemIngredientView CraftItemIngredientView_1;

		[SerializeField]
		public CraftItemIngredientView CraftItemIngredientView_2;
    
		[SerializeField]
		public CraftItemIngredientView CraftItemIngredientView_3;

		[SerializeField]
		public BFImageSpriteLoader IconSpriteLoader;
		
		[SerializeField]
		public Text NameLabel;


		[SerializeField]
		public Text LevelLabel;
    	
		[SerializeField]
		public Text QttyLabel;
    	
    	
    	[SerializeField]
		public Text StatsLabel;

    	[SerializeField]
		public Button CraftButton;

    	[SerializeField]
		public Button EquipButton;
		
		[Inject]
		public IEntitiesFactory EntitiesFactory { get; set; }
    	
		[Inject]
		public IInventory Inventory { get; set; }
    	
    	[Inject]
		public IHero Hero { get; set; }
    	
    	[Inject]
		public IScreen Screen { get; set; }
    	
    	[Inject]
		public IAnalyticsHub AnalyticsHub { get; set; }
    	
    	
    	/// <summary>
    	/// Set only by the three-argument UpdateWith. Equip dereferences it, and without it
    	/// UpdateWithArmor skips the level checks.
    	/// </summary>
    	IKitten Kitten;
    	
    	/// <summary>
    	/// The slot on the kitten that Equip fills; it is set only together with Kitten.
    	/// </summary>
    	uint ArmorSlot;
    	
    	ArmorDef Armor;

		public void Initialize ()
		{
    		UpdateView();
		}
		
		public void UpdateWith(ArmorDef armor, uint armorSlot, IKitten kitten)
		{
			this.Kitten = kitten;

			this.ArmorSlot = armorSlot;
			this.Armor = armor;
		}
    	
    	public void UpdateWith(ArmorDef armor)
		{
			// This path gives no kitten or slot, so the equip button is hidden.
			this.EquipButton.gameObject.SetActive(false);

			this.Armor = armor;
		}
    	    	
    	public void UpdateView()
		{
			this.UpdateWithArmor(this.Armor);
    	}
    	
    	/// <summary>
    	/// An ingredient slot is shown and filled only when its code is positive, so a zero code
    	/// leaves the slot hidden with its old content.
    	/// </summary>
    	public void UpdateWithArmor(ArmorDef armor)
		{
			this.Armor = armor;
			
    		{

    			this.CraftItemIngredientView_1.gameObject.SetActive( (armor.CraftIngredient1 > 0) );

    			if (armor.CraftIngredient1 > 0)
					this.CraftItemIngredientView_1.UpdateWithIngredient( armor.CraftIngredient1Def , armor.CraftIngredient1Qtty );

				this.CraftItemIngredientView_2.gameObject.SetActive( (armor.CraftIngredient2 > 0) );

    			if (armor.CraftIngredient2 > 0)
					this.CraftItemIngredientView_2.UpdateWithIngredient( armor.CraftIngredient2Def , armor.CraftIngredient2Qtty );

				this.CraftItemIngredientView_3.gameObject.SetActive( (armor.CraftIngredient3 > 0) );

    			if (armor.CraftIngredient3 > 0)
					this.CraftItemIngredientView_3.UpdateWithIngredient( armor.CraftIngredient3Def , armor.CraftIngredient3Qtty );
    		}
    		    		
    		IconSpriteLoader.AssetName = "armor_"+armor.Code;
    		IconSpriteLoader.ReloadAsset();
    		NameLabel.text = armor.Name;
    		
    		// The owned count drives the colour of the "Have" label and, when a kitten is set,
    		// whether Equip is enabled. A count of zero shows the shortfall colour.
    		uint num = Inventory.NumberOfArmors (armor);

			QttyLabel.text = Language.Get ("Have")+": "+num;
			QttyLabel.color = (Color)((num > 0U) ? new Color32(81, 173, 0, byte.MaxValue) : new Color32(208, 2, 27, byte.MaxValue));

			StringBuilder statsStr = new StringBuilder ();

			// Only positive stats get a line, written as short label, space, value and newline. An
			// armor with no positive stats leaves the stats label empty.
			if (armor.HitPoints > 0) 
				statsStr.Append (Language.Get ("ShortHealth")).Append (" ").Append (armor.HitPoints).Append ("\n");
			
			if (armor.PhysicalAttack > 0) 
				statsStr.Append (Language.Get ("ShortPhysicalAttack")).Append (" ").Append (armor.PhysicalAttack).Append ("\n");
			
			if (armor.MagicalAttack > 0) 
				statsStr.Append (Language.Get ("ShortMagicAttack")).Append (" ").Append (armor.MagicalAttack).Append ("\n");
			
			if (armor.PhysicalDefense > 0) 
				statsStr.Append (Language.Get ("ShortPhysicalDefense")).Append (" ").Append (armor.PhysicalDefense).Append ("\n");
			
			if (armor.MagicalDefense > 0) 
				statsStr.Append (Language.Get ("ShortMagicDefense")).Append (" ").Append (armor.MagicalDefense).Append ("\n");
			
			if (armor.HPRegen > 0) 
				statsStr.Append (Language.Get ("ShortHealthRegeneration")).Append (" ").Append (armor.HPRegen).Append ("\n");
			
			if (armor.EnergyRegen > 0) 
				statsStr.Append (Language.Get ("ShortEnergyRegeneration")).Append (" ").Append (armor.EnergyRegen).Append ("\n");
			
			if (armor.LifeStealing > 0) 
				statsStr.Append (Language.Get ("ShortLifeSteal")).Append (" ").Append (armor.LifeStealing).Append ("\n");
			
			if (armor.CriticalDamage > 0) 
				statsStr.Append (Language.Get ("ShortCriticalHitDamage")).Append (" ").Append (armor.CriticalDamage).Append ("\n");
			
			if (armor.CriticalChance > 0) 
				statsStr.Append (Language.Get ("ShortCriticalHitChance")).Append (" ").Append (armor.CriticalChance).Append ("\n");

			StatsLabel.text = statsStr.ToString ();

			LevelLabel.text = Language.Get ("RequiresLevel") + " " + armor.RequiredLevel;

			// Uses the summed ingredient check, so the button is disabled when any ingredient's
			// total exceeds what the inventory holds.
			CraftButton.interactable = CanCraft;

			// The level colour and the equip state need a kitten level. Without a kitten the level
			// label always shows the satisfied colour, and the equip button keeps its previous
			// state.
			if (this.Kitten != null) {
				LevelLabel.color =
					(Color)((armor.RequiredLevel <= this.Kitten.Level) ? new Color32 (81, 173, 0, byte.MaxValue) : new Color32 (208, 2, 27, byte.MaxValue));
				// Equip needs at least one owned copy and a RequiredLevel no higher than the
				// kitten's level. For example, a level 4 kitten with RequiredLevel 5 leaves the
				// button disabled.
				EquipButton.interactable = ((num > 0u && armor.RequiredLevel <= this.Kitten.Level));
			}
			else
			{
				LevelLabel.color = (Color)new Color32 (81, 173, 0, byte.MaxValue);
			}
    	}

		/// <summary>
		/// Sums the quantities per ingredient across the three slots, then compares each total with
		/// the inventory. Example: ingredient A in slot 1 needing 2 and in slot 3 needing 3
		/// requires 5, so holding 4 returns false even though each slot alone would pass. With no
		/// positive slot codes the dictionary is empty and the result is true.
		/// </summary>
		private bool CanCraft{
    		get{
    		   bool canCraft = true;
    			
    			//first create a summarized ingredients dictionary to avoid capturing the same ingredient multiple types
    			
    			Dictionary<IngredientDef, uint> summarizedRequiredIngredients = new Dictionary<IngredientDef, uint>();
									
				
				if (Armor.CraftIngredient1 > 0)
				{
				    if (summarizedRequiredIngredients.ContainsKey(Armor.CraftIngredient1Def))
					summarizedRequiredIngredients[Armor.CraftIngredient1Def] += Armor.CraftIngredient1Qtty;
				    else
					summarizedRequiredIngredients[Armor.CraftIngredient1Def] = Armor.CraftIngredient1Qtty;
				}

				if (Armor.CraftIngredient2 > 0)
				{
				    if (summarizedRequiredIngredients.ContainsKey(Armor.CraftIngredient2Def))
					summarizedRequiredIngredients[Armor.CraftIngredient2Def] += Armor.CraftIngredient2Qtty;
				    else
					summarizedRequiredIngredients[Armor.CraftIngredient2Def] = Armor.CraftIngredient2Qtty;
				}

				if (Armor.CraftIngredient3 > 0)
				{
				    if (summarizedRequiredIngredients.ContainsKey(Armor.CraftIngredient3Def))
					summarizedRequiredIngredients[Armor.CraftIngredient3Def] += Armor.CraftIngredient3Qtty;
				    else
					summarizedRequiredIngredients[Armor.CraftIngredient3Def] = Armor.CraftIngredient3Qtty;
				}
    			
    			
    			foreach(IngredientDef ingredient in summarizedRequiredIngredients.Keys){
    				if(summarizedRequiredIngredients[ingredient] > Inventory.NumberOfIngredients(ingredient)){
    					canCraft = false;
    					break;
    				}
    			}
    			
    			return canCraft;
    		}
    	}
    	
    	public void Craft()
		{

    		// Checked again here, so a call made with too few ingredients changes nothing.
    		if(this.CanCraft){
			    this.Inventory.AddArmor (Armor, 1U);
				this.UpdateWithArmor( Armor );

				if (Armor.CraftIngredient1 > 0)
					Inventory.RemoveIngredient (Armor.CraftIngredient1Def, Armor.CraftIngredient1Qtty);
    			if (Armor.CraftIngredient2 > 0)
					Inventory.RemoveIngredient (Armor.CraftIngredient2Def, Armor.CraftIngredient2Qtty);
    			if (Armor.CraftIngredient3 > 0)
					Inventory.RemoveIngredient (Armor.CraftIngredient3Def, Armor.CraftIngredient3Qtty);
    			
    			// Read before AddUnlockedBread, so the result screen is told true only on the
    			// first craft of this code.
    			bool unlocked = Hero.HasUnlockedBread((uint)Armor.Code);
    			
    			if(!unlocked)
    				Hero.AddUnlockedBread((uint)Armor.Code);
    				
    			
    			
			    ArmorCraftedView acv = Screen.Open<ArmorCraftedView>();
			    acv.UpdateWith(Armor, !unlocked);

				AnalyticsHub.NewEvent("CraftBread", new Dictionary<string, object> { { "BreadId", Armor.Code } });
    		}
    		
   		}


		/// <summary>
		/// Does nothing if the slot is already occupied. Otherwise it builds a new armor entity
		/// from the definition, takes one copy out of the inventory, puts the entity in the slot
		/// and closes this screen.
		/// </summary>
		public void Equip()
		{
			if (Kitten.ArmorAt(ArmorSlot) != null)
				return;

			AnalyticsHub.NewEvent("EquipBread", new Dictionary<string, object> { { "BreadId", Armor.Code } });

			IArmor ne = EntitiesFactory.CreateEntity<IArmor, ArmorDef>(Armor);

			Inventory.RemoveArmor(Armor, 1);
			Kitten.AddArmor(ne, ArmorSlot);

			Close();
    	}

	}
}
