using System.Collections;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// A bar filled from 0 to 1 by scaling its fill across. CurrentProgress reads the value the bar
	/// is heading to, so a caller can build on it while the fill still animates.
	/// </summary>
	public class ProgressBar : MonoBehaviour
	{
		private const string ROUTINE_ANIMATE = "AnimateRoutine";
		private const float ANIMATION_TIME = 0.5f;

		[SerializeField] private Transform Fill;

		private float Progress;
		private float ShownProgress;
		private float AnimationFrom;

		/// <summary>
		/// Setting it animates the fill from what is shown to the new value.
		/// </summary>
		public float CurrentProgress
		{
			get { return Progress; }
			set { AnimateProgress(ShownProgress, value); }
		}

		public float NonAnimatedCurrentProgress
		{
			set
			{
				StopCoroutine(ROUTINE_ANIMATE);
				Progress = value;
				Show(value);
			}
		}

		public bool Visible
		{
			set { gameObject.SetActive(value); }
		}

		public void AnimateProgress(float from, float to)
		{
			StopCoroutine(ROUTINE_ANIMATE);
			Progress = to;
			AnimationFrom = from;
			Show(from);
			// A coroutine cannot run on an inactive bar, so it jumps to the end there.
			if (gameObject.activeInHierarchy)
			{
				StartCoroutine(ROUTINE_ANIMATE);
			}
			else
			{
				Show(to);
			}
		}

		private IEnumerator AnimateRoutine()
		{
			float time = 0;
			while (time < ANIMATION_TIME)
			{
				time += Time.deltaTime;
				Show(Mathf.Lerp(AnimationFrom, Progress, time / ANIMATION_TIME));
				yield return null;
			}
			Show(Progress);
		}

		private void Show(float progress)
		{
			ShownProgress = progress;
			Fill.localScale = new Vector3(Mathf.Clamp(progress, 0f, 1f), 1, 1);
		}
	}
}
