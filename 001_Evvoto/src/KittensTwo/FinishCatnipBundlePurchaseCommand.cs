/*
 * Completes a catnip bundle purchase: it adds the bundle's catnip to the bank, saves, tells the
 * store the purchase for that product id is finished, and shows a message with the amount.
 */
using System;
using Evvoto.Framework;
using Evvoto.Framework.Store;

namespace Evvoto.KittensTwo
{
	public class FinishCatnipBundlePurchaseCommand : strange.extensions.command.impl.Command {
		[Inject] public ICatnipBundle CatnipBundle { get; set; }
		[Inject] public IBank Bank { get; set; }
		[Inject] public GameLoaderSignals.SaveGameSignal SaveGameSignal { get; set; }
		[Inject] public IStore Store { get; set; }
		[Inject] public IMessagePopup Popup { get; set; }
		public override void Execute () {
			BFDebug.AssertNotNull (CatnipBundle);
			Bank.AddCatnip (CatnipBundle.Catnip);
			SaveGameSignal.Dispatch ();
			Store.FinishPurchaseForProductWithId(CatnipBundle.Id);
			Popup.Open(String.Format("You just received your {0} catnip!", CatnipBundle.Catnip));
		}
	}
}
