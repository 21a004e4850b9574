/*
 * Connects the loading view to the loading-complete signal. Registering initializes the view and
 * subscribes, removal unsubscribes, and the completion signal makes the view speed up its
 * progress.
 */
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
    public class LoadingMediator : EventMediator
    {
        [Inject]
        public LoadingView View { get; set; }

        [Inject]
        public LoadingSignals.LoadingProcessIsComplete LoadingProcessIsComplete { get; set; }

        [Inject]
        public LoadingSignals.ErrorLoadingBackendStaticData SignalErrorLoadingStaticData { get; set; }

		public override void OnRegister()
		{
			base.OnRegister();
			LoadingProcessIsComplete.AddListener(OnLoadingProcessIsComplete);
            View.Initialize();
		}

		public override void OnRemove()
		{
			// The listener is removed before the base teardown, so the signal no longer calls into
			// this mediator once it is gone.
			LoadingProcessIsComplete.RemoveListener(OnLoadingProcessIsComplete);
			base.OnRemove();
		}

		private void OnLoadingProcessIsComplete()
        {
            View.SpeedUpProgress();
        }

        private float TotalProgress { get; set; }

    }
}
