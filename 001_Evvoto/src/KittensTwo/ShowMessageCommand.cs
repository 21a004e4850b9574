/*
 * Opens a message popup showing the injected string.
 */
using UnityEngine;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class ShowMessageCommand : strange.extensions.command.impl.Command {
		[Inject] public string Error { get; set; }
		[Inject] public IMessagePopup Popup { get; set; }

		public override void Execute () {
			Popup.Open(Error);
		}
	}
}
