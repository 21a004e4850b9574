/*
 * Reschedules local Android notifications when OnApplicationPause reports a pause. It first
 * cancels up to four notifications whose ids were saved in PlayerPrefs as Notif_0 to Notif_3, then
 * cancels all others, and schedules a return reminder plus energy, mission and skill point
 * reminders gated by the injected user settings and current values. Each new id is saved in its
 * slot so the next pause can cancel it.
 */
using UnityEngine;
using Evvoto.Framework;
using Prime31;

namespace Evvoto.KittensTwo
{
	public class KTNotificationsManager : InjectedView
    {
		#region Model References
		[Inject]
		public IUserSettings UserSettings { get; set; }

		[Inject]
		public IHero Hero { get; set; }

		[Inject]
		public IMissions Missions { get; set; }

		#endregion


		#region App Events

		private void OnApplicationPause(bool paused)
		{
			if (paused)
			{
				int id = 0;

				//Cancel notifications
				for(int i = 0; i < 4; i++)
				{
					id = PlayerPrefs.GetInt("Notif_" + i);
					// Zero means the slot is empty, because each slot is reset to 0 after
					// cancelling.
					if(id > 0)
					{
						EtceteraAndroid.cancelNotification(id);
						PlayerPrefs.SetInt("Notif_" + i, 0);
						PlayerPrefs.Save();
					}
				}
				EtceteraAndroid.cancelAllNotifications();

				//Come back
				id = EtceteraAndroid.scheduleNotification(new AndroidNotificationConfiguration(60 * 60 * 24 * 5, "Bread Kittens", Language.Get("ComeBackNotif"), string.Empty));
				// The return reminder fires after 60*60*24*5 = 432000 seconds, five days; slot 0
				// always gets its id.
				PlayerPrefs.SetInt("Notif_0", id);
				PlayerPrefs.Save();	

				//Full energy
				if(UserSettings.EnergyNotif && Hero.Energy < Hero.MaxEnergy)
				{
					id = EtceteraAndroid.scheduleNotification(new AndroidNotificationConfiguration(Hero.SecondsUntilFullEnergy, "Bread Kittens", Language.Get("EnergyNotif"), string.Empty));
					PlayerPrefs.SetInt("Notif_1", id);
					PlayerPrefs.Save();

				} 

				//End of mission
				if(UserSettings.NewMissionNotif)
				{
					long secondsForMissionComplete = Missions.SecondsForMissionComplete;
					if(secondsForMissionComplete > 0)
					{
						id = EtceteraAndroid.scheduleNotification(new AndroidNotificationConfiguration(secondsForMissionComplete, "Bread Kittens", Language.Get("NewQuestNotif"), string.Empty));
						PlayerPrefs.SetInt("Notif_2", id);
						PlayerPrefs.Save();
					}
				}

				//Full SP
				if(UserSettings.SkillPointsNotif && Hero.SkillPoints < Hero.MaxSkillPoints)
				{
					id = EtceteraAndroid.scheduleNotification(new AndroidNotificationConfiguration(Hero.SecondsUntilFullSkillPoints, "Bread Kittens", Language.Get("SkillPointsNotif"), string.Empty));
					PlayerPrefs.SetInt("Notif_3", id);
					PlayerPrefs.Save();
				}
			}
		}
		#endregion
	}
}
