/*
 * Connects the defeat screen to the framework, initializing its view once the mediator is
 * registered.
 */
using Evvoto.Framework;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
    public class DefeatedMediator : EventMediator
    {
        [Inject] public DefeatedView View { get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
            View.Initialize();
        }

        public override void OnRemove()
        {
        }
    }
}
