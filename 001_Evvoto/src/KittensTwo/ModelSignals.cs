/*
 * Signals for model changes in the world, hero, merchants and inventory; only the kitten signal
 * names which IKitten changed, the rest carry nothing.
 */
using strange.extensions.signal.impl;

namespace Evvoto.KittensTwo
{
	public static class ModelSignals
	{
		//World
		public class LastGameLocationWon : Signal {}

		//Hero
		public class HeroUpdated : Signal {}

		//Merchants & Chests
		public class MerchantUpdated : Signal {}

		public class KittenUpdated : Signal<IKitten> {}

		public class WorldUpdated : Signal {}

		//Inventory 
		public class InventoryIngredientUpdated : Signal {}

		public class InventoryArmorUpdated : Signal {}

		public class InventoryTreatUpdated : Signal {}
	}
}
