/*
 * Squad screen signals: entering passes the SquadView, skill upgrades pass the skill and its
 * kitten, evolution and promotion pass the IKitten, and unlocking passes a KittenDef.
 */
using strange.extensions.signal.impl;

namespace Evvoto.KittensTwo
{
	public static class SquadViewSignals
	{
		public class SquadClosed : Signal {}
		public class EnterSquad : Signal<SquadView> {}
		public class EnterConfirmRankUp : Signal {}
		public class EnterConfirmRarityUp : Signal {}
		public class EnterConfirmUnlock : Signal {}
		public class UpgradeSkill : Signal<ISkill, IKitten> {}
		public class UpgradeKittenEvolution : Signal<IKitten> {}
		public class UpgradeKittenPromotion : Signal<IKitten> {}
		public class UnlockKitten : Signal<KittenDef> {}
		public class ShowRanks : Signal{}
	}
}
