/*
 * Holds one payload-free signal for a team change.
 */
using strange.extensions.signal.impl;

namespace Evvoto.KittensTwo
{
	public static class ConfigureTeamViewSignals
	{
		public class TeamUpdatedSignal : Signal{}
	}
}
