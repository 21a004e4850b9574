/*
 * Receives callbacks from the store once Initialize has installed it as the store's delegate, and
 * turns them into signals or a popup. Messages are looked up by key through Language before
 * dispatch. Completed purchases are routed by the product's interface to the matching typed
 * purchase signal. Injected properties must be set before any callback arrives.
 */
using System;
using System.Linq;
using Evvoto.Framework;
using Evvoto.Framework.Store;
using strange.extensions.mediation.api;

namespace Evvoto.KittensTwo
{
    public class StoreDelegate : IStoreDelegate
    {
        public StoreDelegate ()
        {
        }

        [Inject]
        public IStore Store
        {
            get;
            set;
        }

        [Inject]
        public IMessagePopup Popup
        {
            get;
            set;
        }

        [Inject]
        public IBank Bank
        {
            get;
            set;
        }

        [Inject]
        public IScenesNavigator Navigator
        {
            get; 
            set;
        }

        [Inject]
        public StoreSignals.StoreDidConnect SignalDidConnect
        {
            get;
            set;
        }

        [Inject]
        public StoreSignals.StoreMessageSignal SignalMessage
        {
            get;
            set;
        }

        [Inject]
        public StoreSignals.StoreDidBuyCatnipBundle SignalDidBuyCatnip
        {
            get;
            set;
        }

        [Inject]
        public StoreSignals.StoreDidBuyEnergyBundle SignalDidBuyEnergy
        {
            get;
            set;
        }

        [Inject]
        public StoreSignals.StoreDidBuySubscriptionChest SignalDidBuySubscription
        {
            get;
            set;
        }
        
        /// <summary>
        /// Guards Initialize so the delegate is installed on the store once per instance.
        /// </summary>
        private bool IsInitialized
        {
            get;
            set;
        }

        public void Initialize()
        {
            // Repeat calls do nothing, even if another delegate has since replaced this one on the
            // store.
            if(!this.IsInitialized)
            {
                Store.Delegate = this;
                IsInitialized = true;
            }
        }

        public void OnStoreDidFailToConnect()
        {
            // The failure popup is shown only while a scene named "Merchant" is present; otherwise
            // the failure is silent.
            if(Navigator.HasSceneWithName("Merchant"))
            {
                string tempStr = Language.Get("Messages.StoreFailedToConnect");
                Popup.Open(tempStr, null, null);
            }
        }

        public void OnStoreDidConnect()
        {
            this.SignalDidConnect.Dispatch();
        }

        public void OnStoreDidRestoreTransactions()
        {
            this.SignalMessage.Dispatch(Language.Get("Messages.StoreDidRestoreTransactions"));
        }

        public void OnStoreDidFailToRestoreTransactions()
        {
            this.SignalMessage.Dispatch(Language.Get("Messages.StoreFailedToRestoreTransactions"));
        }

        public void OnStoreDidFailPurchase(IStoreProduct product)
        {
            // The localized format string receives the product's localized title as its first
            // argument.
            string temp = String.Format(Language.Get("Messages.StoreFailedToBuyProductFormat"), product.LocalizedTitle );
            SignalMessage.Dispatch(temp);            
        }

        public StorePurchaseHandlingResult OnStoreDidBuyProduct(IStoreProduct product)
        {
            // Interfaces of the runtime type are checked in this order, catnip before subscription
            // before energy. A product implementing several of them gets only the first matching
            // signal.
            if(product.GetType().GetInterfaces().ToList().Contains(typeof(ICatnipBundle)))
            {
                ICatnipBundle tempBundle = (ICatnipBundle)product;
                this.SignalDidBuyCatnip.Dispatch(tempBundle);
            }
            else if(product.GetType().GetInterfaces().ToList().Contains(typeof(ISubscriptionChest)))
            {
                ISubscriptionChest tempChest = (ISubscriptionChest)product;
                this.SignalDidBuySubscription.Dispatch(tempChest);
            }
            else if(product.GetType().GetInterfaces().ToList().Contains(typeof(IEnergyBundle)))
            {
                IEnergyBundle tempBundle = (IEnergyBundle)product;
                this.SignalDidBuyEnergy.Dispatch(tempBundle);
            }
            else
            {
                // Unknown products are asserted against but still fall through to the Complete
                // result below.
                BFDebug.Assert(false, "Unknown product/iap");    
            }

            // Complete is returned for every product, including unrecognised ones.
            return StorePurchaseHandlingResult.Complete;
        }

        /// <summary>
        /// Deferred purchases produce no signal or message.
        /// </summary>
        public void OnStoreDidDeferPurchase(IStoreProduct p)
        {
            // do nothing
        }

    }
}
