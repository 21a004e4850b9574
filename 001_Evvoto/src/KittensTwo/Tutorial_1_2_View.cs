/*
 * Shows the localized text for tutorial 1 step 2. A normal close signals that 1.2 closed.
 */
using UnityEngine;
using Evvoto.KittensTwo;

namespace Evvoto.KittensTwo
{
    public class Tutorial_1_2_View : Tutorial_View
    {
        [Inject]
        public TutorialSignals.Tutorial_1_2_Closed Tutorial_1_2_ClosedSignal { get; set; }

        [Inject]
        public TutorialSignals.Tutorial_1_3_Closed Tutorial_1_3_ClosedSignal { get; set; }


        public void Initialize()
        {
            ShowText(Language.Get("Tutorial_1_2_Text"));
        }

        public void Skip()
        {
            Tutorial_1_3_ClosedSignal.Dispatch();
            // Skip calls base.Close rather than the override, so it sends the 1.3-closed signal
            // and not the 1.2-closed one.
            base.Close();
        }

        public override void Close()
        {
            Tutorial_1_2_ClosedSignal.Dispatch();
            base.Close();
        }



    }
}
