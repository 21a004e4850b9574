/*
 * Loads scenes by name through SceneManager, either replacing the open scenes (Single) or adding
 * the new scene alongside them (Additive).
 */
using UnityEngine.SceneManagement;

namespace Evvoto.Framework
{
    public class Application : IApplication
    {
        public Application()
        {}

        public void LoadLevel(string name)
        {
            SceneManager.LoadScene(name, LoadSceneMode.Single);
        }

        public void LoadLevelAdditive(string name)
        {
            SceneManager.LoadScene(name, LoadSceneMode.Additive);
        }
    }
}
