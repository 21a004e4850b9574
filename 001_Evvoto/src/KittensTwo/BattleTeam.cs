/*
 * Holds one side of a battle: the kittens in insertion order, the subset in the front row, and a
 * fixed ordering used for left and right lookups. Target picks prefer targetable front-row kittens
 * and fall back to any targetable one. HP and energy scans consider only living kittens. Assigning
 * Battle pushes the battle onto every kitten currently listed, and AddKitten sets each kitten's
 * Team back to this team.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evvoto.Framework;
using UnityEngine;


namespace Evvoto.KittensTwo
{
    public class BattleTeam : IBattleTeam
    {
        #region Private
        private IBattle _Batte;
        #endregion

        public BattleTeam()
        {
            this.Kittens = new List<IBattleKitten>();
            this.FrontKittens = new List<IBattleKitten>();
        }

        public List<IBattleKitten> Kittens { get; set; }
        public List<IBattleKitten> FrontKittens { get; set; }

        public List<IKitten> ActualKittens {
            get {
                return this.Kittens.ConvertAll(k => k.Kitten);
            }
        }

        private List<IBattleKitten> _SortedKittens { get; set; }
        /// <summary>
        /// Built once on first use from Kittens as they are then, in the order 0, 2, 3, 1: kittens
        /// A, B, C, D give A, C, D, B, and A, B, C give A, C, B. Later changes to Kittens are not
        /// reflected.
        /// </summary>
        private List<IBattleKitten> SortedKittens {
            get {
                if (this._SortedKittens == null)
                {
                    this._SortedKittens = new List<IBattleKitten>();
                    
                    if (this.Kittens.Count > 0)
                    {
                        this._SortedKittens.Add(this.Kittens[0]);
                    }

                    if (this.Kittens.Count > 2)
                    {
                        this._SortedKittens.Add(this.Kittens[2]);
                    }

                    if (this.Kittens.Count > 3)
                    {
                        this._SortedKittens.Add(this.Kittens[3]);
                    }

                    if (this.Kittens.Count > 1)
                    {
                        this._SortedKittens.Add(this.Kittens[1]);
                    }
                }

                return this._SortedKittens;
            }
        }

        public bool IsPlayerTeam
        {
            // Needs Battle assigned; compares by reference with the battle's player team.
            get { return this.Battle.PlayerTeam == this; }
        } 

		#region IBattleTeam implementation

		public IBattle Battle {
			get {
				return this._Batte;
            }
			set {
				this._Batte = value;
                
                // Only kittens already added receive the battle, so kittens added later need
                // Battle set again.
                foreach (var kitten in this.Kittens)
				{
					kitten.Battle = this._Batte;
				}
			}
		}

		public void UpdateTime ()
		{
			foreach (var k in this.Kittens)
			{
				k.UpdateTime();
			}
		}

        public IBattleKitten RandomTargetKitten {
            get
            {
                IBattleKitten resKitten = null;

                // Front-row targetable kittens are picked first. Only if none can be targeted is
                // the whole team considered, and null comes back when nothing is targetable.
                // Range's upper bound is exclusive, so every index in the list can be drawn.
                List<IBattleKitten> frontKittens = this.FrontKittens.FindAll(k => k.CanBeTarget);
                if (frontKittens.Count > 0)
                {
                    int rndToFrontKitten = UnityEngine.Random.Range(0, frontKittens.Count);
                    resKitten = frontKittens[rndToFrontKitten];
                }
                else
                {
                    List<IBattleKitten> targetableKittens = this.Kittens.FindAll(k => k.CanBeTarget);
                    if (targetableKittens.Count > 0)
                    {
                        int rndOne = UnityEngine.Random.Range(0, targetableKittens.Count);
                        resKitten = targetableKittens[rndOne];
                    }
                }

                return resKitten;
            }
        }

        public List<IBattleKitten> TargetKittens {
            get
            {
                return this.Kittens.FindAll(k => k.CanBeTarget == true);
            }
        }

        public List<IBattleKitten> AliveKittens {
            get
            {
                return this.Kittens.FindAll(k => k.IsAlive == true);
            }
        }

        public IBattleKitten AliveKittenOnTheLeftOf(IBattleKitten kitten)
        {
            return this.FindAdjacentKitten(kitten, -1);
        }

        public IBattleKitten AliveKittenOnTheRightOf(IBattleKitten kitten)
        {
            return this.FindAdjacentKitten(kitten, 1);
        }

        private IBattleKitten FindAdjacentKitten(IBattleKitten kitten, int searchDir)
        {
            IBattleKitten resKitten = null;

            // In sorted order A, C, D, B, the left of C is A and the right of D is B. An index
            // past either end, or a dead neighbour, gives null. IndexOf gives -1 for a kitten that
            // is not in the cache.
            int adjacentIdx = this.SortedKittens.IndexOf(kitten) + searchDir;

            if (adjacentIdx >= 0 && adjacentIdx < this.SortedKittens.Count)
            {
                IBattleKitten aliveKitten = this.SortedKittens[adjacentIdx];
                if (aliveKitten.IsAlive)
                {
                    resKitten = aliveKitten;
                }
            }

            return resKitten;
        }
                 
        public IBattleKitten KittenWithLowestHP()
        {
            IBattleKitten kitten = null;

            // Starting bound: only living kittens with fewer than 1000000 hit points can be
            // picked. Ties keep the earliest kitten, and null is returned when none qualifies.
            uint lowest = 1000000;

            foreach (IBattleKitten k in this.Kittens)
            {
                if (k.IsAlive && k.HitPoints < lowest)
                {
                    lowest = k.HitPoints;
                    kitten = k;
                }
            }

            return kitten;
        }

        /// <summary>
        /// Only alive kittens count; returns null when none has energy above 0.
        /// </summary>
        public IBattleKitten KittenWithHighestEnergy()
        {
            IBattleKitten kitten = null;            
            uint highest = 0;

            foreach (IBattleKitten k in this.Kittens)
            {
                // Strict comparison, so on equal energy the earliest kitten in Kittens wins.
                if (k.IsAlive && k.Energy > highest)
                {
                    highest = k.Energy;
                    kitten = k;
                }
            }

            return kitten;
        }

        public bool AllDead {
            get
            {
                // An empty team also counts as all dead.
                return this.Kittens.Find(k => k.IsAlive) == null;
            }
        }

		public void AddKitten (IBattleKitten k, bool frontRow)
		{
            BFDebug.AssertNotNull(k);
			this.Kittens.Add(k);

			// Every kitten goes into Kittens; front-row kittens are also listed in FrontKittens,
			// which RandomTargetKitten checks first.
			if (frontRow)
			{
				this.FrontKittens.Add(k);
			}

			k.Team = this;
		}

        public bool IsKittenInFront(IBattleKitten k)
        {
            return this.FrontKittens.Contains(k);
        }

		#endregion
	}
}
