/*
 * Keeps GameObjects by string key under one parent object, created on first use and parented to
 * the "Root Context View" object, so they can later be fetched or destroyed by key. SaveObject
 * asserts the key is new, records the object and reparents it. Lookups and DestroyObjectWithKey
 * assert the key exists, and destroying also removes the entry.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Evvoto.Framework
{
	public class CrossScenesGameObjectContainer : ICrossScenesGameObjectContainer
	{
        private Dictionary<string, GameObject> _SavedObjects
        {
            get;
            set;
        }

		public Dictionary<string, GameObject> SavedObjects
        {
            get
            {
                // The dictionary is created lazily, so every accessor sees a non-null map even
                // before anything has been saved.
                if (this._SavedObjects == null)
                    this._SavedObjects = new Dictionary<string, GameObject>();

                return this._SavedObjects;
            }
            private set
            {
                this._SavedObjects = value;
            }
        }


		private GameObject _Container;
		private GameObject Container
		{
			get 
			{
				// The container is built once; Unity's null check on destroyed objects also makes
				// it be rebuilt if the container GameObject was destroyed.
				if (this._Container == null)
				{
                    var rootContextGo = GameObject.Find("Root Context View");
					BFDebug.AssertNotNull(rootContextGo);
					this._Container = new GameObject();
					this._Container.name = "Cross Scenes Container";
					this._Container.transform.SetParent(rootContextGo.transform);
				}
				return this._Container;
			}
		}

		public void SaveObject(GameObject go, string key)
		{
			BFDebug.AssertNotNull(go);
			BFDebug.AssertNotNull(key);
			BFDebug.Assert( !this.SavedObjects.ContainsKey( key ) );
			
			this.SavedObjects[key] = go;
			go.transform.SetParent(this.Container.transform);
		}
		
		public bool HasGameObjectWithKey(string key)
		{
			return this.SavedObjects.ContainsKey( key );
		}
		
		public GameObject GameObjectWithKey(string key)
		{
			BFDebug.AssertNotNull(key);
			BFDebug.Assert( this.SavedObjects.ContainsKey(key) );

			return this.SavedObjects[key];
		}
		
		public void DestroyObjectWithKey(string key)
		{
			BFDebug.AssertNotNull(key);
			BFDebug.Assert( this.SavedObjects.ContainsKey(key) );

			var gameObject = this.SavedObjects[key];
			UnityEngine.Object.Destroy(gameObject);
			this.SavedObjects.Remove(key);
		}
	}
}
