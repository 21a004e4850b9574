/*
 * Pushes a new scene onto the scenes navigator, named by the SceneName override or, when that is
 * null, by the injected signal string.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo {
	public class OpenSceneCommand : strange.extensions.command.impl.Command {
		[Inject]
		public IScenesNavigator ScenesNavigator { get; set; }

		[Inject]
		public string SignalSceneName { get; set; }

		public override void Execute() {
			IScene scene = injectionBinder.GetInstance<IScene>();
			scene.Name = ObtainSceneName();
			BFDebug.AssertNotNull(scene.Name);
			ScenesNavigator.PushScene(scene);
		}

		/// <summary>
		/// Subclasses return a fixed name here; null makes the command use the signal's string.
		/// </summary>
		protected virtual string SceneName { get { return null; } }

		private string ObtainSceneName() {
			if (SceneName == null) {
				return SignalSceneName;
			} else {
				return SceneName;
			}
		}
	}
}
