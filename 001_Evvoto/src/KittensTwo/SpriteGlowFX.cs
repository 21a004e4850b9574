/*
 * Callers place the glow with SetPosition, which needs a RectTransform, then call Go. The
 * coroutine needs an Image on the same object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// A glow image that grows to a target scale while fading out, then destroys itself.
	/// </summary>
	public class SpriteGlowFX : MonoBehaviour
	{
		public void SetPosition(Vector2 position)
		{
			GetComponent<RectTransform>().anchoredPosition = position;
		}

		public void Go(float scaleTarget, float lifespan)
		{
			StartCoroutine(GlowRoutine(scaleTarget, lifespan));
		}

		private IEnumerator GlowRoutine(float scaleTarget, float lifespan)
		{
			Image image = GetComponent<Image>();
			Color colour = image.color;
			float time = 0;
			while (time < lifespan)
			{
				time += Time.deltaTime;
				// A lifespan of 0.5 with 0.1 s frames gives t from 0.2 to 1. The clamp caps an
				// overshoot at 1, so the glow ends at full scaleTarget with alpha 0.
				float t = Mathf.Clamp(time / lifespan, 0f, 1f);
				float scale = Mathf.Lerp(1f, scaleTarget, t);
				transform.localScale = new Vector3(scale, scale, 1f);
				image.color = new Color(colour.r, colour.g, colour.b, 1f - t);
				yield return null;
			}
			Destroy(gameObject);
		}
	}
}
