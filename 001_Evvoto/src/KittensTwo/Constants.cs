/*
 * Holds the game's fixed values as compile-time constants grouped in nested static classes. These
 * include tuning numbers for kittens, the hero, battles, locations, missions and the merchant,
 * plus the exact strings used to name animations, prefabs, particles, textures, scenes, music and
 * localization entries. Nothing here holds mutable state. The only logic is two switch lookups
 * that turn body and head enum values into mesh name parts, and three properties that build
 * default colour vectors on each read. Because the string values stand for names defined
 * elsewhere, changing a value breaks that match even if the identifier stays the same.
 */
using UnityEngine;
using System;

namespace Evvoto.KittensTwo
{
	public static class Constants
	{
        #region Namespaces
        /// <summary>
        /// Both namespace strings end with a dot so a type name can be appended directly, e.g.
        /// Namespace + "ArmorDef" gives "Evvoto.KittensTwo.ArmorDef".
        /// </summary>
        public const String TestNamespace = "Evvoto.KittensTwo.Tests.";
		public const String Namespace = "Evvoto.KittensTwo.";
		#endregion Namespaces

		#region Models Constants
		#region Kitten Constants
		/// <summary>
		/// Kitten tuning values. These constants do not combine themselves; the code that reads a
		/// Base constant and its Inc partner decides how they are applied.
		/// </summary>
		public static class Kitten
		{
			public const uint KittenToTreats = 7;
			public const uint MaxKittensOnTeam = 4;
			/// <summary>
			/// Evaluates to 63 at compile time.
			/// </summary>
			public const uint TotalHeadBreads = 21 + 21 + 21; //21 conventional bean breads +21 linseed swirls +21 coal emmer baguettes
			public const uint MaxEvolutionLevel = 6;
			/// <summary>
			/// Evolution costs climb with rarity: 10, 20, 30, 50, 100 and 150 across the six tiers
			/// from Common to Mythical.
			/// </summary>
			public const uint EvolutionCommonCost = 10;
			public const uint EvolutionUncommonCost = 20;
			public const uint EvolutionRareCost = 30;
			public const uint EvolutionEpicCost = 50;
			public const uint EvolutionLegendaryCost = 100;
			public const uint EvolutionMythicalCost = 150;

			/// <summary>
			/// These costs are int rather than uint like the evolution costs above. In C#, an int
			/// mixed with a uint in arithmetic is promoted to long unless one side is cast.
			/// </summary>
			public const int UpgradeRarityBaseCost = 0;
			public const int UpgradeRarityIncCost = 300;

			public const int RaisePromotionBaseCost = 100;
			public const int RaisePromotionIncCost = 100;

			public const int UnlockBaseCost = 200;

			/// <summary>
			/// Start and end differ by 10000, bounding the code range that treats fall in; whether
			/// the end itself counts depends on the comparison used by the reader.
			/// </summary>
			public const uint TreatCodeStart = 110000;
			public const uint TreatCodeEnd = 120000;
		    /// <summary>
		    /// Both lists are ascending: the chest thresholds go 25 then 75, and the drop rates
		    /// below go 33, 66, then 90.
		    /// </summary>
		    public const uint TreatChest2DropThreshold = 25;
		    public const uint TreatChest3DropThreshold = 75;

            public const uint TreatDropRateFirst = 33;
		    public const uint TreatDropRateSecond = 66;
		    public const uint TreatDropRateThird = 90;

			public const uint MaxPromotionLevel = 15;

			public const float EvolutionPower = 0.05f;
			public const float PromotionPower = 0.02f;

			/// <summary>
			/// Base stats are uint while most growth steps below are float, so an expression like
			/// BaseDamage + IncDamage * 10 is a float in C# and equals 20 + 8 = 28.
			/// </summary>
			public const uint BaseDamage = 20;
			public const uint BaseHP = 60;
			public const uint BaseCrit = 5;
			public const uint BaseDefense = 4;

			public const float IncDamage = 0.8f;
			/// <summary>
			/// IncHP is the only uint step, so BaseHP + IncHP * 5 stays integral: 60 + 40 = 100.
			/// </summary>
			public const uint IncHP = 8;
			public const float IncCrit = 0.125f;
			public const float IncDefense = 0.1f;

			public const int AttackCooldown = 10;
			public const uint CriticalDamage = 150;

			/// <summary>
			/// Lookup keys compared as exact text, case included.
			/// </summary>
			public const String EnergyOnHitKey = "EnergyOnHit";
			public const String EnergyOnBeingHitKey = "EnergyOnBeingHit";
			public const String EnergyOnKillKey = "EnergyOnKill";
			public const String HPRegenerationKey = "HPRegeneration";
			public const String EnergyRegenerationKey = "EnergyRegeneration";

