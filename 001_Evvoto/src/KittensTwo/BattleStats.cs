/*
 * Collects per-battle results from injected signals. PostConstruct subscribes to the kitten damage
 * and death signals and Deconstruct unsubscribes, so totals only grow between those calls. Damage
 * accumulates per kitten and deaths feed the star rating. Loot queries read through Reward, which
 * must be assigned before they are used.
 */
using System.Linq;

namespace Evvoto.KittensTwo
{
    using System;
    using System.Collections.Generic;
    using Evvoto.Framework;

	public class BattleStats : IBattleStats
    {
        public BattleStats()
        {
            this.DamageDoneByKittens = new Dictionary<IBattleKitten, uint>();
            this.DeadKittens = new HashSet<IBattleKitten>();
            // Fixed defaults for the XP awarded; both have public setters.
            this.KittensXPWon = 200;
            this.HeroXPWon = 100;
        }
        private Dictionary<IBattleKitten, uint> DamageDoneByKittens { get; set; }
        private HashSet<IBattleKitten> DeadKittens { get; set; }
        public IReward Reward { get; set; }

        #region Injections
        [Inject]
        public BattleSignals.KittenDidDamage SignalKittenDidDamage { get; set; }
        [Inject]
        public BattleSignals.KittenDied SignalKittenDied { get; set; }
        [Inject]
        public IBattle Battle { get; set; }
        #endregion

        [PostConstruct]
        public void PostConstruct()
        {
            this.SignalKittenDidDamage.AddListener(this.KittenDidDamage);
            this.SignalKittenDied.AddListener(this.KittenDied);
        }

        [Deconstruct]
        public void Deconstruct()
        {
            this.SignalKittenDidDamage.RemoveListener(this.KittenDidDamage);
            this.SignalKittenDied.RemoveListener(this.KittenDied);
        }

		#region IBattleStats implementation
		public uint DamageDoneByKitten (IBattleKitten kitten)
        {
            // Kittens that never reported damage count as 0.
            if (this.DamageDoneByKittens.ContainsKey(kitten))
            {
                return this.DamageDoneByKittens[kitten];
            }
            return 0;
        }

        public void KittenDidDamage(IBattleKitten k, uint damage)
        {
            // Each report adds to the kitten's running total; the first report creates the entry.
            if (this.DamageDoneByKittens.ContainsKey(k))
            {
                this.DamageDoneByKittens[k] += damage;
            }
            else
            {
                this.DamageDoneByKittens[k] = damage;
            }
        }

        public uint HeroXPWon { get; set; }
        public uint KittensXPWon { get; set; }

        public void KittenDied(IBattleKitten k)
        {
            // A set, so a kitten reported dead twice counts once.
            this.DeadKittens.Add(k);
        }

        public uint StarsWon {
            get {
                // Only player kittens lower the rating: 0 dead gives 3 stars, 1 gives 2, and any
                // more gives 1.
                int playerKittensDead = this.DeadKittens.Count(k => k.IsPlayerKitten);

                if (playerKittensDead == 0)
                {
                    return 3;
                }

                if (playerKittensDead == 1)
                {
                    return 2;
                }

                return 1;
            }
        }

        public List<ILoot> Loots {
            get {
                BFDebug.AssertNotNull(this.Reward);
                return this.Reward.Loots;
            }
        }

        public uint LootsCount {
            get {
                BFDebug.AssertNotNull(this.Reward);
                return (uint)this.Reward.Loots.Count;
            }
        }

        public ILoot LootAtIndex (uint index)
        {
            BFDebug.AssertNotNull(this.Reward);
            // The index must be below the loot count; with 3 loots, valid indices are 0 to 2.
            BFDebug.Assert(this.Reward.Loots.Count > index);

            return this.Reward.Loots[(int)index];
        }
		#endregion
	}
}
