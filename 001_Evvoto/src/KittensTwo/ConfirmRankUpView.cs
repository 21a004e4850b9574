/*
 * Confirms promoting a kitten. It shows the five armor pieces the kitten's current promotion
 * needs, ticks those already worn, and compares the coin cost with the bank. UpdateWithKitten must
 * set the kitten before Initialize, which reads it throughout. Initialize also leaves state that
 * Unlock relies on: each checkmark's visibility records whether that slot was filled, and the
 * MissingArmor properties hold each slot's required definition. Unlock fills every unticked slot,
 * from stock or by crafting, then closes and dispatches the promotion signal.
 */
using UnityEngine;
using UnityEngine.UI;
using Evvoto.Framework;
using System.Collections.Generic;

namespace Evvoto.KittensTwo
{
    public class ConfirmRankUpView : ScreenView
    {
        #region Shortucts

        [SerializeField]
        public RectTransform Armor1Container;
        [SerializeField]
        public BFSprite Armor1Icon;
        [SerializeField]
        public BFSprite Checkmark1;
        [SerializeField]
        public RectTransform Armor2Container;
        [SerializeField]
        public BFSprite Armor2Icon;
        [SerializeField]
        public BFSprite Checkmark2;
        [SerializeField]
        public RectTransform Armor3Container;
        [SerializeField]
        public BFSprite Armor3Icon;
        [SerializeField]
        public BFSprite Checkmark3;

        [SerializeField]
        public RectTransform Armor4Container;
        [SerializeField]
        public BFSprite Armor4Icon;
        [SerializeField]
        public BFSprite Checkmark4;

        [SerializeField]
        public RectTransform Armor5Container;
        [SerializeField]
        public BFSprite Armor5Icon;
        [SerializeField]
        public BFSprite Checkmark5;

        [SerializeField]
        public Text CoinsCostLabel;
        [SerializeField]
        public Text CoinsBankLabel;

        [SerializeField]
        public BFButton YesButton;

        #endregion

        #region Properties

        [Inject]
        public IEntitiesFactory EntitiesFactory { get; set; }
        [Inject]
        public IBank Bank { get; set; }
        [Inject]
        public IInventory Inventory { get; set; }
        [Inject]
        public SquadViewSignals.UpgradeKittenPromotion UpgradePromotionSignal { get; set; }
        [Inject]
        public SquadViewSignals.EnterConfirmRankUp EnterConfirmRankUpSignal { get; set; }
        [Inject]
        public IAnalyticsHub AnalyticsHub { get; set; }

        private IKitten Kitten { get; set; }

        /// <summary>
        /// Hold the required armor definition for each of the five slots. Every slot is filled in,
        /// not only the empty ones; EquipMissingArmor reads only those whose checkmark is hidden.
        /// </summary>
        private ArmorDef MissingArmor1 { get; set; }
        private ArmorDef MissingArmor2 { get; set; }
        private ArmorDef MissingArmor3 { get; set; }
        private ArmorDef MissingArmor4 { get; set; }
        private ArmorDef MissingArmor5 { get; set; }

        #endregion

        #region Public Operations

