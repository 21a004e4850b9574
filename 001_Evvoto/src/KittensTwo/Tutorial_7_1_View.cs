/*
 * Shows tutorial 7.1's text and marks it mandatory, so SpeedUp and the back button only complete
 * its text.
 */
using UnityEngine;
using strange.extensions.mediation.impl; 
using Evvoto.KittensTwo;

namespace Evvoto.KittensTwo 
{
    public class Tutorial_7_1_View : Tutorial_View
    {	
        public void Initialize()
        {
            IsMandatory = true;
            ShowText( Language.Get("Tutorial_7_1_Text") );
        }

    }
}
