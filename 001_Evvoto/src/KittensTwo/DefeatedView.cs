/*
 * Fills the defeat screen: a random tip, the loss music, and a title that shows a timeout when the
 * battle clock reached zero. Closing it dispatches the defeat-closed signal before the base close
 * runs.
 */
using Evvoto.Framework;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
    public class DefeatedView : ScreenView
    {
        [SerializeField] private Text HintText;
        [SerializeField] private Text TitleText;
        [Inject] public BattleSignals.BattleDefeatClosed SignalDefeatedScreenClosed { get; set; }
        [Inject] public IBattleStats BattleStats { get; set; }

        public void Initialize()
        {
            // Range with int arguments leaves out the upper bound, so tips "Tip_1" to "Tip_5" are
            // used.
            HintText.text = Language.Get("Tip_" + UnityEngine.Random.Range(1, 6));
            SoundPlayer.PlayMusicWithName("battle_lose");


            // Exactly zero seconds left means the timer ran out; any other value counts as a
            // normal defeat.
            if (this.BattleStats.Battle.RemainingTime.TotalSeconds == 0)
            {
                TitleText.text = Language.Get("TimeOut");
            }
            else {
                TitleText.text = Language.Get("defeatedTitle");
            }
        }

        public override void Close()
        {
            SignalDefeatedScreenClosed.Dispatch();
            base.Close();
        }

    }
}
