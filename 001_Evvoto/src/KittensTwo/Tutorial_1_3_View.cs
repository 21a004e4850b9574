/*
 * Shows the localized text for tutorial 1 step 3. Skip and Close both go through the override, so
 * either way the 1.3-closed signal is dispatched before the base close.
 */
using UnityEngine;
using Evvoto.KittensTwo;

namespace Evvoto.KittensTwo 
{
    public class Tutorial_1_3_View : Tutorial_View
    {
        [Inject]
        public TutorialSignals.Tutorial_1_3_Closed Tutorial_1_3_ClosedSignal { get; set; }

        public void Initialize() 
        {
            ShowText(Language.Get("Tutorial_1_3_Text"));
        }

        public void Skip() 
        {
            Close();
        }

        public override void Close() 
        {
            Tutorial_1_3_ClosedSignal.Dispatch();
            base.Close();
        }
    }
}
