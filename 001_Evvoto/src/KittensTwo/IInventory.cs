/*
 * Declares an inventory of treats per kitten type, armors and ingredients, each kept as unsigned
 * quantities with add, remove and code listing, plus a way to add loot.
 */
using System.Collections.Generic;

namespace Evvoto.KittensTwo {

    /// <summary>
    /// Inventory. Holds treats, armors and ingredients.
    /// </summary>
    public interface IInventory {


        /// <summary>
        /// Takes loot as a single item, unlike the typed add methods, which take a quantity.
        /// </summary>
        void AddLoot(ILoot loot);


        // Treats
        uint NumberOfTreatsForKitten(KittenDef kitten);
        void AddTreatsForKitten(KittenDef kitten, uint qtty);
        void RemoveTreatsForKitten(KittenDef kitten, uint qtty);
        ICollection<int> AllTreatsCodes();



        // Armors
        uint NumberOfArmors(ArmorDef armor);
        void AddArmor(ArmorDef armor, uint qtty);
        void RemoveArmor(ArmorDef armor, uint qtty);
        ICollection<int> AllArmorsCodes();


        // Ingredients
        uint NumberOfIngredients(IngredientDef ingredient);
        void AddIngredient(IngredientDef ingredient, uint qtty);
        void RemoveIngredient(IngredientDef ingredient, uint qtty);
        ICollection<int> AllIngredientsCodes();

    }
}
