/*
 * Declares only contracts and enumerations, with no method bodies. The first part covers the game:
 * the player-progress aggregate, kittens and their stats, world locations, loot, merchant stock,
 * missions and settings. The rest are result and callback contracts in the Facebook.Unity
 * namespaces, an Android static-call contract, and enums for the strange command and context
 * extensions. IKTGameProgress ties the game side together with one settable reference to each of
 * nine subsystems, so code holding a progress object reaches the others through it. Because
 * nothing here has a body, any call order or shared state lives in the implementing classes.
 */
namespace Evvoto.KittensTwo
{
using System.Collections.Generic;

/// <summary>
/// All nine members are read-write, so an implementation must let each subsystem reference be
/// replaced as a whole, not only read.
/// </summary>
public interface IKTGameProgress : Evvoto.Framework.IGameProgress
/* Inherits :: Evvoto.Framework.IGameProgress */
{
    IMerchant Merchant { get; set; }

    IHero Hero { get; set; }

    IWorld World { get; set; }

    IBank Bank { get; set; }

    IInventory Inventory { get; set; }

    IUserSettings Settings { get; set; }

    Evvoto.Framework.Store.IStoreHistory StoreHistory { get; set; }

    IMissions Missions { get; set; }

    ITutorials Tutorials { get; set; }
}

/// <summary>
/// Definition, Level, EvolutionLevel and PromotionLevel also appear in IKittenInfo; one read-write
/// property can satisfy both interfaces. IComparable&lt;IKittenInfo&gt; is inherited again through
/// IKittenInfo, so listing it here adds no requirement.
/// </summary>
public interface IKitten : Evvoto.Framework.IGameEntity<KittenDef>, System.IComparable<IKittenInfo>, IKittenInfo, IStatsHolder
/* Inherits :: Evvoto.Framework.IGameEntity<KittenDef> */
/* Inherits :: Evvoto.KittensTwo.IKittenInfo */
/* Inherits :: Evvoto.KittensTwo.IStatsHolder */
{
    KittenDef Definition { get; }

    /// <summary>
    /// The three level counters are uint, so they cannot hold negative values.
    /// </summary>
    uint EvolutionLevel { get; set; }

    uint PromotionLevel { get; set; }

    uint Level { get; set; }

    bool HasInfo(IKittenInfo info);

    ISkill PassiveSkill { get; }

    ISkill SecondaryAttackSkill { get; }

    ISkill UltimateAttackSkill { get; }

    /// <summary>
    /// Cost, action and availability flag are separate members, so the contract itself does not tie
    /// UpgradeEvolution to a prior check of HasEvolutionLevelsToUpgrade or to payment of
    /// UpgradeEvolutionCost; that sequencing is left to callers and implementers.
    /// </summary>
    uint UpgradeEvolutionCost { get; }

    void UpgradeEvolution();

    bool HasEvolutionLevelsToUpgrade { get; }

    uint TreatsForNextEvolution { get; }

    /// <summary>
    /// Color32 stores each channel as a byte from 0 to 255.
    /// </summary>
    UnityEngine.Color32 EvolutionColor { get; }

    uint UpgradePromotionCost { get; }

    void UpgradePromotion();

    bool HasPromotionLevelsToUpgrade { get; }

    PromotionDef CurrentPromotionDef { get; }

    bool HasArmorsNecessaryForPromotionUpgrade { get; }

    uint XP { get; }

    /// <summary>
    /// The amount is uint, so XP cannot be reduced through this method.
    /// </summary>
    void AddXP(uint ammount);

    uint XpNeededForNextLevel { get; }

    uint XpForNextLevel { get; }

    /// <summary>
    /// ArmorAt and AddArmor address armor by the same uint slot number.
    /// </summary>
    IArmor ArmorAt(uint slot);

    void AddArmor(IArmor armor, uint slot);

    uint BreadCode { get; }

    void UpdateBreadCode(uint code);

    /// <summary>
    /// Unlike the uint counters around it, this is an int, so the type allows negative values.
    /// </summary>
    int SpecialCooldown { get; }

    uint MaxEnergy { get; }

    float ConsolidatedLevelPower { get; }

    float UltimateMultiplier { get; }

    /// <summary>
    /// Chances take the target as a parameter, while both multipliers are properties and do not
    /// vary by target.
    /// </summary>
    int UltimateChanceFor(IBattleKitten target);

    float SecondaryMultiplier { get; }

    int SecondaryChanceFor(IBattleKitten target);
}

/// <summary>
/// Read-only kitten summary. Implementing IComparable lets List&lt;IKittenInfo&gt;.Sort() order
/// entries without a separate comparer.
/// </summary>
public interface IKittenInfo : System.IComparable<IKittenInfo>
{
    KittenDef Definition { get; }

