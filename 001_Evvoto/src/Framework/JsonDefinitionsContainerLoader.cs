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

        public void LoadDefinitionsFromMultipleDefSpecs(string json, IDefinitionsContainer container)
        {
            var specs = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
            BFDebug.AssertNotNull(specs, "The static data is not a JSON object");

            var definitionsPerType = new Dictionary<Type, List<IGameEntityDef>>();
            foreach (var spec in specs)
            {
                Type definitionType = DefinitionTypeWithName(spec.Key);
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

        /// <summary>
        /// Looks the class up in the same namespaces that the JsonSerializer searches.
        /// </summary>
        private Type DefinitionTypeWithName(string className)
        {
            Type type = Type.GetType("Evvoto.KittensTwo." + className);
            if ((object)type == null)
            {
                type = Type.GetType("Evvoto.Framework." + className);
            }
            BFDebug.Assert(type != null, "The definition class does not exist: " + className);
            BFDebug.Assert(typeof(IGameEntityDef).IsAssignableFrom(type), "Not a definition class: " + className);
            return type;
        }
    }
}
