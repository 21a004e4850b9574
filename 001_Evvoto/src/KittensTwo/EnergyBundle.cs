/*
 * Store product carrying an energy gain and a permanent raise of the energy cap, both read from
 * its dictionary after the base fields.
 */
using System;
using System.Collections.Generic;
using Evvoto.Framework;
using Evvoto.Framework.Store;

namespace Evvoto.KittensTwo
{
    public class EnergyBundle : StoreProduct, IEnergyBundle
    {
        public EnergyBundle ()
        {
        }

        public uint EnergyIncrease
        {
            get; 
            private set;
        }

        public uint PermanentMaxEnergyIncrease
        {
            get; 
            private set;
        }

        public override void LoadFromDictionary(IDictionary<string, object> dictRepresentation)
        {
            base.LoadFromDictionary (dictRepresentation);
            // Both keys must be present; a missing key or a value outside the uint range throws,
            // leaving any later field unset.
            this.EnergyIncrease = Convert.ToUInt32(dictRepresentation["energy-increase"]);
            this.PermanentMaxEnergyIncrease = Convert.ToUInt32(dictRepresentation["permanent-max-energy-increase"]);
        }
    }
}
