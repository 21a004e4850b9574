/*
 * Grants the merchant's daily reward. Each treat or item loot goes into the inventory, and catnip
 * and coins go to the bank. The reward is then marked collected and the game saved, after which
 * the chest-opening screen shows the reward and a CollectDailyPrize analytics event is logged.
 */
using UnityEngine;
using Evvoto.Framework;
using Evvoto.Framework.Store;
using Evvoto.KittensTwo;

namespace Evvoto.KittensTwo
{
	public class ClaimDailyRewardCommand : strange.extensions.command.impl.Command {
		[Inject] public IMerchant Merchant { get; set; }
		[Inject] public GameLoaderSignals.SaveGameSignal SaveGame { get; set; }
		[Inject] public IBank Bank { get; set; }
		[Inject] public IInventory Inventory { get; set; }
		[Inject] public IScreen Screen { get; set; }
		[Inject] public IHero Hero { get; set; }
		[Inject] public IAnalyticsHub AnalyticsHub { get; set; }

		public override void Execute() {
			IDailyReward reward = Merchant.DailyReward;

			foreach (ILoot loot in reward.TreatsAndItems) {
				loot.AddToInventory(Inventory);
			}

			Bank.AddCatnip(reward.Catnip);
			Bank.AddCoins(reward.Coins);

			// The reward is marked collected before saving, so the saved state includes the claim.
			Merchant.DailyRewardWasCollected();
			SaveGame.Dispatch();

			ChestOpenView screen = Screen.Open<ChestOpenView>();
			screen.UpdateWithDailyReward(reward, Merchant.HasPurchasedSubscriptionChest);

			AnalyticsHub.NewEvent("CollectDailyPrize", new  System.Collections.Generic.Dictionary<string, object> {
				{"Subscription", Merchant.PurchasedSubscriptionChest != null},
				{"HeroLevel", Hero.Level}
			});
		}
	}
}
