/*
 * Calls the rank promotion view's Initialize when registered; that Initialize does nothing.
 * Removal adds nothing to the base.
 */
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
    public class RankPromotionMediator : EventMediator
    {
        #region Properties

        [Inject]
        public RankPromotionView View { get; set; }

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
