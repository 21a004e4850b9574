/*
 * Generates a new purchase payload string for a product id and a date.
 */
using System;

namespace Evvoto.Framework.Store
{
    public interface IStorePayloadValidator
    {
        string GenerateNewPayload(string productId, DateTime date);
    }
}
