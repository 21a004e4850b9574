using System;

namespace Evvoto.Framework
{
    /// <summary>
    /// Marks a definition property that the JsonSerializer stores as the definition's code.
    /// </summary>
    public class SerializedReference : Attribute
    {
    }
}
