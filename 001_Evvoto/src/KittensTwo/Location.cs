/*
 * Tracks a player's standing on one map location: stars, whether it is won, and how many battle
 * attempts remain before a cooldown refills them. Fixed data such as energy cost, region, name and
 * enemies is read from the Definition. Attempts start full, the first attempt taken from a full
 * count restarts the cooldown counter, and SecondsUntilChancesAreReset reports that counter's wait
 * while any attempt is spent. ResetChancesLeft expects that wait to have reached zero before
 * refilling. Locations compare equal by Code.
 */
using System.Collections.Generic;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class Location : GameEntity<LocationDef>, IGameEntity<LocationDef>, ILocation
    {
        /// <summary>
        /// The counter is configured once, with 1 and the replay interval; afterwards it is only
        /// restarted, on the first attempt of each cycle.
        /// </summary>
        public Location(ITimedCounter counter)
        {
            BFDebug.AssertNotNull(counter);
            ChancesLeft = Constants.Location.MaxChances;
            CooldownCounter = counter;
            CooldownCounter.Configure(1, Constants.Location.SecondsToPlayLocationAgain);
        }

        #region Serializable Properties

        [SerializedBasicType]
        public uint Stars { get; set; }

        [SerializedBasicType]
        public bool IsWon { get; set; }

        [SerializedBasicType]
        public uint ChancesLeft { get; private set; }

		[SerializedAssociation]
		private ITimedCounter CooldownCounter { get; set; }

        #endregion

        public void DecreaseChancesLeft()
        {
            BFDebug.Assert(ChancesLeft != 0);
            if (ChancesLeft == Constants.Location.MaxChances) //first time when the player starts a battle
            {
                // Restarting here makes the cooldown run from the first spent attempt rather than
                // from the last.
                CooldownCounter.Reset();
            }
            ChancesLeft -= 1;
        }

        public bool HasMaxChancesLeft
        {
            get
            {
                return ChancesLeft == Constants.Location.MaxChances;
            }
        }

        public void ResetChancesLeft()
        {
            BFDebug.Assert(!HasMaxChancesLeft);
            // Callers must wait until SecondsUntilChancesAreReset returns 0 before refilling.
            BFDebug.Assert(SecondsUntilChancesAreReset == 0);
            ChancesLeft = Constants.Location.MaxChances;
        }

        public uint SecondsUntilChancesAreReset
        {
            get
            {
                // While every chance is still available no wait applies, so the counter's value is
                // ignored and 0 is returned.
                if (ChancesLeft < Constants.Location.MaxChances)
                {
                    return CooldownCounter.SecondsUntilNextIncrease;
                }
                return 0;
            }
        }

        public uint EnergyCost
        {
            get
            {
                return (uint)Definition.EnergyCost;
            }
        }
        
        public bool IsElite
        {
            get
            {
                return Definition.IsElite;
            }
        }

        public RegionDef RegionDef
        {
            get
            {
                return Definition.RegionDef;
            }
        }

		public int RegionCode
        {
            get
            {
                return Definition.RegionDef.Code;
            }
        }

        public string Name
        {
            get
            {
                return Definition.Name;
            }
        }

        public List<IKittenInfo> Enemies
        {
            get { return Definition.Enemies;}
        }

        public bool IsLastLocationInRegion
        {
            get { return Definition.IsLastLocationInRegion; }
        }

        #region Equals

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            Location otherLocation = (Location)obj;
            
            return otherLocation.Code == Code;

        }

        /// <summary>
        /// The hash comes from Definition while Equals uses Code, so the two agree only while each
        /// Code belongs to one definition.
        /// </summary>
        public override int GetHashCode()
        {
            return Definition.GetHashCode();
        }

        #endregion
    }
}