			/// <summary>
			/// Kitten experience uses 100 and 50, and Hero has its own pair, 50 and 125, under the
			/// same identifiers. Qualify them by class to avoid picking the wrong one.
			/// </summary>
			public const uint BaseExperienceReq = 100;
			public const uint IncExperienceReq = 50;

            #region Kitten Transforms Constants
            /// <summary>
            /// Bone paths are slash-separated from the kitten root, the form Unity's Transform.Find
            /// accepts. Each paw path is its leg path plus one more bone, so renaming a leg bone
            /// means editing both strings.
            /// </summary>
            public static class Transforms
            {
                public const String Spine0 = "PIVOT/BONE_core/BONE_spine_0";
                public const String Tail = "PIVOT/BONE_core/BONE_pelvis/BONE_tail_0/BONE_tail_1/BONE_tail_2";
                public const String RightLeg = "PIVOT/BONE_core/BONE_spine_0/BONE_spine_1/BONE_clav_R/BONE_leg_FR_0/BONE_leg_FR_1";
                public const String RightPaw = "PIVOT/BONE_core/BONE_spine_0/BONE_spine_1/BONE_clav_R/BONE_leg_FR_0/BONE_leg_FR_1/BONE_foot_FR";
                public const String LeftLeg = "PIVOT/BONE_core/BONE_spine_0/BONE_spine_1/BONE_clav_L/BONE_leg_FL_0/BONE_leg_FL_1";
                public const String LeftPaw = "PIVOT/BONE_core/BONE_spine_0/BONE_spine_1/BONE_clav_L/BONE_leg_FL_0/BONE_leg_FL_1/BONE_foot_FL";
                public const String Head = "PIVOT/BONE_core/BONE_spine_0/BONE_spine_1/BONE_neck/BONE_head";

                public const String BodyMesh = "MESH_Body";
                public const String ManeMesh = "MESH_Mane";
                public const String HeadMesh = "MESH_Head";
                public const String EyeMesh = "MESH_Eyes";
                public const String MouthMesh = "MESH_Mouth";

                /// <summary>
                /// Maps eleven BodyType values to a mesh name part; for example, BodyType.STOCKY
                /// gives "Chubby". Any value without a case, including enum members not listed
                /// here, falls to default and returns null, so callers must handle null.
                /// </summary>
                static public string GetBodyMeshName( BodyType type )
                {
                    switch( type )
                    {
                        case BodyType.SHORT_HAIR:
                            return "Bengal";
                        case BodyType.BOBCAT:
                            return "Bobcat";
                        case BodyType.STOCKY:
                            return "Chubby";
                        case BodyType.MEDIUM_HAIR:
                            return "Fuzzy";
                        case BodyType.LONG_HAIR_MANE:
                            return "LongHair";
                        case BodyType.SKINNY:
                            return "Skinny";
                        case BodyType.LONG_HAIR_MANE_FLUFFY_TAIL:
                            return "ManeFluffyTail";
                        case BodyType.NO_TAIL:
                            return "NoTail";
                        case BodyType.MAINE_COON:
                            return "MaineCoon";
                        case BodyType.SHORT_HAIR_FLUFFY_TAIL:
                            return "ShortHairFluffyTail";
                        case BodyType.MUNCHKIN:
                            return "Munchkin";
                        default:
                            return null;
                    }
                }

                /// <summary>
                /// Same pattern for seven HeadType values; for example, HeadType.FOLD_EARS gives
                /// "Fold". Unmatched values return null. Several returned strings are the same as
                /// in the body map, such as "Bengal" and "Skinny".
                /// </summary>
                static public string GetHeadMeshName( HeadType type )
                {
                    switch( type )
                    {
                        case HeadType.SHORT_HAIR:
                            return "Bengal";
                        case HeadType.LONG_HAIR_TUFT:
                            return "Bobcat";
                        case HeadType.FLAT_FACE:
                            return "Chubby";
                        case HeadType.FOLD_EARS:
                            return "Fold";
                        case HeadType.LONG_HAIR:
                            return "LongHair";
                        case HeadType.SKINNY:
                            return "Skinny";
                        case HeadType.CURL_EARS:
                            return "ShortHairFluffyTail";
                        default:
                            return null;
                    }
                }
            }
            #endregion Kitten Transforms Constants
        }
		#endregion Kitten Constants

