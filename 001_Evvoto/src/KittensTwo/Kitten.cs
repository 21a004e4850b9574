/*
 * Models one kitten's progression and combat numbers. XP is the only stored progression amount:
 * Level is recomputed from it on every read. ConsolidatedLevelPower folds Level, EvolutionLevel
 * and PromotionLevel into one factor that scales each attribute, the attributes feed the combat
 * stats, and each stat then passes through the armors in ArmorSlots. Initialize must run once
 * Definition is available, because it builds the three skills that the multiplier and chance
 * members read. The upgrade, XP, bread code and armor methods dispatch SignalKittenUpdated after
 * changing state; plain property setters do not.
 */
using UnityEngine;
using System.Collections.Generic;
using Evvoto.Framework;
using System;

namespace Evvoto.KittensTwo
{
	public class Kitten : GameEntity<KittenDef>, IGameEntity<KittenDef>, System.IComparable<IKittenInfo>, IKitten, IKittenInfo, IStatsHolder
	{
        // retain for convenience
        public PromotionDef _CurrentPromotionDef;

        /// <summary>
        /// Starts at evolution and promotion level 1 with no armor and zero XP, which the Level
        /// getter reads as level 1; the factory is kept for Initialize, which needs it to build the
        /// skills.
        /// </summary>
        public Kitten(IEntitiesFactory entitiesFactory)
		{
            BFDebug.AssertNotNull(entitiesFactory);
            PromotionLevel = 1;
            EvolutionLevel = 1;
            ArmorSlots = new List<IArmorSlot>();
            EntitiesFactory = entitiesFactory;
        }

		#region Interfaces

        [Inject]
        public IImportedConstants ImportedConstants { get; set; }

		[Inject]
        public IDefinitionsContainer Container { get; set; }

		[Inject]
		public IHero Hero { get; set; }

        [Inject]
        public ModelSignals.KittenUpdated SignalKittenUpdated { get; set; }

        #endregion

        #region Serializable Properties

		[SerializedBasicType]
        public uint EvolutionLevel { get; set; }
        
		[SerializedBasicType]
		public uint PromotionLevel { get; set; }

		[SerializedBasicType]
		public uint XP { get; private set; }
		
		[SerializedAssociationList]
        public List<IArmorSlot> ArmorSlots { get; set; }

		[SerializedBasicType]
		public uint BreadCode { get; private set; }
			
		[SerializedAssociation]
		public Mission ActiveMission { get; set; }

		[SerializedAssociation]
        public ISkill PassiveSkill { get; private set; }

		[SerializedAssociation]
        public ISkill SecondaryAttackSkill { get; private set; }

		[SerializedAssociation]
        public ISkill UltimateAttackSkill { get; private set; }

		#endregion
		
        #region EntityProtocol

        private IEntitiesFactory EntitiesFactory {get;set;}
        
        /// <summary>
        /// Builds one skill entity from each of the definition's three skill definitions. The
        /// asserts require Definition to be present after base initialization and each factory call
        /// to return a skill, since the multiplier and chance members use the skills without null
        /// checks.
        /// </summary>
        public override void Initialize(string uid)
        {
            base.Initialize(uid);

            BFDebug.AssertNotNull(Definition);

            PassiveSkill = EntitiesFactory.CreateEntity<ISkill, SkillDef>(Definition.PassiveSkillDef);
            SecondaryAttackSkill = EntitiesFactory.CreateEntity<ISkill, SkillDef>(Definition.SecondaryAttackSkillDef);
            UltimateAttackSkill = EntitiesFactory.CreateEntity<ISkill, SkillDef>(Definition.UltimateAttackSkillDef);

            BFDebug.AssertNotNull(PassiveSkill);
            BFDebug.AssertNotNull(SecondaryAttackSkill);
            BFDebug.AssertNotNull(UltimateAttackSkill);
        }

        #endregion

        #region Equals

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Exact runtime type check, so an instance of a subclass never equals a Kitten even
            // with identical fields.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            
            Kitten otherKitten = (Kitten)obj;
            
