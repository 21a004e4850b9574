/*
 * Store product bought as a subscription. It holds catnip, treat and item counts read from its
 * dictionary after the base fields, and each count carries the SerializedBasicType attribute.
 */
using System;
using System.Collections.Generic;
using Evvoto.Framework;
using Evvoto.Framework.Store;

namespace Evvoto.KittensTwo
{
    public  class SubscriptionChest : StoreProduct, ISubscriptionChest
    {
        public SubscriptionChest ()
        {
        }

        [SerializedBasicType]
        public uint Catnip {get; private set;}

        [SerializedBasicType]
        public uint NumberOfTreats {get; private set;}

        [SerializedBasicType]
        public uint NumberOfItems {get; private set;}

        public override void LoadFromDictionary (IDictionary<string, object> dictRepresentation)
        {
            base.LoadFromDictionary (dictRepresentation);
            // Keys "treats" and "items" differ from the property names; each must exist and fit in
            // a uint, or loading throws.
            Catnip = Convert.ToUInt32 (dictRepresentation ["catnip"]);
            NumberOfTreats = Convert.ToUInt32 (dictRepresentation ["treats"]);
            NumberOfItems = Convert.ToUInt32 (dictRepresentation ["items"]);
        }

        protected override PurchaseType PurchaseType
        {
            get { return PurchaseType.Subscription;}
        }
    }
}
