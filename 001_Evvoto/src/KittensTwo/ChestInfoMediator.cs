/*
 * Initializes the injected chest info view as soon as this mediator registers; removal just defers
 * to the base mediator.
 */
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
    public class ChestInfoMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject] public ChestInfoView View { get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
            View.Initialize();
        }

        public override void OnRemove()
        {
            base.OnRemove();
        }
    }
}
