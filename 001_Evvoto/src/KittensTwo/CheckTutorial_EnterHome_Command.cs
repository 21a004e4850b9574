/*
 * Decides which tutorial, if any, runs when the home scene is entered, going through early
 * tutorials first and then level-gated ones.
 */
using UnityEngine;
using strange.extensions.command.impl;
using Evvoto.KittensTwo;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class CheckTutorial_EnterHome_Command : CheckTutorial_Command
    {

        [Inject]
        public ScenesSignals.OpenRegionScene SignalOpenRegionScene { get; set; }

        [Inject]
        public HomeView TheHomeView { get; set; }

        [Inject]
        public IHero Hero { get; set; }

        public override void Execute()
        {

            // On the first entry, the home is hidden and tutorial 1.1 opens. The step is marked
            // done directly, with no predecessor check.
            if (!Tutorials.HasFinishedTutorial(1, 1))
            {
                TheHomeView.gameObject.SetActive(false);
                Tutorials.FinishedTutorial(1, 1);
                Screen.Open(typeof(Tutorial_1_1_View));
            }
            else if (!Tutorials.HasFinishedTutorial(3, 1))
            {
                // Until tutorial 3 step 1 is done, entering home hides it and sends the player to
                // the region scene instead.
                TheHomeView.gameObject.SetActive(false);
                SignalOpenRegionScene.Dispatch();
            }
            else
            {
                // The level gates are checked in order. At level 10 or above, tutorial 7.1 wins,
                // and 8.1 is tried only when 7.1 doesn't open, for example because it is already
                // done.
                if (Hero.Level >= 8)
                {
                    if(CheckTutorial(7, 1, typeof(Tutorial_7_1_View)))
                    {
                        return;
                    }   
                }
                if (Hero.Level >= 10)
                {
                    if(CheckTutorial(8, 1, typeof(Tutorial_8_1_View)))
                    {
                        return;
                    }  
                }
            }

        }

    }
}
