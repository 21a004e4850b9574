/*
 * Restores store purchases when possible: without internet it shows a message, with the store
 * offline it dispatches a request to connect, and otherwise it restores.
 */
using UnityEngine;
using strange.extensions.command.impl;
using Evvoto.Framework.Store;
using Evvoto.Framework;

namespace Evvoto.KittensTwo {
	public class RestoreTransactionsCommand : Command {

		[Inject]
		public IStore Store { get; set; }

		[Inject]
		public IMessagePopup MessagePopup { get; set; }

		[Inject]
		public INetwork Network { get; set; }

		[Inject]
		public MerchantSignals.NeedToConnectToStoreSignal ConnectSignal { get; set; }

		public override void Execute() {
			if (!Network.IsInternetAvailable) {
				MessagePopup.Open(Language.Get("Messages.NoInternet"));
			} else if (!Store.IsOnline) {
				ConnectSignal.Dispatch();
			} else {
				Store.RestorePurchases();
			}
		}
	}
}