        /// <summary>
        /// Slot indexes 0 to 4 here match the Equip slots used later, so each slot's icon,
        /// checkmark and stored definition stay in step.
        /// </summary>
        public void Initialize()
        {
            IArmor armor1 = Kitten.ArmorAt(0);
            IArmor armor2 = Kitten.ArmorAt(1);
            IArmor armor3 = Kitten.ArmorAt(2);
            IArmor armor4 = Kitten.ArmorAt(3);
            IArmor armor5 = Kitten.ArmorAt(4);

            ArmorDef armorDef1 = Kitten.CurrentPromotionDef.Armor1Def;
            ArmorDef armorDef2 = Kitten.CurrentPromotionDef.Armor2Def;
            ArmorDef armorDef3 = Kitten.CurrentPromotionDef.Armor3Def;
            ArmorDef armorDef4 = Kitten.CurrentPromotionDef.Armor4Def;
            ArmorDef armorDef5 = Kitten.CurrentPromotionDef.Armor5Def;

            // A checkmark is shown only when the kitten already has armor in that slot.
            Checkmark1.gameObject.SetActive(armor1 != null);
            Armor1Icon.ReloadWithName(armorDef1.IconName);
            MissingArmor1 = armorDef1;

            Checkmark2.gameObject.SetActive(armor2 != null);
            Armor2Icon.ReloadWithName(armorDef2.IconName);
            MissingArmor2 = armorDef2;

            Checkmark3.gameObject.SetActive(armor3 != null);
            Armor3Icon.ReloadWithName(armorDef3.IconName);
            MissingArmor3 = armorDef3;

            Checkmark4.gameObject.SetActive(armor4 != null);
            Armor4Icon.ReloadWithName(armorDef4.IconName);
            MissingArmor4 = armorDef4;

            Checkmark5.gameObject.SetActive(armor5 != null);
            Armor5Icon.ReloadWithName(armorDef5.IconName);
            MissingArmor5 = armorDef5;

            CoinsCostLabel.text = Kitten.UpgradePromotionCost.ToString();
            CoinsBankLabel.text = string.Format(Language.Get("YouHaveCoins"), Bank.Coins);
            // Yes is enabled when coins meet or exceed the cost: 300 coins against a cost of 300
            // enables it, 299 does not.
            YesButton.IsEnabled = Bank.Coins >= Kitten.UpgradePromotionCost;

            EnterConfirmRankUpSignal.Dispatch();
        }

        public void UpdateWithKitten(IKitten kitten)
        {
            Kitten = kitten;
        }

        /// <summary>
        /// Armor is added before the promotion signal is dispatched, so handlers of that signal see
        /// the kitten with its missing slots filled.
        /// </summary>
        public void Unlock()
        {
            EquipMissingArmor();

            Close();
            UpgradePromotionSignal.Dispatch(Kitten);
        }

        /// <summary>
        /// The checkmark state set by Initialize decides which slots to fill; ticked slots are left
        /// as they are.
        /// </summary>
        private void EquipMissingArmor()
        {
            if (!Checkmark1.gameObject.activeSelf)
            {
                Equip(MissingArmor1, 0);
            }

            if (!Checkmark2.gameObject.activeSelf)
            {
                Equip(MissingArmor2, 1);
            }

            if (!Checkmark3.gameObject.activeSelf)
            {
                Equip(MissingArmor3, 2);
            }

            if (!Checkmark4.gameObject.activeSelf)
            {
                Equip(MissingArmor4, 3);
            }

            if (!Checkmark5.gameObject.activeSelf)
            {
                Equip(MissingArmor5, 4);
            }
        }

        /// <summary>
        /// When the inventory holds the armor, one piece is taken from it. Otherwise the
        /// ingredients of each recipe line with a nonzero ingredient code are removed in their
        /// listed quantities, and a CraftBread analytics event records the armor code. In both
        /// cases a new armor entity is built from the definition and placed in the slot.
        /// </summary>
        private void Equip(ArmorDef armor, uint slot)
        {
            if (Inventory.NumberOfArmors(armor) > 0)
            {
                Inventory.RemoveArmor(armor, 1);
            }
            else
            {
                if(armor.CraftIngredient1 > 0)
                    Inventory.RemoveIngredient(armor.CraftIngredient1Def, armor.CraftIngredient1Qtty);
                if (armor.CraftIngredient2 > 0)
                    Inventory.RemoveIngredient(armor.CraftIngredient2Def, armor.CraftIngredient2Qtty);
                if (armor.CraftIngredient3 > 0)
                    Inventory.RemoveIngredient(armor.CraftIngredient3Def, armor.CraftIngredient3Qtty);
                AnalyticsHub.NewEvent("CraftBread", new Dictionary<string, object> 
                {
                    { "BreadId", armor.Code }
                });
            }

            IArmor newArmor = EntitiesFactory.CreateEntity<IArmor, ArmorDef>(armor);
            Kitten.AddArmor(newArmor, slot);
        }

        #endregion


    }
}
