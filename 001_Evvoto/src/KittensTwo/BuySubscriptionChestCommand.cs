/*
 * Subscription chest purchase: it opens the subscription confirmation popup filled from the chest,
 * and on OK sends the chest to the store as a product and logs a BuyProduct analytics event. No
 * bank currency is spent here; payment goes through the store.
 */
using UnityEngine;
using Evvoto.Framework;
using System;
using Evvoto.KittensTwo;
using Evvoto.Framework.Store;

namespace Evvoto.KittensTwo
{
	public class BuySubscriptionChestCommand : strange.extensions.command.impl.Command {
		[Inject] public ISubscriptionChest Chest { get; set; }
		[Inject] public IMerchant Merchant { get; set; }
		[Inject] public IBank Bank { get; set; }
		[Inject] public IInventory Inventory { get; set; }
		[Inject] public IMessagePopup MessagePopup { get; set; }
		[Inject] public IStore Store { get; set; }
		[Inject] public IHero Hero { get; set; }
		[Inject] public IAnalyticsHub AnalyticsHub { get; set; }
		[Inject] public IScreen DialogScreen { get; set; }


		public override void Execute () {
			BFDebug.AssertNotNull(Chest);
			BFDebug.AssertNotNull (Bank);
			BFDebug.AssertNotNull(Inventory);

			// This runs only when the popup's OK is pressed, and at that point the store purchase
			// is only started.
			Action okAction = () => {	
				Store.BuyProduct(Chest);

				AnalyticsHub.NewEvent("BuyProduct", new System.Collections.Generic.Dictionary<string, object> {
					{"Product", Chest.Id},
					{"HeroLevel", Hero.Level}
				});
			};

			BuySubscriptionChestConfirmPopupView screen = DialogScreen.Open<BuySubscriptionChestConfirmPopupView> ();
			screen.UpdateWithSubscriptionChest (Chest);
			screen.OkAction = okAction;
		}
	}
}