            // ArmorSlots is compared with ==, which for a List is a reference check, so both
            // kittens must share the same list instance for this to hold.
            return
                otherKitten.Definition == Definition &&
                otherKitten.EvolutionLevel == EvolutionLevel &&
                otherKitten.XP == XP &&
                otherKitten.Level == Level &&
                otherKitten.PromotionLevel == PromotionLevel &&
                otherKitten.ArmorSlots == ArmorSlots;
        }
        
        public override int GetHashCode()
        {
            // Multiplies the fields Equals compares, so equal kittens hash alike; uint
            // multiplication wraps silently in the default unchecked context before the cast, and
            // any zero factor, such as XP 0 on a fresh kitten, makes the hash 0.
            return (int)(EvolutionLevel * XP * Level * PromotionLevel);
        }

        public override string ToString()
        {
            if (Definition != null)
            {
                return string.Format("[Kitten: DefCode {0}, Level {1}]", Definition.Code, Level);
            }
            else
            {
                return string.Format("[Kitten: Uninitialized]");
            }
        }

        /// <summary>
        /// Orders higher kittens first: it returns 1 when this kitten is lower, so an ascending
        /// sort gives descending Level, then EvolutionLevel, then PromotionLevel as tie-breakers.
        /// This at level 3 against other at level 5 gives 1; equal on all three gives 0; anything
        /// higher gives -1.
        /// </summary>
        public int CompareTo (IKittenInfo other)
        {
            if (this.Level < other.Level)
                return 1;
            else if (this.Level.Equals(other.Level))
            {
                if (this.EvolutionLevel < other.EvolutionLevel)
                    return 1;
                else if (this.EvolutionLevel.Equals(other.EvolutionLevel))
                {
                    if (this.PromotionLevel < other.PromotionLevel)
                        return 1;
                    else if (this.PromotionLevel.Equals(other.PromotionLevel))
                        return 0;
                }
            }
            return -1;
        }

        #endregion

        #region Attribute/Stat Filters
        
        /// <summary>
        /// Wraps a base value in a fresh Stat of the given type and runs it through the equipped
        /// armors, returning the modified stat.
        /// </summary>
        IStat StatFilteredWithArmors(StatType statType, uint baseValue)
        {
            Stat baseStat = new Stat(statType, baseValue);
            FilterStatWithArmors(baseStat);
            return baseStat;
        }

        IStat FilterStatWithArmors(IStat stat)
        {
            // Armors are applied in ArmorSlots order, each receiving the stat as the previous one
            // left it. The foreach casts every entry to ArmorSlot, so an IArmorSlot of any other
            // class throws InvalidCastException.
            foreach (ArmorSlot slot in ArmorSlots)
            {
				slot.Armor.Filter(stat);
            }
            
            return stat;
        }
        
        public float ConsolidatedLevelPower
        {
            get
            {
                // Linear in Level and in each upgrade track, multiplied together; a fresh kitten
                // at level 1 has factor (1 + EvolutionPower) * (1 + PromotionPower) because both
                // tracks start at 1.
                return ((1f + Constants.Kitten.EvolutionPower * EvolutionLevel) * (1f + Constants.Kitten.PromotionPower * PromotionLevel) * Level);
            }
        }

        /// <summary>
        /// Total XP at which a level starts: the widths of levels 1 through level - 1 added up,
        /// each width growing by IncExperienceReq. With a base of 100 and an increment of 50, level
        /// 4 gives 3 * 100 + 50 * (2 * 3) / 2 = 450, which is 100 + 150 + 200. Level 0 is asserted
        /// out because level - 1 would wrap as a uint.
        /// </summary>
        uint CumulativeXpForLevel(uint level)
        {
            BFDebug.Assert(level != 0);

            // first level
            if (level == 1)
            {
                return 0;
            }

            uint previousLevel = level - 1;
            uint xp = previousLevel * Constants.Kitten.BaseExperienceReq;
            previousLevel--;
            xp += Constants.Kitten.IncExperienceReq * (previousLevel * (previousLevel + 1)) / 2;
            return xp;
        }

        public void AddXP(uint ammount)
        {
            // Kittens at least two levels below the hero take the full amount. One level below,
            // the amount is capped so XP lands exactly on the start of the hero's level, which
            // Level reads as the hero's level. At or above the hero's level nothing is added, yet
            // the signal still fires.
            if (Level < Hero.Level - 1)
            {
                XP += ammount;
            }
            else if(Level < Hero.Level)
            {
                // Remaining XP in the current level; e.g. level 4 needs 250, so with 120 already
                // earned at most 130 is added.
                var actualXP = Math.Min(ammount, XpNeededForNextLevel - XpForNextLevel);
                XP += actualXP;
            }
            SignalKittenUpdated.Dispatch(this);
        }