        #region Colour Settings
        /// <summary>
        /// Colours are properties, not constants, because a Vector3 cannot be a C# const. Each read
        /// constructs a new Vector3 with three equal components: 0.875 for main, 0.32 for shadow
        /// and 1.0 for highlight.
        /// </summary>
        public static class ColourSettings
        {
            public static class ToonDefault
            {
                public static Vector3 MainColour
                {
                    get
                    {
                        return new Vector3( 0.875f, 0.875f, 0.875f );
                    }
                }

                public static Vector3 ShadowColour
                {
                    get
                    {
                        return new Vector3( 0.32f, 0.32f, 0.32f );
                    }
                }

                public static Vector3 HighlightColour
                {
                    get
                    {
                        return new Vector3( 1.0f, 1.0f, 1.0f );
                    }
                }
            }
        }
        #endregion Colour Settings

        #region Merchant Constants
        /// <summary>
        /// Unlike its neighbours this class is not static, though all of its members are const or
        /// static readonly.
        /// </summary>
        public class Merchant
        {
            public const string MerchantRestockCostKey = "MerchantRestockCost";

            public const uint SecondsToDeployDailyReward = 86400; //24h
            public const uint DailyRewardCoinsMin = 200;
            public const uint DailyRewardCoinsMax = 600;
		    public const uint DailyRewardNumberOfItems = 1;
		    public const uint DailyRewardNumberOfTreats = 1;
		    /// <summary>
		    /// Prices are static readonly decimal, so other assemblies read them at run time rather
		    /// than having them copied in the way const values are.
		    /// </summary>
		    public static readonly decimal BronzeChestPrice = 500;
		    public static readonly decimal SilverChestPrice = 1000;
		    public static readonly decimal GoldChestPrice = 3000;
		    public static readonly decimal PouchOfGoldPrice = 10;
		    public static readonly decimal SackOfGoldPrice = 80;
		    public static readonly decimal BoxOfGoldPrice = 600;
		    public static readonly decimal CrateOfGoldPrice = 4000;

            /// <summary>
            /// These icon names have no _lg suffix except the subscription one, which holds the
            /// same text as AssetNames.SubscriptionChest; the _lg variants of the other chests are
            /// in AssetNames.
            /// </summary>
            public const string SubsctiptionChestIconName = "chest_merch_4_lg";
            public const string GoldChestIconName = "chest_merch_3";
            public const string SilverChestIconName = "chest_merch_2";
            public const string BronzeChestIconName = "chest_merch_1";

            /// <summary>
            /// Literal user-facing text, not a key like the Localization entries.
            /// </summary>
            public const string AlreadyBought = "You already bought this treat. Restock for a chance to buy it again";

		    public const string SilverChestTitle = "SilverChest";
		    public const string GoldChestTitle = "GoldChest";
		    public const string BronzeChestTitle = "BronzeChest";

		    /// <summary>
		    /// Larger gold packs give more gold per unit of price: 100/10 = 10, 1000/80 = 12.5,
		    /// 10000/600 ≈ 16.7, and 100000/4000 = 25.
		    /// </summary>
		    public const uint PouchOfGoldAmount = 100;
		    public const uint SackOfGoldAmount = 1000;
		    public const uint BoxOfGoldAmount = 10000;
		    public const uint CrateOfGoldAmount = 100000;

		    public const string PouchOfGoldTitle = "Pouch of Gold";
		    public const string SackOfGoldTitle = "Sack of Gold";
		    public const string BoxOfGoldTitle = "Box of Gold";
		    public const string CrateOfGoldTitle = "Crate of Gold";

            /// <summary>
            /// Section names are lowercase, and one contains spaces and an ampersand, so any
            /// comparison must use the exact text.
            /// </summary>
            public const string SectionGold = "gold";
            public const string SectionTreats = "treats";
            public const string SectionChests = "chests";
            public const string SectionIngredientsAndBread = "ingredients & bread";

            /// <summary>
            /// ItemsPerSectionToShow is int, unlike the uint counts around it; SecondsToRestock
            /// evaluates to 28800.
            /// </summary>
            public const int ItemsPerSectionToShow = 4;
            public const uint SecondsToRestock = 8 * 60 * 60; //8 hours
        }
		#endregion Merchant Constants
		#endregion Models Constants

