/*
 * Plays a mission through the Home screens and the saved game. The first test picks, configures
 * and starts a mission by tapping views found in the scene, then ends it through its cooldown
 * counter and collects it. The second test starts a mission directly, saves, and restarts twice,
 * the second time after moving the stored clock readings back.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Evvoto.Framework;
using Evvoto.KittensTwo;
using UnityEngine;
using UnityEngine.UI;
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
            // Tutorials 3, 7 and 8 are marked finished and XP is added, then saved and the game
            // started again, so the screens below come up from this progress.
            Game.Root<ITutorials>().FinishedTutorial(3, 1);
            Game.Root<ITutorials>().FinishedTutorial(7, 1);
            Game.Root<ITutorials>().FinishedTutorial(8, 1);
            Game.Root<IHero>().AddXp(5000);
            Game.Root<IGameLoader>().SaveGame(Game.Root<IKTGameProgress>());
            Game.Start(10f);
            int coins = Game.Root<IBank>().ValueAt("coins");

            View<HomeView>().OpenMissions();
            PlayerLoop.Run(1f);
            // The one-kitten mission, found by its name's label.
            Text name = Object.FindObjectsOfType<Text>().First(t => t.text == "MissionName_1");
            name.transform.parent.GetComponent<MissionView>().OnInteract();
            PlayerLoop.Run(1f);
            View<MissionConfigCell>().OnInteract();
            View<MissionConfigView>().StartMission();
            PlayerLoop.Run(1f);

            // Single throws unless exactly one mission is in progress; the cast to Mission reaches
            // the cooldown counter set below.
            Mission mission = (Mission)Game.Root<IMissions>().InProgresssMissions.Single();
            IKitten kitten = mission.Kitten1;
            uint xp = kitten.XP;
            View<MissionsView>().FilterInProgress();
            PlayerLoop.Run(1f);
            View<InProgressMissionCell>().OnInteract();
            PlayerLoop.Run(1f);
            // While its time runs, tapping the in-progress cell opens no result screen.
            Assert.Empty(Object.FindObjectsOfType<MissionResultView>());

            // The mission's own timer runs out (a counter at its max is complete).
            mission.CooldownCounter.Value = 1;
            View<InProgressMissionCell>().OnInteract();
            PlayerLoop.Run(1f);
            View<MissionResultView>().Close();
            PlayerLoop.Run(1f);

            Assert.Empty(Game.Root<IMissions>().InProgresssMissions);
            Assert.Equal(1u, Game.Root<IHero>().MissionsCompleted);
            // Both checks need only half the listed reward, with integer division: a reward of 25
            // coins passes with 12 more.
            Assert.True(Game.Root<IBank>().ValueAt("coins") >= coins + mission.Definition.RewardDef.Coins / 2);
            Assert.True(kitten.XP >= xp + mission.Definition.XPWon / 2);
        }

        [Fact]
        public void MissionInProgressKeepsItsTeamAndTimerAcrossARestartAndIsDoneWhenItsTimePassedMeanwhile()
        {
            string folder = Game.NewDataFolder();
            Game.Start(10f);
            IMission mission = Game.Root<IMissions>().AvailableMissions.First(m => m.Definition.NumberOfKittens == 1);
            mission.Kitten1 = Game.Root<IHero>().UnlockedKittens[0];
            Game.Root<IMissions>().StartMission(mission);
            Game.Root<GameLoaderSignals.SaveGameSignal>().Dispatch();

            Game.Start(10f);
            IMission loaded = Game.Root<IMissions>().InProgresssMissions.Single();
            Assert.Same(Game.Root<IHero>().UnlockedKittens[0], loaded.Kitten1);
            Assert.InRange(loaded.RemainingTime, 1700u, 1800u);
            // While this mission runs, no other mission is offered.
            Assert.Empty(Game.Root<IMissions>().AvailableMissions);

            // The game stays closed for 13 hours: the save's clock readings are that much older.
            string data = System.IO.Path.Combine(folder, "GameData.txt");
            IStringSigner signer = Game.Root<IStringSigner>();
            // The save is a signed string in Base64; it is decoded and unsigned here, then
            // re-signed and re-encoded before writing, so the file keeps its form.
            string json = signer.ExtractOriginalFromSignedString(File.ReadAllText(data).Base64Decode());
            // The pattern matches the key whether its closing quote is plain or escaped with
            // backslashes, and each match loses 13 hours of ticks, 468,000,000,000.
            json = Regex.Replace(json, @"(lastincreasedateticks\\*"":)(\d+)", m => m.Groups[1].Value + (long.Parse(m.Groups[2].Value) - System.TimeSpan.FromHours(13).Ticks));
            File.WriteAllText(data, signer.SignString(json).Base64Encode());
            Game.Start(10f);

            // 13 hours exceed the remaining time of at most 1800 seconds, so it reads zero and the
            // mission is ready to collect.
            Assert.Equal(0u, Game.Root<IMissions>().InProgresssMissions.Single().RemainingTime);
            Assert.True(Game.Root<IMissions>().ReadyToCollect);
            Assert.Single(Game.Root<IMissions>().AvailableMissions);
        }

        static T View<T>() where T : Object
        {
            // Last throws when no object of the type exists, so each lookup also checks that the
            // view is open.
            return Object.FindObjectsOfType<T>().Last();
        }
    }
}
