/*
 * Wraps an injected IInjectionBinder to create instances by type. Through GetInstanceWithGUID it
 * also keeps a pool for each type, keyed by identifier string, so the same id for that type
 * returns the same object. A known id returns the pooled instance. An unknown or null id makes
 * NewInstance ask the binder for an instance, use the given id or a fresh one from GUIDGenerator,
 * and store it. Both injected properties must be set before use.
 */
using System;
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using UnityEngine;
using strange.framework.api;

namespace Evvoto.Framework
{
	public class GUIDInstanceProvider : IGUIDInstanceProvider
    {
        private const string CONST_GUIDKey = "guid";

        public GUIDInstanceProvider()
        {
            this.Pools = new Dictionary<Type, Dictionary<string, object>>();
        }

        private Dictionary<Type, Dictionary<string, object>> Pools { get; set; }
        
        [Inject]
        public IInjectionBinder InjectionBinder { get; set; }

        [Inject]
        public IGUIDGenerator GUIDGenerator { get; set; }

        public string GUIDKey
        {
            get
            {
                return CONST_GUIDKey;
            }
        }

        /// <summary>
        /// Gets an instance of the Type.
        /// </summary>
        /// <returns>The instance of the Type. The IInjector will return an object of the Type type</returns>
        /// <param name="theType">The Type you want an instance of.</param>
        public object GetInstance(Type theType)
        {
            BFDebug.AssertNotNull(theType);
            return InjectionBinder.GetInstance(theType);
        }
        
        /// <summary>
        /// Gets an instance by type.  Same as GetInstance(typeof(T)).  To be used within C# only, as it's a bit cleaner.
        /// </summary>
        /// <returns>The instance of T</returns>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public T GetInstance<T>()
        {
            BFDebug.Assert(this.CanGetInstanceOfType(typeof(T)));
            return InjectionBinder.GetInstance<T>();
        }

        public bool CanGetInstanceOfType<T>()
        {
            return CanGetInstanceOfType(typeof(T));
        }

        public bool CanGetInstanceOfType(Type t)
        {
            // A type counts as obtainable when the binder holds any binding for it; this check
            // creates no instance.
            return InjectionBinder.GetBinding(t) != null;
        }

        public KeyValuePair<string,T> GetInstanceWithGUID<T>(string guid = null)
        {
            var result = this.GetInstanceWithGUID(typeof(T), guid);
            // The cast to T throws if the stored or created object is not a T.
            return new KeyValuePair<string, T>(result.Key, (T)result.Value);
        }

        public KeyValuePair<string,object> GetInstanceWithGUID(Type t, string guid = null)
        {
            // Example: a first call with guid null creates instance A under a new id X. A later
            // call with X returns A from the pool, while a call with an unseen id Y creates B and
            // stores it under Y.
            if (guid != null && this.HasInstanceWithUID(t, guid))
                return new KeyValuePair<string, object>(guid, this.Pools[t][guid]);

            return this.NewInstance(t, guid);
        }

        private KeyValuePair<string,object> NewInstance(Type t, string guid = null)
        {
            BFDebug.Assert(this.CanGetInstanceOfType(t));
            var instance = this.InjectionBinder.GetInstance(t);

            var uid = guid ?? this.GUIDGenerator.GenerateCode();

            Dictionary<string, object> pool = null;
            if (Pools.ContainsKey(t))
            {
                pool = Pools[t];
            }
            else
            {
                pool = new Dictionary<string, object>();
                Pools[t] = pool;
            }
            // Assigning by index replaces any object already stored under the same id for this
            // type.
            pool[uid] = instance;

            return new KeyValuePair<string, object>(uid, instance);
        }
        
        private bool HasInstanceWithUID(Type t, string guid)
        {
            BFDebug.AssertNotNull(t);
            BFDebug.AssertNotNull(guid);
            return Pools.ContainsKey(t) && Pools[t].ContainsKey(guid);
        }
	}

}
