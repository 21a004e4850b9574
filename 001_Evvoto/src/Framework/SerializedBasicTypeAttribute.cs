using System;

namespace Evvoto.Framework
{
    /// <summary>
    /// Marks a property that the JsonSerializer stores as a plain value. Written [SerializedBasicType]
    /// or [SerializedBasicTypeAttribute].
    /// </summary>
    public class SerializedBasicTypeAttribute : Attribute
    {
    }
}
