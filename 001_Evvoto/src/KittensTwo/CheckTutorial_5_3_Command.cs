namespace Evvoto.KittensTwo
{
    /// <summary>
    /// Opens tutorial 5 step 3 when step 2 is closed.
    /// </summary>
    public class CheckTutorial_5_3_Command : CheckTutorial_Command
    {
        public override void Execute()
        {
            CheckTutorial(5, 3, typeof(Tutorial_5_3_View));
        }
    }
}
