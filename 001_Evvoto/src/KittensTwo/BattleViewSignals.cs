/*
 * Battle presentation signals: intro finished and heart pickup carry nothing, while three others
 * pass the BattleKittenView whose state changed.
 */
using strange.extensions.signal.impl;

namespace Evvoto.KittensTwo
{
	public static class BattleViewSignals
	{
		public class BattleFinishedIntro : Signal {}
		public class BattleKittenViewReturnedToIdle : Signal<BattleKittenView> {}
		public class BattleKittenViewDied : Signal<BattleKittenView> {}
		public class BattleKittenViewInitializedAfterBattleStart : Signal<BattleKittenView> {}
		public class HeartPickedUp : Signal { }
	}
}
