/*
 * Runs the rank-up view's Initialize when the mediator registers and its TearDown when the
 * mediator is removed. TearDown comes before the base removal.
 */
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
    public class RankUpMediator : EventMediator
    {

        #region Properties

        [Inject]
        public RankUpView View { get; set; }

        #endregion

        #region strange.extensions.mediation.impl.EventMediator implementation


        public override void OnRegister()
        {
            base.OnRegister();
            View.Initialize();
        }

        public override void OnRemove()
        {
            View.TearDown();
            base.OnRemove();
        }

        #endregion


    }
}
