/*
 * Runs the unlock confirmation view's Initialize after base registration, so the view's kitten
 * definition must already be set when the mediator registers. Removal adds nothing to the base.
 */
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
    public class ConfirmUnlockMediator : EventMediator
    {

        #region Properties

        [Inject]
        public ConfirmUnlockView View { get; set; }

        #endregion

        #region strange.extensions.mediation.impl.EventMediator implementation


        public override void OnRegister()
        {
            base.OnRegister();
            View.Initialize();
        }

        public override void OnRemove()
        {
            base.OnRemove();
        }

        #endregion
    }
}
