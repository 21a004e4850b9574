// Stands in for the Unity engine (UnityEngine.Transform and RectTransform): the hierarchy and
// local/world position, rotation and scale. Every object carries a RectTransform here.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 localScl = Vector3.one;

        internal Transform()
        {
        }

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Vector3 position
        {
            get { return parentT == null ? localPos : parentT.position + parentT.rotation * Vector3.Scale(parentT.LossyScale, localPos); }
            set { localPos = parentT == null ? value : Vector3.Scale(Inverse(parentT.LossyScale), Quaternion.Inverse(parentT.rotation) * (value - parentT.position)); }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRot : Quaternion.Mul(parentT.rotation, localRot); }
            set { localRot = parentT == null ? value : Quaternion.Mul(Quaternion.Inverse(parentT.rotation), value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRot.EulerAngles; }
            set { localRot = Quaternion.Euler(value); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.EulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; }
        }

        internal Vector3 LossyScale
        {
            get { return parentT == null ? localScl : Vector3.Scale(parentT.LossyScale, localScl); }
        }

        static Vector3 Inverse(Vector3 s)
        {
            return new Vector3(s.x == 0f ? 0f : 1f / s.x, s.y == 0f ? 0f : 1f / s.y, s.z == 0f ? 0f : 1f / s.z);
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // On a blank placeholder object (a prefab with no data, see Resources) a child that the
        // code looks for stands for the prefab's missing parts: a blank one is added.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.go.name == part) ?? (t.go.blank ? BlankChild(t, part) : null);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        static Transform BlankChild(Transform parent, string name)
        {
            PlayerLoop.assetMode += parent.go.asset ? 1 : 0;
            GameObject child = new GameObject(name);
            PlayerLoop.assetMode -= parent.go.asset ? 1 : 0;
            child.blank = true;
            child.transform.Attach(parent);
            return child.transform;
        }

        public void SetParent(Transform newParent)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = LossyScale;
            bool wasActive = go.activeInHierarchy;
            Attach(newParent);
            position = pos;
            rotation = rot;
            localScl = parentT == null ? scale : Vector3.Scale(Inverse(parentT.LossyScale), scale);
            if (wasActive != go.activeInHierarchy)
            {
                PlayerLoop.ActiveChanged(go, !wasActive);
            }
        }

        internal void Attach(Transform newParent)
        {
            if (parentT != null)
            {
                go.sceneName = go.Root.sceneName;
                parentT.children.Remove(this);
            }
            parentT = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
        }

        public void Rotate(Vector3 eulers)
        {
            localRot = Quaternion.Mul(localRot, Quaternion.Euler(eulers));
        }

        public void LookAt(Vector3 worldPosition)
        {
            LookAt(worldPosition, Vector3.up);
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        }

        public IEnumerator GetEnumerator()
        {
            // This walks a copy of the children taken now, so reparenting inside the loop does not
            // disturb it; Unity walks the live children by index.
            return children.ToArray().GetEnumerator();
        }
    }

    public sealed class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal
        }

        internal RectTransform()
        {
        }

        public Vector2 anchoredPosition
        {
            // The anchored position is just the local x and y here, as if anchors and pivot
            // coincided; Unity measures it from the anchors.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector2 sizeDelta { get; set; }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            sizeDelta = new Vector2(size, sizeDelta.y);
        }
    }
}
