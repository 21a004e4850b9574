/*
 * Pays a quest's reward into the bank, the hero's energy and the inventory, records the quest as
 * collected on the hero, signals that collection finished and logs an analytics event with the
 * quest code and hero level.
 */
using strange.extensions.command.impl;
using Evvoto.Framework;
using System.Collections.Generic;

namespace Evvoto.KittensTwo
{
    public class CollectQuestCommand : Command
    {
        #region Injected properties
        [Inject]
        public QuestDef QuestDef { get; set; }

        [Inject]
        public IBank Bank { get; set; }

        [Inject]
        public IHero Hero { get; set; }

        [Inject]
        public IInventory Inventory { get; set; }

        [Inject]
        public IEntitiesFactory EntitiesFactory { get; set; }

        [Inject]
        public QuestsViewSignals.CollectQuestFinished CollectQuestFinishedSignal { get; set; }

        [Inject]
        public IAnalyticsHub AnalyticsHub { get; set; }
        #endregion

        public override void Execute()
        {
            IReward rewardsDef = EntitiesFactory.CreateEntity<IReward, RewardDef>(QuestDef.RewardDef);

            Bank.AddCoins(rewardsDef.Coins);
            Bank.AddCatnip(rewardsDef.Catnip);
            Hero.AddEnergy(rewardsDef.Energy);

            foreach (ILoot l in rewardsDef.Loots)
                Inventory.AddLoot(l);

            // A new quest entity is built from the definition only to be stored in the hero's
            // collected list.
            IQuest quest = EntitiesFactory.CreateEntity<IQuest, QuestDef>(QuestDef);

            Hero.AddCollectedQuest(quest);

            CollectQuestFinishedSignal.Dispatch();

            // The hero level sent here is read after the reward has been applied.
            AnalyticsHub.NewEvent("CompleteQuest", new Dictionary<string, object>() {
                {"QuestId", QuestDef.Code},
                {"HeroLevel", Hero.Level}
            });
        }

    }
}
