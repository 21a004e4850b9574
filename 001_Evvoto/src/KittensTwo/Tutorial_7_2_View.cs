/*
 * Shows tutorial 7.2's text as mandatory, so SpeedUp and the back button never close it.
 */
using UnityEngine;
using Evvoto.KittensTwo;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class Tutorial_7_2_View : Tutorial_View
    {

        public void Initialize()
        {
            IsMandatory = true;
            ShowText(Language.Get("Tutorial_7_2_Text"));
        }


    }
}
