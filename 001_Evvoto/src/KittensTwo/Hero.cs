/*
 * Holds a hero's progress: name, XP, unlocked kittens, breads, collected quests and per-day
 * counts. Energy and skill points are not stored directly; the properties read and write injected
 * timed counters. Level is recomputed from XP on every read by subtracting per-level requirements
 * that grow linearly. Changes such as spending energy, unlocking a kitten or gaining XP dispatch
 * the HeroUpdated signal. Daily quests and day counts are cleared lazily, inside
 * HasCollectedQuest, once the daily reset counter has ticked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class Hero : IHero
	{
		public Hero()
		{
			Name = "Super Hero";
			UnlockedKittens = new List<IKitten>();
			CollectedQuests = new List<IQuest>();
			UnlockedBreads = new List<uint>();
		}

		#region implemented abstract members of Hero

		[SerializedBasicType]
		uint MaxEnergyIncrease {get; set;}
		[SerializedBasicType]
		public string Name { get; set; }

		[SerializedBasicType]
		public uint XP { get; set; }

		[SerializedAssociationList]
		public List<IKitten> UnlockedKittens { get; private set;}

		[SerializedAssociationList]
		public List<IQuest> CollectedQuests { get; private set;}

		[Inject]
		[SerializedAssociation]
		public ITimedCounter DailyQuestsResetCounter { get; set; }

		[SerializedBasicType]
		public List<uint> UnlockedBreads { get; set;}

		[SerializedAssociation]
		[Inject]
		public ITimedCounter SkillPointsCounter {get; set;}

		[SerializedAssociation]
		[Inject]
		public ITimedCounter EnergyCounter {get; set;}

		[SerializedAssociation]
		[Inject]
		public ITeam AdventureTeam { get; private set; }

		[SerializedBasicType]
		public uint BattlesWonThisDay { get; set; }
		[SerializedBasicType]
		public uint MissionsCompletedThisDay { get; set; }
		[SerializedBasicType]
		public uint MissionsCompleted { get; set;}

		[Inject]
		public ModelSignals.HeroUpdated SignalHeroUpdated { get; set;}
		[Inject]
		public IGUIDInstanceProvider InstanceProvider { get; set;}
		[Inject]
		public ModelSignals.KittenUpdated SignalKittenUpdated  { get; set;}
		public bool HasLeveledUp { get; set; }

		/// <summary>
		/// The current value is read before Configure and written back after it. Whatever Configure
		/// does to Value, the hero keeps the same energy while the cap rises by points.
		/// </summary>
		public void IncreaseMaxEnergy(uint points)
		{
			var value = EnergyCounter.Value;
			EnergyCounter.Configure(EnergyCounter.MaxValue + points, EnergyCounter.IncreaseInSeconds);
			EnergyCounter.Value = value;
		}

		public uint SkillPoints {
			get{
				return SkillPointsCounter.Value;
			}
			set{
				SkillPointsCounter.Value = value;
			}
		}

		public uint MaxSkillPoints {
			get {
				return SkillPointsCounter.MaxValue;
			}
		}

		/// <summary>
		/// With a maximum of 1 and a start of 0, the counter reaching 1 marks the end of a day,
		/// which HasCollectedQuest checks for.
		/// </summary>
		public void ConfigureDailyQuestsReset(uint increaseInSeconds) {
			DailyQuestsResetCounter.Configure(1, increaseInSeconds);
			DailyQuestsResetCounter.Value = 0;
		}

		public void ConfigureSkillPoints(uint max, uint increaseInSeconds){
			SkillPointsCounter.Configure(max, increaseInSeconds);
			SkillPointsCounter.Value = max;
		}

		public uint SecondsUntilNextSkillPoint {
			get{
				return SkillPointsCounter.SecondsUntilNextIncrease;
			}
		}
		public uint SecondsUntilFullSkillPoints {
			get {
				if (MaxSkillPoints == SkillPoints )
				{
					return 0;
				}
				// Example with max 5, current 3, next point in 40 s and a regen constant of 180:
				// 40 + (5 - 3 - 1) * 180 = 220 seconds.
				return SkillPointsCounter.SecondsUntilNextIncrease + (MaxSkillPoints - SkillPoints - 1) * Constants.Hero.SecondsToRegenerateSkillPoints;
			}
		}
		public void ConfigureEnergy (uint max, uint secondsToIncrease){
			EnergyCounter.Configure(max, secondsToIncrease);
			EnergyCounter.Value = max;
		}

		public uint Energy{
			get{
				return EnergyCounter.Value;
			}
			private set{
				EnergyCounter.Value = value;
			}
		}

		public uint MaxEnergy {
			get {
				return EnergyCounter.MaxValue;
			}
		}

		public uint SecondsUntilNextEnergyPoint {
			get{
				return EnergyCounter.SecondsUntilNextIncrease;
			}
		}

		//WARNING: assumes the hero won't rest more than #ofPoints * 180 seconds
		public uint SecondsUntilFullEnergy {
			get {
				if (MaxEnergy == Energy )
				{
					return 0;
				}
				// Example with max 10, current 7, next point in 30 s and a regen constant of 180:
				// 30 + 2 * 180 = 390 seconds.
				return EnergyCounter.SecondsUntilNextIncrease + (MaxEnergy - Energy - 1) * Constants.Hero.SecondsToRegenerateEnergy;
			}
		}


		public void UseEnergy (uint e)
		{
			BFDebug.Assert((Energy - e) >= 0);
			Energy-= e;
			SignalHeroUpdated.Dispatch();
		}

		public void AddEnergy (uint ammount){
			Energy += ammount;
			SignalHeroUpdated.Dispatch ();
		}


		public bool HasUnlockedKittenWithType (KittenDef d){
			// Kittens are matched by definition, so any unlocked kitten of that kind counts.
			var k = UnlockedKittens.Find (delegate(IKitten obj) {
				return obj.Definition.Equals (d);
			});
			return k != null;
		}

		public void AddUnlockedKitten (IKitten k){
			BFDebug.Assert(!UnlockedKittens.Contains(k));
			BFDebug.AssertNotNull(k);
			UnlockedKittens.Add(k);
			SignalHeroUpdated.Dispatch();
			// The kitten stays unlocked either way; it only joins the adventure team, with its own
			// update signal, when the team has room.
			if (!AdventureTeam.IsFull) {
				AdventureTeam.AddKitten(k);
				SignalKittenUpdated.Dispatch(k);
			}
		}

		public void AddCollectedQuest(IQuest q){
			BFDebug.Assert(!CollectedQuests.Contains(q));
			BFDebug.AssertNotNull(q);
			CollectedQuests.Add(q);
		}

		public bool HasCollectedQuest (QuestDef questDef)
		{
			// The daily reset takes effect only when this query runs. It resets the counter,
			// zeroes the day counts and keeps only non-daily quests, so a daily quest reads as not
			// collected again.
			if(DailyQuestsResetCounter.Value > 0)
			{
				DailyQuestsResetCounter.Reset();
				BattlesWonThisDay = 0;
				MissionsCompletedThisDay = 0;
				CollectedQuests = CollectedQuests.FindAll(delegate(IQuest q) {
					return q.Definition.Daily != true;
				});
			}

			var k = CollectedQuests.Find (delegate(IQuest quest) {
				return quest.Definition.Code == questDef.Code;
			});
			return k != null;
		}

		public void AddUnlockedBread(uint bread)
		{
			BFDebug.Assert(!UnlockedBreads.Contains(bread));
			UnlockedBreads.Add(bread);
		}

		public bool HasUnlockedBread(uint bread){
			return UnlockedBreads.Contains(bread);
		}

		public IKitten KittenWithInfo(IKittenInfo info)
		{
			return UnlockedKittens.Find(delegate(IKitten kitten) {
				return kitten.HasInfo(info);
			});
		}

		public uint XpNeededForNextLevel {
			get {
				// The requirement to pass level L is Base + (L - 1) * Inc; the same formula drives
				// Level and CumulativeXpForLevel.
				return Constants.Hero.BaseExperienceReq + (Level - 1u) * Constants.Hero.IncExperienceReq;
			}
		}

		public uint XpForNextLevel {
			get {
				var levelZeroXp = CumulativeXpForLevel (Level);
				return XP - levelZeroXp;
			}
		}

		/// <summary>
		/// Sums the requirements of levels 1 to level - 1. Example with Base 100 and Inc 50, level
		/// 3: 150 (for level 2) + 100 (for level 1) = 250.
		/// </summary>
		private uint CumulativeXpForLevel(uint level)
		{
			BFDebug.Assert(level != 0); //Level One
			if (level == 1u)
			{
				return 0u;
			}

			var xp = 0u;
			var levelToCalculate = level - 1u; //Not using the level itself
			do {
				xp +=  (Constants.Hero.BaseExperienceReq + (levelToCalculate - 1u) * Constants.Hero.IncExperienceReq);
				levelToCalculate--;
			} while( levelToCalculate > 0);

			return xp;
		}

		public uint Level {
			get {
				uint lvl = 1u;
				// The int copy lets the running total go negative, which ends the loop.
				int xp = (int)XP;

				// Each pass subtracts one level's requirement; lvl ends one past the answer and is
				// stepped back. With Base 100, Inc 50 and XP 250: 250 → 150 → 0 → -200, so lvl
				// reaches 4 and 3 is returned, and exactly 250 XP already counts as level 3.
				do {
					xp = xp - ((int)(Constants.Hero.BaseExperienceReq + (lvl - 1u) * Constants.Hero.IncExperienceReq));
					lvl++;
				} while(xp >= 0);

				lvl--;
				return lvl;
			}
			set {
				// Stores the cumulative XP plus one; with the example above, setting Level to 3
				// stores 251, which the getter reads back as 3.
				var xp = CumulativeXpForLevel (value)+1;
				XP = xp;
			}
		}

		public void AddXp(uint ammount)
		{
			// Level is captured before the change so a level-up can be detected. XP is added only
			// below MaxLevel, and an overshoot is clamped through the Level setter. HasLeveledUp
			// is only set here, never cleared.
			var currentLevel = Level;

			if(Level < Constants.Hero.MaxLevel)
			{
				XP += ammount;
			}
			if(Level > Constants.Hero.MaxLevel)
			{
				Level = 30;
			}

			if(currentLevel < Level)
			{
				HasLeveledUp = true;
			}

			SignalHeroUpdated.Dispatch();
		}

		#endregion

		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			if (obj.GetType() != GetType()) return false;
			var other =(Hero) obj;
			// Compares name, XP-derived values, skill points, the team and the kitten order;
			// energy, quests and breads are not compared.
			var result =
				other.Name.Equals(Name) &&
					other.Level.Equals(Level) &&
					other.XP.Equals(XP) &&
					other.SkillPoints.Equals(SkillPoints) &&
					other.XpForNextLevel.Equals(XpForNextLevel) &&
					other.XpNeededForNextLevel.Equals(XpNeededForNextLevel) &&
					other.AdventureTeam.Equals(AdventureTeam) &&
					other.UnlockedKittens.SequenceEqual(UnlockedKittens) ;
			return result;
		}

		public override int GetHashCode()
		{
			// A product of the same values Equals compares, so equal heroes hash alike; any zero
			// factor makes the hash 0.
			return Name.GetHashCode () * (int)(Level) * (int)(XP) * (int)(SkillPoints) * (int)(XpForNextLevel) * (int)(XpNeededForNextLevel);
		}
	}
}
