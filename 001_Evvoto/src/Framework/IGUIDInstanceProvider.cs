/*
 * Supplies instances by type and says whether a type can be supplied. It can also return an
 * instance paired with a GUID key string, where the guid argument defaults to null.
 */
using System;
using System.Collections.Generic;

namespace Evvoto.Framework
{
    public interface IGUIDInstanceProvider
    {
        string GUIDKey { get; }
        object GetInstance(Type theType);
        T GetInstance<T>();
        bool CanGetInstanceOfType<T>();
        bool CanGetInstanceOfType(Type t);
        KeyValuePair<string, T> GetInstanceWithGUID<T>(string guid = null);
        KeyValuePair<string, object> GetInstanceWithGUID(Type t, string guid = null);
    }
}
