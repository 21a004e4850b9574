using System.Collections;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// A blob shadow on the ground under a kitten or a thrown object. It shrinks while its owner
	/// is in the air and grows back when it lands.
	/// </summary>
	public class Shadow : MonoBehaviour
	{
		private const string ROUTINE_SCALE = "ScaleRoutine";
		private const float GROUND_HEIGHT = 0.05f;

		private float BaseScale { get; set; }
		private float ScaleTarget { get; set; }
		private float ScaleDuration { get; set; }

		public void Initiate(float scale)
		{
			BaseScale = scale;
			SetScale(scale);
		}

		/// <summary>
		/// Only the ground position of pos is taken; the shadow stays on the ground.
		/// </summary>
		public void UpdatePosition(Vector3 pos)
		{
			transform.position = new Vector3(pos.x, GROUND_HEIGHT, pos.z);
		}

		public void Shrink(float duration)
		{
			ScaleTo(0, duration);
		}

		public void Grow(float duration)
		{
			ScaleTo(BaseScale, duration);
		}

		private void ScaleTo(float target, float duration)
		{
			StopCoroutine(ROUTINE_SCALE);
			ScaleTarget = target;
			ScaleDuration = duration;
			StartCoroutine(ROUTINE_SCALE);
		}

		private IEnumerator ScaleRoutine()
		{
			float from = transform.localScale.x;
			float time = 0;
			while (time < ScaleDuration)
			{
				time += Time.deltaTime;
				SetScale(Mathf.Lerp(from, ScaleTarget, time / ScaleDuration));
				yield return null;
			}
			SetScale(ScaleTarget);
		}

		private void SetScale(float scale)
		{
			transform.localScale = new Vector3(scale, scale, scale);
		}
	}
}
