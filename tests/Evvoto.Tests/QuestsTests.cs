/*
 * Collects a daily quest from the menu, then checks its reward and that it is open again once the
 * daily reset counter completes.
 */
using System.Linq;
using Evvoto.Framework;
using Evvoto.KittensTwo;
using UnityEngine;
using Xunit;

namespace Evvoto.Tests
{
    public class QuestsTests
    {
        [Fact]
        public void CompletedDailyQuestIsCollectedFromTheMenuAndComesBackAfterTheDailyReset()
        {
            Game.NewDataFolder();
            Game.Start(10f);
            Hero hero = (Hero)Game.Root<IHero>();
            IBank bank = Game.Root<IBank>();
            QuestDef daily = Game.Root<IDefinitionsContainer>().DefinitionWithCode<QuestDef>(2);
            int coins = bank.ValueAt("coins");
            // One battle won this day completes the quest with code 2; the list shows two cells,
            // and the first one is that quest.
            hero.BattlesWonThisDay = 1;

            Object.FindObjectsOfType<MenuView>().Last().OpenQuests();
            PlayerLoop.Run(1f);
            Assert.Equal(2, Object.FindObjectsOfType<QuestCell>().Length);
            Object.FindObjectsOfType<QuestCell>().First().Collect();
            PlayerLoop.Run(1f);

            Assert.Single(Object.FindObjectsOfType<QuestCompleteView>());
            Assert.Single(Object.FindObjectsOfType<QuestCell>());
            Assert.True(hero.HasCollectedQuest(daily));
            // The bank gains exactly the quest's listed coins.
            Assert.Equal(coins + daily.RewardDef.Coins, bank.ValueAt("coins"));

            // A day later (the reset counter's period has passed) the daily quest is open again.
            hero.DailyQuestsResetCounter.Value = 1;
            // Completing the reset counter also clears the collected mark and sets the day's
            // battles back to 0.
            Assert.False(hero.HasCollectedQuest(daily));
            Assert.Equal(0u, hero.BattlesWonThisDay);
        }
    }
}
