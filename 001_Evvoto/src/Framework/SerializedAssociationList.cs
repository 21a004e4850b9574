using System;

namespace Evvoto.Framework
{
    /// <summary>
    /// Marks a List property whose objects the JsonSerializer stores each with its own serialized
    /// properties.
    /// </summary>
    public class SerializedAssociationList : Attribute
    {
    }
}
