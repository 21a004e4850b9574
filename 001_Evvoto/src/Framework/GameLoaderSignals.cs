/*
 * Payload-free StrangeIoC signals reporting save and load results, plus one signal that asks for a
 * save.
 */
using strange.extensions.signal.impl;

namespace Evvoto.Framework 
{
	public static class GameLoaderSignals 
	{
		public class GameSaved : Signal {}
		public class GameLoaded : Signal {}
		public class ErrorSavingGame : Signal {}
		public class ErrorLoadingGame: Signal {}
		public class SaveGameSignal : Signal {}
	}
}
