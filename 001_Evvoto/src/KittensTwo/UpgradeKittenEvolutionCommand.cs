/*
 * Raises a kitten's evolution by one step, paying coins and treats. It asserts that a further
 * evolution exists and that enough treats are held. If the bank covers UpgradeEvolutionCost, it
 * spends the coins, removes the treats and upgrades the kitten. It then opens the rarity-up screen
 * on the kitten and logs an analytics event. Otherwise it shows "Not enough coins!".
 */
using Evvoto.Framework;
using strange.extensions.command.impl;
using UnityEngine;

namespace Evvoto.KittensTwo
{
    public class UpgradeKittenEvolutionCommand : Command
    {
        [Inject] public IKitten Kitten { get; set; }
        [Inject] public IInventory Inventory { get; set; }
        [Inject] public IBank Bank { get; set; }
        [Inject] public IMessagePopup MessagePopup { get; set; }
        [Inject] public IScreen Screen { get; set; }
        [Inject] public IAnalyticsHub AnalyticsHub { get; set; }

        public override void Execute()
        {
            BFDebug.AssertNotNull(Kitten);
            BFDebug.AssertNotNull(Inventory);
            BFDebug.Assert(Kitten.HasEvolutionLevelsToUpgrade, "Cannot upgrade evolution of kitten["+Kitten.Code+"] level no levels to upgrade");

            uint treatsInInventory = Inventory.NumberOfTreatsForKitten(Kitten.Definition);
            // Read before UpgradeEvolution, so the treats removed are the cost of the evolution
            // being performed, not the one after it.
            uint treatsForEvolution = Kitten.TreatsForNextEvolution;
            BFDebug.Assert(treatsInInventory >= treatsForEvolution, "Cannot upgrade evolution of kitten["+Kitten.Code+"] treats "+ treatsInInventory + " needed treats "+treatsForEvolution);

            if (Bank.Coins >= Kitten.UpgradeEvolutionCost)
            {
                Bank.SpendCoins(Kitten.UpgradeEvolutionCost);
                Inventory.RemoveTreatsForKitten(Kitten.Definition, treatsForEvolution);
                Kitten.UpgradeEvolution();

                RarityUpView rarityUp = Screen.Open<RarityUpView>();
                rarityUp.SelectedKitten = Kitten;
                // Logged after the upgrade, so the event records the kitten's state as it is
                // afterwards, with PromotionLevel under the KittenAffection key.
                AnalyticsHub.NewEvent("UpgradeRarity", new System.Collections.Generic.Dictionary<string, object>() {
                    { "KittenId", Kitten.Code },
                    { "KittenLevel", Kitten.Level },
                    { "KittenAffection", Kitten.PromotionLevel }
                });
            }
            else
            {
                MessagePopup.Open("Not enough coins!");
            }
            
        }
    }
}
