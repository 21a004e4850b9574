/*
 * Drives the squad and inventory screens of a new game with taps, then checks what each tap
 * changed in the hero, inventory and bank. Tap runs the player loop after each action, so the next
 * lookup sees the screens it opened or closed. Balances are checked as absolute numbers, so they
 * rest on a new game's starting amounts: the coin checks agree with a start of 2000, since
 * spending 1600 leaves 400.
 */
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
            // Each entry encodes a tutorial as code × 100 + step: 601 finishes tutorial 6 step 1,
            // and 304 finishes tutorial 3 step 4.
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
            // Takes the last match FindObjectsOfType returns; it throws when none exists.
            return Object.FindObjectsOfType<T>().Last();
        }

        static T Def<T>(int code) where T : GameEntityDef
        {
            return Game.Root<IDefinitionsContainer>().DefinitionWithCode<T>(code);
        }

        // The squad row of that kitten.
        static SmallKittenHudView Hud(int code)
        {
            // First throws when no row shows a kitten with that code.
            return Object.FindObjectsOfType<SmallKittenHudView>().First(h => h.KittenInfo.Definition.Code == code);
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
            // The save is deleted first, so its presence after Close shows that Close wrote it.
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
            OpenSquad();
            KittenDef pepper = Def<KittenDef>(4);
            Game.Root<IInventory>().AddTreatsForKitten(pepper, 12);

            Tap(Hud(4).OnInteract);
            // 12 treats go in and 2 are left, so the unlock takes 10 treats, and 2000 − 1500 = 500
            // coins.
            Tap(Newest<ConfirmUnlockView>().Unlock);

            Assert.True(Game.Root<IHero>().HasUnlockedKittenWithType(pepper));
            Assert.Equal(2u, Game.Root<IInventory>().NumberOfTreatsForKitten(pepper));
            Assert.Equal(1500u, Game.Root<IBank>().Coins);
            Assert.Single(Object.FindObjectsOfType<KittenUnlockView>());
        }

        [Fact]
        public void SelectedKittenEvolvesForTreatsAndCoins()
        {
            SquadView squad = OpenSquad(601);
            IKitten kitten = Game.Root<IHero>().UnlockedKittens[0];
            Game.Root<IInventory>().AddTreatsForKitten(kitten.Definition, 20);

            // Finishing tutorial 6 step 1 comes before the evolution is tapped; 20 treats and 2000
            // − 1700 = 300 coins are used.
            Tap(squad.UpgradeKittenEvolution);
            Tap(Newest<ConfirmRarityUpView>().Unlock);

            Assert.Equal(2u, kitten.EvolutionLevel);
            Assert.Equal(0u, Game.Root<IInventory>().NumberOfTreatsForKitten(kitten.Definition));
            Assert.Equal(1700u, Game.Root<IBank>().Coins);
            Assert.Single(Object.FindObjectsOfType<RarityUpView>());
        }

        [Fact]
        public void PromotionEquipsTheFiveArmorsFromTheInventoryAndItsIngredientsThenRanksUp()
        {
            SquadView squad = OpenSquad(304, 305);
            IKitten kitten = Game.Root<IHero>().UnlockedKittens[0];
            IInventory inventory = Game.Root<IInventory>();
            // These are the armors and ingredients the promotion consumes: all of 20003 and 40001
            // are used, and coins go from 2000 to 1900.
            inventory.AddArmor(Def<ArmorDef>(20001), 1);
            inventory.AddArmor(Def<ArmorDef>(20002), 1);
            inventory.AddArmor(Def<ArmorDef>(20003), 2);
            inventory.AddIngredient(Def<IngredientDef>(40001), 2);
            inventory.AddIngredient(Def<IngredientDef>(40002), 1);

            Tap(squad.UpgradeKittenPromotion);
            Tap(Newest<ConfirmRankUpView>().Unlock);
            PlayerLoop.Run(1f);
            Tap(Newest<RankUpView>().Close);

            Assert.Equal(2u, kitten.PromotionLevel);
            // Slot 0 is empty again afterwards, so equipping for the promotion leaves no armor
            // behind.
            Assert.Null(kitten.ArmorAt(0));
            Assert.Equal(0u, inventory.NumberOfArmors(Def<ArmorDef>(20003)));
            Assert.Equal(0u, inventory.NumberOfIngredients(Def<IngredientDef>(40001)));
            Assert.Equal(1900u, Game.Root<IBank>().Coins);
        }

        [Fact]
        public void PromotionIsOffWhileAnArmorIsMissingAndSoAreItsIngredients()
        {
            OpenSquad(304, 305);
            IInventory inventory = Game.Root<IInventory>();
            // Armor 20001 and every ingredient are left out, so the promotion button stays
            // disabled.
            inventory.AddArmor(Def<ArmorDef>(20002), 1);
            inventory.AddArmor(Def<ArmorDef>(20003), 3);

            Tap(Newest<SquadView>().FilterRanks);

            Assert.False(Newest<SquadView>().transform.Find("UpgradePromotionButton").GetComponent<BFButton>().IsEnabled);
        }

        [Fact]
        public void SkillGoesUpForASkillPointAndCoinsUpToTheKittensLevel()
        {
            OpenSquad();
            IKitten kitten = Game.Root<IHero>().UnlockedKittens[0];
            kitten.Level = 2;
            SquadSkillCell cell = Newest<SquadSkillCell>();

            // Two taps at kitten level 2 raise the sum of the three skill levels by one only, from
            // the 3 the short-of-coins test keeps, for 2000 − 1760 = 240 coins.
            Tap(cell.Upgrade);
            Tap(cell.Upgrade);

            Assert.Equal(4u, kitten.PassiveSkill.Level + kitten.SecondaryAttackSkill.Level + kitten.UltimateAttackSkill.Level);
            Assert.Equal(9u, Game.Root<IHero>().SkillPoints);
            Assert.Equal(1760u, Game.Root<IBank>().Coins);
            Assert.Single(Object.FindObjectsOfType<SkillPointsRefillView>());
        }

        [Fact]
        public void SkillPointsAreRefilledForCatnip()
        {
            OpenSquad();
            // With no skill points, the refill opens, and confirming brings them to 10.
            Game.Root<IHero>().SkillPoints = 0;

            Tap(Newest<SquadSkillsView>().Refill);
            Tap(Newest<SkillPointsRefillView>().Confirm);

            Assert.Equal(10u, Game.Root<IHero>().SkillPoints);
            // The starting catnip minus the refill cost leaves 530.
            Assert.Equal(530u, Game.Root<IBank>().Catnip);
        }

        [Fact]
        public void ArmorFromTheInventoryIsEquippedIntoAnEmptySlot()
        {
            OpenSquad();
            IKitten kitten = Game.Root<IHero>().UnlockedKittens[0];
            Game.Root<IInventory>().AddArmor(Def<ArmorDef>(20003), 1);

            // The first equip slot screen found opens the armor's info, and armor 20003 lands in
            // slot 4, not slot 0; the craft screen closes after Equip.
            Tap(Newest<ArmorEquipView>().ArmorInfo);
            Tap(Newest<CraftItemView>().Equip);

            Assert.Equal(20003, kitten.ArmorAt(4).Code);
            Assert.Null(kitten.ArmorAt(0));
            Assert.Equal(0u, Game.Root<IInventory>().NumberOfArmors(Def<ArmorDef>(20003)));
            Assert.Empty(Object.FindObjectsOfType<CraftItemView>());

            // Hit point armour raises the hit points and leaves the critical damage.
            uint hitPoints = kitten.TotalHitPoints;
            Game.Root<IInventory>().AddArmor(Def<ArmorDef>(20001), 1);
            // Armor 20001 goes into slot 0, which adds 20 hit points; critical damage stays at
            // 150.
            Tap(Object.FindObjectsOfType<ArmorEquipView>().First(v => v.SlotNumber == 0).ArmorInfo);
            Tap(Newest<CraftItemView>().Equip);
            Assert.Equal(hitPoints + 20, kitten.TotalHitPoints);
            Assert.Equal(150u, kitten.CriticalDamage);
        }

        [Fact]
        public void WornCosmeticBreadIsPutOnTheKitten()
        {
            SquadView squad = OpenSquad();
            IKitten kitten = Game.Root<IHero>().UnlockedKittens[0];
            // Bread 20003 is unlocked first, since BreadView's Equip is reached through the bread
            // filter.
            Game.Root<IHero>().AddUnlockedBread(20003);

            Tap(squad.FilterBread);
            Tap(Newest<BreadView>().Equip);

            Assert.Equal(20003u, kitten.BreadCode);
            Assert.Single(Object.FindObjectsOfType<CosmeticBreadView>());
        }

        // The inventory opened from the menu on a new game (its first tutorial left open over Home).
        static InventoryView OpenInventory()
        {
            Game.NewDataFolder();
            Game.Start(10f);
            Newest<MenuView>().OpenInventory();
            PlayerLoop.Run(1f);
            return Newest<InventoryView>();
        }

        // The shown portraits in the order of the inventory's entries.
        static InventoryLootPortraitView Portrait(int index)
        {
            return Object.FindObjectsOfType<InventoryLootPortraitView>()[index];
        }

        [Fact]
        public void InventoryListsEachKindAndOpensTheScreenOfEach()
        {
            InventoryView view = OpenInventory();
            IInventory inventory = Game.Root<IInventory>();
            inventory.AddTreatsForKitten(Def<KittenDef>(1), 3);
            inventory.AddIngredient(Def<IngredientDef>(40001), 1);
            Tap(view.FilterTreats);

            // With treats shown, the first portrait opens MoreTreatsView; with ingredients shown,
            // it opens the ingredient details.
            Tap(Portrait(0).Info);
            Assert.Single(Object.FindObjectsOfType<MoreTreatsView>());
            Tap(view.FilterIngredients);
            Tap(Portrait(0).Info);
            Assert.Single(Object.FindObjectsOfType<IngredientDetailsView>());

            // A location still locked in the unlocked first region takes the player nowhere.
            Tap(Object.FindObjectsOfType<GoToRegionCell>().First(c => c.NameLabel.Text == "Location 1-2").OpenRegion);
            // The scene stays Home and the details screen stays open.
            Assert.Equal("Home", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.Single(Object.FindObjectsOfType<IngredientDetailsView>());
        }

        [Fact]
        public void ArmorIsCraftedFromItsIngredientsAndUnlocksItsBread()
        {
            InventoryView view = OpenInventory();
            IInventory inventory = Game.Root<IInventory>();
            inventory.AddArmor(Def<ArmorDef>(20003), 1);
            inventory.AddIngredient(Def<IngredientDef>(40001), 2);
            inventory.AddIngredient(Def<IngredientDef>(40002), 1);
            // One 20003 plus two of 40001 and one of 40002 make a second 20003; all the
            // ingredients are used, and bread 20003 is unlocked.
            Tap(view.FilterArmor);

            Tap(Portrait(0).Info);
            Tap(Newest<CraftItemView>().Craft);

            Assert.Equal(2u, inventory.NumberOfArmors(Def<ArmorDef>(20003)));
            Assert.Equal(0u, inventory.NumberOfIngredients(Def<IngredientDef>(40001)));
            Assert.Equal(0u, inventory.NumberOfIngredients(Def<IngredientDef>(40002)));
            Assert.True(Game.Root<IHero>().HasUnlockedBread(20003));
            Assert.Single(Object.FindObjectsOfType<ArmorCraftedView>());
        }

        [Fact]
        public void IngredientIsCraftedFromItsBase()
        {
            InventoryView view = OpenInventory();
            IInventory inventory = Game.Root<IInventory>();
            inventory.AddIngredient(Def<IngredientDef>(40001), 4);
            inventory.AddIngredient(Def<IngredientDef>(40002), 1);
            Tap(view.FilterIngredients);

            // Portrait 1 is the second ingredient entry; crafting turns three of 40001 into one
            // more 40002, going from 4 and 1 to 1 and 2.
            Tap(Portrait(1).Info);
            Tap(Newest<CraftIngredientView>().Craft);

            Assert.Equal(2u, inventory.NumberOfIngredients(Def<IngredientDef>(40002)));
            Assert.Equal(1u, inventory.NumberOfIngredients(Def<IngredientDef>(40001)));
        }

        [Fact]
        public void LockedKittenShortOfTreatsOrCoinsStaysLocked()
        {
            OpenSquad();
            KittenDef pepper = Def<KittenDef>(4);
            Tap(Hud(4).OnInteract);
            // With no treats, tapping the locked kitten opens MoreTreatsView instead of the unlock
            // confirmation.
            Assert.Single(Object.FindObjectsOfType<MoreTreatsView>());

            Game.Root<IInventory>().AddTreatsForKitten(pepper, 10);
            // 10 treats match the unlock's need, but 2000 − 1600 leaves 400 coins, short of the
            // 500 it takes; nothing is spent, and the message pops up.
            Game.Root<IBank>().SpendCoins(1600);
            Tap(Hud(4).OnInteract);
            Tap(Newest<ConfirmUnlockView>().Unlock);

            Assert.Equal("Not enough coins!", Newest<MessagePopupView>().Message);
            Assert.False(Game.Root<IHero>().HasUnlockedKittenWithType(pepper));
            Assert.Equal(10u, Game.Root<IInventory>().NumberOfTreatsForKitten(pepper));
            Assert.Equal(400u, Game.Root<IBank>().Coins);
        }

        [Fact]
        public void SkillUpShortOfCoinsOrSkillPointsLeavesTheSkill()
        {
            OpenSquad();
            IKitten kitten = Game.Root<IHero>().UnlockedKittens[0];
            kitten.Level = 2;
            SquadSkillCell cell = Newest<SquadSkillCell>();
            Game.Root<IHero>().SkillPoints = 0;
            Tap(cell.Upgrade);
            // With no skill points, the tap opens the refill screen instead of upgrading.
            Assert.Single(Object.FindObjectsOfType<SkillPointsRefillView>());

            Game.Root<IHero>().SkillPoints = 5;
            // 2000 − 1800 leaves 200 coins, less than the 240 the successful upgrade took, so a
            // message opens and the skill levels and points stay as they were.
            Game.Root<IBank>().SpendCoins(1800);
            Tap(cell.Upgrade);

            Assert.Single(Object.FindObjectsOfType<MessagePopupView>());
            Assert.Equal(3u, kitten.PassiveSkill.Level + kitten.SecondaryAttackSkill.Level + kitten.UltimateAttackSkill.Level);
            Assert.Equal(5u, Game.Root<IHero>().SkillPoints);
        }

        [Fact]
        public void RefillNeedsAtLeastItsCostInCatnip()
        {
            OpenSquad();
            // The refill cost equals the starting catnip minus 530, so spending 531 leaves exactly
            // one less than the cost, and the refill screen never opens.
            Game.Root<IBank>().SpendCatnip(531);

            Tap(Newest<SquadSkillsView>().Refill);

            Assert.Empty(Object.FindObjectsOfType<SkillPointsRefillView>());
        }
    }
}
