/*
 * Blinks meshes by toggling their visibility on a timer, then destroys this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class BlinkFX : MeshFX {

		public override void Run(List<MeshDefinition> meshDefinitions, int numberOfBlinks)
		{
			base.Run(meshDefinitions, numberOfBlinks);
			StartCoroutine(BlinkRoutine(numberOfBlinks));
		}


		public override void Run(MeshDefinition meshDefinition, int numberOfBlinks) 
		{
			base.Run(meshDefinition, numberOfBlinks);
			StartCoroutine(BlinkRoutine(numberOfBlinks));
		}

		IEnumerator BlinkRoutine(int blinkLimit) 
		{
			int blinkCurrent = 0;
			bool blinkOn = false;

			// Each blink is a hide toggle then a show toggle, 0.025 s apart, counted on the show;
			// 3 blinks take 0.15 s and end with meshes visible, and 0 blinks skip the loop.
			while (blinkCurrent < blinkLimit)
			{
				yield return new WaitForSeconds(0.025f );
				
				blinkOn = !blinkOn;

				foreach (MeshDefinition m in MeshDefinitions)
				{
					m.IsVisible = !blinkOn;
				}
				
				if (!blinkOn)
				{
					blinkCurrent++;
				}
			}

			Destroy(this);
		}
	}
}
