/*
 * Opens tutorial 1 step 2, marking it done, once step 1 is finished.
 */
using Evvoto.KittensTwo;

namespace Evvoto.KittensTwo
{
    public class CheckTutorial_1_2_Command : CheckTutorial_Command
    {
        public override void Execute()
        {
            CheckTutorial(1, 2, typeof(Tutorial_1_2_View));
        }
    }
}