		#region Framework
		#region Animations
		/// <summary>
		/// Animation state names, stored as exact text with spaces. An identifier can differ from
		/// its value: SquashedSideways holds "Crushed Sideways" and BasicHit holds "Hurt".
		/// </summary>
		public static class Animations
		{
			public const String BasicHit = "Hurt";
			public const String Idle = "Idle";
			public const String Dash = "Dash";
			public const String Faint = "Faint";
			public const String Leap = "Leap";
			public const String ReadyToPounce = "Ready To Pounce";
			public const String Headbutt = "Headbutt";
			public const String TailSwipe = "Tail Swipe";
			public const String TailFlip = "Tail Flip";
			public const String Roll = "Roll";
            public const String Swipe = "Swipe";
            public const String RapidTail = "Rapid Tail";
            public const String RapidTailEnd = "Rapid Tail End";
            public const String TornadoSpin = "Tornado Spin";
            public const String AerialPanic = "Aerial Panic";
            public const String LightSaberSlash = "Light Saber Slash";
            public const String CastUltimate = "Cast Ultimate";
            public const String CastSecondary = "Cast Secondary";
            public const String Flattened = "Flattened";
            public const String FlattenedFaint = "Flattened Faint";
            public const String MultiSlash = "Multi Slash";
            public const String LaserEyes = "Laser Eyes";
            public const String Charm = "Charm";
            public const String CharmEnd = "Charm End";
            public const String Sway = "Sway";
            public const String Intimidate = "Intimidate";
            public const String Hadouken = "Hadouken";
            public const String HadoukenChargeUp = "Hadouken Charge Up";
            public const String Dig = "Dig";
            public const String Meow = "Meow";
            public const String LoafAround = "Loaf Around";
            public const String SpawnBox = "Spawn Box";
            public const String BackKick = "Back Kick";
            public const String CastOnSelfUltimate = "Cast On Self Ultimate";
            public const String CastOnSelfSecondary = "Cast On Self Secondary";
            public const String Slam = "Slam";
            public const String Dance = "Dance";
            public const String Bite = "Bite";
            public const String Wiggle = "Wiggle";
            public const String PounceLeap = "Pounce Leap";
            public const String PounceFall = "Pounce Fall";
            public const String Scared = "Scared";
            public const String SquashedSideways = "Crushed Sideways";
            public const String Cheer = "Cheer";
        }
        #endregion Animations
        #region AssetNames
        public static class AssetNames
        {
            public const String CoinsIcon = "bk_icon_coins";
            public const String CatnipIcon = "bk_icon_catnip";

            public const String SubscriptionChest = "chest_merch_4_lg";
            public const String BronzeChest = "chest_merch_1_lg";
            public const String SilverChest = "chest_merch_2_lg";
            public const String GoldChest = "chest_merch_3_lg";
        }
		#endregion AssetNames
		#region BackendClassNames
		public static class BackendClassNames
		{
			public const string GameProgress = "GameProgress";
		}
		#endregion BackendClassNames
		#region Battle Constants
        /// <summary>
        /// Holder names end in a space so that an index can follow. For example,
        /// string.Format(KittenHolderWaveFormat, 2) gives "Wave 2 Enemy ", the same text as
        /// KittenHolderWave2Prefix.
        /// </summary>
        public static class Battle
		{
            public const String KittenHolderPlayerKittenPrefix = "Player Kitten ";
            public const String KittenHolderWaveFormat         = "Wave {0} Enemy ";
            public const String KittenHolderWave1Prefix        = "Wave 1 Enemy ";
            public const String KittenHolderWave2Prefix        = "Wave 2 Enemy ";
            public const String KittenHolderWave3Prefix        = "Wave 3 Enemy ";
            public const String MaxBattleTimeKey = "MaxBattleTime";
            public const String PlayerKittenPrefix = "pk";
            public const String EnemyKittenPrefix = "ek";
            /// <summary>
            /// BattleLostEnergyCost is int while Hero.MaxEnergy is uint, so combining them needs a
            /// cast or promotes to long.
            /// </summary>
            public const int BattleLostEnergyCost = 1;
            public const float DistanceToNextWave = 50.0f;
            public const float ChanceToSpawn2Hearts = 0.15f;
        }
        #endregion Battle Constants
        #region CrossContextBindings
        public static class CrossContextBindings
        {
            #region Region (Screen)
            public static class Region
            {
                public const String InitialLocationDef = "InitialLocationDef";
            }
            #endregion Region (Screen)
        }
		#endregion CrossContextBindings
		#region CrossSceneObjects
		/// <summary>
		/// These values are object names with spaces, so a lookup by name needs the exact text.
		/// </summary>
		public static class CrossSceneObjects
		{
			public const String KittensContainer = "Kittens Container";
			public const String LoadingScreen = "Loading Screen";
			public const String RegionScreen = "Region Screen";
		}
		#endregion CrossSceneObjects
		#region Hero Constants
		/// <summary>
		/// Refilling all MaxSkillPoints from empty at SecondsToRegenerateSkillPoints each takes 10
		/// × 240 = 2400 seconds, or 40 minutes.
		/// </summary>
		public static class Hero
		{
			public const uint StartingCoins = 2000;
			public const uint StartingCatnip = 550;

