/*
 * Exercises the merchant and the store from Home. A save past the opening tutorials is restarted,
 * then tests tap views and confirm popups, each tap followed by a simulated second. Balances are
 * read from the bank by currency name and compared with fixed amounts, so the tests rely on the
 * starting 2000 coins and 550 catnip and on the merchant's prices. Real-money taps end here with a
 * could-not-buy message. Tests then report the purchase straight to IStoreDelegate to run the
 * delivery path.
 */
using System.Linq;
using Evvoto.Framework;
using Evvoto.Framework.Store;
using Evvoto.KittensTwo;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Evvoto.Tests
{
    public class MerchantTests
    {
        // A saved game past the opening tutorials (up to 3_1, which lets the store connect), started
        // again: Home, with the merchant's button, and the store online.
        static void StartPastTheOpeningTutorials()
        {
            Game.NewDataFolder();
            Game.Start(10f);
            // Chapter and step pairs: 1_2, 1_3, all five steps of chapter 2, and 3_1.
            uint[,] done = { { 1, 2 }, { 1, 3 }, { 2, 1 }, { 2, 2 }, { 2, 3 }, { 2, 4 }, { 2, 5 }, { 3, 1 } };
            for (int i = 0; i < done.GetLength(0); i++)
            {
                Game.Root<ITutorials>().FinishedTutorial(done[i, 0], done[i, 1]);
            }
            Game.Root<IGameLoader>().SaveGame(Game.Root<IKTGameProgress>());
            Game.Start(10f);
        }

        static void OpenMerchant()
        {
            StartPastTheOpeningTutorials();
            // Single throws unless exactly one HomeView exists, so this also checks that the
            // restart landed on Home.
            Object.FindObjectsOfType<HomeView>().Single().OpenMerchant();
            PlayerLoop.Run(1f);
        }

        // The newest view of that type (the one on top).
        static T Top<T>() where T : Object
        {
            // Last throws when none exists, so a missing view fails the test at this call.
            return Object.FindObjectsOfType<T>().Last();
        }

        static void Tap(System.Action tap)
        {
            tap();
            // Each tap gets a second of frames for popups to open or close before the next check.
            PlayerLoop.Run(1f);
        }

        static IBank Bank
        {
            get { return Game.Root<IBank>(); }
        }

        static IStore Store
        {
            get { return Game.Root<IStore>(); }
        }

        static int AllTreats()
        {
            IInventory inventory = Game.Root<IInventory>();
            IDefinitionsContainer definitions = Game.Root<IDefinitionsContainer>();
            // Sums the treats held across all treat codes, reading each code as a kitten
            // definition; the cast lets the uint counts sum as int.
            return inventory.AllTreatsCodes().Sum(c => (int)inventory.NumberOfTreatsForKitten(definitions.DefinitionWithCode<KittenDef>(c)));
        }

        static string Message
        {
            // The last label of the newest message popup is taken as its message text.
            get { return Top<MessagePopupView>().GetComponentsInChildren<BFLabel>().Last().Text; }
        }

        [Fact]
        public void MerchantOpensFromHomeWithItsOffersAndTheStoreOnline()
        {
            OpenMerchant();

            Assert.Single(Object.FindObjectsOfType<MerchantView>());
            Assert.True(Store.IsOnline);
            Assert.Equal(3, Object.FindObjectsOfType<MerchantTreatItemView>().Length);
            Assert.Equal(4, Object.FindObjectsOfType<GoldItemView>().Length);
            // Chest labels come in FindObjectsOfType order, which later tests also index into.
            Assert.Equal(new[] { "500", "1000", "3000" }, Object.FindObjectsOfType<MerchantChestItemView>().Select(v => v.GetComponentsInChildren<BFLabel>()[0].Text));
            Assert.Equal("500", Top<CatnipItemView>().GetComponentsInChildren<BFLabel>()[0].Text);
        }

        [Fact]
        public void TreatBoughtWithCoinsIsSoldUntilTheNextRestock()
        {
            OpenMerchant();
            IMerchant merchant = Game.Root<IMerchant>();
            // The model's Treats[2] is assumed to be the newest MerchantTreatItemView tapped
            // below.
            ITreatMerchantItem treat = merchant.Treats[2];
            uint owned = Game.Root<IInventory>().NumberOfTreatsForKitten(treat.Treat.Kitten);

            Tap(Top<MerchantTreatItemView>().BuyButtonTapped);
            Tap(Top<MerchantItemConfirmPopupView>().Ok);

            // From 2000 coins, a treat priced 300 would leave 1700.
            Assert.Equal(2000 - (int)treat.Price, Bank.ValueAt("coins"));
            Assert.Equal(owned + 1, Game.Root<IInventory>().NumberOfTreatsForKitten(treat.Treat.Kitten));
            // A sold treat stays unavailable, so the second tap opens no confirm popup and charges
            // nothing.
            Assert.False(merchant.IsTreatAvailable(treat));
            Tap(Top<MessagePopupView>().Ok);
            Tap(Top<MerchantTreatItemView>().BuyButtonTapped);
            Assert.Empty(Object.FindObjectsOfType<MerchantItemConfirmPopupView>());
            Assert.Equal(2000 - (int)treat.Price, Bank.ValueAt("coins"));
        }

        [Fact]
        public void TreatBoughtIsStillSoldAfterTheGameRestarts()
        {
            OpenMerchant();
            Tap(Top<MerchantTreatItemView>().BuyButtonTapped);
            Tap(Top<MerchantItemConfirmPopupView>().Ok);
            int coins = Bank.ValueAt("coins");
            // Saved by hand before the restart, so the sold state has to come back from the save.
            Game.Root<IGameLoader>().SaveGame(Game.Root<IKTGameProgress>());

            Game.Start(10f);
            Tap(Object.FindObjectsOfType<HomeView>().Single().OpenMerchant);
            Tap(Top<MerchantTreatItemView>().BuyButtonTapped);

            Assert.Empty(Object.FindObjectsOfType<MerchantItemConfirmPopupView>());
            Assert.Equal(coins, Bank.ValueAt("coins"));
        }

        [Fact]
        public void BronzeChestBoughtWithCatnipGivesAKittenAndTreatsAndIsReplaced()
        {
            OpenMerchant();
            IMerchant merchant = Game.Root<IMerchant>();
            // The chest is chosen on the model by IsBronze while the view tapped is index 0; the
            // test assumes they are the same.
            IMerchantChest chest = merchant.Chests.Find(c => c.IsBronze);
            int kittens = Game.Root<IHero>().UnlockedKittens.Count;

            Tap(Object.FindObjectsOfType<MerchantChestItemView>()[0].BuyButtonTapped);
            Tap(Top<MerchantChestConfirmPopupView>().Ok);

            // 550 catnip less the 500 chest leaves 50.
            Assert.Equal(50, Bank.ValueAt("catnip"));
            Assert.Equal(kittens + chest.KittensAddedToHero.Count, Game.Root<IHero>().UnlockedKittens.Count);
            // The chest's single kitten is either added to the hero or converted to treats.
            Assert.Equal(1, chest.KittensAddedToHero.Count + chest.KittensConvertedToTreats.Count);
            Assert.DoesNotContain(chest, merchant.Chests);
            Assert.Single(merchant.Chests, c => c.IsBronze);

            // The chest opens, then each tap shows the next kitten or treat, then closes it.
            for (int i = 0; i < 20 && Object.FindObjectsOfType<ChestOpenView>().Length > 0; i++)
            {
                PlayerLoop.Run(3f);
                Tap(Object.FindObjectsOfType<KittenUnlockView>().Length > 0 ? Top<KittenUnlockView>().Close : Top<ChestOpenView>().ShowNextOrCloseTapped);
            }
            Assert.Empty(Object.FindObjectsOfType<ChestOpenView>());
        }

        [Fact]
        public void GoldBundleTurnsCatnipIntoCoins()
        {
            OpenMerchant();

            // Bundle index 1 turns 80 catnip into 1000 coins here: 550 becomes 470 and 2000
            // becomes 3000.
            Tap(Object.FindObjectsOfType<GoldItemView>()[1].BuyButtonTapped);
            Tap(Top<BuyGoldBundleConfirmPopupView>().Ok);

            Assert.Equal(470, Bank.ValueAt("catnip"));
            Assert.Equal(3000, Bank.ValueAt("coins"));
        }

        [Fact]
        public void RestockForCatnipPutsSoldTreatsBackOnSale()
        {
            OpenMerchant();
            IMerchant merchant = Game.Root<IMerchant>();
            ITreatMerchantItem treat = merchant.Treats[0];
            // The treat is marked sold on the model without buying it, so only the restock is
            // under test.
            merchant.TreatWasSold(treat);

            Tap(Top<MerchantView>().ReStock);
            Tap(Top<RestockMerchantConfirmPopupView>().Ok);

            Assert.Equal(550 - (int)merchant.ReStockPrice, Bank.ValueAt("catnip"));
            Assert.True(merchant.IsTreatAvailable(treat));
            Assert.Contains(treat, merchant.Treats);
        }

        [Fact]
        public void DailyRewardWhenReadyGivesCoinsATreatAndAnItemThenWaitsADay()
        {
            StartPastTheOpeningTutorials();
            IMerchant merchant = Game.Root<IMerchant>();
            int treats = AllTreats();
            HomeView home = Object.FindObjectsOfType<HomeView>().Single();
            // A new game's daily reward is not ready, so the first tap shows the not-ready popup.
            Tap(home.ClaimReward);
            Assert.Single(Object.FindObjectsOfType<ChestNotReadyPopupView>());
            Top<ChestNotReadyPopupView>().Close();

            ((Merchant)merchant).CounterForDailyReward.Value = 1; // the day has passed
            // Once ready, the reward adds 200 to 599 coins to 2000, gives one treat, opens a chest
            // screen and clears readiness.
            Tap(home.ClaimReward);

            Assert.InRange(Bank.ValueAt("coins"), 2200, 2599);
            Assert.Equal(treats + 1, AllTreats());
            Assert.False(merchant.IsDailyRewardReady);
            Assert.Single(Object.FindObjectsOfType<ChestOpenView>());
        }

        [Fact]
        public void SubscriptionChestTapEndsUnpaidAndABoughtOneGivesTodaysChestAtOnce()
        {
            OpenMerchant();
            IMerchant merchant = Game.Root<IMerchant>();

            // The tap path ends without the subscription and shows the could-not-buy message.
            Tap(Top<SubscriptionChestView>().BuyButtonTapped);
            Tap(Top<BuySubscriptionChestConfirmPopupView>().Ok);
            Assert.False(merchant.HasPurchasedSubscriptionChest);
            Assert.Equal("Could not buy com.kt.subscription.chest.", Message);

            // Behind the receipt check: the store reports the purchase done.
            Game.Root<IStoreDelegate>().OnStoreDidBuyProduct(Store.ProductWithId("com.kt.subscription.chest"));
            // Delivery adds 50 catnip (550 to 600) and opens today's chest at once, which uses up
            // the daily reward.
            PlayerLoop.Run(1f);

            Assert.True(merchant.HasPurchasedSubscriptionChest);
            Assert.Equal(600, Bank.ValueAt("catnip"));
            Assert.False(merchant.IsDailyRewardReady);
            Assert.Single(Object.FindObjectsOfType<ChestOpenView>());
        }

        [Fact]
        public void CatnipBundlePaidButWithAnUncheckedReceiptGivesNothingAndABoughtOneGivesItsCatnip()
        {
            OpenMerchant();

            // Even with PayNextPurchase called for this product, the tap path leaves catnip at 550
            // and shows the failure message.
            UnityPurchasing.PayNextPurchase("com.kt.catnip.bundle.t1");
            Tap(Top<CatnipItemView>().BuyButtonTapped);
            Tap(Top<BuyCatnipBundleConfirmPopupView>().Ok);
            Assert.Equal(550, Bank.ValueAt("catnip"));
            Assert.Equal("Could not buy com.kt.catnip.bundle.t1.", Message);

            // Reporting the product bought pays its 500: 550 becomes 1050.
            Game.Root<IStoreDelegate>().OnStoreDidBuyProduct(Store.ProductWithId("com.kt.catnip.bundle.t1"));
            PlayerLoop.Run(1f);

            Assert.Equal(1050, Bank.ValueAt("catnip"));
            Assert.Equal("You just received your 500 catnip!", Message);
        }

        [Fact]
        public void EnergyBundleTapEndsUnpaidAndABoughtOneRaisesEnergyAndItsMaximum()
        {
            StartPastTheOpeningTutorials();
            IHero hero = Game.Root<IHero>();

            Tap(Top<EnergyHudView>().EnergyTapped);
            Tap(Top<EnergyConfirmPopupView>().Ok);
            // The tap path leaves energy at 99.
            Assert.Equal(99u, hero.Energy);
            Assert.Equal("Could not buy com.kt.energy.bundle.t1.", Message);

            Game.Root<IStoreDelegate>().OnStoreDidBuyProduct(Store.ProductWithId("com.kt.energy.bundle.t1"));
            PlayerLoop.Run(1f);

            // Delivery adds 50 energy, and the maximum reads 104 afterwards.
            Assert.Equal(149u, hero.Energy);
            Assert.Equal(104u, hero.MaxEnergy);
        }

        [Fact]
        public void StoreConnectsOnlyOnceTutorial3_1IsDone()
        {
            Game.NewDataFolder();
            Game.Start(10f);
            // A new game has not done 3_1, so the resources screen leaves the store offline and
            // lists no catnip bundles.
            Tap(Top<ResourceHudView>().ResourceTapped);
            Assert.False(Store.IsOnline);
            Assert.Empty(Object.FindObjectsOfType<CatnipItemView>());

            Game.Root<ITutorials>().FinishedTutorial(3, 1);
            // With 3_1 marked done in code, the merchant's connect action brings the store online
            // with three products.
            Tap(Top<MerchantView>().ConnectToStore);

            Assert.True(Store.IsOnline);
            Assert.Equal(3, Store.AvailableProducts.Count);
            Assert.Equal("500", Top<CatnipItemView>().GetComponentsInChildren<BFLabel>()[0].Text);
        }

        [Fact]
        public void ChestOrRestockDearerThanTheCatnipHeldIsRefused()
        {
            OpenMerchant();
            IMerchant merchant = Game.Root<IMerchant>();
            IMerchantChest gold = merchant.Chests.Find(c => c.IsGold);

            // Index 2 is taken as the gold chest at 3000 catnip, more than the 550 held: the popup
            // stays open and the chest remains.
            Tap(Object.FindObjectsOfType<MerchantChestItemView>()[2].BuyButtonTapped);
            Tap(Top<MerchantChestConfirmPopupView>().Ok);
            Assert.Equal("You don't have enough catnip", Message);
            Assert.Single(Object.FindObjectsOfType<MerchantChestConfirmPopupView>());
            Assert.Contains(gold, merchant.Chests);

            // Spends 550 - price + 1, leaving one catnip short of the restock price; with a price
            // of 100 that spends 451 and leaves 99.
            Bank.SpendCatnip(550 - merchant.ReStockPrice + 1);
            Tap(Top<MerchantView>().ReStock);
            // This refusal comes on the tap itself, before any confirm popup, and the expected
            // text is the key string rather than a sentence.
            Assert.Equal("Messages.NotEnoughCatnip", Message);
            Assert.Empty(Object.FindObjectsOfType<RestockMerchantConfirmPopupView>());
            Assert.Equal((int)merchant.ReStockPrice - 1, Bank.ValueAt("catnip"));
        }

        [Fact]
        public void SubscriptionIsKeptInTheSaveAndItsDailyChestGivesCatnipAndTreats()
        {
            StartPastTheOpeningTutorials();
            Game.Root<IStoreDelegate>().OnStoreDidBuyProduct(Store.ProductWithId("com.kt.subscription.chest"));
            PlayerLoop.Run(1f);
            // No SaveGame call comes between the purchase and the restart, so the test expects the
            // purchase itself to be saved.
            Game.Start(10f);
            IMerchant merchant = Game.Root<IMerchant>();
            Assert.True(merchant.HasPurchasedSubscriptionChest);
            int treats = AllTreats();

            ((Merchant)merchant).CounterForDailyReward.Value = 1; // the day has passed
            // With the subscription, the reward gives 100 catnip and two treats and no coins: 550
            // becomes 650, and coins stay at 2000.
            Tap(Object.FindObjectsOfType<HomeView>().Single().ClaimReward);

            Assert.Equal(650, Bank.ValueAt("catnip"));
            Assert.Equal(2000, Bank.ValueAt("coins"));
            Assert.Equal(treats + 2, AllTreats());
        }

        [Fact]
        public void WhileTheStoreIsOfflineEnergyAsksForInternetAndRestoreConnectsIt()
        {
            Game.NewDataFolder();
            Game.Start(10f);

            // In a new game the store is offline, so tapping energy shows the no-internet message
            // instead of the offer.
            Tap(Top<EnergyHudView>().EnergyTapped);
            Assert.Equal("Messages.NoInternet", Message);
            Assert.Empty(Object.FindObjectsOfType<EnergyConfirmPopupView>());

            Game.Root<ITutorials>().FinishedTutorial(3, 1);
            Tap(Top<MenuView>().OpenSettings);
            // Restore purchases connects the store once 3_1 is done.
            Tap(Top<SettingsView>().RestorePurchases);
            Assert.True(Store.IsOnline);
        }
    }
}