    uint Level { get; }

    uint EvolutionLevel { get; }

    uint PromotionLevel { get; }

    string EvolutionLevelFrameName { get; }

    string IconName { get; }
}

/// <summary>
/// IsWon and Stars are the only settable members; the chance counters change only through
/// ResetChancesLeft and DecreaseChancesLeft.
/// </summary>
public interface ILocation : Evvoto.Framework.IGameEntity<LocationDef>
/* Inherits :: Evvoto.Framework.IGameEntity<LocationDef> */
{
    RegionDef RegionDef { get; }

    /// <summary>
    /// This is int, while IWorld.RegionWithCode and HasUnlockedRegionWithCode take uint, so passing
    /// it there needs an explicit cast.
    /// </summary>
    int RegionCode { get; }

    bool IsWon { get; set; }

    uint Stars { get; set; }

    uint EnergyCost { get; }

    bool IsElite { get; }

    string Name { get; }

    /// <summary>
    /// Enemies are described by IKittenInfo, not full IKitten objects.
    /// </summary>
    List<IKittenInfo> Enemies { get; }

    bool IsLastLocationInRegion { get; }

    uint SecondsUntilChancesAreReset { get; }

    bool HasMaxChancesLeft { get; }

    uint ChancesLeft { get; }

    void ResetChancesLeft();

    void DecreaseChancesLeft();
}

/// <summary>
/// Loot applies itself to an inventory through AddToInventory, so the caller need not know the
/// concrete loot type.
/// </summary>
public interface ILoot
{
    string Title { get; }

    string IconName { get; }

    float DropRate { get; }

    void AddToInventory(IInventory inventory);

    uint RequiredLevel { get; }
}

/// <summary>
/// Both lookups take codes as uint, the same type as ILocation and IWorld codes.
/// </summary>
public interface ILootFactory
{
    ILoot LootWithCode(uint code);

    List<ILoot> CalculateLootsWithCodes(List<uint> codes, bool useDropRate);
}

/// <summary>
/// Both timers are written as a seconds count (SetSecondsToDeployDailyReward,
/// SetSecondsToRestockTreats) and read back as a remaining-seconds uint.
/// </summary>
public interface IMerchant
{
    void SetSecondsToDeployDailyReward(uint seconds);

    uint SecondsUntilDailyRewardIsReady { get; }

    IDailyReward DailyReward { get; }

    void DailyRewardWasCollected();

    bool IsDailyRewardReady { get; }

    List<ITreatMerchantItem> Treats { get; }

    List<IGoldBundle> GoldBundles { get; }

    List<IMerchantChest> Chests { get; }

    void ChestWasSold(IMerchantChest chest);

    void TreatWasSold(ITreatMerchantItem item);

    bool IsTreatAvailable(ITreatMerchantItem item);

    uint Level { get; }

    void SetSecondsToRestockTreats(uint seconds);

    uint SecondsUntilRestock { get; }

    void RestockAndCleanTreats();

    uint ReStockPrice { get; }

    /// <summary>
    /// The subscription chest is set through a method and read through a property;
    /// HasPurchasedSubscriptionChest reports whether one is present.
    /// </summary>
    void SetPurchasedSubscriptionChest(ISubscriptionChest c);

    ISubscriptionChest PurchasedSubscriptionChest { get; }

    bool HasPurchasedSubscriptionChest { get; }

