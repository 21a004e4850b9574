using UnityEngine;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// Pulses the object's scale while the component is enabled, to draw the eye to a status icon;
	/// disabling it puts the scale back.
	/// </summary>
	public class PulseAnimation : MonoBehaviour
	{
		private const float PULSE_SPEED = 6f;
		private const float PULSE_SIZE = 0.1f;

		private float Phase { get; set; }

		private void Update()
		{
			Phase += Time.deltaTime * PULSE_SPEED;
			float scale = 1f + Mathf.Sin(Phase) * PULSE_SIZE;
			transform.localScale = new Vector3(scale, scale, 1f);
		}

		private void OnDisable()
		{
			Phase = 0;
			transform.localScale = Vector3.one;
		}
	}
}
