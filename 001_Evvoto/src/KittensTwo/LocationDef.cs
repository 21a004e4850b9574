/*
 * Describes one battle location loaded from definitions: three enemy waves, a reward, a region, an
 * energy cost and an elite flag. The waves, reward and region are stored as codes and resolved
 * through DefinitionsContainer on each read. Locations are chained by consecutive Codes, so the
 * previous and next lookups use Code minus or plus one. Region membership decides where a region
 * ends and the location's 1-based position inside it, and the display name and enemy preview are
 * built from the region and the three waves.
 */
using System;
using System.Collections.Generic;
using Evvoto.Framework;

namespace Evvoto.KittensTwo {
	public class LocationDef : GameEntityDef {
		
		public TeamDef Wave1Def {
			get {
				return DefinitionsContainer.DefinitionWithCode<TeamDef>(Wave1);
			}
		}
		
		public TeamDef Wave2Def {
			get {
				return DefinitionsContainer.DefinitionWithCode<TeamDef>(Wave2);
			}
		}

		public TeamDef Wave3Def {
			get {
				return DefinitionsContainer.DefinitionWithCode<TeamDef>(Wave3);
			}
		}

		public RewardDef RewardDef {
			get {
				return DefinitionsContainer.DefinitionWithCode<RewardDef>(Reward);
			}
		}

		public RegionDef RegionDef {
			get {
				return DefinitionsContainer.DefinitionWithCode<RegionDef>(Region);
			}
		}

		[SerializedBasicType]
		public Int32 EnergyCost { get; private set; }

		[SerializedBasicType]
		public Boolean IsElite { get; private set; }

		[SerializedBasicType]
		public Int32 Wave1 { get; private set; }

		[SerializedBasicType]
		public Int32 Wave2 { get; private set; }

		[SerializedBasicType]
		public Int32 Wave3 { get; private set; }

		[SerializedBasicType]
		public Int32 Reward { get; private set; }

		[SerializedBasicType]
		public Int32 Region { get; private set; }
		

        /// <summary>
        /// Neighbours are found only through Code arithmetic, so location codes must be
        /// consecutive, with no gaps, for navigation to work.
        /// </summary>
        public Boolean HasPrevLocation {
            get {
                return DefinitionsContainer.HasDefinitionWithCode<LocationDef>(Code - 1);
            }
        }

        public Boolean HasNextLocation {
            get {
                return DefinitionsContainer.HasDefinitionWithCode<LocationDef>(Code + 1);
            }
        }

        /// <summary>
        /// Asserts that the neighbour exists before fetching it, so callers should check
        /// HasPrevLocation or HasNextLocation first.
        /// </summary>
        public LocationDef PrevLocation {
            get {
                BFDebug.Assert(HasPrevLocation);
                return DefinitionsContainer.DefinitionWithCode<LocationDef>(Code - 1);
            }
        }

        public LocationDef NextLocation {
            get {
                BFDebug.Assert(HasNextLocation);
                return DefinitionsContainer.DefinitionWithCode<LocationDef>(Code + 1);
            }
        }

        /// <summary>
        /// True at the end of the code sequence, or when the next code belongs to a different
        /// region.
        /// </summary>
        public Boolean IsLastLocationInRegion {
            get {
				if( !HasNextLocation ) {
					return true;
				}
                LocationDef nextLocation = NextLocation;
				if( nextLocation.RegionDef != RegionDef ) {
					return true;
				}
				return false;
            }
        }

        public String Name {
			get {
				// Fills the localized location.name template with the region's Order and this
				// location's 1-based position in the region.
				return string.Format(Language.Get("location.name"), RegionDef.Order, OrderInRegion);
            }
        }

		/// <summary>
		/// Merges all three waves, sorts the result using the elements' own ordering and keeps at
		/// most four. Waves of 2, 3 and 1 enemies give six, and the first four after sorting are
		/// returned.
		/// </summary>
		public List<IKittenInfo> Enemies {
			get {
				List<IKittenInfo> enemies = new List<IKittenInfo>();
				enemies.AddRange( Wave1Def.Enemies );
				enemies.AddRange( Wave2Def.Enemies );
				enemies.AddRange( Wave3Def.Enemies );
				enemies.Sort();
				Int32 count = Math.Min( 4, enemies.Count );
				return enemies.GetRange( 0, count );
			}
		}

		public override Int32 CodeBase {
			get { return 70000; }
		}

        /// <summary>
        /// Equality needs the exact LocationDef type and the same Code, so a subclass instance
        /// never compares equal.
        /// </summary>
        public override Boolean Equals(Object obj) {
            if(ReferenceEquals(null, obj)) {
                return false;
            }
            if(ReferenceEquals(this, obj)) {
                return true;
            }
			if(obj.GetType() != typeof(LocationDef)) {
                return false;
            }
			LocationDef other = (LocationDef)obj;
            return Code == other.Code;
        }

		public override string ToString ()
		{
			return string.Format ("[LocationDef: {0}] ", Code );
		}

        public override int GetHashCode() {
			return Code.GetHashCode() ^ Region.GetHashCode();
        }

		/// <summary>
		/// Sorts the region's locations and returns this location's index plus one, so the first
		/// location is 1. IndexOf matches through Equals, that is by Code, and a location that
		/// isn't found yields 0.
		/// </summary>
		public Int32 OrderInRegion {
			get {
				List<LocationDef> allLocationsInRegion = RegionDef.Locations;
				allLocationsInRegion.Sort();
				return allLocationsInRegion.IndexOf(this) + 1 ;
			}
		}

		public List<UInt32> LootCodes {
			get {
				return RewardDef.Drops;
			}
		}

		#region fields loaded from the definitions file

		#endregion
	}
}
