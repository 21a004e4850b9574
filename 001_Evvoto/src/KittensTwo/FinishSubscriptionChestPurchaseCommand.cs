/*
 * Completes a subscription chest purchase: it records the chest on the merchant, saves, and marks
 * the store purchase finished. It then dispatches the claim-daily-reward signal, as if the claim
 * button were tapped.
 */
using Evvoto.Framework;
using Evvoto.Framework.Store;
using Evvoto.KittensTwo;

namespace Evvoto.KittensTwo
{
	public class FinishSubscriptionChestPurchaseCommand : strange.extensions.command.impl.Command {
		[Inject] public ISubscriptionChest Chest { get; set; }
		[Inject] public IMerchant Merchant { get; set; }
		[Inject] public GameLoaderSignals.SaveGameSignal SaveGameSignal { get; set; }
		[Inject] public IStore Store { get; set; }
		[Inject] public IMessagePopup Popup { get; set; }
		[Inject] public MerchantSignals.ClaimDailyRewardButtonTapped ClaimReward { get; set; }


		public override void Execute () {
			BFDebug.AssertNotNull (Chest);
			Merchant.SetPurchasedSubscriptionChest (Chest);
			SaveGameSignal.Dispatch ();
			Store.FinishPurchaseForProductWithId(Chest.Id);
			ClaimReward.Dispatch();
		}
	}
}
