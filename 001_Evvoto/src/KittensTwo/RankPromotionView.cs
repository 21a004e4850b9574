/*
 * A screen whose only action, ViewRanks, dispatches the show-ranks signal and then closes itself.
 */
using UnityEngine;
using UnityEngine.UI;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class RankPromotionView : ScreenView
    {
        #region Properties

        [Inject]
        public SquadViewSignals.ShowRanks ShowRanksSignal { get; set; }

        #endregion

        #region Public Operations

        public void Initialize()
        {
        }

        public void ViewRanks()
        {
            ShowRanksSignal.Dispatch();
            Close();
        }

        #endregion
    }
}
