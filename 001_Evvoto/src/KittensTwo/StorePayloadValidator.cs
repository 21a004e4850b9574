/*
 * Creates and checks purchase payloads as a hash of a date's tick count joined with the product
 * id. A payload therefore matches only the same product and the exact same start time.
 */
using System;
using UnityEngine;
using Evvoto.Framework;
using Evvoto.Framework.Store;

namespace Evvoto.KittensTwo
{
    public class StorePayloadValidator : IStorePayloadValidator
    {
        private const string kTickProductSeparator = "<-tick,product->";
        
        public StorePayloadValidator ()
        {
        }

        private string Sha1ForTickAndProduct(string tick, string product)
        {
            Debug.LogWarning("***Store Receipt Validator*** Will calcuate sha1 for tick: " + tick + " and product " + product);

            // Tick 100 and product p give "_tick_100_tick_p_tick_", which is then passed to
            // CalculateSHA1.
            string tempValue = "_tick_" + tick + "_tick_" + product + "_tick_";
            string value = tempValue.CalculateSHA1();

            Debug.LogWarning("***Store Receipt Validator*** calculated sha1: " + value);
            return value;
        }

        public bool ValidatePayload(String productId, string payload, DateTime startDateTime)
        {
            BFDebug.Assert(!String.IsNullOrEmpty(payload), null);
            BFDebug.Assert(!String.IsNullOrEmpty(productId), null);

            string tickStr = startDateTime.Ticks.ToString();
            string value = Sha1ForTickAndProduct(tickStr, productId);

            // Recomputes the payload GenerateNewPayload would give for this product and date and
            // compares it by exact, case-sensitive string equality.
            bool result = value.Equals(payload);

            return result;
        }

        public string GenerateNewPayload(String productId, DateTime date)
        {
            BFDebug.Assert(!String.IsNullOrEmpty(productId), null);

            string tickStr = date.Ticks.ToString();
            string value = Sha1ForTickAndProduct(tickStr, productId);

            return value;
        }

    }
}
