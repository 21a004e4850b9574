/*
 * Creates or syncs the player's adventure team views inside a kittens container that must already
 * exist in the scene. Names use each kitten's GUID, so later runs instantiate only new team
 * members and remove views of kittens no longer in the team.
 */
using UnityEngine;
using Evvoto.Framework;

namespace Evvoto.KittensTwo {
	public class PreloadPlayerKittensCommand : PreloadKittensCommand {

		public PreloadPlayerKittensCommand(){
		}

		[Inject]
		public IHero Hero { get; set; }

		protected override GameObject KittensContainer { 
			get { return GameObject.Find("Kittens Container"); } 
		}

		protected override KittensHolder KittensHolder {
			get { return KittensContainer.GetComponent<KittensHolder>(); }
		}

		protected override string GameObjectNameForKitten(IKittenInfo k, string prefix, int index = 0) {
			return prefix + ((IKitten)k).GUID;
		}

		public override void Execute () {
			var container = KittensContainer;
			var holder = KittensHolder;

			BFDebug.AssertNotNull(container);
			BFDebug.AssertNotNull(holder);

			var allKittens = Hero.AdventureTeam.AllKittens.ConvertAll<IKittenInfo>(k => k);

			if(!holder.HasPlayerKittens) {
				InstantiateTeam("Player Kitten ", allKittens);
			} else {
				string prefix = "Player Kitten ";
				// Naming by GUID ignores the index, so InstantiateKitten's default index of 0 has
				// no effect here.
				foreach(var kit in Hero.AdventureTeam.AllKittens) {
					var name = GameObjectNameForKitten(kit, prefix);
					if(!holder.HasKittenViewWithID(name)) {
						InstantiateKitten(kit, "Player Kitten ");
					}
				}

				holder.RemovePlayerKittenViewsNotIn(Hero.AdventureTeam.AllKittens.ConvertAll(k => GameObjectNameForKitten(k, prefix)) );
			}
		}
	}
}
