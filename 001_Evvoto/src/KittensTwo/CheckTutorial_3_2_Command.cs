namespace Evvoto.KittensTwo
{
    /// <summary>
    /// Opens tutorial 3 step 2 when a location's info opens, once step 1 is finished.
    /// </summary>
    public class CheckTutorial_3_2_Command : CheckTutorial_Command
    {
        public override void Execute()
        {
            CheckTutorial(3, 2, typeof(Tutorial_3_2_View));
        }
    }
}
