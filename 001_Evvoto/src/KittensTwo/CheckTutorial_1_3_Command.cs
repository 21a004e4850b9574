/*
 * Opens tutorial 1 step 3, marking it done, once step 2 is finished.
 */
using UnityEngine;
using Evvoto.KittensTwo;

namespace Evvoto.KittensTwo
{
    public class CheckTutorial_1_3_Command : CheckTutorial_Command
    {
        public override void Execute()
        {
            CheckTutorial(1, 3, typeof(Tutorial_1_3_View));
        }
    }
}