    uint RemainingSubscriptionDays { get; }
}

/// <summary>
/// Kittens is settable, while KittensAddedToHero and KittensConvertedToTreats are read-only lists.
/// The tier flags are read-only beside the settable ChestType.
/// </summary>
public interface IMerchantChest : Evvoto.Framework.Store.IItemWithPrice, IMerchantItem
/* Inherits :: Evvoto.Framework.Store.IItemWithPrice */
/* Inherits :: Evvoto.KittensTwo.IMerchantItem */
{
    ChestTypes ChestType { get; set; }

    List<ITreat> Treats { get; set; }

    List<IKitten> Kittens { get; set; }

    List<IKitten> KittensAddedToHero { get; }

    List<IKitten> KittensConvertedToTreats { get; }

    uint TreatsCount { get; }

    uint RareKittensCount { get; }

    uint CommonKittensCount { get; }

    bool IsBronze { get; }

    bool IsGold { get; }

    bool IsSilver { get; }
}

public interface IMerchantItem : Evvoto.Framework.Store.IItemWithPrice
/* Inherits :: Evvoto.Framework.Store.IItemWithPrice */
{
    /// <summary>
    /// The price is a decimal.
    /// </summary>
    void SetPrice(decimal p);

    void SetTitle(string title);

    /// <summary>
    /// PriceIsInCoins and PriceIsInCatnip are independent flags, so the contract allows both or
    /// neither to be true.
    /// </summary>
    bool PriceIsInCoins { get; set; }

    bool PriceIsInCatnip { get; set; }

    bool IsAvailable { get; }

    void Buy();
}

/// <summary>
/// Metadata is fetched by a version string and stored through SaveMetadata.
/// </summary>
public interface IMetadataHistory
{
    Evvoto.Framework.IGameProgressMetadata MetadataWithVersion(string version);

    void SaveMetadata(Evvoto.Framework.IGameProgressMetadata metadata);
}

public interface IMission : Evvoto.Framework.IGameEntity<MissionDef>
/* Inherits :: Evvoto.Framework.IGameEntity<MissionDef> */
{
    /// <summary>
    /// A mission has exactly three kitten slots, exposed as separate properties rather than a list.
    /// </summary>
    IKitten Kitten1 { get; set; }

    IKitten Kitten2 { get; set; }

    IKitten Kitten3 { get; set; }

    bool ContainsKitten(IKitten k);

    bool ReadyToStart { get; }

    void Start();

    uint SuccessChance { get; }

    uint RemainingTime { get; }
}

public interface IMissions
{
    List<IMission> AvailableMissions { get; }

    List<IMission> InProgresssMissions { get; }

    void StartMission(IMission m);

    void CollectMission(IMission m);

    uint RemainingTime { get; }

    bool RequiresReload { get; }

    bool ReadyToCollect { get; }

    /// <summary>
    /// This is a signed long, while RemainingTime is uint.
    /// </summary>
    long SecondsForMissionComplete { get; }
}

/// <summary>
/// LocationCode is uint, matching IWorld.LocationWithCode, which links a map node to its location.
/// </summary>
public interface INodeInfo
{
    UnityEngine.Vector3 Position { get; set; }

    uint LocationCode { get; }
}

public interface IQuest : Evvoto.Framework.IGameEntity<QuestDef>
/* Inherits :: Evvoto.Framework.IGameEntity<QuestDef> */
{
    bool IsCompleted { get; }
}

public interface IRegion : Evvoto.Framework.IGameEntity<RegionDef>
/* Inherits :: Evvoto.Framework.IGameEntity<RegionDef> */
{
    uint ChestsOpenedWithoutTreats { get; set; }
}

public interface IRestockMerchantConfirmPopup
{
    /// <summary>
    /// The cancel callback is optional and defaults to null.
    /// </summary>
    void Open(System.Action ok, System.Action cancel = null);
}

public interface IReward : Evvoto.Framework.IGameEntity<RewardDef>
/* Inherits :: Evvoto.Framework.IGameEntity<RewardDef> */
{
    uint Coins { get; }

    uint Catnip { get; }

    uint Energy { get; }

    List<ILoot> Loots { get; }

    /// <summary>
    /// Returns null when the reward holds no treat chest, as the name states.
    /// </summary>
    TreatChestDef TreatChestOrNull { get; }

    /// <summary>
    /// The three treat-chest results are settable, so they can be filled in after the reward is
    /// created.
    /// </summary>
    List<ILoot> LootsWonByOpeningTreatChest { get; set; }

    uint CoinsWonByOpeningTreatChest { get; set; }

    uint CatnipWonByOpeningTreatChest { get; set; }
}

public interface ISceneLight
{
    void DarkenStage(float darkenTime);

