using System.Linq;
using Evvoto.Framework;
using Evvoto.KittensTwo;
using UnityEngine;
using Xunit;

namespace Evvoto.Tests
{
    public class MissionsTests
    {
        [Fact]
        public void MissionStartedFromHomeIsCollectedWhenItsTimeIsUpAndPaysItsTeam()
        {
            Game.NewDataFolder();
            Game.Start(10f);
            Game.Root<ITutorials>().FinishedTutorial(3, 1);
            Game.Root<ITutorials>().FinishedTutorial(7, 1);
            Game.Root<ITutorials>().FinishedTutorial(8, 1);
            Game.Root<IHero>().AddXp(5000);
            Game.Root<IGameLoader>().SaveGame(Game.Root<IKTGameProgress>());
            Game.Start(10f);
            int coins = Game.Root<IBank>().ValueAt("coins");

            View<HomeView>().OpenMissions();
            PlayerLoop.Run(1f);
            Object.FindObjectsOfType<MissionView>().First().OnInteract();
            PlayerLoop.Run(1f);
            View<MissionConfigCell>().OnInteract();
            View<MissionConfigView>().StartMission();
            PlayerLoop.Run(1f);

            Mission mission = (Mission)Game.Root<IMissions>().InProgresssMissions.Single();
            IKitten kitten = mission.Kitten1;
            uint xp = kitten.XP;
            View<MissionsView>().FilterInProgress();
            PlayerLoop.Run(1f);
            View<InProgressMissionCell>().OnInteract();
            PlayerLoop.Run(1f);
            Assert.Empty(Object.FindObjectsOfType<MissionResultView>());

            // The mission's own timer runs out (a counter at its max is complete).
            mission.CooldownCounter.Value = 1;
            View<InProgressMissionCell>().OnInteract();
            PlayerLoop.Run(1f);
            View<MissionResultView>().Close();
            PlayerLoop.Run(1f);

            Assert.Empty(Game.Root<IMissions>().InProgresssMissions);
            Assert.Equal(1u, Game.Root<IHero>().MissionsCompleted);
            Assert.True(Game.Root<IBank>().ValueAt("coins") >= coins + mission.Definition.RewardDef.Coins / 2);
            Assert.True(kitten.XP >= xp + mission.Definition.XPWon / 2);
        }

        static T View<T>() where T : Object
        {
            return Object.FindObjectsOfType<T>().Last();
        }
    }
}
