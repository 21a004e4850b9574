using System;

namespace Evvoto.Framework
{
    /// <summary>
    /// Finds a definition class by the name that the static data gives it, in the same namespaces
    /// that the JsonSerializer searches.
    /// </summary>
    public class GameEntityDescriptor : IGameEntityDescriptor
    {
        public GameEntityDescriptor()
        {
        }

        public Type DefinitionTypeWithName(string className)
        {
            BFDebug.AssertNotNull(className);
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
