/*
 * A quest collection request carrying its QuestDef, and a payload-free finish signal.
 */
using strange.extensions.signal.impl;

namespace Evvoto.KittensTwo
{
	public static class QuestsViewSignals
	{
		public class CollectQuest : Signal<QuestDef> {}
		public class CollectQuestFinished : Signal { }
	}
}
