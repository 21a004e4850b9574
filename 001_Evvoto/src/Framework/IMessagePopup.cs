/*
 * Shows a message popup, either with a single close callback or with OK and Cancel actions.
 */
using System;

namespace Evvoto.Framework
{
    public interface IMessagePopup
    {
        void Open(string message, string title = null, Action closeBlock = null);
        void OpenOkCancel(string message, Action okAction, Action cancelAction = null, string title = null);
    }
}
