/*
 * Runs the rank-up confirmation view's Initialize after base registration, so the view's kitten
 * must already be set when the mediator registers. Removal adds nothing to the base.
 */
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
    public class ConfirmRankUpMediator : EventMediator
    {

        #region Properties

        [Inject]
        public ConfirmRankUpView View { get; set; }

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
