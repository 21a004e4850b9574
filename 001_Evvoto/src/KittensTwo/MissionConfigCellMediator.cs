/*
 * Mediator that calls the kitten row's Initialize once it is registered; that Initialize has an
 * empty body.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
    public class MissionConfigCellMediator : EventMediator
    {
        [Inject]
        public MissionConfigCell View { get; set; }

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
