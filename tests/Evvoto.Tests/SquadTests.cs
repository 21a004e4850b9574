using System.Linq;
using Evvoto.Framework;
using Evvoto.KittensTwo;
using UnityEngine;
using Xunit;

namespace Evvoto.Tests
{
    public class SquadTests
    {
        // A new game at Home (its first tutorial left open over it), with the squad opened from the menu.
        static SquadView OpenSquad(params uint[] tutorialsDone)
        {
            Game.NewDataFolder();
            Game.Start(10f);
            foreach (uint tutorial in tutorialsDone)
            {
                Game.Root<ITutorials>().FinishedTutorial(tutorial / 100, tutorial % 100);
            }
            Newest<MenuView>().OpenSquad();
            PlayerLoop.Run(1f);
            return Newest<SquadView>();
        }

        static T Newest<T>() where T : Object
        {
            return Object.FindObjectsOfType<T>().Last();
        }

        static T Def<T>(int code) where T : GameEntityDef
        {
            return Game.Root<IDefinitionsContainer>().DefinitionWithCode<T>(code);
        }

        static void Tap(System.Action tap)
        {
            tap();
            PlayerLoop.Run(1f);
        }

        [Fact]
        public void SquadListsThePlayableKittensAndClosingSavesTheGame()
        {
            SquadView squad = OpenSquad();
            string save = System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, "GameData.txt");
            System.IO.File.Delete(save);

            Assert.Equal(30, Object.FindObjectsOfType<SquadKittenCell>().Length);
            Tap(squad.FilterRanks);
            Assert.Equal(15, Object.FindObjectsOfType<SquadRankCell>().Length);
            Tap(squad.Close);

            Assert.Empty(Object.FindObjectsOfType<SquadView>());
            Assert.True(System.IO.File.Exists(save));
        }

        [Fact]
        public void KittenWithEnoughTreatsIsUnlockedForTreatsAndCoins()
        {
            SquadView squad = OpenSquad();
            KittenDef pepper = Def<KittenDef>(4);
            Game.Root<IInventory>().AddTreatsForKitten(pepper, 12);
            Tap(squad.OnHeroUpdated);

            Tap(Object.FindObjectsOfType<SmallKittenHudView>().First(h => h.KittenInfo.Definition.Code == 4).OnInteract);
            Tap(Newest<ConfirmUnlockView>().Unlock);

            Assert.True(Game.Root<IHero>().HasUnlockedKittenWithType(pepper));
            Assert.Equal(2u, Game.Root<IInventory>().NumberOfTreatsForKitten(pepper));
            Assert.Equal(1500u, Game.Root<IBank>().Coins);
            Assert.Single(Object.FindObjectsOfType<KittenUnlockView>());
        }
    }
}