			public const uint MaxEnergy = 99;

			public const uint MaxLevel = 30;
			public const uint BaseExperienceReq = 50;
			public const uint IncExperienceReq = 125;

			public const uint MaxSkillPoints = 10;

			public const uint SecondsToRegenerateSkillPoints = 240; //4 min for 1 skill point
			public const uint SecondsToRegenerateEnergy = 180; //3 minutes to regenerate 1 catnip
			public const uint SecondsToQuestReset = 18 * 60 * 60; //18 hours = 64800
			public const string SkillPointsRefillCostKey = "SkillPointsRefillCost";
			/// <summary>
			/// The skill point upgrade costs are int, like the kitten cost pairs, while the other
			/// values in this class are uint.
			/// </summary>
			public const int SkillPointsUpgradeBaseCost = 200;
			public const int SkillPointsUpgradeIncCost = 40;
		}
		#endregion Hero Constants
		#region KittenHud Constants
		/// <summary>
		/// Each Y pair is a start and a final position: enemy HUDs begin at 50 and player HUDs at
		/// -50, and both end at 0.
		/// </summary>
		public static class KittenHud
		{
            public const float EnemyStartYPos = 50;
            public const float EnemyYPos      = 0;
            public const float PlayerStartYPos    = -50;
            public const float PlayerYPos         = 0;
            public const float XBasePos  = 40;
            public const float XDeltaPos = 60;
        }
		#endregion KittenHud Constants
		#region Localization Constants
		/// <summary>
		/// Localization keys, not display text. Most Messages keys carry a "Messages." prefix, but
		/// ConvertedToTreatsFormat and Merchant.OutOfStock do not, so each key must be used exactly
		/// as written.
		/// </summary>
		public static class Localization
		{
			#region Kitten Hud
			public static class Kitten
			{
				public const String LevelFormat = "kitten.level";
				public const String Boss = "kitten.boss";
			}
			#endregion Hud
			#region Location
			public static class Location
			{
				public const string ResetIn = "location.reset.in";
				public const string NameFormat = "location.name";
                public const string ChancesLeftFormat = "location.chances.left";
            }
			#endregion Location
			#region Merchant
			public static class Merchant
			{
				public const String OutOfStock = "OutOfStock";
                /// <summary>
                /// Ends with a dot so an item identifier can be appended; for example,
                /// "merchant.item.title." + "gold" gives "merchant.item.title.gold".
                /// </summary>
                public const String ItemTitlePreffix = "merchant.item.title.";
			}
            #endregion
			#region Messages
			public static class Messages
			{
				public const String ConvertedToTreatsFormat = "ConvertedToTreatsFormat";
                public const String DailyRewardNotReady = "Messages.DailyRewardNotReady";
                public const String NoInternet = "Messages.NoInternet";
                public const String DefaultAlert = "Messages.DefaultAlert";
                public const String RegionLocked = "Messages.RegionLocked";
                public const String LocationLocked = "Messages.LocationLocked";
                public const String NotEnoughCatnip = "Messages.NotEnoughCatnip";
                public const String NotEnoughCoins = "Messages.NotEnoughCoins";
                public const String StoreFailedToConnect = "Messages.StoreFailedToConnect";
                public const String StoreFailedToBuyProductFormat = "Messages.StoreFailedToBuyProductFormat";
                public const String StoreFailedToRestoreTransactions = "Messages.StoreFailedToRestoreTransactions";
                public const String StoreDidRestoreTransactions = "Messages.StoreDidRestoreTransactions";
            }
			#endregion Messages
			#region Region Screen
			public static class Region
			{
				public const String NameFormat = "region.name";
			}
			#endregion Region Screen
		}
		#endregion Localization Constants
		#region Location Constants
		/// <summary>
		/// SecondsToPlayLocationAgain evaluates to 72000, and MaxChances is a uint count of 3.
		/// </summary>
		public static class Location
		{
			public const uint MaxChances = 3;
			public const uint SecondsToPlayLocationAgain = 20 * 60 * 60; //20 hours, this is the default reset time
			public const uint RegionXPInc = 10;
			public const uint BaseXP = 100;
		}
		#endregion Location Constants
		#region Materials
		public static class Materials
		{
			public const String ToonOpaque = "Toon Opaque";
			public const String Alpha = "Alpha";
		}
		#endregion Materials
		#region Missions Constants
		/// <summary>
		/// Up to three active missions out of eight available; MissionsRenewTime equals 12 × 60 ×
		/// 60.
		/// </summary>
		public static class Missions
		{
			public const uint MaxActiveMissions = 3;
			public const uint MaxAvailableMissions = 8;
			public const uint MissionsRenewTime = 43200; //12h
			public const uint BaseKittenXPGain = 100;
			public const uint IncKittenXPGain = 5;
		}
		#endregion Missions Constants
		#region Music
		/// <summary>
		/// Track names use lowercase with underscores, unlike most names here, which use spaces.
		/// </summary>
		public static class Music
		{
			public const String BattleLose = "battle_lose";
			public const String BattleWin = "battle_win";
			public const String Battle = "battle";
			public const String Home = "home";
			public const String Region = "region";
		}
		#endregion Music
		#region Prefabs
		/// <summary>
		/// The prefix values end in an underscore so a name can be appended; for example, "Kitten_"
		/// + "Bobcat" gives "Kitten_Bobcat". The folder name for menu kittens contains a space.
		/// </summary>
		public static class Prefabs
		{
            public const String KittensFolder = "Kittens";
			public const String KittensPrefix = "Kitten_";
            public const String MenuKittensFolder = "Menu Kittens";
			public const String MenuKittensPrefix = "MenuKitten_";

