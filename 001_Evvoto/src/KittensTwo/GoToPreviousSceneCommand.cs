/*
 * Returns to the previous scene by popping the top scene off the injected scenes navigator.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo {
	public class GoToPreviousSceneCommand : strange.extensions.command.impl.Command {
		[Inject]
		public IScenesNavigator ScenesNavigator { get; set; }

		public override void Execute() {
			ScenesNavigator.PopScene();
		}
	}
}
