/*
 * Initializes the mandatory tutorial 8.1 view and closes it when the missions menu is opened; the
 * type passed with the signal is ignored. The listener is removed on removal.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using System;
using Evvoto.KittensTwo;
using Evvoto.Framework;

namespace Evvoto.KittensTwo 
{
    public class Tutorial_8_1_Mediator :  EventMediator 
    {
        [Inject]
        public Tutorial_8_1_View View { get; set; }

        [Inject]
        public MenuSignals.OpenMissions OpenMissionsSignal{ get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
            OpenMissionsSignal.AddListener(OnOpenMissions);
            View.Initialize();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            OpenMissionsSignal.RemoveListener(OnOpenMissions);
        }

        private void OnOpenMissions(Type t)
        {
            BFDebug.NotUsed(t);
            View.Close();
        }

    }
}
