namespace Evvoto.KittensTwo
{
    /// <summary>
    /// Opens tutorial 6 step 3 when the rarity-up confirmation opens, once step 2 is finished.
    /// </summary>
    public class CheckTutorial_6_3_Command : CheckTutorial_Command
    {
        public override void Execute()
        {
            CheckTutorial(6, 3, typeof(Tutorial_6_3_View));
        }
    }
}
