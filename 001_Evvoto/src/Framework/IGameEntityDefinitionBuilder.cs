/*
 * Builds a definition of a given type from a specification dictionary keyed by string.
 */
using System;
using System.Collections.Generic;

namespace Evvoto.Framework
{
    public interface IGameEntityDefinitionBuilder
    {
        IGameEntityDef BuildDefinition(Type definitionType, Dictionary<string, object> spec);
    }
}
