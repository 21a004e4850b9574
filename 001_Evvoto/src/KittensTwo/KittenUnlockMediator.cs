/*
 * Initializes the unlock reveal when registered. On removal it calls TearDown before the base
 * removal, so the animated kitten scene the view created is destroyed along with the screen.
 */
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
    public class KittenUnlockMediator : EventMediator
    {

        #region Properties

        [Inject]
        public KittenUnlockView View { get; set; }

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
