using System;
using System.Collections;
using UnityEngine;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// The region map. Its terrain and nodes are loaded for it (LoadRegionPrefabSignal), and a
	/// node tapped on the map asks its mediator to open that location. Going home, it keeps itself
	/// shown as the cross-scene "Region Screen" until HomeView fades it out, as the loading screen
	/// does.
	/// </summary>
	public class RegionView : ScreenView
	{
		[Inject] public ICrossScenesGameObjectContainer CrossScenesContainer { get; set; }

		public Action<uint> OnNodeTappedAction { get; set; }
		public Action OnHomeTappedAction { get; set; }

		public void NodeTapped(uint locationCode)
		{
			if (OnNodeTappedAction != null)
			{
				OnNodeTappedAction(locationCode);
			}
		}

		/// <summary>
		/// A second tap while Home loads does nothing.
		/// </summary>
		public void HomeTapped()
		{
			if (CrossScenesContainer.HasGameObjectWithKey(Constants.CrossSceneObjects.RegionScreen))
			{
				return;
			}
			CrossScenesContainer.SaveObject(gameObject, Constants.CrossSceneObjects.RegionScreen);
			if (OnHomeTappedAction != null)
			{
				OnHomeTappedAction();
			}
		}

		public void FadeOutAndDestroy()
		{
			StartCoroutine(RemoveRegionScreen());
		}

		private IEnumerator RemoveRegionScreen()
		{
			Animator animator = GetComponent<Animator>();
			if (animator != null)
			{
				animator.enabled = true;
				animator.Play("Region Fade Out");
			}

			yield return new WaitForSeconds(1);

			CrossScenesContainer.DestroyObjectWithKey(Constants.CrossSceneObjects.RegionScreen);
		}

		public override void PlayOpeningSound()
		{
		}

		public override void BackButtonPushed()
		{
			HomeTapped();
		}
	}
}