        #endregion

        public void UpdateBreadCode(uint code)
        {
            BreadCode = code;
            SignalKittenUpdated.Dispatch(this);
        }

        #region Evolution

        /// <summary>
        /// UpgradeEvolution asserts this before incrementing, so it bounds evolution at the
        /// configured maximum.
        /// </summary>
        public bool HasEvolutionLevelsToUpgrade 
		{
			get
			{
                return EvolutionLevel < Constants.Kitten.MaxEvolutionLevel;
			}
		}
        
        public bool HasPromotionLevelsToUpgrade 
		{
			get
			{
				return PromotionLevel < Constants.Kitten.MaxPromotionLevel;
			}
		}

		public bool HasArmorsNecessaryForPromotionUpgrade
		{
			get
			{
                // Only a list holding exactly five slots qualifies; AddArmor refuses a slot index
                // that is already filled, so through that path these are five distinct indices.
                return ArmorSlots.Count == 5;
			}
		}

        /// <summary>
        /// One tier up raises ConsolidatedLevelPower and so every attribute-based stat; no treats
        /// or other cost are deducted here.
        /// </summary>
        public void UpgradeEvolution()
        {
            BFDebug.Assert(HasEvolutionLevelsToUpgrade);
            EvolutionLevel++;
            SignalKittenUpdated.Dispatch(this);
        }

        public uint TreatsForNextEvolution
        {
            get
            {
                // Keyed by the current tier, giving the treats needed to reach the next one; tiers
                // outside 1 to 5 return 0.
                switch (EvolutionLevel)
                {
                    case 1:
                        return Constants.Kitten.EvolutionUncommonCost;
                    case 2:
                        return Constants.Kitten.EvolutionRareCost;
                    case 3:
                        return Constants.Kitten.EvolutionEpicCost;
                    case 4:
                        return Constants.Kitten.EvolutionLegendaryCost;
                    case 5:
                        return Constants.Kitten.EvolutionMythicalCost;
                    default:
                        return 0;
                }
            }
        }

        #endregion Evolution

        #region Promotion

		/// <summary>
		/// Consumes the armor. Clearing ArmorSlots after the level rises drops every armor modifier
		/// from the stats, and it makes HasArmorsNecessaryForPromotionUpgrade false until five new
		/// armors are added.
		/// </summary>
		public void UpgradePromotion()
		{
            BFDebug.Assert(HasPromotionLevelsToUpgrade);
            BFDebug.Assert(HasArmorsNecessaryForPromotionUpgrade);
            PromotionLevel++;
            ArmorSlots.Clear();
            SignalKittenUpdated.Dispatch(this);
		}

        public PromotionDef CurrentPromotionDef
        {
            get
            {
                // A promotion since the last read leaves a cached def with the old Level, so this
                // mismatch forces a new search of all PromotionDef entries for this kitten's code
                // and current level.
                if (_CurrentPromotionDef == null || _CurrentPromotionDef.Level != PromotionLevel)
                {
                    BFDebug.Assert(PromotionLevel != 0);
                    BFDebug.Assert(PromotionLevel <= Constants.Kitten.MaxPromotionLevel);
                    var defs = Container.AllDefinitions<PromotionDef>();
                    // List.Find returns null when nothing matches, which leaves the cache empty
                    // and trips the assert below; the next read searches again.
                    PromotionDef incomingPromotion = defs.Find(p => p.KittenCode == this.Code && p.Level == PromotionLevel);
                    _CurrentPromotionDef = incomingPromotion;
                }

                BFDebug.AssertNotNull(_CurrentPromotionDef, " No promotion def for kitten " + this.Code);
                return _CurrentPromotionDef;
            }
        }
        #endregion

        #region Experience/Leveling

