/*
 * Base for commands that create battle kitten objects from prefabs and register their views with a
 * holder. Subclasses supply the container and holder and may override naming. InstantiateTeam
 * numbers each kitten by its position in the list, which the default name uses.
 */
using UnityEngine;
using Evvoto.Framework;
using System.Collections.Generic;

namespace Evvoto.KittensTwo {
	public abstract class PreloadKittensCommand: strange.extensions.command.impl.Command {

		protected PreloadKittensCommand(){
		}

		[Inject]
		public IGameObjectsFactory GameObjectsFactory { get; set; }

		protected abstract GameObject KittensContainer { get; }

		protected abstract KittensHolder KittensHolder { get; }

		protected virtual string GameObjectNameForKitten(IKittenInfo k, string prefix, int index = 0) {
			return prefix + index;
		}

		protected void InstantiateKitten(IKittenInfo kitten, string prefix,  int index = 0) {
			var container = KittensContainer;
			var holder = KittensHolder;

			BFDebug.AssertNotNull(container);
			BFDebug.AssertNotNull(holder);

			// The prefab is chosen by definition code, e.g. code 7 loads Kitten_7 from the Kittens
			// prefab folder.
			var path = Path.ForPrefab("Kittens");
			var kittenGOName = "Kitten_" + kitten.Definition.Code;
			path = Path.Combine(path, kittenGOName);
			var k = GameObjectsFactory.InstantiatePrefab(path);
			k.name = GameObjectNameForKitten(kitten, prefix, index);
			k.transform.SetParent(container.transform);
			k.transform.position = new Vector3(0, -2000, 0);
			var view = k.GetComponent<BattleKittenView>();
			// The view is registered under the same name given to the new object.
			holder.AddBattleKittenView(view, k.name);
		}

		protected void InstantiateTeam(string prefix, List<IKittenInfo> kittens) {
			int idx = 0;
			foreach(var kit in kittens) {
				InstantiateKitten(kit, prefix, idx);
				idx++;
			}
		}
	}
}
