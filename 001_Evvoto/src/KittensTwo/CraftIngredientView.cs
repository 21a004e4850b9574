/*
 * Shows one craftable ingredient and performs its craft. InitializeWithIngredient stores the
 * IngredientDef. Initialize or UpdateView then fill up to three recipe slots, the icon, the name,
 * the owned count and the craft button's state from that def and the injected inventory. CanCraft
 * totals each required ingredient across the slots and compares the totals with the inventory.
 * Craft rechecks CanCraft, removes the inputs and adds one crafted ingredient.
 */
using Evvoto.Framework;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
    public class CraftIngredientView : ScreenView
    {
        [Inject] public IInventory Inventory { get; set; }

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
        public Text QttyLabel;

        [SerializeField]
        public Button CraftButton;

        private IngredientDef Ingredient;

        public void Initialize()
        {
            UpdateView();
        }

        /// <summary>
        /// Must be called before Initialize or UpdateView, since both read Ingredient.
        /// </summary>
        public void InitializeWithIngredient(IngredientDef ingredient)
        {
            Ingredient = ingredient;
        }

        public void UpdateView()
        {
            // A slot is shown only when its CraftBase value is above zero; a hidden slot is not
            // updated and keeps whatever data it had.
            CraftItemIngredientView_1.gameObject.SetActive(Ingredient.CraftBase1 > 0);
            if (Ingredient.CraftBase1 > 0)
            {
                CraftItemIngredientView_1.UpdateWithIngredient(Ingredient.CraftBase1Def, (uint)Ingredient.CraftQtty1);
            }

            CraftItemIngredientView_2.gameObject.SetActive(Ingredient.CraftBase2 > 0);
            if (Ingredient.CraftBase2 > 0)
            {
                CraftItemIngredientView_2.UpdateWithIngredient(Ingredient.CraftBase2Def, (uint)Ingredient.CraftQtty2);
            }

            CraftItemIngredientView_3.gameObject.SetActive(Ingredient.CraftBase3 > 0);
            if (Ingredient.CraftBase3 > 0)
            {
                CraftItemIngredientView_3.UpdateWithIngredient(Ingredient.CraftBase3Def, (uint)Ingredient.CraftQtty3);
            }

            IconSpriteLoader.AssetName = Ingredient.IconName;
            IconSpriteLoader.ReloadAsset();

            NameLabel.text = Ingredient.Name;
            uint quantityInInventory = Inventory.NumberOfIngredients(Ingredient);
            // Owned count such as "Have: 3", with the prefix taken from Language.Get; it is green
            // when at least one is owned and red at zero.
            QttyLabel.text = Language.Get("Have")+": " + quantityInInventory;
            QttyLabel.color = quantityInInventory > 0 ? new Color32(81, 173, 0, 255) : new Color32(208, 2, 27, 255);

            // Recomputed on every refresh, so the button follows inventory changes that reach
            // UpdateView.
            CraftButton.interactable = CanCraft;
        }

        private bool CanCraft
        {
            get
            {
                bool canCraft = true;

                // Required amounts are kept per ingredient def, so a def used in more than one
                // slot is summed: slot 1 needing 2 of X and slot 3 needing 3 of X requires 5 of X.
                Dictionary<IngredientDef, int> ingredientsToUse = new Dictionary<IngredientDef, int>();

                if (Ingredient.CraftBase1 > 0)
                {
                    if (ingredientsToUse.ContainsKey(Ingredient.CraftBase1Def))
                    {
                        ingredientsToUse[Ingredient.CraftBase1Def] += Ingredient.CraftQtty1;
                    }
                    else
                    {
                        ingredientsToUse[Ingredient.CraftBase1Def] = Ingredient.CraftQtty1;
                    }
                }
                if (Ingredient.CraftBase2 > 0)
                {
                    if (ingredientsToUse.ContainsKey(Ingredient.CraftBase2Def))
                    {
                        ingredientsToUse[Ingredient.CraftBase2Def] += Ingredient.CraftQtty2;
                    }
                    else
                    {
                        ingredientsToUse[Ingredient.CraftBase2Def] = Ingredient.CraftQtty2;
                    }
                }
                if (Ingredient.CraftBase3 > 0)
                {
                    if (ingredientsToUse.ContainsKey(Ingredient.CraftBase3Def))
                    {
                        ingredientsToUse[Ingredient.CraftBase3Def] += Ingredient.CraftQtty3;
                    }
                    else
                    {
                        ingredientsToUse[Ingredient.CraftBase3Def] = Ingredient.CraftQtty3;
                    }
                }

                // Fails on the first ingredient whose summed requirement exceeds the owned count;
                // with no active slots the dictionary is empty and crafting is allowed.
                foreach (IngredientDef ingredient in ingredientsToUse.Keys)
                {
                    if (ingredientsToUse[ingredient] > Inventory.NumberOfIngredients(ingredient))
                    {
                        canCraft = false;
                        break;
                    }
                }

                return canCraft;
            }
        }

        public void Craft()
        {
            // Does nothing when CanCraft is false, so no inputs are removed and nothing is added.
            if(CanCraft)
            {
                if (Ingredient.CraftBase1 > 0)
                {
                    Inventory.RemoveIngredient(Ingredient.CraftBase1Def, (uint)Ingredient.CraftQtty1);
                }
                if (Ingredient.CraftBase2 > 0)
                {
                    Inventory.RemoveIngredient(Ingredient.CraftBase2Def, (uint)Ingredient.CraftQtty2);
                }
                if (Ingredient.CraftBase3 > 0)
                {
                    Inventory.RemoveIngredient(Ingredient.CraftBase3Def, (uint)Ingredient.CraftQtty3);
                }
                // Each craft yields exactly one of the crafted ingredient, after every active
                // slot's inputs have been removed.
                Inventory.AddIngredient(Ingredient, 1);
            }
        }
    }
}
