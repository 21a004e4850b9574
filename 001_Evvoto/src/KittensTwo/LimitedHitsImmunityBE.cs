/*
 * Immunity that lasts for a number of received hits rather than for a time. From construction it
 * listens to the kitten's received-attack signal and counts down on each hit to its own kitten. It
 * marks itself Inactive when the count reaches zero. Meanwhile Filter sets both defense stats to
 * 100.
 */
using Evvoto.Framework;
using UnityEngine;


namespace Evvoto.KittensTwo
{
    public class LimitedHitsImmunityBE : BattleKittenEffect
    {
        public LimitedHitsImmunityBE(IBattleKitten kitten, uint numberOfHits) : base(kitten)
        {
			// A count of 0 is rejected, since the first decrement would wrap the uint instead of
			// reaching 0.
			BFDebug.Assert(numberOfHits != 0);
            BFDebug.AssertNotNull(kitten);
            BFDebug.AssertNotNull(kitten.SignalReceivedAttack);
            this.NumberOfHits = numberOfHits;
            this.BattleKitten.SignalReceivedAttack.AddListener(this.KittenReceivedAttack);
        }

        private uint NumberOfHits { get; set; }

        ~LimitedHitsImmunityBE()
        {
            this.BattleKitten.SignalReceivedAttack.RemoveListener(this.KittenReceivedAttack);
        }
        #region implemented abstract members of BattleKittenEffect

        public override void Filter(IStat aStat)
        {
            BFDebug.AssertNotNull(aStat);
            if (aStat.StatType == StatType.MagicalDefense || aStat.StatType == StatType.PhysicalDefense)
            {
                aStat.Value = 100;
            }
        }

        public void KittenReceivedAttack(IBattleKitten kitten, IBattleKitten attacker, uint damage, bool isFinal)
        {
            if (this.BattleKitten == kitten)
            {
                this.NumberOfHits -= 1;

                // With 2 hits, the second received attack sets Inactive.
                if (this.NumberOfHits == 0)
                {
                    this.Inactive = true;
                }
            }
        }

        public override string GetIconPrefabPath ()
        {
            return "Immunity";
        }
        #endregion
    }
}
