/*
 * Base for tutorial-step commands. CheckTutorial opens a step's screen only when that step is
 * unfinished and the step before it in the same tutorial is finished. It marks the step finished
 * before opening the screen, so the screen shows once, and returns whether it opened.
 */
using strange.extensions.command.impl;
using Evvoto.KittensTwo;
using Evvoto.Framework;
using System;

namespace Evvoto.KittensTwo
{
    public class CheckTutorial_Command : Command
    {

        [Inject]
        public ITutorials Tutorials { get; set; }

        [Inject]
        public Evvoto.Framework.IScreen Screen { get; set; }

        protected bool CheckTutorial(uint code, uint step, Type view)
        {
            if (!Tutorials.HasFinishedTutorial(code, step) && HasFinished(code, step - 1))
            {
                Tutorials.FinishedTutorial(code, step);
                Screen.Open(view);
                return true;
            }

            return false;

        }

        private bool HasFinished(uint code, uint step)
        {

            // Step 1 has no earlier step, so it counts as met. For example, CheckTutorial(7, 1, …)
            // passes 0 here.
            if (step == 0)
            {
                return true;
            }

            return Tutorials.HasFinishedTutorial(code, step);
        }
    }
}
