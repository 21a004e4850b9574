using UnityEngine;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// Sits on one bone of a battle kitten (tail or claw) and starts or ends the attack trail
	/// that follows that bone.
	/// </summary>
	public class TrailFXHolder : MonoBehaviour
	{
		public TrailType TrailType { get; set; }
		public BattleKittenView KittenView { private get; set; }

		private TrailFX Trail { get; set; }

		/// <summary>
		/// A trail that is already running is kept.
		/// </summary>
		public void CreateTrail()
		{
			if (Trail != null)
			{
				return;
			}
			string path = Path.ForEffectPrefab(Constants.Prefabs.Effects.BasicAttackTrail);
			GameObject trailGO = KittenView.GameObjectsFactory.InstantiatePrefab(path, null);
			trailGO.transform.SetParent(transform);
			trailGO.transform.localPosition = Vector3.zero;
			Trail = trailGO.GetComponent<TrailFX>();
		}

		public void KillTrail()
		{
			if (Trail == null)
			{
				return;
			}
			Destroy(Trail.trailObj);
			Destroy(Trail.gameObject);
			Trail = null;
		}
	}
}
