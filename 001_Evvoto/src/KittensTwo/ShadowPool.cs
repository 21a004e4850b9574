using System.Collections.Generic;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// Hands out the blob shadows that the "Shadows" prefab holds as children. When all are in
	/// use it hands out null, which every caller checks.
	/// </summary>
	public class ShadowPool : MonoBehaviour
	{
		private Stack<Shadow> FreeShadows { get; set; }

		private void Awake()
		{
			FreeShadows = new Stack<Shadow>();
			foreach (Shadow shadow in GetComponentsInChildren<Shadow>())
			{
				ReturnShadowToPool(shadow);
			}
		}

		public Shadow GetShadowFromPool()
		{
			if (FreeShadows.Count == 0)
			{
				return null;
			}
			Shadow shadow = FreeShadows.Pop();
			shadow.gameObject.SetActive(true);
			return shadow;
		}

		public void ReturnShadowToPool(Shadow shadow)
		{
			shadow.gameObject.SetActive(false);
			FreeShadows.Push(shadow);
		}
	}
}
