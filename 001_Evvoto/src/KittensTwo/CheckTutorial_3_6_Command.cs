namespace Evvoto.KittensTwo
{
    /// <summary>
    /// Opens tutorial 3 step 6 when the rank-up confirmation opens, once step 5 is finished.
    /// </summary>
    public class CheckTutorial_3_6_Command : CheckTutorial_Command
    {
        public override void Execute()
        {
            CheckTutorial(3, 6, typeof(Tutorial_3_6_View));
        }
    }
}
