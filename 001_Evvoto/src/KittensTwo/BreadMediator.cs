/*
 * Mediator that, once registered, has its injected BreadView run its first layout pass.
 */
using UnityEngine;
using Evvoto.Framework;
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
    public class BreadMediator : EventMediator
    {
        [Inject]
        public BreadView View { get; set; }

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
