namespace Evvoto.KittensTwo
{
    /// <summary>
    /// Decides which tutorial to show when the region map is entered. At most one popup opens per
    /// entry; each chapter starts here once the chapter before it is done, and its later steps open
    /// in the squad screens.
    /// </summary>
    public class CheckTutorial_EnterRegion_Command : CheckTutorial_Command
    {
        public override void Execute()
        {
            if (CheckTutorial(3, 1, typeof(Tutorial_3_1_View)))
            {
                return;
            }
            // Step 3.4 points at the squad once the first battle (after 3.3) is over.
            if (CheckTutorial(3, 4, typeof(Tutorial_3_4_View)))
            {
                return;
            }
            if (Tutorials.HasFinishedTutorial(3, 6) && CheckTutorial(4, 1, typeof(Tutorial_4_1_View)))
            {
                return;
            }
            // Step 4.2 has no popup: it is the battle played after 4.1, done by the next entry.
            if (Tutorials.HasFinishedTutorial(4, 1) && !Tutorials.HasFinishedTutorial(4, 2))
            {
                Tutorials.FinishedTutorial(4, 2);
            }
            if (CheckTutorial(4, 3, typeof(Tutorial_4_3_View)))
            {
                return;
            }
            if (Tutorials.HasFinishedTutorial(4, 5) && CheckTutorial(5, 1, typeof(Tutorial_5_1_View)))
            {
                return;
            }
            if (Tutorials.HasFinishedTutorial(5, 3))
            {
                CheckTutorial(6, 1, typeof(Tutorial_6_1_View));
            }
        }
    }
}
