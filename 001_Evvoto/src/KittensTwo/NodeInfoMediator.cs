/*
 * Holds the injected node info view; registration and removal only defer to the base mediator and
 * add no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
    public class NodeInfoMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public NodeInfoView View { get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
        }
    }
}
