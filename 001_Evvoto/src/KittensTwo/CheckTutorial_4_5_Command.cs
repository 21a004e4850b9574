namespace Evvoto.KittensTwo
{
    /// <summary>
    /// Opens tutorial 4 step 5 when the unlock confirmation opens, once step 4 is finished.
    /// </summary>
    public class CheckTutorial_4_5_Command : CheckTutorial_Command
    {
        public override void Execute()
        {
            CheckTutorial(4, 5, typeof(Tutorial_4_5_View));
        }
    }
}
