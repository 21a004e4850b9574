namespace Evvoto.KittensTwo
{
    /// <summary>
    /// Opens tutorial 3 step 3 when the team configuration opens, once step 2 is finished.
    /// </summary>
    public class CheckTutorial_3_3_Command : CheckTutorial_Command
    {
        public override void Execute()
        {
            CheckTutorial(3, 3, typeof(Tutorial_3_3_View));
        }
    }
}
