/*
 * Mediator for the missions screen. It starts the view and reloads it whenever MissionsUpdated
 * fires. On removal it stops the view's repeating timer before unsubscribing, so the timer does
 * not outlive the screen.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class MissionsMediator : EventMediator
    {
        //Injected
        [Inject]
        public MissionsView View {get;set;}
        [Inject]
        public MissionsViewSignals.MissionsUpdated MissionsUpdatedSignal {get;set;}

        public override void OnRegister()
        {
            base.OnRegister();

            MissionsUpdatedSignal.AddListener(OnMissionsUpdated);
            
            View.Initialize();
        }

        public override void OnRemove()
        {
            // Cancels the once-per-second timer started in MissionsView.Initialize.
            View.TearDown();
            MissionsUpdatedSignal.RemoveListener(OnMissionsUpdated);
            base.OnRemove();
        }

        private void OnMissionsUpdated()
        {
            View.Reload();
        }
    }

}
