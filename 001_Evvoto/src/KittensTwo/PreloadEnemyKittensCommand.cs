/*
 * Instantiates the enemy kittens of all three waves of the injected location into a new container
 * kept across scenes. The container and its holder are created on first access and bound by
 * injection cross-context, replacing any earlier ones.
 */
using UnityEngine;
using Evvoto.Framework;

namespace Evvoto.KittensTwo {
	public class PreloadEnemyKittensCommand : PreloadKittensCommand {

		private GameObject _KittensContainer;
		private KittensHolder _KittensHolder;

		public PreloadEnemyKittensCommand(){
		}

		[Inject]
		public LocationDef Location { get; set; }

		[Inject]
		public ICrossScenesGameObjectContainer CrossScenesContainer { get; set; }

		protected override GameObject KittensContainer { 
			get { 
				// First access destroys any container saved under the same key, creates a new one,
				// saves it, and rebinds the named GameObject so other contexts get this instance.
				if(_KittensContainer == null) {
					if(CrossScenesContainer.HasGameObjectWithKey("Kittens Container")) {
						CrossScenesContainer.DestroyObjectWithKey("Kittens Container");
					}

					_KittensContainer = new GameObject();
					_KittensContainer.name = "Kittens Container";
					CrossScenesContainer.SaveObject(_KittensContainer, "Kittens Container");
					injectionBinder.Unbind<GameObject>("Kittens Container");
					injectionBinder.Bind<GameObject>().ToValue(_KittensContainer).ToName("Kittens Container").CrossContext();
				}

				BFDebug.AssertNotNull(_KittensContainer);
				
				return _KittensContainer;
			} 
		}

		protected override KittensHolder KittensHolder {
			get {
				if(_KittensHolder == null) {
					BFDebug.AssertNotNull(KittensContainer);
					// Reading KittensContainer here can create the container, so the holder is
					// attached to the container this command made.
					_KittensHolder = KittensContainer.AddComponent<KittensHolder>();
					injectionBinder.Unbind<KittensHolder>();
					injectionBinder.Bind<KittensHolder>().ToValue(_KittensHolder).CrossContext();
				}

				return _KittensHolder;
			}
		}

		public override void Execute () {
			BFDebug.AssertNotNull(Location);

			// Enemy names are the wave prefix plus the index in that wave, e.g. "Wave 2 Enemy 0".
			InstantiateTeam("Wave 1 Enemy ", Location.Wave1Def.Enemies);
			InstantiateTeam("Wave 2 Enemy ", Location.Wave2Def.Enemies);
			InstantiateTeam("Wave 3 Enemy ", Location.Wave3Def.Enemies);
		}
	}
}
