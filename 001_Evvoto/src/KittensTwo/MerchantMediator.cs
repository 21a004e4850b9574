/*
 * Connects MerchantView to the store and model signals. On registration it initializes the view
 * and shows either the catnip bundles with the first subscription or the offline panel. It also
 * asks the view to connect when the store is offline. The store-connection and merchant-changed
 * signals then refresh the view until OnRemove detaches both listeners.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Evvoto.Framework.Store;
using Evvoto.Framework;
using System.Linq;

namespace Evvoto.KittensTwo
{
    public class MerchantMediator : Mediator
    {

            [Inject]
            public IHero Hero { get; set; }
            [Inject]
            public MerchantView View { get; set; }
            [Inject]
            public IStore Store { get; set; }
            [Inject]
            public INetwork Network { get; set; }
			[Inject]
			public StoreSignals.StoreDidConnect StoreDidConnectSignal { get; set;}
			[Inject]
			public ModelSignals.MerchantUpdated MerchantChangedSignal { get; set; }
		private System.Collections.Generic.List<CatnipBundle> CatnipBundles {
			get {
				// Keeps the consumables whose runtime type name contains "CatnipBundle" and casts
				// them; the list is rebuilt on each read.
				return Store.Consumables.FindAll (p => p.GetType ().Name.Contains ("CatnipBundle")).ConvertAll (p => (CatnipBundle)p);
			}
		}

		#region Register, remove and store events
		public override void OnRegister()
		{
			base.OnRegister();
            View.Initialize();
              
            // Counts as online only when the store is online and has at least one consumable or a
            // subscription.
            if (Store.IsOnline && (Store.Consumables.Count > 0 || Store.Subscriptions.FirstOrDefault() != null)) {
					View.ShowStoreOnlineProducts (this.CatnipBundles, Store.Subscriptions.FirstOrDefault ());
            } else {
				View.ShowStoreOffline();
				// The connect listener is added only in this branch, and OnRemove removes it
				// either way.
				StoreDidConnectSignal.AddListener (Store_OnStoreDidConnect);
            }

            // Checked separately, so an offline store both shows the offline panel and triggers a
            // connect attempt through the view.
            if (!Store.IsOnline) {
                View.ConnectToStore();
            }
			MerchantChangedSignal.AddListener(OnMerchantChanged);
        }

		public override void OnRemove()
		{
			base.OnRemove();
			StoreDidConnectSignal.RemoveListener (Store_OnStoreDidConnect);

			MerchantChangedSignal.RemoveListener(OnMerchantChanged);
		}
		#endregion

		// -----------------
		// BILLING
		// -----------------

		private void Store_OnStoreDidConnect()
		{
			// Repeats the online test from OnRegister, since connecting alone does not mean
			// products are available.
			if (Store.IsOnline && (Store.Consumables.Count > 0 || Store.Subscriptions.FirstOrDefault() != null)) {
				    View.ShowStoreOnlineProducts(this.CatnipBundles, Store.Subscriptions.FirstOrDefault());
			}
			else
			{
				View.ShowStoreOffline();
			}
		}

		// -----------------
		// UI UPDATE
		// -----------------

		private void OnMerchantChanged()
		{
			// Rebuilds every section from the current merchant model.
			View.Initialize ();
		}

    }
}
