/*
 * Shows one armor slot of a kitten: the equipped armor's icon, or a green or grey plus depending
 * on whether the slot's required armor could be equipped now. UpdateWithKitten stores the kitten
 * and redraws, while UpdateView redraws for the stored kitten, so UpdateWithKitten has to be
 * called first. The required armor comes from the kitten's current promotion definition by slot
 * number, and CanCraft checks the inventory's ingredients against that armor's recipe. Tapping an
 * empty slot opens the craft screen for the required armor.
 */
using UnityEngine;
using Evvoto.Framework;
using Evvoto.KittensTwo;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Evvoto.KittensTwo
{
    public class ArmorEquipView : InjectedView
    {
        #region Editable properties
        [SerializeField]
        public BFImageSpriteLoader IconLoader;

        /// <summary>
        /// Index used both for the kitten's equipped armor and for the promotion's Armor1Def to
        /// Armor5Def; only 0 to 4 map to a required armor.
        /// </summary>
        [SerializeField]
        public uint SlotNumber;
        #endregion

        #region Injected properties
        [Inject]
        public IInventory Inventory { get; set; }

        [Inject]
        public IHero Hero { get; set; }
        #endregion
        #region Properties
        private IArmor Armor { get; set; }
        public IKitten Kitten { get; private set; }
        #endregion
        #region Editable references
        [SerializeField]
        private Image ArmorNotifIcon;
        #endregion
        public void Initialize()
        {
        }

        public void UpdateView()
        {
            UpdateWithKitten(Kitten);
        }

        public void UpdateWithKitten(IKitten kitten)
        {
            Kitten = kitten;
            Armor = kitten.ArmorAt(SlotNumber);

            if (Armor != null)
            {
                IconLoader.AssetName = "armor_" + Armor.Code;
                IconLoader.ReloadAsset();
                ArmorNotifIcon.gameObject.SetActive(false);
            }
            else
            {
                ArmorDef requiredArmor = RequiredArmor;
                // The green plus and the notification icon appear only when the kitten's level
                // reaches the armor's required level and the armor is either owned or craftable;
                // for example a level 10 kitten facing a required level of 12 gets the grey plus
                // whatever the inventory holds.
                if (requiredArmor.RequiredLevel <= Kitten.Level && (Inventory.NumberOfArmors(requiredArmor) > 0 || CanCraft))
                {
                    IconLoader.AssetName = "bk_plus_green";
                    ArmorNotifIcon.gameObject.SetActive(true);
                }
                else
                {
                    IconLoader.AssetName = "bk_plus_grey";
                    ArmorNotifIcon.gameObject.SetActive(false);
                }
                IconLoader.ReloadAsset();
            }
        }

        public void ArmorInfo()
        {
            // An equipped slot does nothing on tap; an empty slot opens the craft screen with the
            // slot and kitten so the crafted armor can target them.
            if (this.Armor == null)
            {
                ArmorDef requiredArmor = RequiredArmor;
                IScreen screen = ScreenFactory.GetScreen();
                CraftItemView craftItemView = screen.Open<CraftItemView>();
                craftItemView.UpdateWith(requiredArmor, SlotNumber, Kitten);
            }
        }

        private ArmorDef RequiredArmor
        {
            get
            {
                ArmorDef armor = null;
                // Slot 0 reads Armor1Def through slot 4 reading Armor5Def; any other slot number
                // leaves the result null.
                switch (SlotNumber)
                {
                    case 0: armor = Kitten.CurrentPromotionDef.Armor1Def; break;
                    case 1: armor = Kitten.CurrentPromotionDef.Armor2Def; break;
                    case 2: armor = Kitten.CurrentPromotionDef.Armor3Def; break;
                    case 3: armor = Kitten.CurrentPromotionDef.Armor4Def; break;
                    case 4: armor = Kitten.CurrentPromotionDef.Armor5Def; break;

                }
                return armor;
            }
        }

        private bool CanCraft
        {
            get
            {
                ArmorDef requiredArmor = RequiredArmor;
                bool canCraft = true;
                // Quantities are summed per ingredient, so two recipe lines naming the same
                // ingredient are checked against the inventory as one total; a CraftIngredient
                // value of 0 skips that recipe line.
                Dictionary<IngredientDef, uint> ing = new Dictionary<IngredientDef, uint>();
                if (requiredArmor.CraftIngredient1 > 0)
                {
                    if (ing.ContainsKey(requiredArmor.CraftIngredient1Def))
                    {
                        ing[requiredArmor.CraftIngredient1Def] += requiredArmor.CraftIngredient1Qtty;
                    }
                    else
                    {
                        ing[requiredArmor.CraftIngredient1Def] = requiredArmor.CraftIngredient1Qtty;
                    }
                }

                if (requiredArmor.CraftIngredient2 > 0)
                {
                    if (ing.ContainsKey(requiredArmor.CraftIngredient2Def))
                    {
                        ing[requiredArmor.CraftIngredient2Def] += requiredArmor.CraftIngredient2Qtty;
                    }
                    else
                    {
                        ing[requiredArmor.CraftIngredient2Def] = requiredArmor.CraftIngredient2Qtty;
                    }
                }
                if (requiredArmor.CraftIngredient3 > 0)
                {
                    if (ing.ContainsKey(requiredArmor.CraftIngredient3Def))
                    {
                        ing[requiredArmor.CraftIngredient3Def] += requiredArmor.CraftIngredient3Qtty;
                    }
                    else
                    {
                        ing[requiredArmor.CraftIngredient3Def] = requiredArmor.CraftIngredient3Qtty;
                    }
                }

                // Stops at the first ingredient whose total exceeds the stock, for example needing
                // 5 with 4 held. A recipe with no used lines leaves the dictionary empty and
                // counts as craftable.
                foreach (IngredientDef i in ing.Keys)
                {
                    if (ing[i] > Inventory.NumberOfIngredients(i))
                    {
                        canCraft = false;
                        break;
                    }
                }

                return canCraft;
            }
        }
    }
}
