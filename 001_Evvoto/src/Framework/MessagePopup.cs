/*
 * Opens a MessagePopupView through the Screen base, then fills that view and sets its button mode.
 * Open shows a message with no buttons and an optional close callback. OpenOkCancel requires an ok
 * action and wires optional cancel handling.
 */
using Evvoto.Framework;
using System;


namespace Evvoto.Framework
{
    public class MessagePopup : Screen, IUIElement, IMessagePopup
    {
        public MessagePopup(IScreenViewFactory factory, IScreensNavigator navigator) :
            base(factory, navigator)
        {
        }

        /// <summary>
        /// Uses an as-cast, so this is null when the current View is not a MessagePopupView.
        /// </summary>
        protected MessagePopupView Popup
        {
            get
            {
                return View as MessagePopupView;
            }
        }

        public void Open(string message, string title = null, Action closeBlock = null)
        {            
            BFDebug.AssertNotNull(message, null);
            base.Open<MessagePopupView>();

            Popup.OnCloseAction = closeBlock;

            Popup.Message = message;
            Popup.Title = title;

            Popup.SetNotButtonsMode();
        }

        public void OpenOkCancel(string message, Action okAction, Action cancelAction = null,  string title = null)
        {            
            BFDebug.AssertNotNull(message, null);
            // Only message and okAction are asserted; cancelAction and title may stay null.
            BFDebug.AssertNotNull(okAction, null);
            base.Open<MessagePopupView>();

            Popup.OkAction = okAction;
            Popup.CancelAction = cancelAction;

            Popup.Title = title;
            Popup.Message = message;

            Popup.SetOkCancelMode();
        }
    }
}
