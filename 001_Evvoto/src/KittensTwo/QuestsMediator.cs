/*
 * Mediator for the quests screen. It starts the view and rebuilds its list each time
 * CollectQuestFinished fires, so collected quests drop out.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class QuestsMediator : EventMediator
    {
        //Injected
        [Inject]
        public QuestsView View {get;set;}
        [Inject]
        public QuestsViewSignals.CollectQuestFinished CollectQuestFinishedSignal {get;set;}

        public override void OnRegister()
        {
            base.OnRegister();

            CollectQuestFinishedSignal.AddListener(OnCollectQuestFinished);
            
            View.Initialize();
        }

        public override void OnRemove()
        {
            CollectQuestFinishedSignal.RemoveListener(OnCollectQuestFinished);

            base.OnRemove();
        }

        private void OnCollectQuestFinished()
        {
            View.Reload();
        }
    }

}
