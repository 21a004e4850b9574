/*
 * Test battle that runs each of the hero's unlocked kittens through three scripted attacks against
 * a single enemy kitten. Start builds the enemy team and then the first player kitten. After that,
 * each KittenFinishedTurn call advances through MoveToNextTurn, which ticks both teams and makes
 * the lone player kitten attack with a normal, a special and then an ultimate setup. After three
 * attacks the next kitten code replaces the player team, and past code 30 the battle-lost signal
 * is dispatched. PlayerTeam must be assigned before Start, since MoveToNextCat uses it.
 */
using System;
using Evvoto.Framework;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Evvoto.KittensTwo
{
    public class BattleTestAll : IBattle
    {
        public BattleTestAll()
        {
            this.EnemyTeams = new List<IBattleTeam> ();
            this.StartTime = DateTime.Now;
        }

		#region IBattle implementation

		public void Start ()
		{
            // The enemy team is created first, so both teams are set when MoveToNextCat dispatches
            // the battle-started signal.
            this.MoveToFirstWave();
            this.MoveToNextCat();
		}

		public bool IsStarted { get; set; }
        public DateTime StartTime { get; private set; }
		public TimeSpan RemainingTime {
			get
			{
                // Always 999 ticks; assigned values are ignored.
                return new TimeSpan(999);
			}
			set
			{
			}
		}

        #region Injections
        [Inject]
        public BattleSignals.BattleStarted SignalBattleStarted { get; set; }
        [Inject]
        public BattleSignals.BattleWon SignalBattleWon { get; set; }
        [Inject]
        public BattleSignals.BattleLost SignalBattleLost { get; set; }
        [Inject]
        public BattleSignals.BattleWaveFinished SignalWaveFinished { get; set; }
        [Inject]
        public BattleSignals.BattleHasKittenReadyToAttack SignalKittenReadyToAttack { get; set; }
        [Inject]
        public ICrossContextInstanceProvider InstanceProvider { get; set; }
        [Inject]
        public IEntitiesFactory EntitiesFactory { get; set; }
        #endregion

        [Inject]
        public IHero Hero { get; set; }

        public void Escape ()
		{

		}

        private List<IBattleTeam> EnemyTeams { get; set; }

        public void MoveToFirstWave()
        {
            // Builds the wave-0 enemy team directly instead of taking it from EnemyTeams. It holds
            // one front-row kitten from entity 1999 at level, evolution and promotion 1, with its
            // ultimate attack always enabled.
            this.CurrentWaveIndex = 0;

            IBattleTeam enemyTeam = this.InstanceProvider.GetInstance<IBattleTeam>();
            var kitten = this.EntitiesFactory.CreateEntity<IKitten, KittenDef>(1999);
            kitten.Level = 1;
            kitten.EvolutionLevel = 1;
            kitten.PromotionLevel = 1;

            IBattleKitten k = this.InstanceProvider.GetInstance<IBattleKitten>();
            BFDebug.AssertNotNull(k);
            k.InitializeWithKitten(kitten);
            k.IsUltimateAttackEnabledForever = true;
            enemyTeam.AddKitten(k, true);

            // Assigning through the setter also sets this battle on the team and its kitten.
            this.EnemyTeam = enemyTeam;
        }

        public IBattleTeam PlayerTeam
        {
			get
			{
				return this._PlayerTeam;
			}
			set
			{
				this._PlayerTeam = value;

                this.SetAsBattleInTeam(this._PlayerTeam);
			}
        }

        public IBattleTeam EnemyTeam { 
			get
			{
				return this._EnemyTeam;
			}
			set
			{
				this._EnemyTeam = value;

                this.SetAsBattleInTeam(this._EnemyTeam);
			} 
        }

        public void AddEnemyTeam(IBattleTeam enemyTeam)
        {
            BFDebug.AssertNotNull(enemyTeam);
            // The same team may be added only once.
            BFDebug.Assert(this.EnemyTeams.Contains(enemyTeam) == false);
            this.EnemyTeams.Add(enemyTeam);
        }

        public void MoveToNextTurn()
        {
            // CurrentAttack counts 0 to 2 for the current kitten; the call that finds it at 3
            // resets it and moves to the next kitten without attacking.
            if (this.CurrentAttack > 2)
            {
                this.CurrentAttack = 0;
                this.MoveToNextCat();

                Debug.Log("Kitten:" + this.CurrentCat);
            }
            else
            {
                Debug.Log("Attack:" + this.CurrentAttack);

                this.UpdateTimeInTeams ();
                // The player team holds the one kitten added by MoveToNextCat, so index 0 is the
                // attacker.
                this.KittenReadyToAttack = this.PlayerTeam.Kittens [0];

                // Attack 0 sets SpecialCooldown to 99 and attack 1 sets it to 0. Attack 2 fills
                // Energy to MaxEnergy and enables the ultimate for the next turn.
                if (this.CurrentAttack == 0)
                {
                    this.KittenReadyToAttack.SpecialCooldown = 99;
                }
                else if (this.CurrentAttack == 1)
                {
                    this.KittenReadyToAttack.SpecialCooldown = 0;
                }
                else if (this.CurrentAttack == 2)
                {
                    this.KittenReadyToAttack.Energy = this.KittenReadyToAttack.MaxEnergy;
                    this.KittenReadyToAttack.EnableUltimateAttackForNextTurn();
                }

                // Incremented before Attack, so any KittenFinishedTurn call made during Attack
                // already sees the next step.
                this.CurrentAttack++;
                this.KittenReadyToAttack.Attack();
            }
        }
            
        public void KittenFinishedTurn(IBattleKitten kitten)
        {
            BFDebug.AssertNotNull(kitten);
            this.MoveToNextTurn();
        }

        public void MakeKittenReadyAttack()
        {
            this.KittenReadyToAttack.Attack();
        }

        public void MoveToNextWave()
        {
            BFDebug.Assert(this.EnemyTeams.Count > 0);

            // EnemyTeams is filled only by AddEnemyTeam, and wave 0 is the built team. After
            // adding teams a and b, the first call moves to index 1 and picks b. Once the index
            // passes the list, EnemyTeam stays as it was.
            this.CurrentWaveIndex++;

            if (this.EnemyTeams.Count > this.CurrentWaveIndex)
            {
                this.EnemyTeam = this.EnemyTeams[this.CurrentWaveIndex];
            }
        }

        private int CurrentWaveIndex { get; set; }
        private int CurrentAttack { get; set; }
        private int CurrentCat { get; set; }

        private void MoveToNextCat()
        {
            // Codes run from 1 to 30: the first call moves from 0 to 1, and the call that reaches
            // 31 dispatches the battle-lost signal and stops.
            this.CurrentCat++;

            if (this.CurrentCat > 30)
            {
                this.SignalBattleLost.Dispatch();
                return;
            }

            // Expects the hero to have an unlocked kitten with each code; the kitten's levels are
            // reset to 1 before it fights.
            IKitten kitten = this.Hero.UnlockedKittens.Find(k => k.Code == this.CurrentCat);
            kitten.Level = 1;
            kitten.EvolutionLevel = 1;
            kitten.PromotionLevel = 1;

            IBattleKitten battleKitten = this.InstanceProvider.GetInstance<IBattleKitten>();
            battleKitten.InitializeWithKitten(kitten);

            // A fresh list replaces the player kittens. Battle is then assigned again so the new
            // kitten, added after the team's last Battle assignment, receives this battle.
            this.PlayerTeam.Kittens = new List<IBattleKitten> ();
            this.PlayerTeam.AddKitten(battleKitten, true);

            this.PlayerTeam.Battle = this;

            this.SignalBattleStarted.Dispatch();
        }

        public void CheckForDeaths()
        {
            // Each kitten on both teams checks itself, through the combined AllKittens list.
            foreach (var kitten in this.AllKittens)
            {
                kitten.CheckForDeath();
            }
        }

        public IBattleKitten KittenReadyToAttack { get; private set; }

        private bool PickKittenReadyToAttack()
        {
            int lowestCooldown = 1;
            uint highestAgility = 0;
            bool foundRestingKitten = false;
			
            foreach (var kitten in this.AllKittens)
            {
                if (kitten.IsAlive)
                {
                    if (kitten.IsResting && kitten.IsReadyToComeback)
                    {
                        if (foundRestingKitten)
                        {
                            if (highestAgility < kitten.Agility)
                            {
                                this.KittenReadyToAttack = kitten;
                            }
                        }
                        else
                        {
                            this.KittenReadyToAttack = kitten;
                            foundRestingKitten = true;
                        }
                    }
                    else if (foundRestingKitten == false)
                    {
                        if (kitten.IsReadyToAttack(lowestCooldown, highestAgility))
                        {
                            lowestCooldown = kitten.AttackCooldown;
                            highestAgility = kitten.Agility;
                            this.KittenReadyToAttack = kitten;
                        }

                        if (kitten.IsReadyToUltimateAttack)
                        {
                            lowestCooldown = 0;
                            this.KittenReadyToAttack = kitten;
                            break;
                        }
                    }
                }
            }

            return foundRestingKitten || lowestCooldown < 1;
        }

        private void SetAsBattleInTeam(IBattleTeam t)
        {
            BFDebug.AssertNotNull(t);
            t.Battle = this;
        }

        private bool IsCurrentWaveFinished {
			get
			{
				return this.EnemyTeam.AllDead;
			}
        }

        private bool AreAllPlayerKittensDead {
			get
			{
                return this.PlayerTeam.AllDead;
			}
        }

        private bool AreAllWavesDone {
			get
			{
                return this.CurrentWaveIndex >= this.EnemyTeams.Count;
			}
        }

        private void UpdateTimeInTeams()
        {
            this.PlayerTeam.UpdateTime();
            this.EnemyTeam.UpdateTime();
        }

        private List<IBattleKitten> AllKittens {
            get
            {
                // Builds a new combined list on each call, with player kittens first.
                return this.PlayerTeam.Kittens.Concat(this.EnemyTeam.Kittens).ToList();
            }
        }

		private IBattleTeam _PlayerTeam;
		private IBattleTeam _EnemyTeam;
        #endregion
    }
}
