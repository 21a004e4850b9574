using UnityEngine;
using Evvoto.Framework;
using Evvoto.KittensTwo;
using Evvoto.Framework.Store;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// When the store is online, opens the energy bundle confirmation popup for a fixed store
	/// product id. Otherwise it shows the no-internet message and, if the device has internet,
	/// dispatches a signal asking to connect to the store.
	/// </summary>
	public class BuyEnergyCommand : strange.extensions.command.impl.Command {
		[Inject] public IScreen Screen { get; set; }
		[Inject] public IStore Store { get; set; }
		[Inject] public IMessagePopup MessagePopup { get; set; }
		[Inject] public Evvoto.Framework.INetwork Network { get; set; }
		[Inject] public MerchantSignals.NeedToConnectToStoreSignal ConnectSignal { get; set; }

		public override void Execute () {
			if (Store.IsOnline) {
				IScreen screen = Screen;
				EnergyConfirmPopupView energyScreen = screen.Open<EnergyConfirmPopupView>();
				IStoreProduct product = Store.ProductWithId("com.kt.energy.bundle.t1");
				BFDebug.AssertNotNull(product);
				energyScreen.UpdateWithStoreProduct(product);
			}
			else {
				MessagePopup.Open(Language.Get("Messages.NoInternet"));

				// The connection request is sent only when the store is offline but the network is
				// up.
				if (Network.IsInternetAvailable) {
					ConnectSignal.Dispatch();
				}
			}
		}
	}
}