			#region Effects
			/// <summary>
			/// Several effect names share text with Textures.Effects under different identifiers:
			/// both have "Cat Box", but BaguetteMissile is "Baguette Missile" while
			/// Textures.Effects.baguette is "Baguette".
			/// </summary>
			public static class Effects
			{
				public const String BaguetteMissile = "Baguette Missile";
				public const String BasicAttackTrail = "Basic Attack Trail";
				public const String Bite = "Bite";
				public const String CatBox = "Cat Box";
				public const String Cucumber = "Cucumber";
				public const String DeadFish = "Dead Fish";
				public const String Fish = "Fish";
				public const String GhostCat = "Ghost Cat";
				public const String HeavyLoaf = "Heavy Loaf";
				public const String LaserBeam = "Laser Beam";
				public const String LaserBeamBurn = "Laser Beam Burn";
				public const String LightSaber = "Light Saber";
				public const String LoafAroundBread = "Loaf Around Bread";
				public const String LooRoll = "Loo Roll";
				public const String Mummy = "Mummy";
				public const String SliceOfBread = "Slice Of Bread";
				public const String Tornado = "Tornado";
				public const String YarnBoulder = "Yarn Boulder";
				public const String Zoom = "Zoom";
                public const String Shadows = "Shadows";
            }
			#endregion Effects
			#region Particles
			/// <summary>
			/// Particle names. Spellings such as "Buff Defence" and "Debuff Defence" are part of
			/// the values and must stay as written to match.
			/// </summary>
			public static class Particles
			{
				public const String ParticleSystemsPool = "ParticleSystemsPool";

                public const String Buff_Agility = "Buff Agility";
				public const String Buff_Crit = "Buff Crit";
				public const String Buff_Defence = "Buff Defence";
                public const String Buff_HP = "Buff HP";
                public const String Buff_Power_1 = "Buff Power 1";
				public const String Buff_Power_2 = "Buff Power 2";
				public const String Buff_Shield = "Buff Shield";
				public const String Buff_Regen = "Buff Regen";
				public const String Buff_Energy = "Buff Energy";

                public const String Debuff_Agility = "Debuff Agility";
				public const String Debuff_Charm = "Debuff Charm";
				public const String Debuff_Crit = "Debuff Crit";
				public const String Debuff_Defence = "Debuff Defence";
				public const String Debuff_Poison = "Debuff Poison";
				public const String Debuff_Power = "Debuff Power";
				public const String Debuff_Blind = "Debuff Blind";
				public const String Debuff_HP = "Debuff HP";
				public const String Debuff_Stun = "Debuff Stun";

