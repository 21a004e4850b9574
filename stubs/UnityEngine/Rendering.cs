// Stands in for the Unity engine's rendering types. Nothing is drawn: values that are set are
// kept and read back (texture offsets and scales are not kept); Camera.main is the active camera
// tagged "MainCamera".
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat
    {
        ARGB32 = 5
    }

    public enum TextAnchor
    {
        UpperCenter = 1,
        MiddleCenter = 4
    }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public float fieldOfView { get; set; } = 60f;

        public float orthographicSize { get; set; } = 5f;

        public RenderTexture targetTexture { get; set; }

        public void Render()
        {
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = p.z * Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
            if (halfHeight == 0f)
            {
                return new Vector3(0.5f, 0.5f, p.z);
            }
            // The half-width is fixed at 9/16 of the half-height, where Unity uses the camera's
            // aspect; orthographic cameras are not handled. With fieldOfView 60, a point 10 ahead
            // gives halfHeight ≈ 5.77 and a half-width ≈ 3.25, so x = 3.25 maps to viewport x 1.
            return new Vector3(0.5f + 0.5f * p.x / (halfHeight * 9f / 16f), 0.5f + 0.5f * p.y / halfHeight, p.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            // This always returns a default Ray, where Unity casts one from the camera through the
            // screen point.
            return new Ray();
        }
    }

    public sealed class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;

        public float intensity { get; set; } = 1f;

        public float shadowStrength { get; set; } = 1f;
    }

    public class Renderer : Component
    {
        Material ownMaterial;

        public bool enabled { get; set; } = true;

        public Material material
        {
            get { return ownMaterial ?? (ownMaterial = new Material()); }
        }
    }

    public sealed class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        internal Material()
        {
        }

        public Texture mainTexture { get; set; }

        public void SetColor(string propertyName, Color color)
        {
            colors[propertyName] = color;
        }

        public Color GetColor(string propertyName)
        {
            Color color;
            return colors.TryGetValue(propertyName, out color) ? color : new Color(0f, 0f, 0f, 0f);
        }

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
        }

        public void SetTextureScale(string propertyName, Vector2 scale)
        {
        }
    }

    public sealed class Mesh : Object
    {
    }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public sealed class MeshCollider : Component
    {
    }

    public class Texture : Object
    {
    }

    public sealed class Texture2D : Texture
    {
        internal Texture2D()
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public byte[] EncodeToPNG()
        {
            // This always returns no bytes, where Unity returns the encoded PNG.
            return new byte[0];
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
        }

        public static RenderTexture active { get; set; }
    }

    public sealed class Sprite : Object
    {
        internal Sprite()
        {
        }

        public Texture2D texture { get; internal set; }
    }

    public sealed class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public bool interactable { get; set; } = true;
    }
}
