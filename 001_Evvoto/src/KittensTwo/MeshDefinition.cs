using UnityEngine;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// One rendered mesh with the texture it was given, so effects can swap the texture, colours,
	/// mesh, layer or visibility and later restore the texture.
	/// </summary>
	public class MeshDefinition
	{
		private Renderer Renderer { get; set; }
		private Texture Texture { get; set; }

		public MeshMaterialType MaterialType { get; private set; }

		public MeshDefinition(Renderer renderer, Texture texture, MeshMaterialType materialType)
		{
			Renderer = renderer;
			Texture = texture;
			MaterialType = materialType;
			RestoreTexture();
		}

		public bool IsVisible
		{
			set { Renderer.enabled = value; }
		}

		public void SetTexture(Texture texture)
		{
			Renderer.material.mainTexture = texture;
		}

		/// <summary>
		/// Puts back the texture the definition was built with.
		/// </summary>
		public void RestoreTexture()
		{
			SetTexture(Texture);
		}

		public void SetTextureOffset(Vector2 offset)
		{
			Renderer.material.SetTextureOffset("_MainTex", offset);
		}

		public void SetTextureScale(Vector2 scale)
		{
			Renderer.material.SetTextureScale("_MainTex", scale);
		}

		/// <summary>
		/// The toon shader's lit, shadowed and highlighted colours, each given as RGB.
		/// </summary>
		public void SetBaseColours(Vector3 main, Vector3 shadow, Vector3 highlight)
		{
			Renderer.material.SetColor("_Color", new Color(main.x, main.y, main.z));
			Renderer.material.SetColor("_ShadowColor", new Color(shadow.x, shadow.y, shadow.z));
			Renderer.material.SetColor("_HighlightColor", new Color(highlight.x, highlight.y, highlight.z));
		}

		/// <summary>
		/// The rim glow that GlowFX fades; clear turns it off.
		/// </summary>
		public void SetGlowColour(Color colour)
		{
			Renderer.material.SetColor("_GlowColor", colour);
		}

		public void SetLayer(int layer)
		{
			Renderer.gameObject.layer = layer;
		}

		public void SetMesh(Mesh mesh)
		{
			Renderer.GetComponent<MeshFilter>().mesh = mesh;
		}

		/// <summary>
		/// For a skinned renderer, such as the head, whose mesh follows the kitten's bones.
		/// </summary>
		public void SetSkinnedMesh(Mesh mesh)
		{
			((SkinnedMeshRenderer)Renderer).sharedMesh = mesh;
		}
	}
}