				public const String Ultimate_Charge = "Ultimate Charge";
				public const String Ultimate_Charge_Loop = "Ultimate Charge Loop";
				public const String Heal_1 = "Heal 1";
				public const String Heal_2 = "Heal 2";
			    public const String TreasureGlow = "Treasure Glow";
			    public const String TreasureSparkle = "Treasure Sparkle";
			    public const String CollectHeart = "Collect Heart";
                public const String DashDust = "Dash Dust";
                public const String GroundImpact = "Ground Impact";
                public const String GroundImpactBig = "Ground Impact Big";
                public const String PuffOfSmoke = "Puff Of Smoke";
                public const String BasicHit = "Basic Hit";
                public const String HeavyHit = "Heavy Hit";
                public const String LaserBeamSpark = "Laser Beam Spark";
                public const String EyeGlow = "Eye Glow";
                public const String GroundExplosion = "Ground Explosion";
                public const String Quake = "Quake";
                public const String QuakeShockwave = "Quake Shockwave";
                public const String IntimidateSpines = "Intimidate Spines";
                public const String Hadouken = "Hadouken";
                public const String HadoukenChargeUp = "Hadouken Charge Up";
                public const String HadoukenImpact = "Hadouken Impact";
                public const String SandStorm = "Sand Storm";
                public const String ToiletPaper = "Toilet Paper";
                public const String WarMeowWave = "War Meow Wave";
                public const String FallingSpeedLines = "Falling Speed Lines";
                public const String SpookyMist = "Spooky Mist";
                public const String PounceLeap = "Pounce Leap";
                public const String Dig = "Dig";
                public const String Catnip = "Catnip";
                public const String GroundBurst = "Ground Burst";
                public const String GhostRipple = "Ghost Ripple";
                public const String SpeedLines = "Speed Lines";
            }
			#endregion Particles

			#region Pickups
			public static class Pickups
		    {
		        public const String Heart = "Heart";
		        public const String ChestLoot = "ChestLoot";
		    }
		    #endregion

			#region StatusIcons
			/// <summary>
			/// The stat icons are uppercase with a space, such as "AGI UP", while the others, such
			/// as Blind and Poison, are mixed case.
			/// </summary>
			public static class StatusIcons
			{
				public const String Blind = "Blind";
				public const String Charm = "Charm";
				public const String Agi_Up = "AGI UP";
				public const String Agi_Down = "AGI DOWN";
				public const String Crit_Up = "CRIT UP";
				public const String Crit_Down = "CRIT DOWN";
				public const String Def_Up = "DEF UP";
				public const String Def_Down = "DEF DOWN";
				public const String Dmg_Up = "DMG UP";
				public const String Dmg_Down = "DMG DOWN";
				public const String HP_Up = "HP UP";
				public const String HP_Down = "HP DOWN";
				public const String Immunity = "Immunity";
				public const String Poison = "Poison";
				public const String Regen = "Regen";
				public const String Shield = "Shield";
				public const String Stun = "Stun";

                public const String Enraged = "Enraged";
                public const String Sleep = "Sleep";
			}
			#endregion StatusIcons
            #region TreasureChests
            public static class TreasureChests
            {
                public const string TreasureChestBattle = "Treasure Chest Battle";
            }
            #endregion TreasureChests
            #region UI
            public static class UI
			{
				public const String RedArrow = "RedArrow";
                public const String Stars1 = "Stars1";
                public const String Stars2 = "Stars2";
                public const String Stars3 = "Stars3";

                public const String NodeSmallActiveButton = "NodeSmallActiveButton";
				public const String NodeSmallLockedButton = "NodeSmallLockedButton";
				public const String NodeLargeActiveButton = "NodeLargeActiveButton";
				public const String NodeLargeLockedButton = "NodeLargeLockedButton";

                public const String InvisiblePanel = "Invisible Panel";

				public const String DamageNumber = "Damage Number";
				public const String DamageNumberContainer = "Damage Number Container";

			    public const String AnimatedKittenScreen = "AnimatedKittenScreen";
			    public const String SquadAnimatedKittenScreen = "SquadAnimatedKittenScreen";
                public const String HPBar = "HP Bar";
			}
            #endregion UI
            #region Views
            public static class Views
            {
                public const String Home = "HomeView";
				public const String PlayerKittenHud = "PlayerKittenHudView";
				public const String EnemyKittenHud = "EnemyKittenHudView";
            }
			#endregion Views
		}
		#endregion Prefabs
		#region Resources
		/// <summary>
		/// MaxPrefix is joined with no separator; for example, MaxPrefix + Energy gives
		/// "maxenergy".
		/// </summary>
		public static class Resources
		{
			public const String MaxPrefix = "max";
			public const String Coins = "coins";
			public const String Catnip = "catnip";
			public const String Energy = "energy";
		}
		#endregion Resources
		#region Scenes
		/// <summary>
		/// Each value is a scene name, and identifiers can differ from it: ResultsOfCampaignBattle
		/// holds "CampaignResults".
		/// </summary>
		public static class Scenes
		{
			public const String Loading = "Loading";
			public const String Home = "Home";
			public const String Battle = "Battle";


            public const String BattleTest = "BattleTest";

