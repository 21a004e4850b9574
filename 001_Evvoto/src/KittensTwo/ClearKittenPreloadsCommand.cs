/*
 * Unbinds the named kittens container and its holder from injection, then destroys the container
 * object found in the scene by that name.
 */
using UnityEngine;

namespace Evvoto.KittensTwo {
	public class ClearKittenPreloadsCommand : strange.extensions.command.impl.Command {
		public ClearKittenPreloadsCommand() {
		}

		public override void Execute() {
			injectionBinder.Unbind<GameObject>("Kittens Container");
			injectionBinder.Unbind<KittensHolder>();
			Object.Destroy(GameObject.Find("Kittens Container"));
		}
	}
}

//EOF
