/*
 * Menu signals that each carry a view Type; each parameterless Dispatch sends its own view type,
 * such as typeof(SquadView), through the inherited one-argument Dispatch.
 */
using System;
using strange.extensions.signal.impl;

namespace Evvoto.KittensTwo
{
	public static class MenuSignals
	{
		public class SettingsTapped : Signal<Type> 
		{
			public void Dispatch()
			{
				Dispatch(typeof(SettingsView));
			}
		}
		public class SquadTapped : Signal<Type> 
		{
			public void Dispatch()
			{
				Dispatch(typeof(SquadView));
			}
		}
		public class InventoryTapped : Signal<Type>
		{
			public void Dispatch()
			{
				Dispatch(typeof(InventoryView));
			}
		}
		public class QuestsTapped : Signal<Type> 
		{
			public void Dispatch()
			{
				Dispatch(typeof(QuestsView));
			}
		}
		public class OpenMissions : Signal<Type>
		{
			public void Dispatch()
			{
				Dispatch(typeof(MissionsView));
			}
		}
	}
}
