using System;
using System.Linq;
using Evvoto.KittensTwo;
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
            for (float t = 0f; t < seconds; t += PlayerLoop.FrameTime)
            {
                T view = UnityEngine.Object.FindObjectsOfType<T>().LastOrDefault();
                if (view != null)
                {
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
            for (int i = 0; i < 20 && view != null && view.isActiveAndEnabled; i++)
            {
                tap();
                PlayerLoop.Run(0.5f);
            }
        }

        [Fact]
        public void FirstBattleWithItsTutorialsUnlocksTwoKittensAndGoesOnToTheMap()
        {
            Game.NewDataFolder();
            Game.Start(10f);
            Until<Tutorial_1_1_View>().Skip();

            Until<Tutorial_2_1_View>();
            Assert.Equal(0f, Time.timeScale);
            Until<PlayerKittenHudView>().OnTriggerUltimate();
            Tutorial_2_2_View tutorial = Until<Tutorial_2_2_View>();
            Dismiss(tutorial, tutorial.Close);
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
            Assert.Equal(2050, Game.Root<IBank>().ValueAt("coins"));
        }
    

        [Fact]
        public void EscapingTheFirstBattleLosesItCostsOneEnergyAndGoesBack()
        {
            Game.NewDataFolder();
            Game.Start(10f);
            uint energy = Game.Root<IHero>().Energy;
            Until<Tutorial_1_1_View>().Skip();

            BattleView battle = Until<BattleView>();
            PlayerLoop.Run(5f);
            battle.OpenPause();
            Until<PauseView>().Escape();
            DefeatedView defeated = Until<DefeatedView>(20f);
            Assert.Equal(1f, Time.timeScale);
            Dismiss(defeated, defeated.Close);
            PlayerLoop.Run(1f);

            Assert.Equal(energy - 1, Game.Root<IHero>().Energy);
            Assert.NotEqual("Battle", SceneManager.GetActiveScene().name);
            Assert.False(Game.Root<ITutorials>().HasFinishedTutorial(2, 1));
        }
    }
}