			public const String ResultsOfCampaignBattle = "CampaignResults";
			public const String Store = "Store";
		    public const String Region = "Region";
        }
		#endregion Scenes
		#region SkillEffectParameters
		/// <summary>
		/// At the stated gain per level, ten levels of SkillConst add 10 × 0.015 = 0.15. The string
		/// values are lowercase hyphenated keys for reading effect parameters by name.
		/// </summary>
		public static class SkillEffectParameters
		{
			public const float SkillConst = .015f; //this is the gain by level
			public const int MaxLevelDiff = 5;

			public const string StatType = "stat-type";
			public const string Energy = "energy";
			public const string HP = "hp";

			public const string Condition = "condition";
			public const string Multiplier = "multiplier";
			public const string LevelMultiplier = "level-multiplier";
			public const string Chance = "chance";
			public const string AttackType = "attack-type";

			public const string AttackTypeBasic = "basic";
			public const string AttackTypeSpecial = "special";
			public const string AttackTypeUltimate = "ultimate";

			/// <summary>
			/// Stat type values that name a group of stats rather than a single one.
			/// </summary>
			public static class StatTypes
			{
				public const string AllAttacks = "all-attacks";
				public const string AllDefenses = "all-defenses";
			}
		}
		#endregion SkillEffectParameters
		#region Store Constants
		/// <summary>
		/// SubscriptionChestTimeout evaluates to 2592000 seconds. ProductsJSONFileName is a path
		/// with no file extension, the form Unity's Resources.Load takes. Store.Energy,
		/// Resources.Energy and SkillEffectParameters.Energy all hold "energy" but are separate
		/// constants.
		/// </summary>
		public static class Store
		{
            public const String GOOGLE_PLAY_PUBLIC_KEY = "GOOGLE_PLAY_PUBLIC_KEY_PLACEHOLDER";
			public const String CatnipBundleType = "catnip bundle";
            public const string SubscriptionChest = "subscription chest";
            public const string Energy = "energy";
            public const uint SubscriptionChestTimeout = 30 * 24 * 60 * 60; //30 days in seconds
			public const string ProductsJSONFileName = "Json/ProductsJSON_Android";
			public const string ProductIsOfferKey = "is-offer";
		}
		#endregion Store Constants
		#region Textures
		/// <summary>
		/// Texture names. Colours and Effects both define white as "white", and the identifiers
		/// here are lowercase, unlike the PascalCase used elsewhere.
		/// </summary>
		public static class Textures
		{
			#region Colours
			public static class Colours
			{
				public const String white = "white";
				public const String red = "red";
				public const String yellow = "yellow";
			}
			#endregion Colours
			#region Effects
			public static class Effects
			{
				public const String baguette = "Baguette";
				public const String catBox = "Cat Box";
				public const String fish = "Fish";
				public const String deadFish = "Dead Fish";
				public const String heavyLoaf = "Heavy Loaf";
				public const String lightSaberHandle = "Light Saber Handle";
				public const String mummified = "Mummified";
				public const String yarnBall = "Yarn Ball";
				public const String looRoll = "Loo Roll";
				public const String loafAroundBread = "Loaf Around Bread";
				public const String ghostCat = "Ghost Cat";
				public const String white = "white";
				public const String cucumber = "Cucumber";
				public const String sliceOfBread = "Slice Of Bread";
			}
			#endregion Effects
			#region Treasure Chests
			/// <summary>
			/// Region chests are told apart only by the digit in their names; nothing here maps a
			/// region number to its string.
			/// </summary>
			public static class TreasureChests
			{
			    public const String ChestRegion1 = "Chest Region 1";
			    public const String ChestRegion2 = "Chest Region 2";
			    public const String ChestRegion3 = "Chest Region 3";
			    public const String ChestRegion4 = "Chest Region 4";
			    public const String ChestRegion5 = "Chest Region 5";
			    public const String ChestRegion6 = "Chest Region 6";
			    public const String Gold         = "Gold";

                public const String MerchantBronze   = "Chest Merchant Bronze";
                public const String MerchantSilver   = "Chest Merchant Silver";
                public const String MerchantGold     = "Chest Merchant Gold";

			    public const String Special          = "Chest Special";
			    public const String Standard         = "Chest Standard";
			}
			#endregion Treasure Chests
            #region Mouths
            public static class Mouths
            {
                public const String MouthClosed = "Mouth Closed";
                public const String MouthOpen = "Mouth Open";
            }
            #endregion Mouths
        }
		#endregion Textures
		#region Titles
		/// <summary>
		/// Titles.DefaultAlert and Localization.Messages.DefaultAlert share an identifier but hold
		/// different keys.
		/// </summary>
		public static class Titles
		{
			public const String DefaultAlert = "Titles.DefaultAlert";
		}
		#endregion Titles

		#endregion Framework
	}
}
