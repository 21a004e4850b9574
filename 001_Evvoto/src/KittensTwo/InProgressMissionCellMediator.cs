/*
 * Mediator that calls the cell's Initialize once it is registered, which loads the reward display
 * and starts the one-second timer refresh.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
    public class InProgressMissionCellMediator : EventMediator
    {
        [Inject]
        public InProgressMissionCell View { get; set; }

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
