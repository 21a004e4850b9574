/*
 * Turns objects into JSON, fills a target object from JSON, and sets a target's properties from a
 * dictionary.
 */
using System.Collections.Generic;

namespace Evvoto.Framework
{
    public interface IJsonSerializer
    {
        string Serialize(object toSerialize);
        object Deserialize(object target, string json);
        void HydratePropertiesFromDictionary(object target, Dictionary<string, object> dict);
    }
}
