/*
 * Declares the player's hero: name, skill points and energy that refill over time, unlocked
 * kittens and breads, collected quests, the adventure team, level and XP, and daily counters.
 */
using System.Collections.Generic;

namespace Evvoto.KittensTwo {
    public interface IHero {

        string Name { get; set; }

        uint SkillPoints { get; set; }
        uint MaxSkillPoints { get; }
        uint SecondsUntilNextSkillPoint { get; }
        uint SecondsUntilFullSkillPoints { get; }
        /// <summary>
        /// Takes the skill point maximum and the interval in seconds between increases.
        /// </summary>
        void ConfigureSkillPoints(uint max, uint increaseInSeconds);


        bool HasUnlockedKittenWithType(KittenDef def);
        List<IKitten> UnlockedKittens { get; }
        void AddUnlockedKitten(IKitten k);
        IKitten KittenWithInfo(IKittenInfo k);




        /// <summary>
        /// Takes only a reset interval in seconds, with no maximum.
        /// </summary>
        void ConfigureDailyQuestsReset(uint increaseInSeconds);

        List<IQuest> CollectedQuests { get; }
        void AddCollectedQuest(IQuest q);
        bool HasCollectedQuest(QuestDef questDef);





        /// <summary>
        /// Breads are identified by plain uint values.
        /// </summary>
        List<uint> UnlockedBreads { get; }
        void AddUnlockedBread(uint bread);
        bool HasUnlockedBread(uint bread);

        ITeam AdventureTeam { get; }

        uint Level { get; }

        uint Energy { get; }
        void IncreaseMaxEnergy(uint points);
        uint MaxEnergy { get; }
        void AddEnergy(uint ammount);
        void UseEnergy(uint ammount);
        uint SecondsUntilNextEnergyPoint { get; }
        uint SecondsUntilFullEnergy { get; }
        /// <summary>
        /// Like ConfigureSkillPoints, takes a maximum and the number of seconds between increases.
        /// </summary>
        void ConfigureEnergy(uint max, uint secondsToIncrease);




        uint XP { get; }
        void AddXp(uint ammount);
        uint XpNeededForNextLevel { get; }
        uint XpForNextLevel {get;}


        bool HasLeveledUp { get; set ;}


        uint BattlesWonThisDay { get; set; }
        uint MissionsCompletedThisDay { get; set; }
        uint MissionsCompleted { get; set; }
    }

}
