/*
 * Initializes the tutorial 1.1 view when registered, which starts its text. It subscribes to
 * nothing, so removal only runs the base teardown.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
    public class Tutorial_1_1_Mediator :  EventMediator
    {

        [Inject]
        public Tutorial_1_1_View View { get; set; }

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
