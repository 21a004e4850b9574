/*
 * Holds game definitions grouped by exact runtime Type, each group a list looked up by its integer
 * Code. SetDefinitions fills or replaces a group. Every lookup goes through AllDefinitions(Type),
 * which asserts that something is loaded for that type and returns a fresh copy of the list, so
 * each search is linear. The generic overloads only wrap the Type-based ones with typeof(T) and a
 * cast.
 */
using System;
using System.Collections.Generic;

namespace Evvoto.Framework
{
    public class DefinitionsContainer : IDefinitionsContainer
    {
        public DefinitionsContainer()
        {
            DefinitionsPerClasses = new Dictionary<Type, List<IGameEntityDef>>();
        }

        /// <summary>
        /// Keyed by the exact Type passed to SetDefinitions, so asking for a subtype or base type
        /// looks in a different group.
        /// </summary>
        Dictionary<Type, List<IGameEntityDef>> DefinitionsPerClasses { get; set; }

        #region IDefinitionsContainer implementation

        public bool HasDefinitionWithCode<T>(int defCode) where T : IGameEntityDef
        {
            return HasDefinitionWithCode(typeof(T), defCode);
        }

        public bool HasDefinitionWithCode(Type theType, int defCode)
        {
            List<IGameEntityDef> defsForType = AllDefinitions(theType);
            // Find returns the first match, so with duplicate codes the earlier entry wins; no
            // match yields null.
            return defsForType.Find(d => d.Code.Equals(defCode)) != null;
        }

        public IGameEntityDef DefinitionWithCode(Type theType, int defCode)
        {
            // The existence check and the fetch each copy and scan the list separately.
            BFDebug.Assert(HasDefinitionWithCode(theType, defCode), "Definition not found. Type[" + theType.Name + "]. Code[" + defCode + "]");
            List<IGameEntityDef> defsForType = AllDefinitions(theType);
            return defsForType.Find(d => d.Code.Equals(defCode));
        }


        public T DefinitionWithCode<T>(int defCode) where T : IGameEntityDef
        {
            return (T)DefinitionWithCode(typeof(T), defCode);
        }

        public List<T> AllDefinitions<T>() where T : IGameEntityDef
        {
            var all = new List<T>();
            var genericResults = AllDefinitions(typeof(T));
            foreach (var def in genericResults)
            {
                // The cast throws if a stored definition is not a T.
                all.Add((T)def);
            }
            BFDebug.Assert(all.Count.Equals(genericResults.Count));
            return all;
        }

        public List<IGameEntityDef> AllDefinitions(Type theType)
        {
            var all = new List<IGameEntityDef>();
            BFDebug.Assert(DefinitionsPerClasses.Count > 0, "No definitions loaded, check static data is loaded");
            BFDebug.Assert(DefinitionsPerClasses.ContainsKey(theType), "No definitions for type:" + theType);
            foreach (var item in DefinitionsPerClasses[theType])
            {
                all.Add(item);
            }

            BFDebug.Assert(all.Count > 0, "No definitions found for type " + theType.Name);
            return all;
        }

        public void SetDefinitions(Type theType, List<IGameEntityDef> definitions)
        {
            BFDebug.AssertNotNull(theType);
            BFDebug.AssertNotNull(definitions);
            // Stores the caller's list object itself and replaces any earlier group, so later
            // changes the caller makes to that list show up in lookups.
            DefinitionsPerClasses[theType] = definitions;
        }

        #endregion
    }
}
