/*
 * Store product whose catnip amount is read from the "catnip" entry after the base product fields
 * are loaded from the same dictionary.
 */
using System;
using System.Collections.Generic;
using Evvoto.Framework;
using Evvoto.Framework.Store;

namespace Evvoto.KittensTwo
{
	public class CatnipBundle : StoreProduct, ICatnipBundle
    {
        public CatnipBundle ()
        {
        }

        public uint Catnip
        {
            get; 
            private set;
        }

        public override void LoadFromDictionary(IDictionary<string, object> dictRepresentation)
        {
            base.LoadFromDictionary (dictRepresentation);
            // Convert.ToUInt32 throws for a negative or too-large value, and a missing "catnip"
            // key throws as well.
            this.Catnip = Convert.ToUInt32(dictRepresentation["catnip"]);
        }
    }
}
