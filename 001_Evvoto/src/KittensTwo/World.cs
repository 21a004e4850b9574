/*
 * Holds the player's unlocked locations and regions plus the current location. Adding a location
 * also creates and stores its region entity the first time that region code appears, and both
 * adding a location and setting the current location dispatch WorldUpdated. Locations are expected
 * in rising code order, checked against LastLocation.
 */
using System;
using System.Collections.Generic;
using Evvoto.Framework;
using System.Linq;

namespace Evvoto.KittensTwo
{
	public class World : IWorld
	{
		#region Dependencies
		
		[Inject]
		public ModelSignals.WorldUpdated WorldUpdatedSignal{ get; set; }
		
		[Inject]
		public IEntitiesFactory EntitiesFactory{ get; set; }
		
		#endregion
		
		#region Stored Properties

		[SerializedAssociation]
		private ILocation _CurrentLocation{ get; set; }		
		
		[SerializedAssociationList]
		private List<ILocation> Locations{ get; set; }

		[SerializedAssociationList]
		private List<IRegion> Regions{ get; set; }

		#endregion

		#region Public API	

		public ILocation CurrentLocation{
			get{
				return _CurrentLocation;
			}
			set{
				BFDebug.AssertNotNull( value );
				_CurrentLocation = value;
				WorldUpdatedSignal.Dispatch();
			}
		}

		/// <summary>
		/// Null when the current location's region is not in Regions; CurrentLocation must be set
		/// before this is read.
		/// </summary>
		public IRegion CurrentRegion{
			get{
				return Regions.Find( r=>r.Code == CurrentLocation.RegionCode );
			}
		}

		public bool HasLocation( ILocation location){
			return Locations.Contains( location );
		}

		public void AddLocation( ILocation location){
			BFDebug.AssertNotNull( location );
			BFDebug.Assert( HasLocation(location) == false );
			// The order check ignores codes of 79000 and up, as LastLocation does: after 10005,
			// adding 79001 passes, and adding 10006 afterwards still passes.
			BFDebug.Assert( ( LastLocation == null ) || ( LastLocation.Code < location.Code) );
			Locations.Add( location );
			// Region codes are compared as uint; the region entity is built by the factory from
			// the location's RegionDef.
			if( !HasUnlockedRegionWithCode( (uint)location.RegionCode ) ){
				IRegion region = EntitiesFactory.CreateEntity<IRegion, RegionDef>( location.RegionDef );
				AddRegion( region );
			}
			WorldUpdatedSignal.Dispatch();
		}

		public ILocation LastLocation{
			get {
				ILocation latest = null; 
				foreach (ILocation loc in Locations) {
					// Locations coded 79000 or higher are never chosen; with none below that, the
					// result is null.
					if( loc.Code >= 79000 )
						continue;
					if ((latest == null) || (latest.Code < loc.Code)) {
						latest = loc;
					}
				}
				return latest;
			}
		}

		public int LocationsCount{
			get {
				return Locations.Count;
			}
		}

		public int StarsCount{
			get {
				int ret = 0;
				foreach( ILocation loc in Locations) {
					// Only elite locations contribute stars.
					if (loc.IsElite) {
						ret += (int)loc.Stars;
					} 
				}
				return ret;
			}
		}

		public bool HasUnlockedLocationWithCode(uint code){

			foreach( ILocation loc in Locations) {
				if (loc.Code == code){
					return true;
				}
			}
			return false;
		}

		public ILocation LocationWithCode( uint code ){
			BFDebug.Assert( code != 0 );
			foreach( ILocation loc in Locations) {
				if (loc.Code == code){
					return loc;
				}
			}
			// Reached only when no location matches; the method then returns null.
			BFDebug.Assert( false );
			return null;
		}

		public bool HasUnlockedRegionWithCode(uint code){
			IRegion region = Regions.Find( r => r.Code == code );
			return ( region != null );
		}

		public IRegion RegionWithCode( uint code ){
			BFDebug.Assert( code != 0 );
			IRegion region = Regions.Find( r => r.Code == code );
			BFDebug.AssertNotNull( region );
			return region;
		}
		#endregion

		#region Internal state

		private void AddRegion(IRegion region ){
			BFDebug.AssertNotNull( region );
			BFDebug.Assert( !HasUnlockedRegionWithCode((uint)region.Code) );
			Regions.Add( region );
		}

		public World() : base()
		{
			Locations = new List<ILocation>();
			Regions = new List<IRegion>();
		}
		
		public override bool Equals (object obj)
		{
			if (obj == null)
				return false;
			if (this.GetType () != obj.GetType ())
				return false;
			
			World other = (World)obj;
			// Current locations are compared null-aware, then Locations element by element in
			// order; Regions take no part.
			bool ret = (CurrentLocation != null) ? CurrentLocation.Equals (other.CurrentLocation) : other.CurrentLocation == null;
			
			if (ret == true) {
				if (Locations.Count != other.Locations.Count)
					return false;
				
				for (int i = 0; i < Locations.Count; i++) {
					if (Locations [i].Equals (other.Locations [i]) == false)
						return false;
				}
				
				// LastLocation is compared only when both sides have one.
				if ((other.LastLocation == null) || (LastLocation == null))
					return true;
				return other.LastLocation.Equals (LastLocation);
				
			} 
			return ret;
		}
		
		public override int GetHashCode ()
		{
			// Combines the same parts Equals uses, with an order-sensitive fold over Locations
			// seeded with 17; unchecked lets the multiplications wrap.
			return unchecked(((CurrentLocation != null) ? CurrentLocation.GetHashCode () : 0) 
				* 31 + Locations.Aggregate (17, (h, l) => unchecked(h * 31 + l.GetHashCode ())) 
				* 31 + ((LastLocation != null) ? LastLocation.GetHashCode () : 0));
		}
		
		#endregion
	}
}
