/*
 * Drives one glyph of a floating damage display. Initiate resets the transform, looks up the Text
 * and RectTransform and hides the glyph. It must run before Show, Hide or DamageNumberBounce. The
 * bounce arcs the element upward and returns it to its current anchored position.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
	public class DamageNumber : MonoBehaviour
	{
		private const float HopDuration = 0.375f;
		private const float HopHeight = 16;

		public Text Text { get; set; }
		public RectTransform RectTransform { get; set; }
		private bool Hopping { get; set; }

		public void Initiate()
		{
			transform.localScale = new Vector3 (1, 1, 1);
			transform.localPosition = Vector3.zero;

			Text = GetComponent<Text> ();
			RectTransform = GetComponent <RectTransform>();
			Hide ();
		}

		public void DamageNumberBounce ()
		{
			StartCoroutine(Hop ());
		}

		public void Hide()
		{
			Text.enabled = false;
		}

		public void Show()
		{
			Text.enabled = true;
		}

		private IEnumerator Hop ()
		{
			// dest equals startPos, so Lerp stays in place and only the sine term moves the
			// element. The height is 16 at timer 0.5 and falls back to 0 at 1.
			Vector2 dest = RectTransform.anchoredPosition;

			// A second call during a hop exits at once instead of stacking arcs.
			if (Hopping) 
				yield break;
			Hopping = true;
			Vector2 startPos = RectTransform.anchoredPosition;

			float timer = 0;
			while (timer <= 1)
			{
				float height = Mathf.Sin (Mathf.PI * timer) * HopHeight;
				RectTransform.anchoredPosition = Vector2.Lerp (startPos, dest, timer) + Vector2.up * height;

				// Dividing by timeScale makes the hop take about 0.375 s regardless of slow
				// motion, and the timer stops advancing while timeScale is 0.
				if (Time.timeScale > 0)
					timer += Time.deltaTime / Time.timeScale / HopDuration;

				yield return null;
			}

			Hopping = false;
			// This snaps the element exactly to dest with zero height after the last frame of the
			// loop.
			RectTransform.anchoredPosition = dest;
		}
	}
}
