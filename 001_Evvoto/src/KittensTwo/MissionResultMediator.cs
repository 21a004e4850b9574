/*
 * Mediator that calls the result screen's Initialize once it is registered, so UpdateWith must
 * already have set the mission and outcome by then.
 */
using Evvoto.Framework;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
	public class MissionResultMediator : Mediator
	{
        [Inject]
        public MissionResultView View { get; set; }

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
