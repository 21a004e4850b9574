/*
 * Initializes the location info view on registration and hides its game object when the
 * configure-team play button signal fires. The listener is removed before base removal, so the
 * handler doesn't stay subscribed.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Evvoto.KittensTwo
{
    public class LocationInfoViewMediator : Mediator
    {
        [Inject]
        public LocationInfoView View { get; set; }
       
		[Inject]
		public RegionSignals.ConfigureTeam.PlayButtonTapped WillEnterBattleSignal { get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
            View.Initialize();

			WillEnterBattleSignal.AddListener(OnWillEnterBattle);
        }

		void OnWillEnterBattle()
		{
			gameObject.SetActive(false);
		}

        public override void OnRemove()
		{
			WillEnterBattleSignal.RemoveListener (OnWillEnterBattle);
			base.OnRemove ();
		}
    }
}
