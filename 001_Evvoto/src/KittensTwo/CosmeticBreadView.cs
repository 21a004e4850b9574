/*
 * Places one bread instance on a kitten's head and describes its mesh for the body's rendering.
 * Initiate applies the transform values set on the prefab in the Inspector, adds a height shift
 * for skinny heads, and wraps the Renderer and Texture in a toon opaque MeshDefinition with fixed
 * base colours.
 */
namespace Evvoto.KittensTwo
{
	using Evvoto.Framework;
	using UnityEngine;

	public class CosmeticBreadView : InjectedView
	{
		///////////////////////////////////////////////////////////////////////////////////////////
		// Exposed to the Inspector
		///////////////////////////////////////////////////////////////////////////////////////////

		[SerializeField]
		private Vector3 Offset;
		[SerializeField]
		private Vector3 Orientation;
		/// <summary>
		/// Scale defaults to (1, 1, 1), so a prefab that never sets it keeps its modelled size.
		/// </summary>
		[SerializeField]
		private Vector3 Scale = new Vector3(1.0f, 1.0f, 1.0f);
		[SerializeField]
		private Texture2D Texture;

		///////////////////////////////////////////////////////////////////////////////////////////
		// Private
		///////////////////////////////////////////////////////////////////////////////////////////

		private Vector3 MainColour = new Vector3(0.875f, 0.875f, 0.875f);
		/// <summary>
		/// Together with MainColour, these greys and white are the base colours for every bread,
		/// whatever its texture.
		/// </summary>
		private Vector3 ShadowColour = new Vector3(0.32f, 0.32f, 0.32f);
		private Vector3 HighlightColour = new Vector3(1.0f, 1.0f, 1.0f);
		private MeshDefinition MeshDefinition { get; set; }


		///////////////////////////////////////////////////////////////////////////////////////////
		// Public
		///////////////////////////////////////////////////////////////////////////////////////////

		public CosmeticBreadView()
		{
		}

		/// <summary>
		/// The local scale, rotation and position are all set after parenting, so they are measured
		/// relative to the head bone rather than the world.
		/// </summary>
		public MeshDefinition Initiate(Transform parent, HeadType headType)
		{
			//Set Parent
			this.transform.SetParent(parent);

			//Set all the correct factors
			this.transform.localScale = Scale;
			this.transform.localEulerAngles = Orientation;
			this.transform.localPosition = Offset;
			// This shift is applied to the world position after the local offset, so a skinny head
			// sits the bread 0.4 units lower in world Y than the offset alone. Other head types
			// get no change.
			switch (headType)
			{
				case HeadType.SKINNY:
					this.transform.position += new Vector3(0, -0.4f, 0);
					break;
			}

			// The Renderer must be on the same GameObject as this view.
			Renderer rend = this.GetComponent<Renderer>();
			MeshDefinition = new MeshDefinition(rend, Texture, MeshMaterialType.TOON_OPAQUE);
			MeshDefinition.SetBaseColours(MainColour, ShadowColour, HighlightColour);
			return MeshDefinition;
		}
	}
}
