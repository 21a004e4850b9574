/*
 * Mediator for the settings screen; on registration it has the view load its current values from
 * the user settings.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class SettingsMediator : EventMediator
    {
        //Injected
        [Inject]
        public SettingsView View {get;set;}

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
