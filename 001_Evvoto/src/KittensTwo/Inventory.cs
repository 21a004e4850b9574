/*
 * Counts treats, armors and ingredients by their definition's integer code, in three private
 * dictionaries serialized as basic values. Every add and remove goes through shared helpers that
 * create a zero entry for a missing code. Each then dispatches that category's update signal. Loot
 * is added by calling back into the loot, so this class needs no knowledge of loot types.
 */
using System.Collections.Generic;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class Inventory : IInventory
	{
		public Inventory()
		{
			Treats = new Dictionary<int, uint>();
			Armors = new Dictionary<int, uint>();
			Ingredients = new Dictionary<int, uint>();
		}
		[SerializedBasicType]
		Dictionary<int, uint> Treats { get; set; }

		[SerializedBasicType]
		Dictionary<int, uint> Armors { get; set; }

		[SerializedBasicType]
		Dictionary<int, uint> Ingredients { get; set; }


		[Inject]
		public ModelSignals.InventoryIngredientUpdated SignalIngredientUpdated { get; set;}

		[Inject]
		public ModelSignals.InventoryArmorUpdated SignalArmorUpdated { get; set;}

		[Inject]
		public ModelSignals.InventoryTreatUpdated SignalTreatUpdated { get; set;}

		public void AddLoot (ILoot loot)
		{
			//We are using the interface below to avoid circular dependencies
			loot.AddToInventory(this);
		}


		public uint NumberOfTreatsForKitten (KittenDef kitten)
		{
			return CountInDictionaryAt (Treats, kitten.Code);

		}

		public  void AddTreatsForKitten (KittenDef kitten, uint qtty)
		{
			AddQttyToDictionaryAt (qtty, Treats, kitten.Code);
			SignalTreatUpdated.Dispatch ();
		}

		public  void RemoveTreatsForKitten (KittenDef kitten, uint qtty)
		{
			RemoveQttyFromDictionaryAt (qtty, Treats, kitten.Code);
			SignalTreatUpdated.Dispatch ();
		}

		/// <summary>
		/// Returns the dictionary's live key view, so it reflects later changes. A code removed
		/// down to zero stays listed, because removal never deletes keys.
		/// </summary>
		public  ICollection<int> AllTreatsCodes ()
		{
			return Treats.Keys;
		}


		public uint NumberOfArmors(ArmorDef armor)
		{
			return CountInDictionaryAt (Armors, armor.Code);

		}

		public void AddArmor(ArmorDef armor, uint qtty)
		{
			AddQttyToDictionaryAt (qtty, Armors, armor.Code);
			SignalArmorUpdated.Dispatch ();
		}

		public void RemoveArmor(ArmorDef armor, uint qtty)
		{
			RemoveQttyFromDictionaryAt (qtty, Armors, armor.Code);
			SignalArmorUpdated.Dispatch ();
		}

		public ICollection<int> AllArmorsCodes()
		{
			return Armors.Keys;
		}

		public uint NumberOfIngredients(IngredientDef ingredient)
		{
			return CountInDictionaryAt (Ingredients, ingredient.Code);

		}

		public void AddIngredient(IngredientDef ingredient, uint qtty)
		{
			AddQttyToDictionaryAt (qtty, Ingredients, ingredient.Code);
			SignalIngredientUpdated.Dispatch ();
		}

		public void RemoveIngredient(IngredientDef ingredient, uint qtty)
		{
			RemoveQttyFromDictionaryAt (qtty, Ingredients, ingredient.Code);
			SignalIngredientUpdated.Dispatch ();
		}

		public ICollection<int> AllIngredientsCodes()
		{
			return Ingredients.Keys;
		}

		/// <summary>
		/// A missing code counts as 0 without adding a key.
		/// </summary>
		uint CountInDictionaryAt(Dictionary<int, uint> dict, int code)
		{
			if (!dict.ContainsKey (code)) {
				return 0;	
			} 
			return dict[code];
		}

		/// <summary>
		/// A missing code is first set to 0, so adding 3 to a new code leaves 3.
		/// </summary>
		void AddQttyToDictionaryAt(uint qtty,Dictionary<int, uint> dict, int code)
		{
			if (!dict.ContainsKey (code)) {
				dict[code] = 0;
			}
			dict [code] += qtty;
		}

		void RemoveQttyFromDictionaryAt(uint qtty,Dictionary<int, uint> dict, int code)
		{
			// A missing entry is created at zero before the assertion reports the removal.
			if (!dict.ContainsKey (code)) {
				dict[code] = 0;
				BFDebug.Assert(false, "Removing when empty");
			}
			BFDebug.Assert (dict [code] >= qtty, "Removing more than we have");
			dict [code] -= qtty;
		}

	}
}
