/*
 * Keeps the board of missions the hero can start and the list of those already running. A timed
 * counter drives restocking: whenever its value rises above the last recorded value, reading
 * AvailableMissions rebuilds the board with random missions suited to the hero's level and records
 * the new value. Starting moves a mission from the board to the in-progress list, and collecting
 * removes it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Evvoto.Framework;


namespace Evvoto.KittensTwo
{	
	public class Missions : IMissions
	{
		public Missions (ITimedCounter counter)
		{
			CounterForRestock = counter;
			InProgresssMissions = new List<IMission>();
			// The counter is assigned before configuring, since configuration asserts it is
			// present.
			ConfigureSecondsToRestock(Constants.Missions.MissionsRenewTime);
		}
		#region Injectable dependencies
		
		[Inject]
		public IEntitiesFactory EntitiesFactory { get; set; }
		
		[Inject]
		public IDefinitionsContainer DefinitionsContainer { get; set; }
		
		[Inject]
		public IHero Hero { get; set; }
		#endregion

		#region Model lifecycle
		[SerializedBasicType]
		private uint LastKnownStockCounterValue { get; set; }

		[SerializedAssociation]
		private ITimedCounter CounterForRestock { get; set; }
		#endregion
		
		#region Properties
		[SerializedAssociationList]
		public List<IMission> _AvailableMissions { get; set; }
		
		[SerializedAssociationList]
		public List<IMission> InProgresssMissions { get; set; }
		#endregion

		#region IMissions implementation

		public void StartMission(IMission m)
		{
			m.Start();
			InProgresssMissions.Add(m);
			// Reading AvailableMissions here may rebuild the board first if the counter has
			// advanced.
			AvailableMissions.Remove(m);
		}

		public void CollectMission(IMission m)
		{
			BFDebug.Assert(InProgresssMissions.Contains(m));
			InProgresssMissions.Remove(m);
		}

		public void ConfigureSecondsToRestock(uint seconds)
		{
			BFDebug.AssertNotNull(CounterForRestock);
			// A zero period gives a maximum of 0; otherwise the counter may climb to
			// uint.MaxValue. The recorded value restarts at 0 to match.
			uint maxValue = (seconds == 0)?(0):(uint.MaxValue);
			CounterForRestock.Configure(maxValue,seconds);
			LastKnownStockCounterValue = 0;
		}

		public uint RemainingTime {
			get {
				return CounterForRestock.SecondsUntilNextIncrease;
			}
		}

		public bool ReadyToCollect {
			get {
				return InProgresssMissions.Find( delegate(IMission m) {
					return m.RemainingTime == 0;
				}
				) != null;
			}
		}

		// I don't want to modify the counter, I just want to know if the counter has changed and needs
		// to be re-loaded.
		public bool RequiresReload {
			get {
				return CounterForRestock.Value > LastKnownStockCounterValue;
			}
		}

		public long SecondsForMissionComplete {
			get {
				// Smallest positive remaining time among running missions: remaining times of 0,
				// 120 and 45 seconds give 45, and the result is 0 when none is still running.
				int result = int.MaxValue;
				
				foreach(IMission m in InProgresssMissions)
				{
					if( m.RemainingTime > 0 )
					{
						result = Mathf.Min(result, (int)m.RemainingTime);
					}
				}
				
				if( result == int.MaxValue )
				{
					result = 0;
				}
				
				return result;
			}
		}
		
		public List<IMission> AvailableMissions
		{
			get {
				if( null == _AvailableMissions || CounterForRestock.Value > LastKnownStockCounterValue)
				{
					ReStockAndUpdateCounter();
				}
				
				return _AvailableMissions;
			}
			private set {
				_AvailableMissions = value;
			}
		}
		
		public void ReStockAndUpdateCounter()
		{
			_AvailableMissions = new List<IMission>();
			uint heroLvl = Hero.Level;
			List<MissionDef> missions = DefinitionsContainer.AllDefinitions<MissionDef>();
			missions = missions.FindAll(m => m.RequiredLevel <= heroLvl);

			// Picks without replacement: each chosen definition is removed, so the board holds at
			// most MaxAvailableMissions distinct missions, fewer if fewer qualify.
			for( int i = 0; i < Constants.Missions.MaxAvailableMissions && missions.Count > 0; ++i)
			{
				MissionDef randomized = missions[UnityEngine.Random.Range(0, missions.Count)];
				missions.Remove(randomized);
				IMission m = EntitiesFactory.CreateEntity<IMission, MissionDef>( randomized );
				_AvailableMissions.Add( m );
			}
			LastKnownStockCounterValue = CounterForRestock.Value;
			// The counter is reset only once it reaches its maximum; with a zero period that
			// maximum is 0.
			if( CounterForRestock.Value == CounterForRestock.MaxValue ){
				CounterForRestock.Reset();
			}
		}
		#endregion
	}
}
