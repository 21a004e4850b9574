/*
 * Groups StrangeIoC signals with no payload that mark each context starting, the initial scene
 * opening, and the app moving to background or foreground; listeners bind by nested class type.
 */
using strange.extensions.signal.impl;
using Evvoto.KittensTwo;

namespace Evvoto.Framework
{
	public static class ApplicationSignals
	{
		public class HomeContextStart : Signal {} 
		public class RegionContextStart : Signal {} 
		public class BattleContextStart : Signal {} 
		public class LoadingContextStart : Signal {} 
		public class RootContextStart : Signal {} 
		public class BattleTestContextStart : Signal {} 
		public class BattleTestAllContextStart : Signal {}

		//Load
		public class InitialSceneOpened : Signal {} 

		//App Background && Foreground
		public class AppSentToBackground : Signal {}
		public class AppSentToForeground : Signal {}
	}
}
