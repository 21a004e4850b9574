/*
 * When tutorial 7 step 1 is done and step 2 is not, this freezes the merchant view, opens tutorial
 * 7.2 and grants 500 catnip.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class CheckTutorial_7_2_Command : CheckTutorial_Command
    {
        [Inject]
        public MerchantView MerchantView { get; set; }

        [Inject]
        public IBank Bank { get; set; }

        public override void Execute()
        {
            if (Tutorials.HasFinishedTutorial(7, 1) && !Tutorials.HasFinishedTutorial(7, 2))
            {
                MerchantView.FreezeView();

                CheckTutorial(7, 2, typeof(Tutorial_7_2_View));

                // CheckTutorial has just marked step 2 finished, so the outer guard stops this
                // grant from repeating.
                Bank.AddCatnip(500);

            }
        }

    }
}
