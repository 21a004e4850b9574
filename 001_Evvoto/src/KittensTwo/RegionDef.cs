/*
 * Describes a region of locations, with regions chained by consecutive Codes above a base of
 * 120000. A region does not store its locations: it finds them by scanning every LocationDef whose
 * RegionDef is this region. From that set it picks the first location, the first one with a treat
 * drop, or the furthest one the world has unlocked. Equality and hashing use Code alone.
 */
using System;
using System.Collections.Generic;
using Evvoto.Framework;


namespace Evvoto.KittensTwo
{
	public class RegionDef: GameEntityDef
    {
		[SerializedBasicType]
		public UInt32 Firstnode { get; private set; }

		[SerializedBasicType]
		public UInt32 LevelRequiredToUnlock { get; private set; }
        
        public override Boolean Equals(Object obj) {
            if(ReferenceEquals(null, obj)) {
                return false;
            }
            if(ReferenceEquals(this, obj)) {
                return true;
            }
			if(obj.GetType() != typeof(RegionDef)) {
                return false;
            }
			RegionDef other = (RegionDef)obj;
            return Code == other.Code;
        }

        public override Int32 GetHashCode() {
			return Code.GetHashCode();
        }

        public String Name {
			get {
				return string.Format(Language.Get("region.name"), RegionNumber);
            }
        }

		/// <summary>
		/// Code 120003 gives region number 3, which the localized region.name template displays.
		/// </summary>
		public Int32 RegionNumber {
			get {
				return Code - CodeBase;
			}
		}

        /// <summary>
        /// As with locations, neighbouring regions are found by Code plus or minus one and are
        /// asserted to exist before they are fetched.
        /// </summary>
        public Boolean HasPrevRegion {
            get {
                return DefinitionsContainer.HasDefinitionWithCode<RegionDef>(Code - 1);
            }
        }

        public Boolean HasNextRegion {
            get {
                return DefinitionsContainer.HasDefinitionWithCode<RegionDef>(Code + 1);
            }
        }

        public RegionDef PrevRegion {
            get {
                BFDebug.Assert(HasPrevRegion);
                return DefinitionsContainer.DefinitionWithCode<RegionDef>(Code - 1);
            }
        }

        public RegionDef NextRegion {
            get {
                BFDebug.Assert(HasNextRegion);
                return DefinitionsContainer.DefinitionWithCode<RegionDef>(Code + 1);

            }
        }

        /// <summary>
        /// Scans all loaded locations on every read and returns a new list.
        /// </summary>
        public List<LocationDef> Locations {
            get {
				return DefinitionsContainer.AllDefinitions<LocationDef>().FindAll( location => location.RegionDef == this );
            }
        }
        
        public LocationDef FirstLocationWithTreat {
            get {
				List<LocationDef> locations = Locations; 
				LocationDef result = null;

				foreach( LocationDef location in locations ) {
					// A location is considered only while there is no result yet or its Code is
					// not above the current result's. The result therefore ends up as the
					// lowest-code location with a drop code strictly between TreatCodeStart and
					// TreatCodeEnd. If 70001 has no treat and 70002 and 70003 both do, 70002 is
					// returned.
					if( (result == null ||	location.Code <= result.Code ) ) {
						List<UInt32> drops = location.RewardDef.Drops;
						if( drops.Exists( code => code > Constants.Kitten.TreatCodeStart && code < Constants.Kitten.TreatCodeEnd ) ) {
							result = location;
						}
					}
				}

				BFDebug.AssertNotNull( result );

				return result;
            }
        }

        public LocationDef FirstLocation {
            get {
				List<LocationDef> locations = Locations; 
				LocationDef result = null;

				foreach( LocationDef location in locations ) {
					// Keeps the lowest Code, and the assert fires for a region that has no
					// locations.
					if( (result == null ||
					   	 location.Code <= result.Code ) ) {
						result = location;
					}
				}

				BFDebug.AssertNotNull( result );

				return result;
			}
		}
        
        public LocationDef LastUnlockedLocation {
            get {
				List<LocationDef> locations = Locations;
				// Returns the highest-code location the world reports as unlocked, or null when
				// none is, without asserting.
				IWorld world = InstanceProvider.GetInstance<IWorld>();
				LocationDef result = null;

                foreach( LocationDef location in locations ) {
					if( world.HasUnlockedLocationWithCode( (UInt32)location.Code ) ) {
						if( result == null ||
							location.Code > result.Code ) {
							result = location;
						}
					}
				}

				return result;
            }
        }

		#region fields loaded from definitions file

		#endregion

		public override int CodeBase {
			get { return 120000; }
		}
	}
}
