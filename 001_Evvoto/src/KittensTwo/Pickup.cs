/*
 * Base for tappable items that pop out of a spot, bounce to rest facing the camera and flash away
 * once collected. Run places and scales the item and starts the Move and AutoCollectWait
 * coroutines. Collect, called by a tap or by the four-second timer, acts at most once: it starts
 * FadeOutFlash, calls the OnCollect hook and removes the collider. FadeOutFlash destroys the
 * object after two blinks. Subclasses set BaseScale and may clear CanBeCollected after Run.
 */
namespace Evvoto.KittensTwo
{
	using UnityEngine;
	using strange.extensions.mediation.impl;
	using Evvoto.Framework;

	public class Pickup : InjectedView
	{
		/// <summary>
		/// Downward acceleration, in units per second squared, applied to ySpeed while bouncing.
		/// </summary>
		private const float Gravity = 55f;

		public Texture2D DefaultTexture;
		public Texture2D BlinkTexture;
		
		/// <summary>
		/// Subclasses override this; at 0 the item has no width or height.
		/// </summary>
		protected virtual float BaseScale { get { return 0f; } }
		private Renderer Renderer { get; set; }
		private bool HasBeenCollected { get; set; }
		protected bool CanBeCollected { get; set; }

		public virtual void Run(Vector3 spawnPoint, Vector3 dir)
		{
			CanBeCollected = true;

			// Renderer must be cached before SetTexture and SetVisibility, which both use it.
			Renderer = GetComponent<Renderer>();

			SetTexture(DefaultTexture);

			transform.localScale = new Vector3(BaseScale, BaseScale, 1f);
			// Resting height for the item's centre: with BaseScale 5.5 it is 2.475, just under
			// half the item's height.
			float itemEdge = BaseScale * 0.45f;
			transform.position = spawnPoint + Vector3.up * itemEdge;

			StartCoroutine(Move(dir, itemEdge));
			StartCoroutine(AutoCollectWait());
			FaceCamera();
		}

		public void Collect()
		{
			// HasBeenCollected turns a second tap, or the timer firing after a tap, into a no-op.
			if (!HasBeenCollected && CanBeCollected)
			{
				HasBeenCollected = true;
				StartCoroutine(FadeOutFlash());
				OnCollect();
				// Removing the collider stops further raycast hits during the flash.
				Destroy(GetComponent<MeshCollider>());
			}
		}

		public void SetVisibility(bool visible)
		{
			Renderer.enabled = visible;
		}
		
		protected virtual void OnCollect() {}

		private System.Collections.IEnumerator Move(Vector3 dir, float itemEdge)
		{
			bool moving = true;
			bool bouncing = true;

			float forwardSpeed = Random.Range(7f, 9f);
			float ySpeed = Random.Range(22f, 30f);		


			// moving is never cleared, so the loop runs until the object is destroyed.
			while (moving)
			{
				transform.position += (dir * forwardSpeed + (Vector3.up * ySpeed)) * Time.deltaTime;

				if (bouncing)
				{
					ySpeed -= Gravity * Time.deltaTime;
					// On reaching the floor while falling, a drop faster than 10 units/s bounces
					// back at half speed and loses a quarter of its forward speed. For example,
					// ySpeed -26 becomes 13; a slower drop ends bouncing.
					if (transform.position.y < itemEdge && ySpeed < 0f)
					{
						transform.position = new Vector3(transform.position.x, itemEdge, transform.position.z);
						if (ySpeed < -10f)
						{
							ySpeed *= -(0.5f);
							forwardSpeed *= 0.75f;
						}
						else
						{
							ySpeed = 0f;
							bouncing = false;
						}
					}
				}
				else
				{
					// Once bouncing ends, the item slides and loses 6 units/s of forward speed per
					// second until it stops.
					forwardSpeed = Mathf.MoveTowards(forwardSpeed, 0f, Time.deltaTime * 6f);
				}

				FaceCamera();
				yield return null;
			}
		}

		private System.Collections.IEnumerator FadeOutFlash()
		{
			bool flashing = true;
			bool flashOn = true;
			int flashTotal = 0;
			int flashLimit = 2;
			float flashCounter = 0f;

			SetTexture(BlinkTexture);

			while (flashing)
			{
				flashCounter += Time.deltaTime;

				// The blink texture shows for 0.02 s and the default texture for 0.035 s. Each
				// switch back to default counts one flash, and the object is destroyed after the
				// second.
				if ((flashCounter >= 0.02f && flashOn) || (flashCounter >= 0.035f && !flashOn))
				{
					flashCounter = 0f;
					flashOn = !flashOn;

					if (flashOn)
					{
						SetTexture(BlinkTexture);
					}
					else
					{
						SetTexture(DefaultTexture);
						flashTotal++;
						if (flashTotal == flashLimit)
						{
							flashing = false;
							Destroy(gameObject);
						}
					}

				}

				yield return null;
			}
		}

		private void FaceCamera()
		{
			transform.LookAt(Camera.main.transform.position, Vector3.up);
		}

		private void SetTexture(Texture2D newTexture)
		{
			Renderer.material.mainTexture = newTexture;
		}

		private System.Collections.IEnumerator AutoCollectWait()
		{
			// Collects the item automatically four seconds after Run unless a tap got there first.
			yield return new WaitForSeconds(4f);
			Collect();
		}
	}
}
