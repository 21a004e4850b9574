using System;

namespace Evvoto.Framework
{
    /// <summary>
    /// Marks a property whose object the JsonSerializer stores with its own serialized properties.
    /// </summary>
    public class SerializedAssociation : Attribute
    {
    }
}