    void LightenStage(float lightenTime);

    void SetRotationOfMainLight(UnityEngine.Quaternion rot);

    void SetRotationOfHighlightLight(UnityEngine.Quaternion rot);

    UnityEngine.Light MainLight { get; }

    UnityEngine.Light HighlightLight { get; }
}

/// <summary>
/// HasParameter lets a caller test for a name before the typed GetParameter&lt;T&gt; read.
/// </summary>
public interface ISkill : Evvoto.Framework.IGameEntity<SkillDef>
/* Inherits :: Evvoto.Framework.IGameEntity<SkillDef> */
{
    uint Level { get; set; }

    T GetParameter<T>(string name);

    bool HasParameter(string name);

    string BattleEffectTypeName { get; }

    string DescriptionFor(IKitten k);

    string IconName { get; }

    float AttackMultiplier { get; }
}

public interface ISkillDescriptor
{
    /// <summary>
    /// Takes the same skill and kitten pair that ISkill.DescriptionFor receives, as a separate
    /// strategy.
    /// </summary>
    string Describe(ISkill skill, IKitten kitten);
}

/// <summary>
/// Value is uint, but AddValue takes an int, so it accepts negative changes.
/// </summary>
public interface IStat
{
    uint Value { get; set; }

    void AddValue(int value);

    StatType StatType { get; set; }
}

public interface IStatFilter
{
    /// <summary>
    /// Returns nothing, so any filtering must be applied to the passed stat object itself.
    /// </summary>
    void Filter(IStat Stat);
}

/// <summary>
/// The fourteen getters match StatType values 0 to 13. Here CriticalChance comes before
/// CriticalDamage, while the enum numbers CriticalDamage 8 and CriticalChance 9.
/// </summary>
public interface IStatsHolder
{
    uint TotalHitPoints { get; }

    uint PhysicalAttack { get; }

    uint MagicalAttack { get; }

    uint PhysicalDefense { get; }

    uint MagicalDefense { get; }

    uint HPRegeneration { get; }

    uint EnergyRegeneration { get; }

    uint LifeStealing { get; }

    uint CriticalChance { get; }

    uint CriticalDamage { get; }

    uint Strength { get; }

    uint Agility { get; }

    uint Intellect { get; }

    uint Fortitude { get; }
}

public interface ISubscriptionChest : Evvoto.Framework.Store.IItemWithPrice, Evvoto.Framework.Store.IStoreProduct
/* Inherits :: Evvoto.Framework.Store.IItemWithPrice */
/* Inherits :: Evvoto.Framework.Store.IStoreProduct */
{
    uint Catnip { get; }

    uint NumberOfTreats { get; }

    uint NumberOfItems { get; }
}

public interface ITeam
{
    bool HasKittenWithInfo(IKittenInfo info);

    void RemoveKittenWithInfo(IKittenInfo info);

    List<IKitten> BackKittens { get; }

    List<IKitten> FrontKittens { get; }

    List<IKitten> AllKittens { get; }

    void AddKitten(IKitten k);

    /// <summary>
    /// The one-argument overload leaves front or back placement to the implementation; the second
    /// overload names it.
    /// </summary>
    void AddKitten(IKitten k, bool front);

    bool IsKittenInFront(IKitten k);

    void RemoveKitten(IKitten k);

