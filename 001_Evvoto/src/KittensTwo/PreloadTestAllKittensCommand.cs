/*
 * Unlocks a level-one kitten for each definition code from 1 to 30 that the hero lacks, then
 * instantiates views for all unlocked kittens into the existing container.
 */
using UnityEngine;
using Evvoto.Framework;

namespace Evvoto.KittensTwo {
	public class PreloadTestAllKittensCommand : PreloadKittensCommand {

		public PreloadTestAllKittensCommand(){
		}

		[Inject]
		public IHero Hero { get; set; }

		[Inject]
		public IEntitiesFactory EntitiesFactory { get; set; }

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

			// Creates 30 kittens, codes 1 through 30; a new kitten is not added when the hero
			// already has that type.
			for(int i = 1; i < 31; i++) {
				var k = EntitiesFactory.CreateEntity<IKitten, KittenDef>(i);
				k.Level = 1;
				k.EvolutionLevel = 1;
				k.PromotionLevel = 1;

				if(!Hero.HasUnlockedKittenWithType(k.Definition)) {
					Hero.AddUnlockedKitten(k);
				}
			}

			var allKittens = Hero.UnlockedKittens.ConvertAll<IKittenInfo>(k => k);

			InstantiateTeam("Player Kitten ", allKittens);
		}
	}
}
