namespace Evvoto.KittensTwo
{
    /// <summary>
    /// Opens the squad step of the chapter whose first step (shown on the region map) sent the
    /// player here. At most one popup opens per entry.
    /// </summary>
    public class CheckTutorial_EnterSquad_Command : CheckTutorial_Command
    {
        public override void Execute()
        {
            if (CheckTutorial(3, 5, typeof(Tutorial_3_5_View))
                || CheckTutorial(4, 4, typeof(Tutorial_4_4_View))
                || CheckTutorial(5, 2, typeof(Tutorial_5_2_View)))
            {
                return;
            }
            CheckTutorial(6, 2, typeof(Tutorial_6_2_View));
        }
    }
}
