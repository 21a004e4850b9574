/*
 * Runs one battle between a player team and a series of enemy waves. Enemy teams are queued with
 * AddEnemyTeam before Start, which selects the first wave, dispatches the start signal, loads the
 * time limit and sets IsStarted. Each MoveToNextTurn then checks win and loss conditions;
 * otherwise it ticks both teams' time, picks the next kitten to act and dispatches a signal for
 * it. The kitten's end of turn comes back through KittenFinishedTurn, which starts the next check.
 * Assigning either team property also sets that team's Battle back-reference to this instance.
 */
using Evvoto.Framework;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Evvoto.KittensTwo
{
    public class Battle : IBattle
    {
        //PROPERTIES
        //------------------------------------------------------------------
        public bool IsStarted { get; private set; }
        /// <summary>
        /// Set by Escape and read only on the next MoveToNextTurn, where it produces a loss.
        /// </summary>
        private bool PlayerEscaped;
        
        public IBattleTeam PlayerTeam
        {
            get { return _PlayerTeam; }
            set 
            { 
                _PlayerTeam = value;
                SetAsBattleInTeam(_PlayerTeam);
            }
        }
        private IBattleTeam _PlayerTeam;
        
        public IBattleTeam EnemyTeam
        {
            get { return _EnemyTeam; }
            set 
            { 
                _EnemyTeam = value;
                SetAsBattleInTeam(_EnemyTeam);
            }
        }
        private IBattleTeam _EnemyTeam;
        
        /// <summary>
        /// Waves in the order they were added; CurrentWaveIndex points at the one currently held in
        /// EnemyTeam.
        /// </summary>
        private List<IBattleTeam> EnemyTeams { get; set; }
        
        private int CurrentWaveIndex { get; set; }
        
        public IBattleKitten KittenReadyToAttack { get; private set; }
        
        public TimeSpan RemainingTime { get; set; }
        
        [Inject] public BattleSignals.BattleStarted SignalBattleStarted { get; set; }
        
        [Inject] public BattleSignals.BattleWon SignalBattleWon { get; set; }
        
        [Inject] public BattleSignals.BattleLost SignalBattleLost { get; set; }
        
        [Inject] public BattleSignals.BattleWaveFinished SignalWaveFinished { get; set; }
        
        [Inject] public BattleSignals.BattleHasKittenReadyToAttack SignalKittenReadyToAttack { get; set; }
        
        [Inject] public IImportedConstants ImportedConstants { get; set; }
        //------------------------------------------------------------------

        public Battle()
        {
            EnemyTeams = new List<IBattleTeam>();
        }

        public void Start()
        {
            // MoveToFirstWave asserts that at least one enemy team exists, so AddEnemyTeam must be
            // called before Start.
            MoveToFirstWave();
            SignalBattleStarted.Dispatch();
             
            // The time limit comes from the imported constant MaxBattleTime, read as seconds.
            this.RemainingTime = TimeSpan.FromSeconds(ImportedConstants.ValueAt("MaxBattleTime"));
            this.IsStarted = true;
        }

        public void Escape()
        {
            PlayerEscaped = true;
        }
        
        private void MoveToFirstWave()
        {
            BFDebug.AssertNotNull(EnemyTeams);
            BFDebug.Assert(EnemyTeams.Count >= 1);
            
            CurrentWaveIndex = 0;
            EnemyTeam = EnemyTeams[CurrentWaveIndex];
        }

        private void SetAsBattleInTeam(IBattleTeam t)
        {
            BFDebug.AssertNotNull(t);
            t.Battle = this;
        }

        public void AddEnemyTeam(IBattleTeam enemyTeam)
        {
            BFDebug.AssertNotNull(enemyTeam);
            // The same team instance may not be queued twice.
            BFDebug.Assert(!EnemyTeams.Contains(enemyTeam));
            
            EnemyTeams.Add(enemyTeam);
        }

        /// <summary>
        /// The checks run in order. A cleared wave is handled before player defeat, the time limit
        /// and escape, so if the last enemy and the last player kitten die together the result is a
        /// win or the next wave, not a loss. A loss by time needs RemainingTime to be exactly zero
        /// seconds.
        /// </summary>
        public void MoveToNextTurn()
        {
            if (IsCurrentWaveFinished)
            {
                // The index advances first, so AreAllWavesDone tells whether any wave remains.
                // With three waves, finishing index 2 moves to 3, which is >= 3, so the battle is
                // won.
                MoveToNextWave();
                if (AreAllWavesDone)
                {
                    SignalBattleWon.Dispatch();
                }
                else
                {
                    SignalWaveFinished.Dispatch();
                }
            }
            else if (AreAllPlayerKittensDead)
            {
                SignalBattleLost.Dispatch();
            }
            else if (RemainingTime.TotalSeconds == 0)
            {
                SignalBattleLost.Dispatch();
            }
            else if (PlayerEscaped)
            {
                SignalBattleLost.Dispatch();
            }
            else
            {
                UpdateTimeInTeams();
                
                if (PickKittenReadyToAttack())
                {
                    SignalKittenReadyToAttack.Dispatch();
                }
                else
                {
                    // No kitten qualified. Each repetition ticks time again through
                    // UpdateTimeInTeams, lowering cooldowns and resting counters before the next
                    // pick.
                    MoveToNextTurn();//recursion
                }
            }
        }
        
        public void KittenFinishedTurn(IBattleKitten kitten)
        {
            BFDebug.AssertNotNull(kitten);
            
            MoveToNextTurn();
        }
        
        public void MakeKittenReadyAttack()
        {
            BFDebug.AssertNotNull(KittenReadyToAttack);
            KittenReadyToAttack.Attack();
        }
        
        public void MoveToNextWave()
        {
            BFDebug.Assert(EnemyTeams.Count > 0);
            
            CurrentWaveIndex++;

            // Past the last wave, EnemyTeam is left as the final team rather than cleared.
            if (EnemyTeams.Count > CurrentWaveIndex)
            {
                EnemyTeam = EnemyTeams[CurrentWaveIndex];
            }
        }
        
        public void CheckForDeaths()
        {
            // Covers the player team and only the current wave's enemies.
            foreach (var kitten in AllKittens)
            {
                kitten.CheckForDeath();
            }
        }
        //------------------------------------------------------------------
        
        //HELPER PROPERTIES
        //------------------------------------------------------------------
        private List<IBattleKitten> AllKittens
        {
            // Player kittens come first, then enemies. A new list is built on each access, and
            // this order is the scan order used by PickKittenReadyToAttack.
            get { return PlayerTeam.Kittens.Concat(EnemyTeam.Kittens).ToList(); }
        }
        
        private bool IsCurrentWaveFinished
        {
            get { return EnemyTeam.AllDead; }
        }
        
        private bool AreAllPlayerKittensDead
        {
            get { return PlayerTeam.AllDead; }
        }
        
        private bool AreAllWavesDone
        {
            get { return CurrentWaveIndex >= EnemyTeams.Count; }
        }
        //------------------------------------------------------------------

        //HELPER METHODS
        //------------------------------------------------------------------
        private void UpdateTimeInTeams()
        {
            PlayerTeam.UpdateTime();
            EnemyTeam.UpdateTime();
        }
        
        /// <summary>
        /// Sets KittenReadyToAttack and reports whether the pick counts. A living resting kitten
        /// ready to come back takes priority: the first one found replaces any earlier pick, and
        /// after that non-resting kittens are skipped. Before that point, a lower AttackCooldown
        /// wins and higher Agility breaks ties. A kitten ready for its ultimate is taken at once
        /// and ends the scan. Because lowestCooldown starts at 1, the result is true only for a
        /// resting pick or a cooldown below 1. For example, cooldowns 0 (Agility 5) then 0 (Agility
        /// 8) pick the second kitten.
        /// </summary>
        private bool PickKittenReadyToAttack()
        {
            int lowestCooldown = 1;
            uint highestAgilityOfKittenWithLowestCooldown = 0;
            bool foundRestingKitten = false;
            
            foreach (var kitten in AllKittens)
            {    
                if (kitten.IsAlive)
                {
                    if (kitten.IsResting && kitten.IsReadyToComeback)
                    {
                        if (foundRestingKitten)
                        {
                            // A later resting kitten replaces the current pick only when its
                            // Agility exceeds highestAgilityOfKittenWithLowestCooldown.
                            if (highestAgilityOfKittenWithLowestCooldown < kitten.Agility)
                            {
                                KittenReadyToAttack = kitten;
                            }
                        }
                        else
                        {
                            KittenReadyToAttack = kitten;
                            foundRestingKitten = true;
                        }
                                                        
                    }
                    else if (!foundRestingKitten)
                    {
                        
                        if (kitten.IsReadyToAttack(lowestCooldown, highestAgilityOfKittenWithLowestCooldown))
                        {
                            lowestCooldown = kitten.AttackCooldown;
                            highestAgilityOfKittenWithLowestCooldown = kitten.Agility;
                            KittenReadyToAttack = kitten;
                        }
                        if (kitten.IsReadyToUltimateAttack)
                        {
                            // Zero makes the final check return true even when this kitten's
                            // AttackCooldown was 1 or more.
                            lowestCooldown = 0;
                            KittenReadyToAttack = kitten;
                            break;
                        }
                    }
                }
            }
            return foundRestingKitten || lowestCooldown < 1;
        }
        //------------------------------------------------------------------
    }
}
