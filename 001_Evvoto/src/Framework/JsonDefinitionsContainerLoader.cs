using System;
using System.Collections.Generic;

namespace Evvoto.Framework
{
    /// <summary>
    /// Loads several definition lists from one JSON object whose keys are the definition class
    /// names and whose values are the lists of rows. Any bad class or row throws before the
    /// container is touched.
    /// </summary>
    public class JsonDefinitionsContainerLoader : IDefinitionsContainerLoader
    {
        public JsonDefinitionsContainerLoader()
        {
        }

        [Inject]
        public IGameEntityDefinitionBuilder Builder { get; set; }

        [Inject]
        public IGameEntityDescriptor Descriptor { get; set; }

        public void LoadDefinitionsFromMultipleDefSpecs(string json, IDefinitionsContainer container)
        {
            var specs = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
            BFDebug.AssertNotNull(specs, "The static data is not a JSON object");

            var definitionsPerType = new Dictionary<Type, List<IGameEntityDef>>();
            foreach (var spec in specs)
            {
                Type definitionType = Descriptor.DefinitionTypeWithName(spec.Key);
                var rows = spec.Value as List<object>;
                BFDebug.AssertNotNull(rows, "The definitions of " + spec.Key + " are not a list");
                var definitions = new List<IGameEntityDef>();
                foreach (object row in rows)
                {
                    definitions.Add(Builder.BuildDefinition(definitionType, row as Dictionary<string, object>));
                }
                definitionsPerType[definitionType] = definitions;
            }

            foreach (var pair in definitionsPerType)
            {
                container.SetDefinitions(pair.Key, pair.Value);
            }
        }
    }
}
