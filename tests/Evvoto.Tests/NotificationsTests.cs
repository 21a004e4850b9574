/*
 * Checks the local reminders scheduled when the game pauses: which apply, how far ahead each is
 * set, and that a later pause replaces those of the earlier one.
 */
using System.Linq;
using Evvoto.KittensTwo;
using Prime31;
using UnityEngine;
using Xunit;

namespace Evvoto.Tests
{
    public class NotificationsTests
    {
        [Fact]
        public void PausingSchedulesTheRemindersThatApplyAndReplacesThoseOfTheLastPause()
        {
            Game.NewDataFolder();
            Game.Start(10f);
            IHero hero = Game.Root<IHero>();
            IMissions missions = Game.Root<IMissions>();
            // Energy is spent, skill points are set and a mission is started, so each of the four
            // reminders has a wait to count down.
            hero.UseEnergy(10);
            hero.SkillPoints = 5;
            IMission mission = missions.AvailableMissions.First(m => m.Definition.NumberOfKittens == 1);
            mission.Kitten1 = hero.UnlockedKittens[0];
            missions.StartMission(mission);

            PlayerLoop.Pause(true);
            // Slots Notif_0 to Notif_3 hold the scheduled ids in a fixed order; slot 0 is always 5
            // × 24 × 3600 = 432,000 seconds ahead.
            int[] ids = Enumerable.Range(0, 4).Select(i => PlayerPrefs.GetInt("Notif_" + i)).ToArray();
            Assert.Equal(new long[] { 5 * 24 * 3600, hero.SecondsUntilFullEnergy, mission.RemainingTime, hero.SecondsUntilFullSkillPoints },
                ids.Select(id => EtceteraAndroid.Scheduled[id].secondsFromNow));
            Assert.Equal(4, EtceteraAndroid.Scheduled.Count);

            Game.Root<IUserSettings>().EnergyNotif = false;
            PlayerLoop.Pause(false);
            PlayerLoop.Pause(true);
            // With the energy reminder off, the second pause leaves three: the first pause's ids
            // are gone, and the energy slot reads 0.
            Assert.Equal(3, EtceteraAndroid.Scheduled.Count);
            Assert.DoesNotContain(ids[0], EtceteraAndroid.Scheduled.Keys);
            Assert.Equal(0, PlayerPrefs.GetInt("Notif_1"));
        }
    }
}