    bool IsFull { get; }
}

public interface ITreat : ILoot
/* Inherits :: Evvoto.KittensTwo.ILoot */
{
    /// <summary>
    /// The code is a settable int, while ILootFactory.LootWithCode takes uint.
    /// </summary>
    int Code { get; set; }

    KittenDef Kitten { get; }
}

public interface ITreatMerchantItem : Evvoto.Framework.Store.IItemWithPrice, IMerchantItem
/* Inherits :: Evvoto.Framework.Store.IItemWithPrice */
/* Inherits :: Evvoto.KittensTwo.IMerchantItem */
{
    ITreat Treat { get; set; }
}

public interface ITutorials
{
    /// <summary>
    /// Progress is keyed by a code and a step, both uint.
    /// </summary>
    void FinishedTutorial(uint code, uint step);

    bool HasFinishedTutorial(uint code, uint step);
}

public interface IUserSettings
{
    float MusicVolume { get; set; }

    float SFXVolume { get; set; }

    bool SkillPointsNotif { get; set; }

    bool NewMissionNotif { get; set; }

    bool EnergyNotif { get; set; }
}

public interface IWorld
{
    void AddLocation(ILocation location);

    ILocation CurrentLocation { get; set; }

    ILocation LastLocation { get; }

    ILocation LocationWithCode(uint code);

    bool HasUnlockedLocationWithCode(uint code);

    /// <summary>
    /// Both counts are int, while ILocation.Stars is uint.
    /// </summary>
    int LocationsCount { get; }

    int StarsCount { get; }

    IRegion CurrentRegion { get; }

    IRegion RegionWithCode(uint code);

