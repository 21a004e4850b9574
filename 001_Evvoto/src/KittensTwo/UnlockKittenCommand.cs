/*
 * Unlocks a kitten from its definition, paying coins and the kitten's treats. When the bank holds
 * enough coins, it spends them, removes the treats, creates the kitten entity and adds it to the
 * hero. It then opens the unlock screen on the kitten and logs an analytics event. Otherwise it
 * only shows a "Not enough coins!" popup.
 */
using Evvoto.Framework;
using strange.extensions.command.impl;
using UnityEngine;

namespace Evvoto.KittensTwo
{
    public class UnlockKittenCommand : Command
    {
        [Inject] public KittenDef Kitten { get; set; }
        [Inject] public IHero Hero { get; set; }
        [Inject] public IEntitiesFactory EntitiesFactory { get; set; }
        [Inject] public IInventory Inventory { get; set; }
        [Inject] public IBank Bank { get; set; }

        [Inject] public IMessagePopup MessagePopup { get; set; }
        [Inject] public IScreen Screen { get; set; }

        [Inject] public IAnalyticsHub AnalyticsHub { get; set; }

        public override void Execute()
        {
            BFDebug.AssertNotNull(Kitten);
            BFDebug.AssertNotNull(Inventory);

            uint treatsInInventory = Inventory.NumberOfTreatsForKitten(Kitten);
            uint treatsToUnlock = Kitten.TreatsForUnlock;
            // Having enough treats is a precondition checked by BFDebug.Assert; only the coin
            // total chooses the branch below.
            BFDebug.Assert(treatsInInventory >= treatsToUnlock, "Cannot unlock kitten["+Kitten.Code+"] treats "+ treatsInInventory + " needed treats "+treatsToUnlock);

            if(Bank.Coins >= Kitten.CoinsForUnlock)
            {
                Bank.SpendCoins(Kitten.CoinsForUnlock);
                Inventory.RemoveTreatsForKitten(Kitten, treatsToUnlock);

                IKitten kitten = EntitiesFactory.CreateEntity<IKitten, KittenDef>(Kitten);
                // A new kitten starts at the evolution level equal to its definition's rarity
                // value.
                kitten.EvolutionLevel = (uint)Kitten.Rarity;

                Hero.AddUnlockedKitten(kitten);

                KittenUnlockView unlockView = Screen.Open<KittenUnlockView>();
                // The screen is opened first and then given the kitten it displays.
                unlockView.SelectedKitten = kitten;

                AnalyticsHub.NewEvent("UnlockNewKitten", new System.Collections.Generic.Dictionary<string, object>() {
                    { "KittenId", Kitten.Code },
                    { "HeroLevel", Hero.Level }
                });
            }
            else
            {
                MessagePopup.Open("Not enough coins!");
            }
  
        }
    }
}
