/*
 * Handles a kitten promotion purchase. It asserts that promotion levels remain and requires the
 * kitten to hold the armors the promotion needs. With enough coins, it opens the rank-up screen on
 * the kitten, spends UpgradePromotionCost and logs an analytics event. With too few coins, it
 * shows "Not enough coins!".
 */
using Evvoto.Framework;
using strange.extensions.command.impl;
using UnityEngine;

namespace Evvoto.KittensTwo
{
    public class UpgradeKittenPromotionCommand : Command
    {
        [Inject] public IKitten Kitten { get; set; }
        [Inject] public IBank Bank { get; set; }

        [Inject] public IMessagePopup MessagePopup { get; set; }
        [Inject] public IScreen Screen { get; set; }

        [Inject] public IAnalyticsHub AnalyticsHub { get; set; }

        public override void Execute()
        {
            BFDebug.Assert(Kitten.HasPromotionLevelsToUpgrade);
            // Without the needed armors, the command ends with no popup and no coins spent.
            if (Kitten.HasArmorsNecessaryForPromotionUpgrade)
            {
                if (Bank.Coins >= Kitten.UpgradePromotionCost)
                {
                    // RankUpView opens and receives the kitten before the coins are spent.
                    RankUpView rankUp = Screen.Open<RankUpView>();
                    rankUp.SelectedKitten = Kitten;

                    Bank.SpendCoins(Kitten.UpgradePromotionCost);
                    AnalyticsHub.NewEvent("UpgradeAffection", new System.Collections.Generic.Dictionary<string, object>() {
                        { "KittenId", Kitten.Code },
                        { "KittenLevel", Kitten.Level },
                        { "KittenRarity", Kitten.EvolutionLevel }
                    });
                }
                else
                {
                    MessagePopup.Open("Not enough coins!");
                }
            }
        }
    }
}
