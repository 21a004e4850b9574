/*
 * Creates empty GameObjects or instantiates prefabs by path, optionally naming the result.
 */
using UnityEngine;

namespace Evvoto.Framework
{
    public interface IGameObjectsFactory
    {
        GameObject CreateGameObject(string theName = null);
        GameObject InstantiatePrefab(string path, string theName = null);
    }
}
