/*
 * Mediator that calls the mission view's Initialize as soon as it is registered; on removal it
 * only calls the base mediator.
 */
using Evvoto.Framework;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
    public class MissionMediator : EventMediator
    {
        [Inject]
        public MissionView View { get; set; }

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
