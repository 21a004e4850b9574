/*
 * Treat purchase: if the merchant still offers this treat, opens a confirmation popup that also
 * shows how many treats for that kitten are already in the inventory, and buys through the
 * inherited OkAction on OK. If the merchant no longer offers it, a message says the treat was
 * already bought.
 */
using UnityEngine;
using Evvoto.Framework;
using System;
using Evvoto.KittensTwo;

namespace Evvoto.KittensTwo
{
	public class BuyTreatCommand : SpendResourceWithConfirmationCommand {

		[Inject] public ITreatMerchantItem Treat { get; set; }
		[Inject] public IMerchant Merchant { get; set; }
		[Inject] public IInventory Inventory { get; set; }
		[Inject] public IBuyMerchantItemConfirmPopup ConfirmPopup { get; set; }

		protected override IMerchantItem Item {
			get {
				return Treat;
			}
		}

		public override void Execute() {
			BFDebug.AssertNotNull(Item);
			BFDebug.AssertNotNull (Bank);
			BFDebug.AssertNotNull(Inventory);

			Action cancelAction = () => {
			};

			if (Merchant.IsTreatAvailable(Treat)) {
				uint numberInInventory = Inventory.NumberOfTreatsForKitten(Treat.Treat.Kitten);
				ConfirmPopup.OpenOkCancel(Treat, OkAction, cancelAction, numberInInventory);
			}
			else {
				MessagePopup.Open(Language.Get("You already bought this treat. Restock for a chance to buy it again"));
			}
		}
	}
}
