using System;
using System.Collections.Generic;
using strange.framework.api;

namespace Evvoto.Framework
{
    /// <summary>
    /// Makes one definition from its row of static data: the row's keys are the lower-cased names
    /// of the definition's serialized properties, as the JsonSerializer reads them.
    /// </summary>
    public class GameEntityDefinitionBuilder : IGameEntityDefinitionBuilder
    {
        public GameEntityDefinitionBuilder()
        {
        }

        [Inject]
        public IJsonSerializer Serializer { get; set; }

        // The definitions resolve their codes and models through it on every read.
        [Inject]
        public IInstanceProvider InstanceProvider { get; set; }

        public IGameEntityDef BuildDefinition(Type definitionType, Dictionary<string, object> row)
        {
            BFDebug.AssertNotNull(row, "A definition row is not an object: " + definitionType.Name);
            var definition = (GameEntityDef)Activator.CreateInstance(definitionType);
            definition.InstanceProvider = InstanceProvider;
            Serializer.HydratePropertiesFromDictionary(definition, row);
            return definition;
        }
    }
}
