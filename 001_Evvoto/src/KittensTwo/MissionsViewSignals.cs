/*
 * Mission screen signals: start and collect carry the IMission, assignment carries an IKitten, and
 * the update carries nothing.
 */
using strange.extensions.signal.impl;

namespace Evvoto.KittensTwo
{
	public static class MissionsViewSignals
	{
		public class StartAvailableMission : Signal<IMission> {}
		public class CollectMission : Signal<IMission> {}
		public class MissionsUpdated : Signal { }
		public class AssignKitten : Signal<IKitten> { }
	}
}
