/*
 * Mesh effect that makes opaque toon meshes flash a solid colour by swapping their texture on and
 * off a set number of times, then destroys itself. The routine is started by name so StopFlash can
 * stop it early and restore every mesh's texture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class FlashFX : MeshFX{
		
		#region Local API

		public MeshFXFlashColour FlashColour{ get; set; }

		const string ROUTINE_FLASH = "FlashRoutine";
		#endregion

		#region Public API

		public override void Run(List<MeshDefinition> meshDefinitions, int numberOfFlashes)
		{
			base.Run(meshDefinitions, numberOfFlashes);
			// The string form of StartCoroutine is needed because Unity's StopCoroutine(string)
			// only stops routines started by name.
			StartCoroutine(ROUTINE_FLASH, numberOfFlashes);
		}


		public override void Run(MeshDefinition meshDefinition, int numberOfFlashes) 
		{
			base.Run(meshDefinition, numberOfFlashes);
			StartCoroutine(ROUTINE_FLASH, numberOfFlashes);
		}

		Texture GetFlashTexture( MeshFXFlashColour flashColour ){
			
			string textureName=null;

			switch( flashColour ){
			case MeshFXFlashColour.WHITE:
				textureName = "white";
				break;
			case MeshFXFlashColour.RED:
				textureName = "red";
				break;
			case MeshFXFlashColour.YELLOW:
				textureName = "yellow";
				break;
			}

			var flashTextureUrl = Path.ForColourTexture( textureName );
			
			return Resources.Load(flashTextureUrl, typeof(Texture)) as Texture;

		}
		
		public void StopFlash()
		{
			StopCoroutine(ROUTINE_FLASH);

			foreach (MeshDefinition m in MeshDefinitions)
			{
				m.RestoreTexture();
			}
			Destroy(this);
		}

		#endregion

		#region Internal API

		IEnumerator FlashRoutine(int flashLimit) 
		{
			int flashCurrent = 0;
			bool flashOn = false;

			// FlashColour is read here, which runs inside Run before the first yield, so it must
			// be set before Run is called.
			Texture flashTexture = GetFlashTexture( FlashColour );

			// Each flash is on then off, 0.03 s apart, counted when turned off: 2 flashes take
			// 0.12 s and end with the original textures.
			while (flashCurrent < flashLimit)
			{
				yield return new WaitForSeconds(0.03f);

				flashOn = !flashOn;
				foreach (MeshDefinition m in MeshDefinitions)
				{
					// Only opaque toon meshes are flashed; alpha meshes (eyes, mouth) are left
					// unchanged.
					if (m.MaterialType == MeshMaterialType.TOON_OPAQUE)
					{
						if (flashOn)
						{
							m.SetTexture(flashTexture);
						}
						else
						{
							m.RestoreTexture();
						}
					}
				}
				
				if (!flashOn)
				{
					flashCurrent++;
				}
			}

			Destroy(this);
		}

		#endregion
		
	}
}
