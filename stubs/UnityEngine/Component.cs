// Stands in for the Unity engine (UnityEngine.Component and Behaviour).
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public Transform transform
        {
            get { return go.transform; }
        }

        public GameObject gameObject
        {
            get { return go; }
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return go.GetComponentsInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value == isEnabled)
                {
                    return;
                }
                isEnabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && mb.awoken && !destroyed && go.activeInHierarchy)
                {
                    PlayerLoop.Send(mb, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return isEnabled && go != null && go.activeInHierarchy; }
        }
    }
}
