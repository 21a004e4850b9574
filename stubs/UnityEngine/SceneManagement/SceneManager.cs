// Stands in for the Unity engine (UnityEngine.SceneManagement). Scenes are engine assets and are
// not written: a load runs, at the next frame, the builder that the host registered with
// PlayerLoop.RegisterScene under that name.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            PlayerLoop.pendingLoads.Add(new System.Collections.Generic.KeyValuePair<string, LoadSceneMode>(sceneName, mode));
        }

        public static bool UnloadScene(string sceneName)
        {
            return PlayerLoop.Unload(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene(PlayerLoop.activeScene);
        }
    }
}
