/*
 * Turns numeric loot codes into loot definitions. A code is first placed in a code range from the
 * cached CodeBaseDef list. The range names a definition class in the Evvoto.KittensTwo namespace
 * that must implement ILoot, and the definitions container is asked for the definition of that
 * type with that code. CalculateLootsWithCodes resolves a list of codes this way and can keep each
 * one only with its drop-rate probability.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;

namespace Evvoto.KittensTwo
{
    public class LootFactory : ILootFactory
    {
        public LootFactory()
        {}

        [Inject]
		public IWorld World { get; set; }

        [Inject]
        public Framework.IDefinitionsContainer Container { get; set; }

        private List<CodeBaseDef> _CodeBases { get; set; }
        public List<CodeBaseDef> CodeBases
        {
            get
            {
                // Loaded from the container on the first read and kept, so code ranges added to
                // the container afterwards are not seen.
                if (_CodeBases == null)
                {
                    _CodeBases = Container.AllDefinitions<CodeBaseDef>();
                }
                return _CodeBases;
            }
            private set
            {
                _CodeBases = value;
            }
        }

        /// <summary>
        /// A null list yields an empty result. Duplicate codes resolve separately and each gets its
        /// own roll, so the same loot can appear more than once.
        /// </summary>
        public List<ILoot> CalculateLootsWithCodes(List<uint> codes, Boolean useDropRate)
        {
            var loots = new List<ILoot>();
            if (codes != null)
            {
                foreach (var code in codes)
                {
                    var loot = LootWithCode(code);
                    Framework.BFDebug.AssertNotNull(loot);
                    if (useDropRate)
                    {
                        // Random.Range with floats includes both ends, so a DropRate of 1 always
                        // passes and 0 passes only on a roll of exactly 0; a rate of 0.25 keeps
                        // the loot about one time in four.
                        if (loot.DropRate >= UnityEngine.Random.Range(0f, 1f))
                        {
                            loots.Add(loot);
                        }
                    }
                    else
                    {
                        loots.Add(loot);
                    }
                }
            }           
            return loots;
        }

        private Type DefinitionTypeForCodebase(CodeBaseDef codebase)
        {
            // Type.GetType with a bare namespace-qualified name searches only the calling assembly
            // and mscorlib, so the definition class must be found there.
            String defClassName = "Evvoto.KittensTwo." + codebase.ClassName;
            Type defType = Type.GetType(defClassName);
            Framework.BFDebug.AssertNotNull(defType);
            // Confirms the class implements ILoot, looked up by the interface's simple name; the
            // class type itself is what gets returned.
            Type interfaceType = defType.GetInterface(typeof(ILoot).Name);
            Framework.BFDebug.AssertNotNull(interfaceType);
            return defType;
        }

        public ILoot LootWithCode(uint code)
        {
            Framework.BFDebug.Assert(code != 0);
            // Ranges are half-open: a base of 1000 and a max of 2000 cover 1000 to 1999. If ranges
            // overlap, the first in list order wins.
            CodeBaseDef codebase = CodeBases.Find((codeBase) => code >= codeBase.Base && code < codeBase.Max);
            Framework.BFDebug.AssertNotNull(codebase);
            Type definitionType = DefinitionTypeForCodebase(codebase);
            Framework.BFDebug.AssertNotNull(definitionType.GetInterfaces().ToList().Contains(typeof(ILoot)));
            
            // The container is searched by the resolved runtime type and the code as int; the cast
            // to ILoot relies on the interface check in DefinitionTypeForCodebase.
            Framework.IGameEntityDef def = Container.DefinitionWithCode(definitionType, (int)code);
            Framework.BFDebug.AssertNotNull(def);

            return (ILoot)def;
        }
    }
}
