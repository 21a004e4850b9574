/*
 * Drives the booted program frame by frame through whole battles and checks the results. Each test
 * starts from a fresh data folder, so no state carries over between tests. It reaches a battle
 * either through the first-run tutorials or through a save that BattleFromTheMap builds. It then
 * calls view handlers as taps would and asserts on scene, energy, currencies, tutorials and
 * rewards. Until and Dismiss pace every step on simulated time. Battle reads the battle service
 * from the battle scene's own context, not from the root one.
 */
using System;
using System.Linq;
using Evvoto.Framework;
using Evvoto.KittensTwo;
using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Evvoto.Tests
{
    public class BattleTests
    {
        // Runs frames until a view of that type is active (the newest) and half a second more, as
        // the host does before a tap, or fails after the time.
        static T Until<T>(float seconds = 120f) where T : MonoBehaviour
        {
            // The loop advances by PlayerLoop.FrameTime per frame, so seconds counts simulated
            // time, not wall time; with the default 120 the view has two simulated minutes to
            // appear.
            for (float t = 0f; t < seconds; t += PlayerLoop.FrameTime)
            {
                // The last object returned is taken as the newest view; it is null while none
                // exists yet.
                T view = UnityEngine.Object.FindObjectsOfType<T>().LastOrDefault();
                if (view != null)
                {
                    // The extra half second runs only once the view is found, so it can finish
                    // opening before the caller taps it.
                    PlayerLoop.Run(0.5f);
                    return view;
                }
                PlayerLoop.RunFrame();
            }
            throw new TimeoutException(typeof(T).Name + " did not open");
        }

        // Taps a view's dismiss until it is gone (some ignore taps for their first second).
        static void Dismiss(MonoBehaviour view, Action tap)
        {
            // At most 20 taps half a second apart, ten simulated seconds in all, so a view that
            // never closes cannot hang the test. The null check uses Unity's equality, under which
            // a destroyed object compares equal to null.
            for (int i = 0; i < 20 && view != null && view.isActiveAndEnabled; i++)
            {
                tap();
                PlayerLoop.Run(0.5f);
            }
        }

        // A saved game past the first battle (tutorials 1_1 and 2_x done), started on the map;
        // the team's one kitten at the given level, then the current location's team screen
        // confirmed: the battle opens.
        static BattleView BattleFromTheMap(uint kittenLevel)
        {
            // A fresh folder first, so the save written below is the only one in it.
            Game.NewDataFolder();
            Game.Start(10f);
            // Steps 1 to 5 of chapter 2 are the same steps the first-battle test expects to be
            // finished after that battle.
            foreach (uint step in new uint[] { 1, 2, 3, 4, 5 })
            {
                Game.Root<ITutorials>().FinishedTutorial(2, step);
            }
            Game.Root<IHero>().AddXp(19000);
            // Only the first unlocked kitten's level is set; callers pass 1, 9 or 15 to make the
            // battle easy to lose or to win.
            Game.Root<IHero>().UnlockedKittens[0].Level = kittenLevel;
            // Saving and then starting again makes the second start run from this progress, so the
            // changes above survive the restart.
            Game.Root<IGameLoader>().SaveGame(Game.Root<IKTGameProgress>());
            Game.Start(10f);
            Until<RegionView>();
            // Map nodes are named by location code, so this taps the node of location 70001.
            PlayerLoop.Click(GameObject.Find("70001"));
            Until<LocationInfoView>().Play();
            Until<ConfigureTeamView>().Confirm();
            return Until<BattleView>();
        }

        static IBattle Battle()
        {
            // IBattle is read from the injection binder of the context under BattleContextView,
            // not through Game.Root.
            return ((MVCSContext)Until<BattleContextView>().context).injectionBinder.GetInstance<IBattle>();
        }

        [Fact]
        public void FirstBattleWithItsTutorialsUnlocksTwoKittensAndGoesOnToTheMap()
        {
            Game.NewDataFolder();
            Game.Start(10f);
            // Skipping tutorial 1_1 leads straight into the first battle and its chapter 2
            // tutorials.
            Until<Tutorial_1_1_View>().Skip();

            Until<Tutorial_2_1_View>();
            // Tutorial 2_1 pauses the game, so the time scale is 0 while it shows.
            Assert.Equal(0f, Time.timeScale);
            // Triggering the ultimate from the HUD is what moves tutorial 2_1 on to 2_2.
            Until<PlayerKittenHudView>().OnTriggerUltimate();
            Tutorial_2_2_View tutorial = Until<Tutorial_2_2_View>();
            Dismiss(tutorial, tutorial.Close);
            // Two unlock screens come one after another, one for each kitten beyond kitten 1 in
            // the final check.
            for (int i = 0; i < 2; i++)
            {
                KittenUnlockView unlock = Until<KittenUnlockView>();
                Dismiss(unlock, unlock.Close);
            }
            VictoryView victory = Until<VictoryView>();
            Dismiss(victory, victory.Close);
            PlayerLoop.Run(1f);

            Assert.Equal("Region", SceneManager.GetActiveScene().name);
            Assert.Equal(new[] { 1, 2, 3 }, Game.Root<IHero>().UnlockedKittens.Select(k => k.Definition.Code).OrderBy(c => c));
            Assert.All(new uint[] { 1, 2, 3, 4, 5 }, step => Assert.True(Game.Root<ITutorials>().HasFinishedTutorial(2, step)));
            // The coin total is compared exactly, so any change to the starting coins or to the
            // first battle's reward changes it.
            Assert.Equal(2050, Game.Root<IBank>().ValueAt("coins"));
        }
    

        [Fact]
        public void EscapingTheFirstBattleLosesItCostsOneEnergyAndGoesBack()
        {
            Game.NewDataFolder();
            Game.Start(10f);
            // Energy is read before the battle, so the cost of the loss can be checked as a
            // difference.
            uint energy = Game.Root<IHero>().Energy;
            Until<Tutorial_1_1_View>().Skip();

            BattleView battle = Until<BattleView>();
            PlayerLoop.Run(5f);
            battle.OpenPause();
            Until<PauseView>().Escape();
            // The defeat screen gets 20 simulated seconds, not the default 120.
            DefeatedView defeated = Until<DefeatedView>(20f);
            // After escaping from the paused game, the time scale is back to 1.
            Assert.Equal(1f, Time.timeScale);
            Dismiss(defeated, defeated.Close);
            PlayerLoop.Run(1f);

            Assert.Equal(energy - 1, Game.Root<IHero>().Energy);
            Assert.NotEqual("Battle", SceneManager.GetActiveScene().name);
            // An escaped first battle leaves chapter 2 step 1 unfinished.
            Assert.False(Game.Root<ITutorials>().HasFinishedTutorial(2, 1));
        }
    

        [Fact]
        public void AutoModeKeepsThePlayerKittensUltimatesOnAndUsesThem()
        {
            BattleFromTheMap(9).ToggleAuto();
            IBattle battle = Battle();
            int ultimates = 0;
            // Only ultimates by the player's own kittens are counted; any other kitten raising the
            // signal adds 0.
            Game.Root<BattleSignals.KittenPerformedUltimateAttack>().AddListener(k => ultimates += battle.PlayerTeam.Kittens.Contains(k) ? 1 : 0);

            // At most 60 one-second steps, stopping at the first counted ultimate, so the count is
            // 1 unless two land in the same second.
            for (float t = 0f; t < 60f && ultimates == 0; t += 1f)
            {
                PlayerLoop.Run(1f);
            }

            // Auto mode keeps IsUltimateAttackEnabledForever set on every player kitten.
            Assert.All(battle.PlayerTeam.Kittens, k => Assert.True(k.IsUltimateAttackEnabledForever));
            Assert.Equal(1, ultimates);
        }

        [Fact]
        public void WonBattleOpensItsChestThenPaysItsRewardsAndUnlocksTheNextLocation()
        {
            // At level 15 the kitten won all of 250 tries; at level 9 it lost about one battle in 70.
            BattleFromTheMap(15).ToggleAuto();
            // The battle begins at full hit points, the passive skill's included.
            Assert.All(Battle().PlayerTeam.Kittens, k => Assert.Equal(k.TotalHitPoints, k.HitPoints));
            IHero hero = Game.Root<IHero>();
            // Baselines for the reward differences checked after the win.
            uint energy = hero.Energy, xp = hero.XP;
            int coins = Game.Root<IBank>().ValueAt("coins"), catnip = Game.Root<IBank>().ValueAt("catnip");
            IKitten kitten = hero.UnlockedKittens[0];
            uint kittenXp = kitten.XP;

            // The chest is awaited before the victory screen, so their order is part of what the
            // test checks.
            Until<TreasureChestBattle>();
            VictoryView victory = Until<VictoryView>();
            Dismiss(victory, victory.Close);
            PlayerLoop.Run(1f);

            Assert.Equal("Region", SceneManager.GetActiveScene().name);
            Assert.True(Game.Root<IWorld>().HasUnlockedLocationWithCode(70001));
            Assert.Equal(70002, Game.Root<IWorld>().CurrentLocation.Code);
            // A win costs the location's 3 energy, while a loss costs 1 (see the timed-out test).
            Assert.Equal(energy - 3, hero.Energy);
            Assert.Equal(xp + 100, hero.XP);
            Assert.Equal(kittenXp + 111, kitten.XP);
            Assert.Equal(1u, hero.BattlesWonThisDay);
            // The chest gives treats, or else 50 to 100 coins or 1 to 3 catnip and counts a miss.
            int chestCoins = Game.Root<IBank>().ValueAt("coins") - coins - 100;
            int chestCatnip = Game.Root<IBank>().ValueAt("catnip") - catnip;
            bool missed = Game.Root<IWorld>().CurrentRegion.ChestsOpenedWithoutTreats == 1;
            // && binds tighter than ||, so a miss allows either 50..100 coins with no catnip or
            // 1..3 catnip with no coins; without a miss the chest gave neither currency.
            Assert.True(missed ? chestCoins >= 50 && chestCoins <= 100 && chestCatnip == 0 || chestCoins == 0 && chestCatnip >= 1 && chestCatnip <= 3
                : chestCoins == 0 && chestCatnip == 0);
        }

        [Fact]
        public void BattleWhoseTimeRunsOutIsLostAsTimedOut()
        {
            BattleFromTheMap(1);
            // With the clock cut to three seconds, the battle ends on time.
            Battle().RemainingTime = System.TimeSpan.FromSeconds(3);

            // Energy is read after the battle has started, so the difference below is only the
            // loss's cost.
            uint energy = Game.Root<IHero>().Energy;

            DefeatedView defeated = Until<DefeatedView>(30f);

            // A loss costs one energy, whatever the location's cost (3 here).
            Assert.Equal(energy - 1, Game.Root<IHero>().Energy);

            // The loss reason shows in a Text child whose text is exactly TimeOut.
            Assert.Contains("TimeOut", defeated.GetComponentsInChildren<UnityEngine.UI.Text>().Select(t => t.text));
        }
    }
}
