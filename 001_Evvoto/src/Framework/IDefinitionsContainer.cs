/*
 * A store of game entity definitions, grouped by definition type and looked up by integer code.
 * Each query comes in a generic form and a Type-taking form. SetDefinitions fills the list for one
 * type.
 */
using System;
using System.Collections.Generic;

namespace Evvoto.Framework
{
    public interface IDefinitionsContainer
    {
        bool HasDefinitionWithCode<T>(int defCode) where T : IGameEntityDef;
        bool HasDefinitionWithCode(Type theType, int defCode);
        IGameEntityDef DefinitionWithCode(Type theType, int defCode);
        T DefinitionWithCode<T>(int defCode) where T : IGameEntityDef;
        List<T> AllDefinitions<T>() where T : IGameEntityDef;
        List<IGameEntityDef> AllDefinitions(Type theType);
        void SetDefinitions(Type theType, List<IGameEntityDef> definitions);
    }
}
