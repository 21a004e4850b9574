using System.Linq;
using Evvoto.Framework;
using Evvoto.KittensTwo;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Evvoto.Tests
{
    public class CampaignTests
    {
        // A saved game with tutorial 1_1 done: its start goes from Home on to the region map.
        static void StartOnMap()
        {
            Game.NewDataFolder();
            Game.Start(10f);
            Game.Root<IGameLoader>().SaveGame(Game.Root<IKTGameProgress>());
            Game.Start(10f);
        }

        static T View<T>() where T : Object
        {
            return Object.FindObjectsOfType<T>().LastOrDefault();
        }

        [Fact]
        public void MapLoadsTheCurrentRegionAndItsCurrentLocationOpensItsInfo()
        {
            StartOnMap();
            Assert.Equal("Region", SceneManager.GetActiveScene().name);
            Assert.NotNull(View<NodesPathGenerator>());
            Assert.NotNull(GameObject.Find("Region 2D"));
            Assert.NotNull(View<Tutorial_3_1_View>());

            View<RegionView>().CurrentLocationTapped();
            PlayerLoop.Run(1f);

            LocationInfoView info = View<LocationInfoView>();
            Assert.Equal(70001, info.LocationDef.Code);
            Assert.Equal(info.LocationDef.Enemies.Count, info.GetComponentsInChildren<SmallKittenHudView>().Count(h => h.Visible));
            Assert.Null(View<Tutorial_3_1_View>());
            Assert.NotNull(View<Tutorial_3_2_View>());
        }

        [Fact]
        public void TeamIsChangedByTappingKittensAndConfirmingOpensTheBattle()
        {
            StartOnMap();
            View<RegionView>().CurrentLocationTapped();
            PlayerLoop.Run(1f);
            View<LocationInfoView>().Play();
            PlayerLoop.Run(1f);
            ConfigureTeamView team = View<ConfigureTeamView>();
            ITeam adventureTeam = Game.Root<IHero>().AdventureTeam;
            Assert.Single(adventureTeam.AllKittens);

            team.GetComponentsInChildren<SmallKittenHudView>().First(h => h.Visible).OnInteract();
            Assert.Empty(adventureTeam.AllKittens);
            team.GetComponentsInChildren<SmallKittenHudView>().First(h => h.Visible).OnInteract();
            Assert.Single(adventureTeam.AllKittens);
            PlayerLoop.Run(0.5f);
            Assert.NotNull(GameObject.Find("Player Kitten " + adventureTeam.AllKittens[0].GUID));

            team.Confirm();
            PlayerLoop.Run(2f);
            Assert.Equal("Battle", SceneManager.GetActiveScene().name);
        }
    }
}
