/*
 * Signals raised by battle HUD elements; three carry the HUD view involved, and one carries only
 * an int.
 */
using strange.extensions.signal.impl;

namespace Evvoto.KittensTwo
{
	public static class BattleHudSignals
	{
		public class EnemyKittenHudRemoved : Signal<int> {}
		public class HudTriggersTarget : Signal<EnemyKittenHudView> {}
		public class HudTriggersUltimate : Signal<PlayerKittenHudView> {}
		public class SmallKittenHudInteracts : Signal<SmallKittenHudView> {}
	}
}