        public uint XpNeededForNextLevel
        {
            get
            {
                // Width of the current level in XP: level 1 is 100, level 2 is 150, which is the
                // step the Level loop subtracts for that level.
                return Constants.Kitten.BaseExperienceReq + ((Level - 1) * Constants.Kitten.IncExperienceReq);
            }
        }

        /// <summary>
        /// Progress inside the current level rather than the total: XP minus the XP at which the
        /// current level starts. For XP 260 at level 3 that start is 250, giving 10.
        /// </summary>
        public uint XpForNextLevel
        {
            get
            {
                // Starting XP from previous level
                uint levelStartXp = CumulativeXpForLevel(Level);
                return XP - levelStartXp;
            }
        }

        public uint Level
        {
            get
            {
                // Steps up one level at a time, subtracting each level's width until the remainder
                // goes negative, then steps back one. XP 260 leaves 160 after level 1, 10 after
                // level 2 and -190 after level 3, so the loop stops at 4 and the result is 3. XP
                // exactly on a boundary counts as the higher level. The literals 100 and 50 must
                // match BaseExperienceReq and IncExperienceReq for the setter and XpForNextLevel
                // to agree with this getter.
                uint level = 1;
                int xpLeft = (int)XP;
                do
                {
                    xpLeft -= 100 + (((int)level - 1) * 50);
                    level++;
                } while (xpLeft >= 0);

                level--;
                return level;
            }

            set
            {
                // Sets XP one above the start of the target level, which the getter reads back as
                // that level; for 3 this gives 251. No signal is dispatched, and value 0 trips the
                // assert in CumulativeXpForLevel.
                uint requiredXp = CumulativeXpForLevel(value) + 1;
                XP = requiredXp;
            }
        }

        public bool IsMaxLevel
        {
            get
            {
				// An equality test, so a kitten above the hero's level does not count as maxed.
				return Level == Hero.Level;
            }
        }

        /// <summary>
        /// Unlike AddXP, the whole amount is added whenever Level differs from Hero.Level, with no
        /// cap at a level boundary; the signal fires even when nothing was added.
        /// </summary>
        public void AddExperience(uint xp)
        {
            if (!IsMaxLevel)
            {
                XP += xp;

            }
            SignalKittenUpdated.Dispatch(this);
        }
	
		#endregion

        #region Basic Stats

        public uint TotalHitPoints
        {
            get
            {
                // A flat part from the definition's raw Fortitude plus a part that grows with the
                // level-scaled Fortitude, truncated to uint before armor modifies it.
                uint baseValue = (uint)(Constants.Kitten.BaseHP * Definition.Fortitude + Constants.Kitten.IncHP * Fortitude);
                IStat stat = StatFilteredWithArmors(StatType.HitPoints, baseValue);
                return stat.Value;
            }
        }

        public uint PhysicalAttack
        {
            get
            {
                // Same shape as hit points, using raw Strength for the flat part and level-scaled
                // Strength for the growing part.
                uint defaultAttack = (uint)(Constants.Kitten.BaseDamage * Definition.Strength + Constants.Kitten.IncDamage * Strength);
                IStat stat = StatFilteredWithArmors(StatType.PhysicalAttack, defaultAttack);
                return stat.Value;
            }
        }

        public uint MagicalAttack
        {
            get
            {
                // Same shape again, built from Intellect.
                uint defaultAttack = (uint)(Constants.Kitten.BaseDamage * Definition.Intellect + Constants.Kitten.IncDamage * Intellect);
                IStat stat = StatFilteredWithArmors(StatType.MagicalAttack, defaultAttack);
                return stat.Value;
            }
        }

        public uint PhysicalDefense
        {
            get
            {
                // One extra point per ten Strength, truncated: Strength 57 gives 4 + 5.7 = 9.7,
                // kept as 9 before armor.
                uint defaultDefense = (uint)(4 + 0.1 * Strength);
                IStat stat = StatFilteredWithArmors(StatType.PhysicalDefense, defaultDefense);
                return stat.Value;         
            }
        }

        public uint MagicalDefense
        {
            get
            {
                uint defaultDefense = (uint)(4 + 0.1 * Intellect);
                IStat stat = StatFilteredWithArmors(StatType.MagicalDefense, defaultDefense);
                return stat.Value;
            }
        }

