/*
 * Creates Unity GameObjects, either empty or cloned from a prefab loaded from a Resources folder.
 * Each one is parented under the injected root object, so all generated objects share one parent
 * in the hierarchy.
 */
using UnityEngine;

namespace Evvoto.Framework
{
    public class GameObjectsFactory : IGameObjectsFactory
    {
        public GameObjectsFactory()
        {
        }

        [Inject("GameObjectFactory.RootGameObject")]
        public GameObject RootGameObject { get; set; }

        public GameObject CreateGameObject(string theName=null)
        {
            var result = new GameObject();
            result.transform.SetParent(RootGameObject.transform);
            result.name = theName;
            return result;
        }

        public GameObject InstantiatePrefab(string path, string theName=null)
        {
            BFDebug.AssertNotNull(RootGameObject);
            BFDebug.Assert(!ReferenceEquals(RootGameObject, null));

            // Unity's overloaded == also matches a destroyed root, while ReferenceEquals catches a
            // true null; either case is only logged and execution continues.
            if (RootGameObject == null || ReferenceEquals(RootGameObject, null))
            {
                Debug.LogError("Root game object is null!");
            }

            BFDebug.AssertNotNull(path);

            var prefab = Resources.Load(path) as GameObject;
            BFDebug.AssertNotNull(prefab, "No resource at path: " + path);
            var instance = GameObject.Instantiate(prefab) as GameObject;
            BFDebug.AssertNotNull(instance, "Could not instantiate prefab: " + prefab);
            // Without a name, the clone keeps the name Unity gives it.
            if (theName != null)
            {
                instance.name = theName;
            }
            instance.transform.SetParent(RootGameObject.transform);
            return instance;
        }
    }
}
