/*
 * Exercises the region map, team setup, tutorials and hero and kitten progress. StartOnMap makes a
 * save right after the first start, so the second start lands on the map. Changes made in code to
 * the world or the hero show on the map only after ReenterMap, which goes Home and back so the map
 * sets itself up again. View returns the newest object of a type or null, and many tests assert
 * that null to show a view has closed or never opened.
 */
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
            // The first Start created the game; saving it here makes the second Start load it.
            Game.Root<IGameLoader>().SaveGame(Game.Root<IKTGameProgress>());
            Game.Start(10f);
        }

        // Home and back to the map, as the player goes: the map's start runs again.
        static void ReenterMap()
        {
            View<RegionView>().HomeTapped();
            // Three seconds cover the scene change to Home; the half second after
            // OpenAdventureMode is all the time tests then give the map.
            PlayerLoop.Run(3f);
            View<HomeView>().OpenAdventureMode();
            PlayerLoop.Run(0.5f);
        }

        /// <summary>
        /// Reports the machine's current time plus 20 hours on every read, so it keeps moving with
        /// the real clock.
        /// </summary>
        class TwentyHoursLater : IUnbiasedTime
        {
            public System.DateTime Now
            {
                get { return System.DateTime.Now.AddHours(20); }
            }
        }

        // A tap on the current location's node on the map.
        static void TapCurrentLocation()
        {
            // Nodes are named by location code, so this finds the node of whatever location is
            // current.
            PlayerLoop.Click(GameObject.Find(Game.Root<IWorld>().CurrentLocation.Code.ToString()));
        }

        static T View<T>() where T : Object
        {
            // Null when none exists, unlike MerchantTests.Top, whose Last throws.
            return Object.FindObjectsOfType<T>().LastOrDefault();
        }

        [Fact]
        public void MapLoadsTheCurrentRegionWithItsNodesAndAnUnlockedNodeOpensItsLocationInfo()
        {
            StartOnMap();
            Assert.Equal("Region", SceneManager.GetActiveScene().name);
            Assert.NotNull(View<NodesPathGenerator>());
            Assert.NotNull(GameObject.Find("Region 2D"));
            // Tutorial 3_1 is already showing when the map first opens in this save.
            Assert.NotNull(View<Tutorial_3_1_View>());

            NodeInfoView[] nodes = Object.FindObjectsOfType<NodeInfoView>();
            // In this save the map has only these two nodes; 70001 is unlocked and 70002 is
            // locked.
            Assert.Equal(new uint[] { 70001, 70002 }, nodes.Select(n => n.LocationCode).OrderBy(c => c));

            // A tap on a locked location's node does nothing.
            PlayerLoop.Click(GameObject.Find("70002"));
            PlayerLoop.Run(1f);
            Assert.Null(View<LocationInfoView>());
            PlayerLoop.Click(nodes.Single(n => n.LocationCode == 70001).gameObject);
            PlayerLoop.Run(1f);

            LocationInfoView info = View<LocationInfoView>();
            Assert.Equal(70001, info.LocationDef.Code);
            // Each enemy of the location gets one visible small HUD, so the visible count equals
            // the enemy count.
            Assert.Equal(info.LocationDef.Enemies.Count, info.GetComponentsInChildren<SmallKittenHudView>().Count(h => h.Visible));
            // Opening the location info moves tutorial 3_1 on to 3_2.
            Assert.Null(View<Tutorial_3_1_View>());
            Assert.NotNull(View<Tutorial_3_2_View>());
        }

        [Fact]
        public void TeamIsChangedByTappingKittensAndConfirmingOpensTheBattle()
        {
            StartOnMap();
            TapCurrentLocation();
            PlayerLoop.Run(1f);
            View<LocationInfoView>().Play();
            PlayerLoop.Run(1f);
            ConfigureTeamView team = View<ConfigureTeamView>();
            ITeam adventureTeam = Game.Root<IHero>().AdventureTeam;
            // The save starts with one kitten in the adventure team.
            Assert.Single(adventureTeam.AllKittens);

            // OnInteract on the first visible HUD toggles membership: the team count goes 1, 0, 1.
            team.GetComponentsInChildren<SmallKittenHudView>().First(h => h.Visible).OnInteract();
            Assert.Empty(adventureTeam.AllKittens);
            team.GetComponentsInChildren<SmallKittenHudView>().First(h => h.Visible).OnInteract();
            Assert.Single(adventureTeam.AllKittens);
            // Half a second lets the team screen create the kitten's object, named after its GUID.
            PlayerLoop.Run(0.5f);
            Assert.NotNull(GameObject.Find("Player Kitten " + adventureTeam.AllKittens[0].GUID));

            team.Confirm();
            // Two seconds cover loading the battle scene.
            PlayerLoop.Run(2f);
            Assert.Equal("Battle", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void HeroLevelUpShowsOnTheNextEntryToTheMapOnce()
        {
            StartOnMap();
            IHero hero = Game.Root<IHero>();
            // 50 XP takes a new hero to level 2 and sets the flag at once, but the popup waits for
            // the map's next start.
            hero.AddXp(50);
            Assert.Equal(2u, hero.Level);
            Assert.True(hero.HasLeveledUp);

            View<RegionView>().HomeTapped();
            PlayerLoop.Run(3f);
            Assert.Equal("Home", SceneManager.GetActiveScene().name);
            View<HomeView>().OpenAdventureMode();
            PlayerLoop.Run(0.5f);

            Assert.Equal("Region", SceneManager.GetActiveScene().name);
            HeroUpView heroUp = View<HeroUpView>();
            // The flag clears as soon as the popup opens, so the popup shows only once.
            Assert.False(hero.HasLeveledUp);
            // Times after OpenAdventureMode: the close at 0.5 s is ignored, the close at about 2 s
            // works, matching views that ignore taps at first.
            heroUp.Close();
            PlayerLoop.Run(0.5f);
            Assert.NotNull(View<HeroUpView>());
            PlayerLoop.Run(1f);
            heroUp.Close();
            PlayerLoop.Run(1f);
            Assert.Null(View<HeroUpView>());
        }

        [Fact]
        public void KittenXpStopsAtTheHerosLevelAndHeroXpAtLevelThirty()
        {
            StartOnMap();
            IHero hero = Game.Root<IHero>();
            IKitten kitten = hero.AdventureTeam.AllKittens[0];
            hero.AddXp(50);
            // Kitten XP is capped by the hero's level. At hero level 2 the kitten stops at level 2
            // with XpForNextLevel 0 while 150 is still needed, and a second large grant changes
            // nothing.
            kitten.AddXP(10000);
            Assert.Equal(2u, kitten.Level);
            Assert.Equal(0u, kitten.XpForNextLevel);
            Assert.Equal(150u, kitten.XpNeededForNextLevel);
            kitten.AddXP(10000);
            Assert.Equal(2u, kitten.Level);

            // A million XP stops at level 30.
            hero.AddXp(1000000);
            Assert.Equal(30u, hero.Level);
        }

        [Fact]
        public void EliteLocationUnlockedByAWinHasThreeChancesThatComeBackTwentyHoursAfterTheFirstIsSpent()
        {
            StartOnMap();
            IWorld world = Game.Root<IWorld>();
            // A win marked in code and a reentry unlock the next location, which is the elite one.
            world.LastLocation.IsWon = true;
            ReenterMap();
            ILocation elite = world.CurrentLocation;
            Assert.Equal(70002, elite.Code);
            Assert.True(elite.IsElite);
            TapCurrentLocation();
            PlayerLoop.Run(0.5f);
            // The first BFButton in the info view is taken as its play button.
            BFButton play = View<LocationInfoView>().gameObject.GetComponentInChildren<BFButton>();
            Assert.True(play.IsEnabled);
            Transform info = View<LocationInfoView>().transform;
            Assert.Equal("Location 1-2", info.Find("LocationNameLabel").GetComponent<BFLabel>().Text);
            Assert.Equal("Chances left: 3/3", info.Find("ChancesLabel").GetComponent<BFLabel>().Text);

            // Three uses spend every chance; the play button turns off and the reset countdown
            // runs from the first use.
            elite.DecreaseChancesLeft();
            elite.DecreaseChancesLeft();
            elite.DecreaseChancesLeft();
            PlayerLoop.Run(0.5f);
            Assert.False(play.IsEnabled);
            // 20 hours is 72000 seconds; the lower bound 71990 allows for the frames run since the
            // chances were spent.
            Assert.InRange(elite.SecondsUntilChancesAreReset, 71990u, 72000u);

            ((GameClock)Game.Root<IGameClock>()).UnbiasedTime = new TwentyHoursLater();
            PlayerLoop.Run(0.5f);
            Assert.Equal(3u, elite.ChancesLeft);
            Assert.True(play.IsEnabled);
        }

        [Fact]
        public void WinningARegionsLastLocationTravelsToTheNextRegionOnceTheHeroHasItsLevel()
        {
            StartOnMap();
            IWorld world = Game.Root<IWorld>();
            world.LastLocation.IsWon = true;
            ReenterMap();
            // After the second win the last location is still 70002: the next region waits for the
            // hero's level.
            world.LastLocation.IsWon = true;
            ReenterMap();
            Assert.Equal(70002, world.LastLocation.Code);

            // 50 XP brings the hero to level 2, after which reentry moves to region 120002 at
            // location 70003.
            Game.Root<IHero>().AddXp(50);
            ReenterMap();
            PlayerLoop.Run(0.5f);

            Assert.Equal("Region", SceneManager.GetActiveScene().name);
            Assert.Equal(70003, world.CurrentLocation.Code);
            Assert.Equal(120002, world.CurrentRegion.Code);
            // The old region's map is gone: one generator, named for the new region, with four
            // nodes.
            Assert.Single(Object.FindObjectsOfType<NodesPathGenerator>());
            Assert.Equal("Prefab Instance for Region 120002", View<NodesPathGenerator>().name);
            Assert.Equal(4, Object.FindObjectsOfType<NodeInfoView>().Length);
        }

        [Fact]
        public void TreatChestOfARegionTakesThePlayerToItsFirstLocationDroppingTreats()
        {
            StartOnMap();
            IWorld world = Game.Root<IWorld>();
            world.LastLocation.IsWon = true;
            // After one win the region has a second location, yet the chest below still leads to
            // the first.
            ReenterMap();
            View<RegionView>().HomeTapped();
            PlayerLoop.Run(3f);

            // As the squad and the inventory open it for a kitten short of treats.
            MoreTreatsView moreTreats = Game.Root<IScreen>().Open<MoreTreatsView>();
            // The ITreat comes from the root binder and gets code 2 before the view is filled from
            // it.
            ITreat treat = Game.Root<ITreat>();
            treat.Code = 2;
            moreTreats.UpdateWithKittenTreat(treat);
            PlayerLoop.Run(0.5f);
            // The first chest cell opens straight onto the map scene.
            Object.FindObjectsOfType<ChestCell>()[0].Open();
            PlayerLoop.Run(0.5f);

            Assert.Equal("Region", SceneManager.GetActiveScene().name);
            Assert.Equal(70001, world.CurrentLocation.Code);
        }

        [Fact]
        public void ChapterThreeTutorialsLeadFromTheMapThroughTheTeamToTheSquad()
        {
            StartOnMap();
            Assert.NotNull(View<Tutorial_3_1_View>());
            TapCurrentLocation();
            PlayerLoop.Run(1f);
            // Each step closes one tutorial view and opens the next: 3_1 closes on the node tap,
            // 3_2 on Play, and 3_3 opens with the team screen.
            Assert.Null(View<Tutorial_3_1_View>());
            Assert.NotNull(View<Tutorial_3_2_View>());
            View<LocationInfoView>().Play();
            PlayerLoop.Run(1f);
            Assert.Null(View<Tutorial_3_2_View>());
            Assert.NotNull(View<Tutorial_3_3_View>());
            // The team screen closes without confirming; 3_4 waits for the map's next start and
            // comes with the menu already open.
            View<ConfigureTeamView>().Close();

            ReenterMap();
            Assert.NotNull(View<Tutorial_3_4_View>());
            Assert.True(View<MenuView>().IsOpen);
            // Coins are read before the squad opens during 3_4, which adds 100.
            uint coins = Game.Root<IBank>().Coins;
            View<MenuView>().OpenSquad();
            PlayerLoop.Run(1f);
            Assert.Null(View<Tutorial_3_4_View>());
            Assert.NotNull(View<SquadView>());
            Assert.NotNull(View<Tutorial_3_5_View>());
            Assert.Equal(coins + 100, Game.Root<IBank>().Coins);
        }

        [Fact]
        public void LaterChaptersOpenOnTheMapOnceTheChapterBeforeIsDoneAndAtHomeByHeroLevel()
        {
            StartOnMap();
            ITutorials tutorials = Game.Root<ITutorials>();
            // Steps 2 to 6 of chapter 3 are marked done, leaving step 1; 4_1 still appears on the
            // next map start.
            for (uint step = 2; step <= 6; step++)
            {
                tutorials.FinishedTutorial(3, step);
            }
            ReenterMap();
            Assert.NotNull(View<Tutorial_4_1_View>());
            TapCurrentLocation();
            PlayerLoop.Run(0.5f);
            // A node tap closes 4_1.
            Assert.Null(View<Tutorial_4_1_View>());

            IBank bank = Game.Root<IBank>();
            uint coins = bank.Coins;
            ReenterMap();
            // On the next entry step 4_2 counts as finished and 4_3 shows; the player then holds
            // 10 treats of kitten 4 and has gained that kitten's unlock coins.
            Assert.True(tutorials.HasFinishedTutorial(4, 2));
            Assert.NotNull(View<Tutorial_4_3_View>());
            KittenDef siamese = Game.Root<IDefinitionsContainer>().DefinitionWithCode<KittenDef>(4);
            Assert.Equal(10u, Game.Root<IInventory>().NumberOfTreatsForKitten(siamese));
            Assert.Equal(coins + siamese.CoinsForUnlock, bank.Coins);

            // Only the Home screen is checked after this XP: chapter 7 opens there, chapter 8 does
            // not.
            Game.Root<IHero>().AddXp(5000);
            View<RegionView>().HomeTapped();
            PlayerLoop.Run(3f);
            Assert.NotNull(View<Tutorial_7_1_View>());
            Assert.Null(View<Tutorial_8_1_View>());
        }

        [Fact]
        public void TeamTakesFourKittensTwoAtTheBackThenTheFront()
        {
            StartOnMap();
            IHero hero = Game.Root<IHero>();
            // Adds kittens 2 to 5, five in all with the starting one.
            for (int code = 2; code <= 5; code++)
            {
                hero.AddUnlockedKitten(Game.Root<IEntitiesFactory>().CreateEntity<IKitten, KittenDef>(code));
            }
            TapCurrentLocation();
            PlayerLoop.Run(1f);
            View<LocationInfoView>().Play();
            PlayerLoop.Run(1f);
            ConfigureTeamView team = View<ConfigureTeamView>();
            System.Action<IKitten> tap = k => team.GetComponentsInChildren<SmallKittenHudView>().First(h => h.Visible && h.KittenInfo == k).OnInteract();
            // Single proves exactly one of the five is outside the team, so the team already holds
            // four.
            IKitten fifth = hero.UnlockedKittens.Single(k => !hero.AdventureTeam.HasKittenWithInfo(k));
            IKitten back = hero.AdventureTeam.BackKittens[0];

            // A full team ignores the fifth kitten's tap: still four, without it.
            tap(fifth);
            Assert.Equal(4, hero.AdventureTeam.AllKittens.Count);
            Assert.False(hero.AdventureTeam.HasKittenWithInfo(fifth));
            // Removing a back kitten frees a slot, and the fifth fills the back row, leaving two
            // back and two front.
            tap(back);
            tap(fifth);
            Assert.Equal(2, hero.AdventureTeam.BackKittens.Count);
            Assert.Contains(fifth, hero.AdventureTeam.BackKittens);
            Assert.Equal(2, hero.AdventureTeam.FrontKittens.Count);
        }
    }
}