        public uint CriticalChance
        {
            get
            {
                // One point of chance per eight Agility on top of 5: Agility 40 gives 10 before
                // armor.
                uint defaultChance = (uint)(5 + 0.125 * Agility);
                IStat stat = StatFilteredWithArmors(StatType.CriticalChance, defaultChance);
                return stat.Value;
            }
        }

        public uint CriticalDamage
        {
            get
            {
                uint defaultValue = Constants.Kitten.CriticalDamage; // 150%
                // Filtered under the CriticalDamage stat type, so only armour that modifies
                // critical damage alters this value.
                IStat stat = StatFilteredWithArmors(StatType.CriticalDamage, defaultValue);
                return stat.Value;
            }
        }
        

        public uint LifeStealing
        {
            get
            {
                // Starts at zero, so life stealing comes only from armor that raises it.
                const uint baseValue = 0;
                IStat stat = StatFilteredWithArmors(StatType.LifeStealing, baseValue);
                return stat.Value;
            }
        }

        public uint HPRegeneration
        {
            get
            {
                // Base rate read by key from the imported constants and truncated to uint before
                // armor filtering; energy regeneration below works the same way.
                uint baseValue = (uint)ImportedConstants.ValueAt("HPRegeneration");
                IStat stat = StatFilteredWithArmors(StatType.HpRegeneration, baseValue);
                return stat.Value;
            }
        }

        public uint EnergyRegeneration
        {
            get
            {
                uint baseValue = (uint)ImportedConstants.ValueAt("EnergyRegeneration");
                IStat stat = StatFilteredWithArmors(StatType.EnergyRegeneration, baseValue);
                return stat.Value;
            }
        }

        public uint Strength
        {
            get
            {
                BFDebug.AssertNotNull(Definition);
                // Raw definition value times the combined level factor, truncated toward zero: a
                // raw 10 with factor 2.5 gives 25. Agility, Intellect and Fortitude follow the
                // same rule.
                return (uint)(Definition.Strength * ConsolidatedLevelPower);
                    
            }
        }

        public uint Agility
        {
            get
            {
                BFDebug.AssertNotNull(Definition);
                return (uint)(Definition.Agility * ConsolidatedLevelPower);
            }
        }

        public int SpecialCooldown
        {
            get
            {
                BFDebug.AssertNotNull(Definition);
                return Definition.SpecialCooldown;
            }
        }

        public uint MaxEnergy
        {
            get
            {
                BFDebug.AssertNotNull(Definition);
                return Definition.MaxEnergy;
            }
        }

        public uint Intellect
        {
            get
            {
                BFDebug.AssertNotNull(Definition);
                return (uint)(Definition.Intellect * ConsolidatedLevelPower);
            }
        }

        public uint Fortitude
        {
            get
            {
                BFDebug.AssertNotNull(Definition);
                return (uint)(Definition.Fortitude * ConsolidatedLevelPower);
            }
        }

        #endregion

        #region Armor

        public IArmor ArmorAt(uint slot)
        {
            // Returns the armor in the first slot with this index, or null when no slot matches.
            var armorSlot = ArmorSlots.Find(a => a.Slot == slot);
            if (armorSlot != null)
            {
                return armorSlot.Armor;
            }

            return null;
        }

        public void AddArmor(IArmor armor, uint slot)
        {
            // Keeps one armor per slot index; the index itself is not range-checked here.
            BFDebug.Assert(ArmorAt(slot) == null);
            ArmorSlots.Add(new ArmorSlot(armor, slot));
            SignalKittenUpdated.Dispatch(this);
        }

        #endregion

        public float UltimateMultiplier
        {
            get
            {
                // Grows linearly with the skill's level through its level-multiplier parameter
                // scaled by SkillConst, plus the flat multiplier parameter and a 0.0001 offset.
                float levelMultiplier = Constants.SkillEffectParameters.SkillConst * UltimateAttackSkill.GetParameter<float>("level-multiplier");
                float multiplier = UltimateAttackSkill.GetParameter<float>("multiplier");
                return UltimateAttackSkill.Level * levelMultiplier + multiplier + 0.0001f;
            }
        }

