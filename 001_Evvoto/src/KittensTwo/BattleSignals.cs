using strange.extensions.signal.impl;
using System.Collections.Generic;

namespace Evvoto.KittensTwo
{
	public static class BattleSignals
	{
		public class EscapeBattleButtonTapped : Signal {}
		public class BattleStarted : Signal {}
		public class BattleWon : Signal {}
		public class BattleLost : Signal {}
		public class BattleWaveFinished : Signal {}
		public class BattleHasKittenReadyToAttack : Signal {}
		public class BattleOpenChestFailed : Signal {}
		/// <summary>
		/// Payload is the opened chest's definition and the loot it gave.
		/// </summary>
		public class BattleOpenChestSucceeded : Signal<TreatChestDef, List<ILoot>> {}
		public class BattleOpenChestFinished : Signal{}

		///Attacks & Damages
		public class KittenReceivedAttack : Signal<IBattleKitten, IBattleKitten, uint, bool> {}
		/// <summary>
		/// The uint amounts are unsigned, so heal and damage values can't be negative.
		/// </summary>
		public class KittenHealed : Signal<IBattleKitten, uint> {}
		public class KittenDamaged : Signal<IBattleKitten, uint> {} //Sender, Damage means I receive this damage right now
		public class KittenPerformedBasicAttack : Signal<IBattleKitten>{}
		public class KittenPerformedSpecialAttack : Signal<IBattleKitten> {}
		public class KittenPerformedUltimateAttack : Signal<IBattleKitten> {}
		public class KittenComeback : Signal<IBattleKitten> {}
		public class KittenDied : Signal<IBattleKitten> {}
		public class KittenDidDamage : Signal<IBattleKitten, uint> {} //Sender, Damage means I made this damage
        public class KittenHitPointsUpdated : Signal<IBattleKitten>{}
        public class KittenEnergyUpdated : Signal<IBattleKitten> { } //Send it to add or remove energy bubbles
		public class KittenEffectRemoved : Signal<IBattleKittenEffect> {}
		public class KittenEffectAdded : Signal<IBattleKittenEffect> {}


		///Chest
		public class BattleResultsClosed : Signal {} //Signaled after the chest is closed
		public class BattleDefeatClosed : Signal {}
	}
}
