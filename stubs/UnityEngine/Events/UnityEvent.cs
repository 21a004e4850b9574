// Stand-in for Unity's events (UnityEngine.Events.UnityEvent and UnityAction): takes listeners; nothing
// invokes them, as the host taps a view's method directly.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        public void AddListener(UnityAction call)
        {
        }
    }
}
