/*
 * Loading sequence signals: the progress update and three loaded-progress results carry an
 * IKTGameProgress, while completion and errors carry nothing.
 */
using strange.extensions.signal.impl;

namespace Evvoto.KittensTwo
{
	public static class LoadingSignals
	{
		public class GameProgressUpdatedSignal : Signal<IKTGameProgress> {}
		public class NeedToLoadInitialGameProgress : Signal {}
		public class FinishedLoadingStaticData : Signal {}
		/// <summary>
		/// Regular, backup and initial progress each report through their own signal, so a listener
		/// can tell which source loaded.
		/// </summary>
		public class FinishedLoadingRegularGameProgress : Signal<IKTGameProgress> {}
		public class FinishedLoadingBackupGameProgress : Signal<IKTGameProgress> {}
		public class FinishedLoadingInitialGameProgress : Signal<IKTGameProgress> {}


		public class LoadingProcessIsComplete : Signal {}
		public class ErrorLoadingGameProgressFromDisk : Signal {}
		public class ErrorLoadingBackendStaticData : Signal {}
		public class ErrorLoadingBackendInitialGameProgress : Signal {}
	}
}
