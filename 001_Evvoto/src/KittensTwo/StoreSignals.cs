/*
 * Signals the store delegate raises: a localized message, a connection notice, and one typed
 * signal per kind of bought product.
 */
using Evvoto.Framework;
using Evvoto.Framework.Store;
using strange.extensions.signal.impl;

namespace Evvoto.KittensTwo
{
    public static class StoreSignals
    {
        public class StoreMessageSignal : Signal<string>{}
        public class StoreDidBuyCatnipBundle : Signal<ICatnipBundle>{}
        public class StoreDidBuyEnergyBundle : Signal<IEnergyBundle>{}
        public class StoreDidBuySubscriptionChest : Signal<ISubscriptionChest>{}

        public class StoreDidConnect : Signal {}
    }
}
