/*
 * Opens the message popup with the fixed text "Critical Error" and passes no follow-up action.
 */
using UnityEngine;
using strange.extensions.command.impl;
using Evvoto.KittensTwo;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class ShowCriticalErrorCommand : Command
    {

        [Inject]
        public IMessagePopup Popup { get; set; }

        public override void Execute()
        {
            Popup.Open("Critical Error");
        }
    }
}
