using System.Collections;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// Lights the meshes with a coloured glow that fades out over the given time; the component
	/// then removes itself.
	/// </summary>
	public class GlowFX : MeshFX
	{
		public void RunGlow(GlowColour glowColour, float glowDuration)
		{
			StartCoroutine(GlowRoutine(ColourOf(glowColour), glowDuration));
		}

		private IEnumerator GlowRoutine(Color colour, float duration)
		{
			float time = 0;
			while (time < duration)
			{
				time += Time.deltaTime;
				SetGlow(new Color(colour.r, colour.g, colour.b, Mathf.Clamp(1f - time / duration, 0f, 1f)));
				yield return null;
			}
			SetGlow(Color.clear);
			Destroy(this);
		}

		private void SetGlow(Color colour)
		{
			foreach (MeshDefinition m in MeshDefinitions)
			{
				m.SetGlowColour(colour);
			}
		}

		private static Color ColourOf(GlowColour glowColour)
		{
			switch (glowColour)
			{
			case GlowColour.RED:
				return new Color(1f, 0f, 0f);
			case GlowColour.BLUE:
				return Color.blue;
			case GlowColour.GREEN:
				return Color.green;
			default:
				return Color.yellow;
			}
		}
	}
}