    bool HasUnlockedRegionWithCode(uint code);
}

/// <summary>
/// Covers the same four attributes as StatType 10 to 13, but numbered 0 to 3. A direct cast does
/// not map them: (StatType)KittenStat.Strength gives HitPoints.
/// </summary>
public enum KittenStat
{
    Strength = 0,
    Agility = 1,
    Intellect = 2,
    Fortitude = 3,
}

public enum MeshFXFlashColour
{
    WHITE = 0,
    RED = 1,
    YELLOW = 2,
}

public enum MeshMaterialType
{
    TOON_OPAQUE = 0,
    ALPHA = 1,
}

public enum StatType
{
    HitPoints = 0,
    PhysicalAttack = 1,
    MagicalAttack = 2,
    PhysicalDefense = 3,
    MagicalDefense = 4,
    HpRegeneration = 5,
    EnergyRegeneration = 6,
    LifeStealing = 7,
    CriticalDamage = 8,
    CriticalChance = 9,
    Strength = 10,
    Agility = 11,
    Intellect = 12,
    Fortitude = 13,
    EnergyGainedWhenReceivingAttack = 14,
    EnergyGainedWhenPerformingAttack = 15,
    HPGainedFromHeartsPickup = 16,
    EnergyGainedFromHeartsPickup = 17,
}

public enum TrailType
{
    TAIL = 0,
    CLAW_RIGHT = 1,
    CLAW_LEFT = 2,
    /// <summary>
    /// NumberOfTypes equals 3, the count of the three real entries, and works as an array length or
    /// loop bound.
    /// </summary>
    NumberOfTypes = 3,
}
}
namespace Facebook.Unity
{
using System.Collections.Generic;

/// <summary>
/// The constraint limits callbacks to IResult types.
/// </summary>
public delegate void FacebookDelegate<T>(T result) where T : IResult;

/// <summary>
/// Unknown is 0, the default of an unassigned field of this enum.
/// </summary>
internal enum FacebookUnityPlatform
{
    Unknown = 0,
    Android = 1,
    IOS = 2,
    WebGL = 3,
    WebPlayer = 4,
}

public delegate void HideUnityDelegate(bool isUnityShown);

public enum HttpMethod
{
    GET = 0,
    POST = 1,
    DELETE = 2,
}

public interface IAccessTokenRefreshResult : IResult
/* Inherits :: Facebook.Unity.IResult */
/* Result for AuthRefreshToken request. */
{
    AccessToken AccessToken { get; }
}

public interface IAppLinkResult : IResult
/* Inherits :: Facebook.Unity.IResult */
/* Result of calling the AppLinks.FetchDeferredAppLink. */
{
    string Url { get; }
    string TargetUrl { get; }
    string Ref { get; }

    IDictionary<string, object> Extras { get; }
}

public interface IAppRequestResult : IResult
/* Inherits :: Facebook.Unity.IResult */
{
    string RequestID { get; }
    
    IEnumerable<string> To { get; }

}

public interface IGraphResult : IResult
/* Inherits :: Facebook.Unity.IResult */
{
    /// <summary>
    /// Gets the list of returned objects in the 'data' property of the result.
    /// </summary>
    /// <value>The results.</value>
    IList<object> ResultList { get; }

    /// <summary>
    /// Gets the texture.
    /// </summary>
    /// <value>The texture.</value>
    UnityEngine.Texture2D Texture { get; }
}

public interface IGroupCreateResult : IResult
/* Inherits :: Facebook.Unity.IResult */
{
    string GroupId { get; }
}

/// <summary>
/// Adds a callback identifier to the common result.
/// </summary>
internal interface IInternalResult : IResult
/* Inherits :: Facebook.Unity.IResult */
{ 
    string CallbackId { get; }
}

public interface ILoginResult : IResult
/* Inherits :: Facebook.Unity.IResult */
{ 
    AccessToken AccessToken { get; }
}

public interface IPayResult : IResult
/* Inherits :: Facebook.Unity.IResult */
{
    /// <summary>
    /// The error code is a long.
    /// </summary>
    long ErrorCode { get; }
}

public interface IResult
/* Constains the results of a Facebook request. */
{
    // The error if any.
    string Error { get; }

    // The result as a dictionary.
    IDictionary<string, object> ResultDictionary { get; }

    // Get the raw result from the JSON response.
    string RawResult { get; }

    // True if the request was cancelled by the user.
    bool Cancelled { get; }
}

public interface IShareResult : IResult
/* Inherits :: Facebook.Unity.IResult */
{
    string PostId { get; }
}

public delegate void InitDelegate();

public enum OGActionType
{
    SEND = 0,
    ASKFOR = 1,
    TURN = 2,
}

public enum ShareDialogMode
{
    AUTOMATIC = 0,
    NATIVE = 1,
    WEB = 2,
    FEED = 3,
}

}
namespace Facebook.Unity.Mobile
{
/// <summary>
/// Takes raw string messages; IMobileFacebookResultHandler declares the same three operations with
/// a parsed ResultContainer.
/// </summary>
internal interface IMobileFacebookCallbackHandler : IFacebookCallbackHandler
/* Inherits :: Facebook.Unity.IFacebookCallbackHandler */
{
    void OnAppInviteComplete(string message);

    void OnFetchDeferredAppLinkComplete(string message);

    void OnRefreshCurrentAccessTokenComplete(string message);
}

internal interface IMobileFacebookResultHandler : IFacebookResultHandler
/* Inherits :: Facebook.Unity.IFacebookResultHandler */
{
    void OnAppInviteComplete(ResultContainer resultContainer);

    void OnFetchDeferredAppLinkComplete(ResultContainer resultContainer);

    void OnRefreshCurrentAccessTokenComplete(ResultContainer resultContainer);
}

}
namespace Facebook.Unity.Mobile.Android
{
using System;
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// The generic overload takes no arguments and returns a value, and the void overload passes its
/// arguments as params.
/// </summary>
internal interface IAndroidJavaClass
{
    T CallStatic<T>(string methodName);
    
    void CallStatic (string methodName, params object[] args);
}
}
namespace strange.extensions.command.api
{
using System.Collections.Generic;
using System;
using strange.extensions.pool.impl;

public enum CommandExceptionType
{
    EXECUTE_OVERRIDE = 0,
    NULL_BINDING = 1,
    BAD_CONSTRUCTOR = 2,
}

public enum CommandKeys
{
    COMMAND_POOL = 0,
}

public interface IPooledCommandBinder 
{
    /// <summary>
    /// A pool is fetched per type T; usePooling is a read-write switch on the binder.
    /// </summary>
    Pool<T> GetPool<T>();
    bool usePooling { get; set;}
}
}
namespace strange.extensions.context.api
{

public enum ContextEvent
{
    /// <summary>
    /// START is the only event and equals 0.
    /// </summary>
    START = 0,
}

}
