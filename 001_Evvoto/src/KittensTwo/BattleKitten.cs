/*
 * Wraps one kitten for a battle. It holds the changing hit points, energy, cooldowns, resting
 * state and active effects, while base stats come from the wrapped IKitten and pass through each
 * active effect's Filter on every read. InitializeWithKitten must follow injection, since it uses
 * the injected effect factory and the HitPoints setter dispatches injected signals. Battle calls
 * Attack, which updates counters and dispatches a signal for the chosen attack kind.
 * DoPhysicalAttackTo and DoMagicalAttackTo apply defense, criticals, life stealing and energy, and
 * FinishTurn returns control to Battle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class BattleKitten : IBattleKitten, IStatsHolder
    {

        //PROPERTIES
        //------------------------------------------------------------------
        public override bool Equals (object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            BattleKitten otherBattleKitten = (BattleKitten)obj;
            // Equal wrappers have the same runtime type and the same Kitten reference, since == on
            // an interface type compares references. The Contains checks on team lists therefore
            // match by wrapped kitten, not by wrapper instance.
            return Kitten == otherBattleKitten.Kitten;
        }

        /// <summary>
        /// Hashes the same Kitten that Equals compares, so equal wrappers hash alike; it throws if
        /// Kitten has not been set yet.
        /// </summary>
        public override int GetHashCode()
        {
            return Kitten.GetHashCode();
        }

        public int Id { get; set; }
        public bool IsUltimateAttackEnabledForever { get; set; }
        public bool IsUltimateAttackForNextTurn { get; set; }
        public bool IsResting { get; private set; }
        private int RestingForTurns { get; set; }
        /// <summary>
        /// True only while resting with the countdown at or below zero. After RestForTurns(2), two
        /// UpdateTime calls on a living kitten bring it here.
        /// </summary>
        public bool IsReadyToComeback { get { return IsResting && RestingForTurns <= 0; } }
        
        public uint HitPoints
        {
            get { return _HitPoints; }
            // The damage or heal signal carries the size of the change and fires before the field
            // is updated. The update signal fires on every set, even when the value is unchanged.
            // Callers clamp before subtracting because the value is unsigned.
            set 
            {
                if (_HitPoints > value)
                {
                    SignalDamaged.Dispatch(this, _HitPoints - value);
                }
                else if (_HitPoints < value)
                {
                    SignalHealed.Dispatch(this, value - _HitPoints);
                }
                
                _HitPoints = value;
                                
                SignalUpdatedHitPoints.Dispatch(this);
            }
        }
        private uint _HitPoints;

        public uint Energy
        {
            get { return _Energy; }
            set 
            { 
                _Energy = value;
                SignalUpdatedEnergy.Dispatch(this);
            }
        }
        private uint _Energy;
        
        public uint MaxEnergy { get { return Kitten.MaxEnergy; } }
        public int AttackCooldown { get; set; }
        public int SpecialCooldown { get; set; }
        public bool CanBeTarget
        {
            // CheckForDeath clears the stored flag, but the getter also tests life and resting
            // directly. A dead kitten not yet checked, or a resting one, is therefore already
            // excluded.
            get { return IsAlive && !IsResting && _CanBeTarget; }
            private set { _CanBeTarget = value; }
        }
        private bool _CanBeTarget;
        /// <summary>
        /// Zero hit points is the only death condition; IsCheckedAsDead separately records whether
        /// that death has been processed.
        /// </summary>
        public bool IsAlive { get { return HitPoints != 0; } }
        public bool IsCheckedAsDead { get; set; }
        public HitAnimationType HitAnimationType { get; set; }
        public List<IBattleKittenEffect> ActiveEffects { get; private set; }
        
        [Inject] public IImportedConstants ImportedConstants { get; set; }
        public IBattle Battle { get; set; }
        public IBattleTeam Team { get; set; }
        public IKitten Kitten { get; private set; }
        
        [Inject] public IBattleKittenPassiveEffectFactory PassiveEffectsFactory { get; set; } 

        public bool IsPlayerKitten { get { return Team.IsPlayerTeam; } }
        
        public IBattleKitten TeamMemberOnTheLeft { get { return Team.AliveKittenOnTheLeftOf(this); } }
        
        public IBattleKitten TeamMemberOnTheRight { get { return Team.AliveKittenOnTheRightOf(this); } }
        
        public IBattleKitten RandomEnemy { get { return MyEnemyTeam.RandomTargetKitten; } }
        
        public IBattleKitten EnemyWithHighestEnergy { get { return MyEnemyTeam.KittenWithHighestEnergy(); } }
        
        public List<IBattleKitten> AllEnemies { get { return MyEnemyTeam.TargetKittens; } }
        
        /// <summary>
        /// Membership is tested against the player team's list through Equals. Kittens found there
        /// get the player team's targets, and all others get the current enemy wave's targets.
        /// </summary>
        public List<IBattleKitten> AllAllies 
        { 
            get 
            {
                if (Battle.PlayerTeam.Kittens.Contains(this))
                {
                    return Battle.PlayerTeam.TargetKittens;
                }
                return Battle.EnemyTeam.TargetKittens; 
            }
        }

        public bool HasStartedBattle
        {
            get { return Battle != null && Battle.IsStarted; }
        }
        
        //stat signals
        [Inject] public BattleSignals.KittenReceivedAttack SignalReceivedAttack { get; set; }
        
        [Inject] public BattleSignals.KittenHealed SignalHealed { get; set; }
        
        [Inject] public BattleSignals.KittenDamaged SignalDamaged { get; set; }
        
        [Inject] public BattleSignals.KittenPerformedBasicAttack SignalPerformedBasicAttack { get; set; }

        [Inject] public BattleSignals.KittenPerformedSpecialAttack SignalPerformedSpecialAttack { get; set; }
        
        [Inject] public BattleSignals.KittenPerformedUltimateAttack SignalPerformedUltimateAttack { get; set; }

        [Inject] public BattleSignals.KittenDidDamage SignalDidDamage { get; set; }
        
        [Inject] public BattleSignals.KittenDied SignalDied { get; set; }
        
        [Inject] public BattleSignals.KittenComeback SignalComeback { get; set; }
        
        [Inject] public BattleSignals.KittenHitPointsUpdated SignalUpdatedHitPoints { get; set; }
        
        [Inject] public BattleSignals.KittenEnergyUpdated SignalUpdatedEnergy { get; set; }
        
        [Inject] public BattleSignals.KittenEffectRemoved SignalRemovedEffect { get; set; }
        
        [Inject] public BattleSignals.KittenEffectAdded SignalAddedEffect { get; set; }

        //------------------------------------------------------------------
        
        public BattleKitten()
        {
            ActiveEffects = new List<IBattleKittenEffect>();
            CanBeTarget = true;
            AttackCooldown = 0;
        }
        
        public void InitializeWithKitten(IKitten kitten)
        {
            BFDebug.AssertNotNull(kitten);
       
            Kitten = kitten;
            
            IBattleKittenSkillEffect skillEffect = PassiveEffectsFactory.CreatePassiveSkillEffect(this);
            BFDebug.AssertNotNull(skillEffect);
            // The passive skill effect is added before HP is set so TotalHitPoints includes its
            // filter.
            AddEffect(skillEffect);
            
            // HitPoints goes through its setter starting from zero. With a positive total, this
            // dispatches a heal signal for the whole starting amount and then an update signal.
            HitPoints = TotalHitPoints;            
            // The special attack starts a full cooldown away, counted down by basic attacks.
            SpecialCooldown = Kitten.SpecialCooldown;
        }
        //------------------------------------------------------------------

        //STATS & ATTACK METHODS
        //------------------------------------------------------------------
        public uint Agility { get { return Kitten.Agility; } } 
        public uint Strength { get { return Kitten.Strength; } } 
        public uint Fortitude { get { return Kitten.Fortitude; } } 
        public uint Intellect { get { return Kitten.Intellect; } }
        
        public void DoPhysicalAttackTo(IBattleKitten kitten, float damageMultiplier, bool isFinal = true, bool shouldAddEnergy = true)
        {
            BFDebug.AssertNotNull(kitten);
            BFDebug.Assert(kitten != this);
            BFDebug.Assert(damageMultiplier >= 0);
            
            // Defense cuts the multiplier by a percentage. PhysicalDefense 20 turns 1.0 into 0.8,
            // so PhysicalAttack 100 deals 80 before any critical. The reduced multiplier also
            // scales the energy gained later in DoDamageToKitten.
            damageMultiplier *= 1 - kitten.PhysicalDefense * 0.01f;
            uint totalDamage = (uint)(PhysicalAttack * damageMultiplier);
            DoDamageToKitten(kitten, damageMultiplier, totalDamage, isFinal, shouldAddEnergy);
        }
        
        public void DoMagicalAttackTo(IBattleKitten kitten, float damageMultiplier, bool isFinal = true, bool shouldAddEnergy = true)
        {
            BFDebug.AssertNotNull(kitten);
            BFDebug.Assert(damageMultiplier >= 0);

            // Same scaling with the magical stats. MagicalDefense 50 and a multiplier of 2.0 give
            // 1.0, so MagicalAttack 60 deals 60.
            damageMultiplier *= 1 - kitten.MagicalDefense * 0.01f;
            uint totalDamage = (uint)(MagicalAttack * damageMultiplier);
            DoDamageToKitten(kitten, damageMultiplier, totalDamage, isFinal, shouldAddEnergy);
        }
        
        public void ReceiveAttack(uint damage, IBattleKitten attacker, bool isFinal)
        {
            // Damage is clamped to current HP so the unsigned subtraction cannot wrap. The clamped
            // amount is what the signal reports, and inactive effects are pruned after every hit
            // as well as after every UpdateTime.
            damage = Math.Min(HitPoints, damage);
            HitPoints -= damage;
            RemoveInactiveEffects();
            
            SignalReceivedAttack.Dispatch(this, attacker, damage, isFinal);
                                
            // The energy gained is the filtered EnergyOnBeingHit constant, whatever the damage.
            // This path adds it without the MaxEnergy cap that ReceiveEnergy applies.
            GainEnergyFromReceivingAttack(attacker, damage);
        }

        /// <summary>
        /// Only lowers HP. Unlike ReceiveAttack, it dispatches no received-attack signal, grants no
        /// energy and prunes no effects.
        /// </summary>
        public void ReceiveResponseAttack(uint damage, IBattleKitten aggressor)
        {
            damage = Math.Min(HitPoints, damage);
            HitPoints -= damage;
        }
        
        private void DoDamageToKitten (IBattleKitten kitten, float damageMultiplier, uint totalDamage, bool isFinal, bool shouldAddEnergy)
        {
            uint damage = totalDamage;
            // Random.Range(0, 100) on ints yields 0 to 99, so CriticalChance acts as a percentage.
            // CriticalDamage is a percentage of the normal hit: 80 damage with CriticalDamage 150
            // becomes 120.
            if (UnityEngine.Random.Range(0, 100) < CriticalChance)
            {
                damage = (uint)((totalDamage * CriticalDamage) * 0.01f);
            }

            kitten.ReceiveAttack(damage, this, isFinal);
            
            // Life stealing heals a percentage of the damage rolled here, before the target clamps
            // it to its HP. LifeStealing 10 on 120 damage heals 12, and Heal ignores a zero
            // amount.
            this.Heal( (uint)(LifeStealing * 0.01f * damage));
                                    
            SignalDidDamage.Dispatch(this, damage);
            
            if (isFinal)
            {
                //ensures death is dealt to attacked kittens and possible response attack is dealt beofer or between the 2 attacks
                this.Battle.CheckForDeaths();
            }
            
            if (shouldAddEnergy)
            {
                // Uses the defense-reduced multiplier, so hitting a well-defended target yields
                // less. A filtered EnergyOnHit of 10 with a multiplier of 0.8 gives the attacker
                // 8.
                GainEnergyFromAttackingKitten(kitten, damageMultiplier);
            }
                        
            // The kill bonus is granted only when isFinal is set, so only a final hit can earn it.
            // It is added without the MaxEnergy cap.
            if (!kitten.IsAlive && isFinal)
            {
                Energy += (uint)ImportedConstants.ValueAt("EnergyOnKill");
            }
        }
                
        private void GainEnergyFromAttackingKitten(IBattleKitten kitten, float damageMultiplier)
        {
            uint energy = FilteredStatValue(StatType.EnergyGainedWhenPerformingAttack, (uint)ImportedConstants.ValueAt("EnergyOnHit"));
            Energy += (uint)(energy * damageMultiplier);
        }
        
        //------------------------------------------------------------------

        private void GainEnergyFromReceivingAttack(IBattleKitten kitten, uint damage)
        {
            uint energy = FilteredStatValue(StatType.EnergyGainedWhenReceivingAttack, (uint)ImportedConstants.ValueAt("EnergyOnBeingHit"));
            Energy += energy;
        }
        //------------------------------------------------------------------
        
        //TIME MEHTODS
        //------------------------------------------------------------------        
        private void RemoveInactiveEffects()
        {
            // Inactive effects are collected into a separate list first, because RemoveEffect
            // changes ActiveEffects and a List cannot be modified while it is being enumerated.
            var list = ActiveEffects.FindAll(be => be.Inactive);
            foreach (var be in list)
            {
                RemoveEffect(be);
            }
        }
        
        /// <summary>
        /// Runs the action on each effect, then prunes in a second pass for the same reason. The
        /// action itself must not add or remove effects, or the enumeration throws.
        /// </summary>
        private void ActiveEffectsDoAndRemoveInactive(Action<IBattleKittenEffect> action)
        {
            foreach (var effect in ActiveEffects)
            {
                action(effect);
            }
            
            RemoveInactiveEffects();
        }

        /// <summary>
        /// One tick for this kitten. Dead kittens are frozen, and resting ones only count down
        /// toward comeback. Active ones lower AttackCooldown by one, which can go below zero
        /// between attacks, and tick each effect.
        /// </summary>
        public void UpdateTime()
        {
            if (IsAlive)
            {
                if (IsResting)
                {
                    RestingForTurns--;
                }
                else
                {
                    AttackCooldown--;
                    
                    ActiveEffectsDoAndRemoveInactive(e => e.UpdateTime());
                }
            }
        }
        
        /// <summary>
        /// While resting, CanBeTarget is false, and Battle prefers the kitten once
        /// IsReadyToComeback. Attack then brings it back through ComebackFromResting.
        /// </summary>
        public void RestForTurns(uint turns)
        {
            BFDebug.Assert(!IsResting);
            BFDebug.Assert(turns != 0);
            
            IsResting = true;
            RestingForTurns = (int)turns;
        }
        //------------------------------------------------------------------

        //ATTACK METHODS
        //------------------------------------------------------------------
        public void Attack()
        {
            // Exactly one action per call, in priority order: comeback when resting, then
            // ultimate, then special, then basic. A resting kitten that is not yet ready does
            // nothing. Only the basic branch resets AttackCooldown, and these branches update
            // counters and dispatch signals rather than calling the damage methods.
            if (IsResting)
            {
                if (IsReadyToComeback)
                {
                    ComebackFromResting();
                }
            }
            else if (IsReadyToUltimateAttack)
            {
                UltimateAttack();
            }
            else if (IsReadyToSpecialAttack)
            {
                SpecialAttack();
            }
            else
            {
                AttackCooldown = Constants.Kitten.AttackCooldown;
                BasicAttack();
            }
        }
        
        /// <summary>
        /// Basic and special attacks share SpecialCooldown. Each basic attack lowers it by one and
        /// a special resets it, so with Kitten.SpecialCooldown 3 the pattern is three basics, then
        /// a special.
        /// </summary>
        private void SpecialAttack()
        {
            SpecialCooldown = Kitten.SpecialCooldown;
            SignalPerformedSpecialAttack.Dispatch(this);
        }

        private void BasicAttack()
        {
            SpecialCooldown--;
            SignalPerformedBasicAttack.Dispatch(this);
        }
        
        private void UltimateAttack()
        {
            // An ultimate spends all energy and consumes the one-turn enable.
            // IsUltimateAttackEnabledForever is left unchanged.
            Energy = 0;
            IsUltimateAttackForNextTurn = false;
            SignalPerformedUltimateAttack.Dispatch(this);
        }
        
        private void ComebackFromResting()
        {
            BFDebug.Assert(IsResting);
            BFDebug.Assert(IsReadyToComeback);
                
            IsResting = false;
            RestingForTurns = 0;
            
            SignalComeback.Dispatch(this);
        }
        //------------------------------------------------------------------
        
        //OTHER
        //------------------------------------------------------------------
        public void FinishTurn()
        {
            // Hands control back to Battle, which runs its next MoveToNextTurn check.
            this.Battle.KittenFinishedTurn(this);
        }
        
        /// <summary>
        /// Direct damage outside an attack. It is clamped like ReceiveAttack but has no attack
        /// signal or energy gain, and deaths on both sides are checked at once.
        /// </summary>
        public void Hit(uint damage)
        {
            damage = Math.Min(HitPoints, damage);
            HitPoints -= damage;
            this.Battle.CheckForDeaths();
        }
        
        private uint HPGainedFromHeartsPickup
        {
            get 
            { 
                // The base heal is 20 plus 5% of the filtered max HP. The added 0.0001 stops a
                // float product just under a whole number from truncating one lower.
                // TotalHitPoints 1000 gives 20 + 50 = 70 before effects filter it.
                uint result = (uint)(20 + TotalHitPoints * 0.05f + 0.0001f);
                return FilteredStatValue(StatType.HPGainedFromHeartsPickup, result);
            }
        }
        
        private uint EnergyGainedFromHeartsPickup
        {
            get 
            { 
                // 5% of MaxEnergy, truncated: MaxEnergy 100 gives 5 and MaxEnergy 30 gives 1.
                uint result = (uint)(MaxEnergy * 0.05f + 0.0001f);
                return FilteredStatValue(StatType.EnergyGainedFromHeartsPickup, result);
            }
        }
        
        public void PickupHeart()
        {             
            Heal(HPGainedFromHeartsPickup);
            ReceiveEnergy(EnergyGainedFromHeartsPickup);
        }
        
        public void Heal(uint ammount)
        {
            if (ammount > 0)
            {
                // The cap is the filtered TotalHitPoints, so effects that raise max HP also raise
                // the cap. A zero amount skips the setter and its signals.
                HitPoints = Math.Min(HitPoints + ammount, TotalHitPoints);
            }
        }
        
        public void ReceiveEnergy(uint ammount)
        {
            // Unlike the energy gains from attacks and kills, this path caps at MaxEnergy.
            Energy = Math.Min(Energy + ammount, MaxEnergy);
        }
        
        public void CheckForDeath()
        {
            // IsCheckedAsDead makes this run once per death, so SignalDied fires a single time
            // even though Battle.CheckForDeaths calls it for every kitten after each final hit.
            if (!IsAlive && !IsCheckedAsDead)
            {
                IsCheckedAsDead = true;
                CanBeTarget = false;
                AttackCooldown = 99;
                
                SignalDied.Dispatch(this);
            }
        }
        
        public void AddEffect(IBattleKittenEffect effect)
        {
            BFDebug.AssertNotNull(effect);
            BFDebug.Assert(effect.BattleKitten == this);

            // At most one effect per concrete type. An existing effect of the same runtime type is
            // removed, with its removal signal, before the new one is added, so reapplying
            // replaces rather than stacks.
            var foundEffect = ActiveEffects.Find(e => e.GetType().Equals(effect.GetType()));
            if (foundEffect != null)
            {
                RemoveEffect(foundEffect);
            }

            ActiveEffects.Add(effect);
            // Execute runs after the effect is in ActiveEffects, so stats read during Execute
            // already pass through its Filter.
            effect.Execute();
            
            SignalAddedEffect.Dispatch(effect);
        }
        
        public void RemoveEffect(IBattleKittenEffect effect)
        {
            BFDebug.AssertNotNull(effect);
            
            // List.Remove returns false when the effect is absent, and the removal signal is
            // dispatched either way.
            ActiveEffects.Remove(effect);
            
            SignalRemovedEffect.Dispatch(effect);
        }
        //------------------------------------------------------------------

        //HELPER PROPERTIES
        //------------------------------------------------------------------
        protected IBattleTeam MyEnemyTeam
        {
            get 
            { 
                // Membership uses Equals on the wrapped Kitten. Any kitten not in the player
                // team's list is treated as an enemy and gets the player team.
                if (Battle.PlayerTeam.Kittens.Contains(this))
                {
                    return Battle.EnemyTeam;
                }
                return Battle.PlayerTeam;
            }
        }

        /// <summary>
        /// Nothing is cached. Each read builds a fresh Stat and runs it through the current
        /// effects, so values change as soon as effects are added or removed.
        /// </summary>
        public uint TotalHitPoints { get { return this.FilteredStatValue(StatType.HitPoints, Kitten.TotalHitPoints); } }
        public uint PhysicalAttack { get { return this.FilteredStatValue(StatType.PhysicalAttack, Kitten.PhysicalAttack); } }
        public uint MagicalAttack { get { return this.FilteredStatValue(StatType.MagicalAttack, Kitten.MagicalAttack); } }
        public uint PhysicalDefense { get { return this.FilteredStatValue(StatType.PhysicalDefense, Kitten.PhysicalDefense); } }
        public uint MagicalDefense { get { return this.FilteredStatValue(StatType.MagicalDefense, Kitten.MagicalDefense); } }
        public uint CriticalChance { get { return this.FilteredStatValue(StatType.CriticalChance, Kitten.CriticalChance); } }
        public uint CriticalDamage { get { return this.FilteredStatValue(StatType.CriticalDamage, Kitten.CriticalDamage); } }
        public uint LifeStealing { get { return this.FilteredStatValue(StatType.LifeStealing, Kitten.LifeStealing); } }
        public uint HPRegeneration { get { return this.FilteredStatValue(StatType.HpRegeneration, Kitten.HPRegeneration); } }
        public uint EnergyRegeneration { get { return this.FilteredStatValue(StatType.EnergyRegeneration, Kitten.EnergyRegeneration); } }
        public bool IsReadyToSpecialAttack { get { return SpecialCooldown <= 0; } }
        /// <summary>
        /// Needs an enable flag plus Energy at or above MaxEnergy, so surplus energy still
        /// qualifies.
        /// </summary>
        public bool IsReadyToUltimateAttack { get { return (IsUltimateAttackEnabledForever || IsUltimateAttackForNextTurn) && !(Energy < Kitten.MaxEnergy); } }  
        
        public bool IsReadyToAttack(int lowestCooldown, uint highestAgility)
        {
            // Compares against the best candidate so far in Battle's scan. A lower cooldown wins
            // outright, and an equal one wins only with strictly higher Agility. Resting kittens
            // qualify only once ready to come back.
            return ((AttackCooldown < lowestCooldown) || (AttackCooldown == lowestCooldown && Agility > highestAgility)) && (!IsResting || IsReadyToComeback);
        }
        
        public void EnableUltimateAttackForNextTurn(PlayerKittenHudView v)
        {
            // The view effect is created only when the flag was not already set. The overload
            // without a view sets the flag whenever energy is full.
            if (Energy >= Kitten.MaxEnergy && !IsUltimateAttackForNextTurn)
            {
                IsUltimateAttackForNextTurn = true;
                v.CreateUltimateActivateEffect();
            }
        }
        
        public void EnableUltimateAttackForNextTurn()
        {
            if (Energy >= Kitten.MaxEnergy)
            {
               IsUltimateAttackForNextTurn = true;
            }
        }
        
        public float UltimateMultiplier { get { return Kitten.UltimateMultiplier; } }
        
        public int UltimateChanceFor(IBattleKitten target)
        {
            return Kitten.UltimateChanceFor(target);
        }
        
        public float SecondaryMultiplier { get { return Kitten.SecondaryMultiplier; } }
        
        public int SecondaryChanceFor(IBattleKitten target)
        {
            return Kitten.SecondaryChanceFor(target);
        }
        
        public ISkill PassiveSkill { get { return Kitten.PassiveSkill; } }
        public ISkill SecondaryAttackSkill { get { return Kitten.SecondaryAttackSkill; } }
        public ISkill UltimateAttackSkill { get { return Kitten.UltimateAttackSkill; } }
        
        //------------------------------------------------------------------
        
        //HELPER METHODS
        //------------------------------------------------------------------
        private uint FilteredStatValue(StatType t, uint baseValue)
        {
            // Each effect's Filter receives the same Stat in turn, in ActiveEffects order. With no
            // matching effect, the base value comes back unchanged.
            var stat = new Stat(t, baseValue);
            
            foreach (var e in ActiveEffects)
            {
                e.Filter(stat);
            }

            return stat.Value;
        }
        //------------------------------------------------------------------
    }
}
