/*
 * Animates a UI icon that grows toward a target scale and, after a delay, fades out and destroys
 * itself. Awake caches the image colour and the base size, then starts two coroutines together: a
 * delayed fade from full to zero alpha and an endless grow. Scale is a multiplier on the cached
 * base size, so SetDefaultScale and the grow loop both apply it through DisplayScale.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo {
	public class IconAnimator : MonoBehaviour {

		[SerializeField]
		private float ScaleTarget;
		[SerializeField]
		private float ScaleChangeSpeed;
		[SerializeField]
		private float DelayBeforeFadeOut;
		[SerializeField]
		private float FadeOutDuration;

		private Color DefaultColour { get; set; }
		private RectTransform RectTransform { get; set; }
		private Image Image { get; set; }
		private Vector2 ScaleDefault { get; set; }
		private float Scale { get; set; }
		private Coroutine GrowCoroutine { get; set; }

		/// <summary>
		/// The RectTransform and Image must be cached before the coroutines start, because
		/// DisplayScale and UpdateColour use them from the first frame on.
		/// </summary>
		void Awake() {
			Scale = 1.0f;
			Image = GetComponent<Image>();
			RectTransform = GetComponent<RectTransform>();
			// The size at Awake becomes the base that Scale multiplies, e.g. base 64x64 at Scale
			// 1.5 is shown as 96x96.
			ScaleDefault = RectTransform.sizeDelta;
			DefaultColour = Image.color;

			StartCoroutine(RoutineDelayBeforeFadeOut());
			GrowCoroutine = StartCoroutine(RoutineGrow(ScaleTarget, ScaleChangeSpeed));
		}

		public void AttachToParent(Transform parent) {
			transform.SetParent(parent);
			transform.localPosition = Vector3.zero;
			transform.localEulerAngles = Vector3.zero;
			transform.localScale = new Vector3(1, 1, 1);
		}

		public void SetPosition(Vector2 pos) {
			RectTransform.anchoredPosition = pos;
		}

		private IEnumerator RoutineDelayBeforeFadeOut() {
			yield return new WaitForSeconds(DelayBeforeFadeOut);
			// Fading to zero alpha makes RoutineFade destroy the object when the fade ends.
			Fade(1.0f, 0.0f, FadeOutDuration);
		}

		/// <summary>
		/// The running grow is stopped first, so two loops never lerp Scale toward different
		/// targets at once; duration is passed on as the lerp speed, not as a time in seconds.
		/// </summary>
		public void Grow(float scaleTarget, float duration) {
			if(GrowCoroutine != null) {
				StopCoroutine(GrowCoroutine);
			}
			GrowCoroutine = StartCoroutine(RoutineGrow(scaleTarget, duration));
		}

		/// <summary>
		/// Runs forever with exponential easing: each frame closes the fraction deltaTime*speed of
		/// the remaining gap, e.g. 0.5 of the gap at speed 30 and 60 fps. Each call to Grow replaces
		/// the grow that was running before it.
		/// </summary>
		private IEnumerator RoutineGrow(float scaleTarget, float speed) {
			while(true) {
				Scale = Mathf.Lerp(Scale, scaleTarget, Time.deltaTime * speed);
				DisplayScale();
				yield return null;
			}
		}

		/// <summary>
		/// Changes the base size but keeps Scale, so the current multiplier is applied to the new
		/// size at once.
		/// </summary>
		public void SetDefaultScale(Vector2 newDefaultScale) {
			ScaleDefault = newDefaultScale;
			DisplayScale();
		}

		private void DisplayScale() {
			float sizeDeltaX = ScaleDefault.x * Scale;
			float sizeDeltaY = ScaleDefault.y * Scale;
			RectTransform.sizeDelta = new Vector2(sizeDeltaX, sizeDeltaY);
		}

		/// <summary>
		/// The start alpha is set at once so the first frame does not show the previous colour;
		/// each call starts a new fade coroutine next to any that is already running.
		/// </summary>
		public void Fade(float fromAlpha, float toAlpha, float duration) {
			UpdateColour(fromAlpha);
			StartCoroutine(RoutineFade(fromAlpha, toAlpha, duration));
		}

		private IEnumerator RoutineFade(float fromAlpha, float toAlpha, float duration) {
			bool fading = true;
			float alpha = fromAlpha;
			float timer = 0.0f;

			while(fading) {
				// timer is progress from 0 to 1: with duration 0.5 s at 60 fps it gains about
				// 0.033 a frame and reaches 1 after about 30 frames, and the clamp makes the exact
				// equality test below end the loop.
				timer += Time.deltaTime / duration;
				timer = Mathf.Clamp(timer, 0.0f, 1.0f);
				alpha = Mathf.Lerp(fromAlpha, toAlpha, timer);
				UpdateColour(alpha);

				if(timer == 1.0f) {
					fading = false;
				}

				yield return null;
			}

			// Only a fade that ends at zero alpha destroys the icon; fades to any other alpha
			// leave it in place.
			if(toAlpha == 0.0f) {
				Destroy(gameObject);
			}
		}

		/// <summary>
		/// Keeps the original RGB and replaces only the alpha.
		/// </summary>
		private void UpdateColour(float alpha) {
			Image.color = new Color(DefaultColour.r, DefaultColour.g, DefaultColour.b, alpha);
		}
	} //IconAnimator
}  //namespace
