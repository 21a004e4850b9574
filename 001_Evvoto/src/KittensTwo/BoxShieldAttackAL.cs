/*
 * Runs a kitten's box-shield ultimate. Run turns the kitten back to its original rotation,
 * crossfades to a crouch, and 0.3 seconds later crossfades to the box-spawning clip. That clip's
 * event rolls the ultimate chance. On success, a box is attached to a spine bone and the kitten
 * gains a one-hit effect; otherwise the kitten returns to idle. The Box property is shared by the
 * chained coroutines: hold the pose for 0.8s, blink the box 0.35s later, and destroy it 0.3s after
 * that.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Evvoto.KittensTwo;

namespace Evvoto.KittensTwo
{
	public class BoxShieldAttackAL : KittenAnimationLogic
	{		
		public BoxShieldAttackAL () 
		{
		}

		//
		// VARIABLES
		//
		
		private GameObject Box { get; set; }
		private MeshDefinition BoxMesh { get; set; }

		//
		// RUN
		//

		public override void Run ()
		{
			base.Run ();
			
			KittenView.SetRotationTarget(KittenView.OriginalRot);
			Animator.CrossFade("Ready To Pounce", 0.2f);

			StartCoroutine(Spin());
		}

		//
		// ANIMATION EVENT TOUCHED
		//

		public void BoxShieldAttackAL_SpawnBox ()
		{
			// CreateBox has to run first, because PoseWithBox only waits and continues while Box
			// holds an object.
			CreateBox();
			StartCoroutine(PoseWithBox());
		}

		//
		// COROUTINES
		// 

		private IEnumerator Spin ()
		{
			yield return new WaitForSeconds(0.3f);
			Animator.CrossFade("Spawn Box", 0.05f);
		}

		private IEnumerator PoseWithBox ()
		{
			if (Box)
			{
				yield return new WaitForSeconds(0.8f);
				StartCoroutine(ReturnToIdle(0.4f));
				StartCoroutine(BoxBlinkDelay());
			}
		}

		private IEnumerator BoxBlinkDelay ()
		{
			if (Box)
			{
				yield return new WaitForSeconds(0.35f);
				BlinkFX boxBlink = Box.AddComponent<BlinkFX>();
				boxBlink.Run(BoxMesh, 1000);
				StartCoroutine(RemoveBoxDelay());
			}
		}

		private IEnumerator RemoveBoxDelay ()
		{
			yield return new WaitForSeconds(0.3f);
			if (Box)
			{
				UnityEngine.Object.Destroy(Box);
			}
		}

		//
		// BOX EFFECT
		//

		private void CreateBox ()
		{
			SoundPlayer.PlaySound(SoundIdentifier.TRANSFORM_1);
			if (Box)
			{
				UnityEngine.Object.Destroy(Box);
			}
			// Random.Range with ints excludes the upper bound, so the roll is 0 to 99. A chance of
			// 30 succeeds on 30 of 100 rolls, a chance of 100 or more always succeeds, and a
			// chance of 0 never does.
			if (UnityEngine.Random.Range(0, 100) < Kitten.UltimateChanceFor(Kitten))
			{
				Box = CreateEffect("Cat Box");
				FXPool.PlayPuffOfSmoke(KittenView.OriginalPos + Vector3.up * 3f);
				BoxMesh = new MeshDefinition(Box.GetComponent<Renderer>(), GetEffectTexture("Cat Box"), MeshMaterialType.TOON_OPAQUE);
				BoxMesh.SetBaseColours(Constants.ColourSettings.ToonDefault.MainColour, Constants.ColourSettings.ToonDefault.ShadowColour, Constants.ColourSettings.ToonDefault.HighlightColour);

				// Parenting to the spine bone makes the box follow the body, so the local angles,
				// offset and scale below are relative to that bone.
				Box.transform.parent = KittenView.transform.Find("PIVOT/BONE_core/BONE_spine_0").transform;
				Box.transform.localEulerAngles = new Vector3(270f, 270f, 0f);
				Box.transform.localPosition = new Vector3(-0.33f, -0.9f, 0f);
				Box.transform.localScale = new Vector3(1f, 1f, 1f);
				Kitten.AddEffect(new LimitedHitsImmunityBE(Kitten, (uint)1));
			}
			else
			{
				// With no box, the idle return is started here, since the pose chain does nothing
				// without one.
				StartCoroutine(ReturnToIdle(0.4f));
			}
		}
	}
}
