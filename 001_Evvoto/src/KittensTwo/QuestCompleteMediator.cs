/*
 * Only exposes the injected view; it adds no registration or removal steps.
 */
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
    public class QuestCompleteMediator : EventMediator
    {
        #region Properties

        [Inject]
        public QuestCompleteView View { get; set; }
        #endregion
    }
}
