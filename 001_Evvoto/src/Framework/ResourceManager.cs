/*
 * Keeps named integer totals that start at zero and change only by adding signed amounts. AddValue
 * goes to UpdateResource, which stores the new total and then dispatches a ResourceUpdate with the
 * new and previous totals through the injected signal, so listeners that call ValueAt already see
 * the new figure. Equals compares the stored totals key by key.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Evvoto.Framework
{
    /// <summary>
    /// Payload of the update signal: Value is the total after the change and OldValue the total
    /// before it.
    /// </summary>
    public class ResourceUpdate
    {
        public ResourceUpdate(string resourceName, int value, int oldValue)
        {
            this.Name = resourceName;
            this.Value = value;
            this.OldValue = oldValue;
        }

        public string Name { get; set; }
        public int Value { get; set; }
        public int OldValue { get; set; }
    }

    public class ResourceManager : IResourceManager
    {
        public ResourceManager()
        {
            Resources = new Dictionary<string, int>();
        }

        [SerializedBasicType]
        Dictionary<string, int> Resources { get; set; }

        [Inject]
        public ResourceManagerSignals.ResourceUpdatedSignal SignalResourceUpdate { get; set; }

        /// <summary>
        /// The amount comes first, then the name; negative amounts lower the total and nothing
        /// stops it going below zero.
        /// </summary>
        public void AddValue(int value, string name)
        {
            UpdateResource(name, value);
        }

        public int ValueAt(string name)
        {
            if (Resources.ContainsKey(name))
            {
                return Resources[name];
            }
            return 0;
        }

        void NotifyUpdatedResource(string resourceName, int value, int oldValue)
        {
            SignalResourceUpdate.Dispatch(new ResourceUpdate(resourceName, value, oldValue));
        }

        void UpdateResource(string name, int value)
        {
            var oldValue = 0;
            if (Resources.ContainsKey(name))
            {
                oldValue = Resources[name];
            }
            // Example: with Gold at 10, AddValue(-3, "Gold") stores 7 and dispatches Gold, 7, 10;
            // an unknown name starts from 0.
            Resources[name] = oldValue + value;
            NotifyUpdatedResource(name, oldValue + value, oldValue);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            ResourceManager otherResourceManager = (ResourceManager)obj;
            if (Resources == null)
            {
                return otherResourceManager.Resources == null;
            }
            // Once the counts are equal, checking that every key here exists in the other with the
            // same value is enough to show both dictionaries match.
            if (Resources.Count != otherResourceManager.Resources.Count)
            {
                return false;
            }
            foreach (var key in Resources.Keys)
            {
                if (otherResourceManager.Resources.ContainsKey(key))
                {
                    var value = Resources[key];
                    if (value.Equals(otherResourceManager.Resources[key]))
                    {
                        continue;
                    }
                }
                return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
