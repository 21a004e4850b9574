/*
 * Scene navigation signals: OpenSceneSignal carries a scene name string, and each subclass adds a
 * parameterless Dispatch that sends a fixed name, for example OpenRegionScene sends "Region".
 */
using strange.extensions.signal.impl;

namespace Evvoto.KittensTwo
{
	public static class ScenesSignals
	{
		/// <summary>
		/// Carries no scene name, unlike the OpenSceneSignal family below.
		/// </summary>
		public class GoToPreviousScene : Signal {}

		public class OpenSceneSignal : Signal<string> {}

		public class OpenHomeSceneSignal : OpenSceneSignal 
		{
			public void Dispatch()
			{
				Dispatch ("Home");
			}
		}

		public class OpenBattleInCampaignMode : OpenSceneSignal
		{
			public void Dispatch()
			{
				Dispatch ("Battle");
			}
		}

		public class OpenBattleInTestMode : OpenSceneSignal
		{
			public void Dispatch()
			{
				Dispatch ("BattleTest");
			}
		}

		public class OpenResultsOfCampaignBattle : OpenSceneSignal
		{
			public void Dispatch()
			{
				Dispatch ("CampaignResults");
			}
		}

		public class OpenRegionScene : OpenSceneSignal
		{
			public void Dispatch()
			{
				Dispatch ("Region");
			}
		}
		public class CloseResultsScene : Signal {}

	}
}
