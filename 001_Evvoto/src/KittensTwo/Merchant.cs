/*
 * Runs the in-game shop: three randomly stocked kitten chests, four fixed gold bundles, a timed
 * list of treats for sale, and a daily reward that a subscription chest changes. After injection,
 * Initialize builds the chests and bundles. The treat list is rebuilt lazily whenever it is null
 * or the restock counter has fired, and sold treats are kept out of it until RestockAndCleanTreats
 * clears them. Changes to chests, treats and the restock counter are announced through
 * ChangedSignal. The chest and treat builders share RandomizeKittenDefs for random stock, each
 * passing its own predicate, converter and count.
 */
using System;
using System.Collections.Generic;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class Merchant : IMerchant
	{
		public Merchant ()
		{
			Level = 1;
		}

		#region Serialized properties

		[SerializedAssociation] // Saved by Subscription handler.
		public ISubscriptionChest PurchasedSubscriptionChest {
			get ;
			private set ;
		}

		[SerializedBasicType]
		public DateTime PurchasedSubscriptionChestDate {
			get;
			private set;
		}

		[SerializedAssociationList]
		private List<ITreatMerchantItem> InternalSoldTreats { get; set; }

		[SerializedAssociationList]
		private List<ITreatMerchantItem> InternalTreats { get; set; }

		[SerializedBasicType]
		public uint Level { get; private set; }

		[Inject]
		[SerializedAssociation]
		public ITimedCounter CounterForRestock { get; set; }

		[SerializedAssociation]
		[Inject]
		public ITimedCounter CounterForDailyReward { get; set; }
		#endregion

		#region Injectable dependencies

		[Inject]
		public IDefinitionsContainer DefinitionsContainer { get; set; }
		
		[Inject]
		public IEntitiesFactory EntitiesFactory { get; set; }

		[Inject]
		public IGameClock GameClock { get; set; }
		
		[Inject]
		public ICrossContextInstanceProvider InstanceProvider { get; set; }
		#endregion

		#region Model lifecycle

		[PostConstruct]
		public void Initialize()
		{
			InitializeChests();
			InitializeGold();
		}
		#endregion

		#region Properties

		public List<IMerchantChest> Chests { get; private set; }

		public List<IGoldBundle> GoldBundles { get; private set; }

		/// <summary>
		/// Lazily creates the serialized backing list, so the Contains, Add and Clear callers never
		/// meet null.
		/// </summary>
		private List<ITreatMerchantItem> SoldTreats { 
			get 
			{
				if( null == InternalSoldTreats )
				{
					InternalSoldTreats = new List<ITreatMerchantItem>();
				}
				return InternalSoldTreats;
			}
			
			set
			{
				InternalSoldTreats = value;
			}
		}
		#endregion

		#region Signals
		[Inject]
		public ModelSignals.MerchantUpdated ChangedSignal { get; set; }
		#endregion

		#region Configurable parameters
		[Inject]
		public IImportedConstants ImportedConstants { get; set; }
		#endregion

		#region Helpers

		private void Restock()
		{
			Converter<KittenDef, ITreatMerchantItem> converter = delegate(KittenDef def) {
				ITreat newTreat = InstanceProvider.GetInstance<ITreat>();
				newTreat.Code = def.Code;
				ITreatMerchantItem newTreatMerchantItem = InstanceProvider.GetInstance<ITreatMerchantItem>();
				newTreatMerchantItem.Treat = newTreat;
				newTreatMerchantItem.PriceIsInCoins = true;
				return newTreatMerchantItem;
			};
			
			// Offers every non-NPC definition once in random order (count 0, no repeat), then
			// drops entries that match the sold list.
			InternalTreats = RandomizeKittenDefs<ITreatMerchantItem>( delegate(KittenDef t) {
				return true;
			}
			, converter, 0, false);

			// Entries are new instances; Contains matches them to the sold ones by treat.
			InternalTreats.RemoveAll(delegate(ITreatMerchantItem treat)
			{
				return SoldTreats.Contains( treat );
			});
		}

		/// <summary>
		/// Filters out NPC definitions, then applies the predicate. Count 0 means every match. With
		/// repeat, picks count times with replacement; without, shuffles, then takes at most
		/// count.
		/// </summary>
		private List<T> RandomizeKittenDefs<T>(Predicate<KittenDef> predicate, Converter<KittenDef, T> converter, uint count = 0, bool repeat = false)
		{
			List<KittenDef> listOfDefs = new List<KittenDef>();
			List<KittenDef> available = DefinitionsContainer.AllDefinitions<KittenDef>().FindAll(delegate(KittenDef k) {
				return !k.Isnpc;
			}).FindAll(predicate);
			
			if( count == 0 )
			{
				count = (uint)available.Count;
			}
			
			if( repeat )
			{
				for( int i = 0; i < count; ++i )
				{
					listOfDefs.Add( available.RandomElement() );
				}
			}
			else
			{
				// Without repeat, count is capped by the pool: 5 matches and count 10 yield all 5,
				// shuffled. With repeat, count 10 yields 10 picks that may repeat.
				listOfDefs = available.Randomize().GetRange(0, (int)Math.Min(available.Count, count));
			}
			
			return listOfDefs.ConvertAll<T>( converter );
		}

		private List<IKitten> RandomKittens(Predicate<KittenDef> predicate, uint count = 0)
		{
			Converter<KittenDef, IKitten> converter = delegate(KittenDef def) {
				IKitten result = EntitiesFactory.CreateEntity<IKitten, KittenDef>(def);
				// Rarity is copied into EvolutionLevel, so each offered kitten starts at its
				// definition's rarity level.
				result.EvolutionLevel = (uint)def.Rarity;
				return result;
			};
			
			return RandomizeKittenDefs<IKitten>(predicate, converter, count, false);
		}
		
		private List<ITreat> RandomTreats(Predicate<KittenDef> predicate,uint count = 0)
		{
			Converter<KittenDef, ITreat> converter = delegate(KittenDef def) {
				ITreat newItem = InstanceProvider.GetInstance<ITreat>();
				newItem.Code = def.Code;
				return newItem;
			};
			
			// Treats are drawn with repeat, so a chest may hold several treats of the same kitten
			// code and holds count of them when any definition matches.
			return RandomizeKittenDefs<ITreat>(predicate, converter, count, true);
		}

		/// <summary>
		/// Bronze stock: one common kitten and ten treats for a price of 500. Each chest builder
		/// appends to Chests, which must already exist.
		/// </summary>
		private void CreateBronzeChest()
		{
			IMerchantChest newChest = InstanceProvider.GetInstance<IMerchantChest>();
			newChest.Kittens = RandomKittens( delegate(KittenDef k) {
				return k.IsCommon;
			}
			, 1 );
			newChest.Treats = RandomTreats( delegate(KittenDef k) {
				return true;
			}
			, 10 );
			newChest.SetTitle( Language.Get("BronzeChest") );
			newChest.SetPrice( 500 );
			newChest.ChestType = ChestTypes.Bronze;
			Chests.Add(newChest);
		}

		private void CreateSilverChest()
		{
			IMerchantChest newChest = InstanceProvider.GetInstance<IMerchantChest>();
			newChest.Kittens = RandomKittens(new Predicate<KittenDef>(delegate(KittenDef k) {
				return k.IsRare;
			}), 1);
			newChest.Treats = RandomTreats(new Predicate<KittenDef>(delegate(KittenDef k) {
				return true;
			}), 20);
			newChest.SetTitle( Language.Get("SilverChest") );
			newChest.SetPrice( 1000 );
			newChest.ChestType = ChestTypes.Silver;
			Chests.Add(newChest);
		}
		
		/// <summary>
		/// Gold stock: two rare plus two common kittens, the common ones appended to the rare list,
		/// and forty treats for 3000.
		/// </summary>
		private void CreateGoldChest()
		{
			IMerchantChest newChest = InstanceProvider.GetInstance<IMerchantChest>();
			newChest.Kittens = RandomKittens(new Predicate<KittenDef>(delegate(KittenDef k) {
				return k.IsRare;
			}), 2);
			newChest.Kittens.AddRange( RandomKittens(new Predicate<KittenDef>(delegate(KittenDef k) {
				return k.IsCommon;
			}), 2));
			newChest.Treats = RandomTreats(new Predicate<KittenDef>(delegate(KittenDef k) {
				return true;
			}), 40);
			newChest.SetPrice(3000);
			newChest.SetTitle( Language.Get("GoldChest") );
			newChest.ChestType = ChestTypes.Gold;
			Chests.Add(newChest);
		}
		
		/// <summary>
		/// Replaces the whole chest list with one chest of each tier, in bronze, silver, gold
		/// order.
		/// </summary>
		private void InitializeChests()
		{
			Chests = new List<IMerchantChest>();
			
			CreateBronzeChest();
			
			CreateSilverChest();
			
			CreateGoldChest();
		}

		/// <summary>
		/// Four fixed bundles, where larger ones cost less per gold: 100 gold for 10 versus 100000
		/// for 4000.
		/// </summary>
		private void InitializeGold()
		{
			GoldBundles = new List<IGoldBundle>();
			
			IGoldBundle bundle = InstanceProvider.GetInstance<IGoldBundle>();
			bundle.GoldAmount = 100;
			bundle.SetPrice(10);
			bundle.SetTitle( Language.Get("Pouch of Gold") );
			GoldBundles.Add(bundle);
			
			bundle = InstanceProvider.GetInstance<IGoldBundle>();
			bundle.GoldAmount = 1000;
			bundle.SetPrice(80);
			bundle.SetTitle( Language.Get("Sack of Gold") );
			GoldBundles.Add(bundle);
			
			bundle = InstanceProvider.GetInstance<IGoldBundle>();
			bundle.GoldAmount = 10000;
			bundle.SetPrice(600);
			bundle.SetTitle( Language.Get("Box of Gold"));
			GoldBundles.Add(bundle);
			
			bundle = InstanceProvider.GetInstance<IGoldBundle>();
			bundle.GoldAmount = 100000;
			bundle.SetPrice(4000);
			bundle.SetTitle( Language.Get("Crate of Gold"));
			GoldBundles.Add(bundle);
		}

		/// <summary>
		/// Resetting the counter after restocking starts the next waiting period; the signal tells
		/// listeners the treat list changed.
		/// </summary>
		private void ReStockAndResetCounter()
		{
			Restock();
			
			CounterForRestock.Reset();

			ChangedSignal.Dispatch();
		}
		#endregion

		#region IMerchant implementation

		public void RestockAndCleanTreats()
		{
			// Clearing first means the new random list excludes nothing, so every treat can be
			// offered again.
			SoldTreats.Clear();
			ReStockAndResetCounter();
		}

		public uint ReStockPrice
		{
			get {
				return (uint)ImportedConstants.ValueAt("MerchantRestockCost");
			}
		}
		
		public void TreatWasSold(ITreatMerchantItem item)
		{
			BFDebug.AssertNotNull( item );
			// A treat missing from the current list is only logged and is still recorded as sold.
			// Reading Treats here may itself trigger a restock.
			if( !Treats.Contains( item )) {
				UnityEngine.Debug.LogError( "Treats "+Treats);
			}
			SoldTreats.Add( item );
			ChangedSignal.Dispatch();
		}
		
		public void ChestWasSold(IMerchantChest chest)
		{
			BFDebug.AssertNotNull(chest);
			
			// The sold chest is replaced by a freshly rolled chest of the same tier, appended at
			// the end. A chest matching no tier is only removed.
			Chests.Remove(chest);
			
			if( chest.IsGold )
			{
				CreateGoldChest();
			}
			else if( chest.IsSilver )
			{
				CreateSilverChest();
			}
			else if( chest.IsBronze )
			{
				CreateBronzeChest();
			}
			
			ChangedSignal.Dispatch();
		}

		public bool IsTreatAvailable (ITreatMerchantItem item)
		{
			return SoldTreats.Contains( item ) == false;
		}
		
		/// <summary>
		/// The restock counter is expected to have maximum 1. Value 0 means still waiting, so the
		/// remaining seconds are returned. Once it reaches 1 the result is 0, and this getter
		/// itself restocks and resets the counter.
		/// </summary>
		public uint SecondsUntilRestock 
		{
			get {
				BFDebug.AssertNotNull(CounterForRestock);
				BFDebug.Assert(CounterForRestock.IncreaseInSeconds!=0);
				BFDebug.Assert(CounterForRestock.MaxValue == 1);
				
				uint result = (CounterForRestock.Value == 0)?(CounterForRestock.SecondsUntilNextIncrease):(0);
				
				if( result == 0 )
				{
					ReStockAndResetCounter();
				}
				return result;
			}
		}

		public List<ITreatMerchantItem> Treats {
			get {

				// A first read, or a read after the restock time has elapsed, rebuilds the list
				// before returning it.
				if( null == InternalTreats || SecondsUntilRestock == 0 )
				{
					ReStockAndResetCounter();
				}
				
				return InternalTreats;
			}
			
			private set
			{
				InternalTreats = value;
			}
		}

		public void SetSecondsToDeployDailyReward(uint seconds)
		{
			BFDebug.Assert(seconds != 0);
			BFDebug.AssertNotNull(CounterForDailyReward);
			CounterForDailyReward.Configure(1,seconds);
		}
		
		public void SetSecondsToRestockTreats(uint seconds)
		{
			BFDebug.Assert(seconds != 0);
			BFDebug.AssertNotNull(CounterForRestock);
			// Maximum 1 is what SecondsUntilRestock asserts: the counter only needs to tell
			// whether one period has passed.
			CounterForRestock.Configure(1,seconds);
		}
		#endregion

		#region Daily Reward Helpers
		public bool IsDailyRewardReady
		{
			get {
				return SecondsUntilDailyRewardIsReady == 0;
			}
		}
		
		public uint SecondsUntilDailyRewardIsReady
		{
			get {
				BFDebug.AssertNotNull(CounterForDailyReward);
				BFDebug.Assert(CounterForDailyReward.IncreaseInSeconds != 0);
				
				// Ready once the counter has counted one period or been set to 1 by a subscription
				// purchase; until then the seconds to the next increase are returned.
				return (CounterForDailyReward.Value == 0)?(CounterForDailyReward.SecondsUntilNextIncrease):(0);
			}
		}

		public IDailyReward DailyReward
		{
			get {
				BFDebug.Assert(SecondsUntilDailyRewardIsReady == 0);

				IDailyReward result = InstanceProvider.GetInstance<IDailyReward>();
				
				if( HasPurchasedSubscriptionChest )
				{	
					result.Catnip = PurchasedSubscriptionChest.Catnip;
					result.NumberOfTreats = PurchasedSubscriptionChest.NumberOfTreats;
					result.NumberOfItems = PurchasedSubscriptionChest.NumberOfItems;
				}
				else
				{					
					// Without a subscription: 200 to 599 coins, since the integer Range excludes
					// its upper bound, plus one treat and one item.
					result.Coins = (uint)UnityEngine.Random.Range(200, 600);
					result.NumberOfTreats = 1;
					result.NumberOfItems = 1;
				}
				return result;
			}
		}
		
		public void DailyRewardWasCollected()
		{
			BFDebug.Assert(DailyReward!=null);
			// Resetting the counter restarts the wait until the next reward.
			CounterForDailyReward.Reset();
		}

		public bool HasPurchasedSubscriptionChest {
			get {
				if( PurchasedSubscriptionChest != null )
				{
					return true;
				}
				return false;
			}
		}

		public uint RemainingSubscriptionDays {
			get {
				// A subscription lasts 30 days (2592000 seconds). The remainder is clamped at zero
				// and truncated to whole days: 10.5 days elapsed leaves 19.5, reported as 19.
				double totalSeconds = GameClock.Now.Subtract(PurchasedSubscriptionChestDate).TotalSeconds;
				double remainingSeconds = 30d * 24d * 60d * 60d - totalSeconds;
				remainingSeconds = (remainingSeconds > 0d) ? remainingSeconds : 0d;
				return (uint)(remainingSeconds / (24d * 60d * 60d));
			}
		}

		public void SetPurchasedSubscriptionChest(ISubscriptionChest c)
		{
			BFDebug.AssertNotNull(c);
			PurchasedSubscriptionChest = c;
			// Setting the counter to 1 makes the daily reward ready immediately after purchase.
			CounterForDailyReward.Value = 1;
			PurchasedSubscriptionChestDate = GameClock.Now;
		}
		#endregion
	}
}
