/*
 * Stores GameObjects under string keys so they can later be checked for, fetched or destroyed.
 */
using UnityEngine;

namespace Evvoto.Framework
{
    public interface ICrossScenesGameObjectContainer
    {
        void SaveObject(GameObject go, string key);
        bool HasGameObjectWithKey(string key);
        GameObject GameObjectWithKey(string key);
        void DestroyObjectWithKey(string key);
    }
}
