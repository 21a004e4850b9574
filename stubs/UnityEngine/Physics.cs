// Stands in for the Unity engine's physics: there are no colliders, so a ray hits nothing but the
// object that the host clicks (PlayerLoop.Click), in the frame of that click.
namespace UnityEngine
{
    public struct Ray
    {
    }

    public struct RaycastHit
    {
        internal Transform hit;

        public Transform transform
        {
            get { return hit; }
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            GameObject clicked = PlayerLoop.Clicked;
            if (clicked == null || (layerMask & (1 << clicked.layer)) == 0)
            {
                return false;
            }
            hitInfo.hit = clicked.transform;
            return true;
        }
    }
}
