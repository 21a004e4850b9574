using System.Collections.Generic;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    /// <summary>
    /// Fills the progress of a new game from the starting values in Constants: a hero with full
    /// energy and skill points and one kitten, the starting coins and catnip, the merchant's timers,
    /// and a world standing on the first location of the first region.
    /// </summary>
    public class InitialGameProgressBuilder : IInitialGameProgressBuilder
    {
        // The tutorials give kittens 1 and 3 and the means to unlock 4 and to evolve 2, the kitten
        // that the player starts with.
        private const int CONST_StartingKittenCode = 2;

        [Inject]
        public IEntitiesFactory EntitiesFactory { get; set; }

        [Inject]
        public IDefinitionsContainer DefinitionsContainer { get; set; }

        public void BuildInitialGameProgress(IKTGameProgress gp)
        {
            BuildHero(gp);
            BuildBank(gp);
            BuildMerchant(gp);
            BuildWorld(gp);
        }

        public void BuildHero(IKTGameProgress gp)
        {
            IHero hero = gp.Hero;
            hero.ConfigureEnergy(Constants.Hero.MaxEnergy, Constants.Hero.SecondsToRegenerateEnergy);
            hero.ConfigureDailyQuestsReset(Constants.Hero.SecondsToQuestReset);
            hero.ConfigureSkillPoints(Constants.Hero.MaxSkillPoints, Constants.Hero.SecondsToRegenerateSkillPoints);

            IKitten kitten = EntitiesFactory.CreateEntity<IKitten, KittenDef>(CONST_StartingKittenCode);
            kitten.EvolutionLevel = (uint)kitten.Definition.Rarity;
            kitten.PromotionLevel = 1;
            kitten.Level = 1;
            hero.AddUnlockedKitten(kitten);
        }

        public void BuildBank(IKTGameProgress gp)
        {
            gp.Bank.AddCoins(Constants.Hero.StartingCoins);
            gp.Bank.AddCatnip(Constants.Hero.StartingCatnip);
        }

        public void BuildMerchant(IKTGameProgress gp)
        {
            gp.Merchant.SetSecondsToRestockTreats(Constants.Merchant.SecondsToRestock);
            gp.Merchant.SetSecondsToDeployDailyReward(Constants.Merchant.SecondsToDeployDailyReward);
        }

        public void BuildWorld(IKTGameProgress gp)
        {
            List<RegionDef> regions = DefinitionsContainer.AllDefinitions<RegionDef>();
            regions.Sort();
            ILocation location = EntitiesFactory.CreateEntity<ILocation, LocationDef>(regions[0].FirstLocation);
            gp.World.AddLocation(location);
            gp.World.CurrentLocation = location;
        }
    }
}
