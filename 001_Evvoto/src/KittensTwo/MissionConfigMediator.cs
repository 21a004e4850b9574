/*
 * Connects the mission setup screen to the assign-kitten signal raised by its rows. On
 * registration it starts listening and then initializes the view, and on removal it stops
 * listening. Each dispatched kitten is passed on to the view's OnAssign.
 */
using Evvoto.Framework;
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
    public class MissionConfigMediator : EventMediator
    {
        [Inject]
        public MissionConfigView View { get; set; }
        
        [Inject]
        public MissionsViewSignals.AssignKitten AssignKittenSignal { get; set; }

        public override void OnRegister()
        {
            base.OnRegister();

            AssignKittenSignal.AddListener(OnAssign);

            View.Initialize();
        }

        public override void OnRemove()
        { 
            AssignKittenSignal.RemoveListener(OnAssign);

            base.OnRemove();
        }

        private void OnAssign(IKitten kitten)
        {
            View.OnAssign(kitten);
        }
    }
}
