/*
 * Checks what a fresh game sends to Unity Analytics and to the Facebook SDK, by reading the lists
 * of recorded events and calls.
 */
using Facebook.Unity;
using UnityEngine.Analytics;
using Xunit;

namespace Evvoto.Tests
{
    public class ServicesTests
    {
        [Fact]
        public void FinishedTutorialStepOfANewGameReachesUnityAnalytics()
        {
            // The event list is shared across tests, so it is emptied before the game starts.
            Analytics.Events.Clear();
            Game.NewDataFolder();
            Game.Start(10f);

            Assert.Equal(new[] { "FinishTutorial {\"Code\":1,\"Step\":1}" }, Analytics.Events);
        }

        [Fact]
        public void HomeStartsFacebookOnceAndReportsEachActivation()
        {
            Game.NewDataFolder();
            Game.Start(10f);
            // Clearing between the two starts keeps only the second start's calls: ActivateApp,
            // with no other call.
            FB.Calls.Clear();
            Game.Start(10f);

            Assert.True(FB.IsInitialized);
            Assert.Equal(new[] { "ActivateApp" }, FB.Calls);
        }
    }
}
