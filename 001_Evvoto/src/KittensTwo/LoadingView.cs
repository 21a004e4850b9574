/*
 * Loading screen: Initialize resets the progress bar and starts a coroutine that fills it in
 * random steps and dispatches FinishedShowingProgress once it is full. It also stores the screen
 * in the cross-scene container under the "Loading Screen" key. SpeedUpProgress shortens the
 * pauses, and FadeOutAndDestroy plays the fade-out animation, then destroys the object through the
 * same key.
 */
using System;
using strange.extensions.signal.impl;
using UnityEngine;
using System.Collections;
using Evvoto.Framework;
using strange.extensions.injector;

namespace Evvoto.KittensTwo
{
	public class LoadingView : ScreenView {
		[SerializeField] private ProgressBar ProgressBar;

		[Inject] public IMessagePopup Popup { get; set; }
		[Inject] public LoadingViewSignals.FinishedShowingProgress FinishedShowingProgress { get; set; }
		[Inject] public ICrossScenesGameObjectContainer CrossScenesContainer { get; set; }

		private float SlowDownMultiplier { get; set; }

		public void Initialize() {
			ProgressBar.CurrentProgress = 0;
			StartCoroutine(AnimateProgress());
			SlowDownMultiplier = 2;
			CrossScenesContainer.SaveObject(gameObject, "Loading Screen");
		}

		private IEnumerator AnimateProgress() {
			while (ProgressBar.CurrentProgress < 1) {
				float randomIncrement = UnityEngine.Random.Range(0.05f, 0.2f);
				UpdateProgress(ProgressBar.CurrentProgress + randomIncrement);
				// The pause scales with the step: a 0.1 step waits 0.2 s at multiplier 2, or 0.1 s
				// after SpeedUpProgress.
				yield return new WaitForSeconds(randomIncrement * SlowDownMultiplier);

				if (ProgressBar.CurrentProgress >= 1) {
					FinishedShowingProgress.Dispatch();
				}
			}
		}

		private void UpdateProgress(float progress) {
			ProgressBar.CurrentProgress = progress;
		}

		public void SpeedUpProgress() {
			SlowDownMultiplier = 1;
		}

		public void FadeOutAndDestroy() {
			StartCoroutine(RemoveLoadingScreen());
		}

		private IEnumerator RemoveLoadingScreen() {
			Animator animator = GetComponent<Animator>();
			animator.enabled = true;
			animator.Play("Loading Fade Out");

			// This waits one second for the fade-out before the object is destroyed.
			yield return new WaitForSeconds(1);

			CrossScenesContainer.DestroyObjectWithKey("Loading Screen");
		}

		public override void PlayOpeningSound() {
		}

		public override void BackButtonPushed() {
		}
	}
}
