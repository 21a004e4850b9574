/*
 * Builds a kitten's renderers at Awake from a body prefab chosen by BodyType: the needed parts are
 * moved under this object, the temporary prefab instance is destroyed, and each renderer is
 * wrapped in a MeshDefinition. When HeadType is not the head paired with the body, the head, eyes
 * and mouth meshes are swapped from a heads prefab. KittenFace drives the eyes and mouth, while
 * flash, blink, glow, layer and visibility calls all work over the shared MeshDefinitions list,
 * which exists only after Awake has run.
 */
using UnityEngine;
using System.Collections.Generic;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class KittenBody : InjectedView
	{
		//
		// Properties
		//
		[SerializeField] BodyType           BodyType;
		[SerializeField] public HeadType    HeadType;
		[SerializeField] Texture            BodyTexture;
		[SerializeField] Texture            EyesTexture;
		/// <summary>
		/// Defaults passed to SetBaseColours for the toon meshes (body, head and mane); the eyes
		/// and mouth definitions get no base colours.
		/// </summary>
		[SerializeField] Vector3 MainColour      = new Vector3(0.875f, 0.875f, 0.875f);
		[SerializeField] Vector3 ShadowColour    = new Vector3(0.32f,  0.32f,  0.32f);
		[SerializeField] Vector3 HighlightColour = new Vector3(1.0f,   1.0f,   1.0f);

		/// <summary>
		/// Holds body, head, eyes and mouth, then the mane when present, then any bread mesh added
		/// later; every effect and visibility call walks this list.
		/// </summary>
		List<MeshDefinition> MeshDefinitions { get; set; }
		KittenFace           KittenFace { get; set; }
		MeshDefinition       BreadMesh { get; set; }

		//
		// Unity methods
		//
		protected override void Awake()
		{
			//
			// Continue with Awake.
			//
			base.Awake();
			
			//
			// Get static assets.
			//
			string resourcePath = Path.ForKittenMeshPrefab("Body " + Constants.Kitten.Transforms.GetBodyMeshName(BodyType));
			Object meshPrefab = Resources.Load( resourcePath ) as GameObject;
			GameObject fullMesh = Instantiate( meshPrefab ) as GameObject;
			
			Texture2D mouthClosedTexture = Resources.Load(Path.ForMouthTexture("Mouth Closed"), typeof(Texture2D)) as Texture2D;
			Texture2D mouthOpenTexture   = Resources.Load(Path.ForMouthTexture("Mouth Open"), typeof(Texture2D)) as Texture2D;
			
			//
			// Fetch mesh objects.
			//
			MeshDefinitions = new List<MeshDefinition>();

			// Body mesh
			Renderer bodyRenderer = fullMesh.transform.Find("MESH_Body").GetComponent<Renderer>();

			// Head mesh
			Renderer headRenderer = fullMesh.transform.Find("MESH_Head").GetComponent<Renderer>();


			// Eyes and mouth for face
			Renderer eyesRenderer  = fullMesh.transform.Find("PIVOT/BONE_core/BONE_spine_0/BONE_spine_1/BONE_neck/BONE_head/MESH_Eyes").GetComponent<Renderer>();
			// Eyes and mouth sit under the head bone inside PIVOT, so they move along when PIVOT
			// is reparented below.
			Renderer mouthRenderer = fullMesh.transform.Find("PIVOT/BONE_core/BONE_spine_0/BONE_spine_1/BONE_neck/BONE_head/MESH_Mouth").GetComponent<Renderer>();

			Renderer maneRenderer = null;

			//
			// Transplant mesh parts to children.
			//
			fullMesh.transform.Find("PIVOT").SetParent(transform);
			// Moving these parts out of fullMesh keeps them alive when fullMesh is destroyed,
			// since destroying a GameObject also destroys its children.
			bodyRenderer.transform.SetParent(transform);
			headRenderer.transform.SetParent(transform);

			// Mane
			if (  this.BodyType == BodyType.LONG_HAIR_MANE 
			   || this.BodyType == BodyType.LONG_HAIR_MANE_FLUFFY_TAIL )
			{
				// Only the two mane body types have MESH_Mane; for every other body maneRenderer
				// stays null, and its MeshDefinition is created under the same test at the end.
				maneRenderer = fullMesh.transform.Find("MESH_Mane").GetComponent<Renderer>();
				maneRenderer.transform.SetParent(transform);
			}

			// The avatar is read from the prefab instance before that instance is destroyed.
			GetComponent<Animator>().avatar = fullMesh.GetComponent<KittenAvatar>().Avatar;

			//
			// Done with temp body.
			//
			Destroy(fullMesh);
			

			//
			// Load mesh definitions.
			//
			MeshDefinition bodyMeshDef  = new MeshDefinition(bodyRenderer, BodyTexture, MeshMaterialType.TOON_OPAQUE);
			bodyMeshDef.SetBaseColours(MainColour, ShadowColour, HighlightColour);
			MeshDefinitions.Add(bodyMeshDef);
			
			MeshDefinition headMeshDef  = new MeshDefinition(headRenderer, BodyTexture, MeshMaterialType.TOON_OPAQUE);
			headMeshDef.SetBaseColours(MainColour, ShadowColour, HighlightColour);
			MeshDefinitions.Add(headMeshDef);
			
			MeshDefinition eyesMeshDef  = new MeshDefinition(eyesRenderer, EyesTexture, MeshMaterialType.ALPHA);
			MeshDefinitions.Add(eyesMeshDef);
			
			MeshDefinition mouthMeshDef = new MeshDefinition(mouthRenderer, mouthClosedTexture, MeshMaterialType.ALPHA);
			MeshDefinitions.Add(mouthMeshDef);

			// KittenFace keeps these same eyes and mouth definitions, so the head switch below,
			// which calls SetMesh on them, changes the meshes KittenFace animates.
			KittenFace = this.gameObject.AddComponent<KittenFace>();
			KittenFace.Initiate(eyesMeshDef, mouthMeshDef, mouthClosedTexture, mouthOpenTexture);

			// Check if we need to switch the head mesh.
			bool needsToSwitch = KittenNeedsToSwitchHead();
			if (needsToSwitch)
			{
				string headParentPath = Path.ForKittenMeshPrefab("Kitten Heads");
				Object headParentPrefab = Resources.Load( headParentPath ) as GameObject;
				// The heads prefab is instantiated only to copy the meshes for HeadType into the
				// existing definitions, then destroyed.
				GameObject headParent = Instantiate( headParentPrefab ) as GameObject;

				KittenHeads headMesh = headParent.GetComponent<KittenHeads>();
				headMeshDef.SetSkinnedMesh( headMesh.GetHeadMesh( HeadType ));
				eyesMeshDef.SetMesh (    headMesh.GetEyesMesh( HeadType ));
				mouthMeshDef.SetMesh (   headMesh.GetMouthMesh( HeadType ));
				Destroy(headParent);
			}
			
			if (  this.BodyType == BodyType.LONG_HAIR_MANE 
			   || this.BodyType == BodyType.LONG_HAIR_MANE_FLUFFY_TAIL )
			{
				MeshDefinition maneMeshDef = new MeshDefinition(maneRenderer, BodyTexture, MeshMaterialType.TOON_OPAQUE);
				maneMeshDef.SetBaseColours(MainColour, ShadowColour, HighlightColour);
				MeshDefinitions.Add(maneMeshDef);
			}
		}

		/// <summary>
		/// Returns false only when HeadType is the head paired with BodyType in the switch; for
		/// example BOBCAT with LONG_HAIR_TUFT keeps the body prefab's head, BOBCAT with SKINNY
		/// switches, and a body type without a case, such as LONG_HAIR_MANE_FLUFFY_TAIL, always
		/// switches.
		/// </summary>
		private bool KittenNeedsToSwitchHead()
		{
			bool ret = true;

			switch (BodyType)
			{
			case BodyType.SHORT_HAIR:
				if (this.HeadType == HeadType.SHORT_HAIR) 						{ ret = false; }
				break;
			case BodyType.BOBCAT:
				if (this.HeadType == HeadType.LONG_HAIR_TUFT) 					{ ret = false; }
				break;
			case BodyType.LONG_HAIR_MANE:
				if (this.HeadType == HeadType.LONG_HAIR) 						{ ret = false; }
				break;
			case BodyType.STOCKY:
				if (this.HeadType == HeadType.FLAT_FACE)	 					{ ret = false; }
				break;
			case BodyType.MEDIUM_HAIR:
				if (this.HeadType == HeadType.LONG_HAIR) 						{ ret = false; }
				break;
			case BodyType.SKINNY:
				if (this.HeadType == HeadType.SKINNY) 							{ ret = false; }
				break;
			case BodyType.SHORT_HAIR_FLUFFY_TAIL:
				if (this.HeadType == HeadType.CURL_EARS)	 					{ ret = false; }
				break;
			case BodyType.MUNCHKIN:
				if (this.HeadType == HeadType.MUNCHKIN)			 				{ ret = false; }
				break;
			}

			return ret;
		}


		/// <summary>
		/// Sets the expression.
		/// </summary>
		/// <param name="newExpression">
		/// </param>
		public void SetExpression(ExpressionType newExpression)
		{
			KittenFace.SetExpression(newExpression);
		}
		
		
		/// <summary>
		/// Initiate color flash effect.
		/// </summary>
		/// <param name="numberOfFlashes">
		/// Number of flashes.
		/// </param>
		public void Flash(MeshFXFlashColour flashColour, int numberOfFlashes)
		{
			// Each call adds a further FlashFX component rather than reusing an existing one.
			FlashFX flashFX = this.gameObject.AddComponent<FlashFX>();
			flashFX.FlashColour = flashColour;
			flashFX.Run(MeshDefinitions, numberOfFlashes);
		}


		/// <summary>
		/// Halt flash effect.
		/// </summary>
		public void StopFlash()
		{
			// Does nothing when no FlashFX is attached; otherwise stops the one GetComponent
			// returns.
			if (GetComponent<FlashFX>())
			{
				FlashFX flashFX = GetComponent<FlashFX>();
				flashFX.StopFlash();
			}
		}


		/// <summary>
		/// Fire coroutine for blink effect.
		/// </summary>
		/// <param name="numberOfBlinks">
		/// Number of blinks.
		/// </param>
		public void Blink(int numberOfBlinks)
		{
			BlinkFX blinkFX = this.gameObject.AddComponent<BlinkFX>();
			blinkFX.Run(MeshDefinitions, numberOfBlinks);
		}


		/// <summary>
		/// Initiate a glow effect.
		/// </summary>
		/// <param name="glowColour">
		/// Glow colour.
		/// </param>
		/// <param name="glowDuration">
		/// Glow duration.
		/// </param>
		public void Glow(GlowColour glowColour, float glowDuration)
		{
			BFDebug.AssertNotNull(this);
			BFDebug.AssertNotNull(gameObject);

			GlowFX glowFX = this.gameObject.AddComponent<GlowFX>();
			// Runs GlowFX over the mesh list with a count of zero, then starts the glow with the
			// given colour and duration.
			glowFX.Run(MeshDefinitions, 0);
			glowFX.RunGlow(glowColour, glowDuration);
		}

		/// <summary>
		/// Updates the bread mesh definition from the cosmetics.
		/// </summary>
		/// <param name="breadMesh">
		/// Bread mesh.
		/// </param>
		public void AddCosmeticBreadMeshToDefinitions(MeshDefinition breadMesh)
		{
			// Appending makes later flash, blink, glow, layer and visibility calls include the
			// bread mesh; a second call appends again, so the list can hold it twice.
			BreadMesh = breadMesh;
			MeshDefinitions.Add(breadMesh);
		}

		public void HighlightKitten()
		{
			// Moves every mesh in the list to layer 8; UnHighlightKitten puts them back on layer
			// 0.
			SetMeshToLayer(8);
		}
		
		public void UnHighlightKitten()
		{
			SetMeshToLayer(0);
		}

		public void SetMeshToLayer(int layer)
		{
			foreach (MeshDefinition md in MeshDefinitions)
			{
				md.SetLayer(layer);
			}
		}
		
		public void Hide()
		{
			foreach (MeshDefinition md in MeshDefinitions)
			{
				md.IsVisible = false;
			}
		}

		public void Show()
		{
			foreach (MeshDefinition md in MeshDefinitions)
			{
				md.IsVisible = true;
			}
		}
	}
}