        public int UltimateChanceFor(IBattleKitten target)
        {
            // Chance drops as the target outlevels the skill. The offset is clamped to 0 to 5,
            // giving 100 at an offset of 0 or below and 50 at 5 or more, in steps of 10. A target
            // two levels above the skill gives 0.5 + 0.5 * 3 / 5 = 0.8, returned as 80.
            int levelOffset = (int)(target.Kitten.Level - UltimateAttackSkill.Level);
            levelOffset = Mathf.Min(5, levelOffset);
            levelOffset = Mathf.Max(0, levelOffset);
            float rate = .5f + .5f * (5 - levelOffset) / 5.0f;
            return (int)(100f * (rate + 0.0001f));
        }

        public float SecondaryMultiplier
        {
            get
            {
                float levelMultiplier = Constants.SkillEffectParameters.SkillConst * SecondaryAttackSkill.GetParameter<float>("level-multiplier");
                float multiplier = SecondaryAttackSkill.GetParameter<float>("multiplier");
                return SecondaryAttackSkill.Level * levelMultiplier + multiplier + 0.0001f;
            }
        }

        public int SecondaryChanceFor(IBattleKitten target)
        {
            // Same curve as UltimateChanceFor, measured against the secondary skill's level.
            int levelOffset = (int)(target.Kitten.Level - SecondaryAttackSkill.Level);
            levelOffset = Mathf.Min(5, levelOffset);
            levelOffset = Mathf.Max(0, levelOffset);
            float rate = .5f + .5f * (5 - levelOffset) / 5.0f;
            return (int)(100f * (rate + 0.0001f));
        }

        #region IKittenInfo

        public bool HasInfo(IKittenInfo info)
        {
            // Compares the definition and the three level values only; unlike Equals it ignores XP
            // inside a level and armor, so two kittens at the same level with different progress
            // still match.
            return Definition == info.Definition
                && Level.Equals(info.Level) 
                && EvolutionLevel.Equals(info.EvolutionLevel) 
                && PromotionLevel.Equals(info.PromotionLevel);
        }
        #endregion

        /// <summary>
        /// Grows with the triangular number of the current promotion level: level 1 pays only the
        /// base cost, level 3 adds three increments. p * (p - 1) is always even, so the integer
        /// division is exact.
        /// </summary>
        public uint UpgradePromotionCost
        {
            get
            {
                // (p * (p - 1) / 2) * 100 + 100
                return PromotionLevel * (PromotionLevel - 1) / 2 * Constants.Kitten.RaisePromotionIncCost + Constants.Kitten.RaisePromotionBaseCost;
            }
        }

        public uint UpgradeEvolutionCost
        {
            get 
            {
                // Doubles with each evolution tier: tier 1 costs the increment once and tier 4
                // costs eight times it; the tiny offset is added before truncating to uint.
                return (uint)(Constants.Kitten.UpgradeRarityIncCost * (Mathf.Pow(2, (float)(EvolutionLevel - 1)) + 0.00000001f));
            }
        }

        public string IconName
        {
            get
            {
                return Definition.IconName;
            }
        }
        public string EvolutionLevelFrameName
        {
            get
            {
                // Tiers 1 to 6 each have their own frame; any other value falls back to the tier 1
                // frame.
                switch (EvolutionLevel)
                {
                    case 1: 
                        return "bk_panel_square_green";
                    case 2:
                        return "bk_panel_square_blue";
                    case 3:
                        return "bk_panel_square_purple";
                    case 4:
                        return "bk_panel_square_red";
                    case 5:
                        return "bk_panel_square_yellow";
                    case 6:
                        return "bk_panel_square_teal";
                    default:
                        return "bk_panel_square_green";
                }
            }
        }

        public Color32 EvolutionColor
        {
            get
            {
                // Kept parallel to EvolutionLevelFrameName: the same six tiers and the same
                // fallback to the tier 1 color.
                switch (EvolutionLevel)
                {
                    case 1: 
                        return new Color32(10, 207, 0, 255);
                    case 2:
                        return new Color32(0, 171, 255, 255);
                    case 3:
                        return new Color32(203, 56, 255, 255);
                    case 4:
                        return new Color32(255, 0, 000, 255);
                    case 5:
                        return new Color32(255, 238, 000, 255);
                    case 6:
                        return new Color32(133, 239, 255, 255);
                    default:
                        return new Color32(10, 207, 0, 255);
                }
            }
        }
    }
}
