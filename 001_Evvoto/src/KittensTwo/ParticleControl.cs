/*
 * Plays a particle system, positions it with a vertical offset, and destroys its object Lifespan
 * seconds after Play when Lifespan is positive.
 */
using System.Collections;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class ParticleControl : MonoBehaviour
	{
		//
		// Fields
		//
		public float YOffset;
		public float Lifespan;

		//
		// Properties
		//
		private ParticleSystem ParticleSystem {get; set;}
		
		//
		// Unity methods
		//
		private void Awake()
		{
			ParticleSystem = GetComponent<ParticleSystem>();
		}
		
		public void Play()
		{
			ParticleSystem.Play();

			if (Lifespan > 0)
			{
				StartCoroutine(DestroyParticleDelay());
			}
		}
		
		public void Stop()
		{
			ParticleSystem.Stop();
		}

		public void SetPosition(Vector3 pos)
		{
			// With YOffset 0.5, pos (1, 0, 2) gives (1, 0.5, 2).
			transform.position = pos + (Vector3.up * YOffset);
		}

		private IEnumerator DestroyParticleDelay()
		{
			yield return new WaitForSeconds(Lifespan);
			Destroy(gameObject);
		}
	}
}
