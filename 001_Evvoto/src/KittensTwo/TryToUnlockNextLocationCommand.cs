/*
 * After a battle, unlocks the next location when the last location was won and has a successor.
 * Within the same region it unlocks directly. Crossing into a new region also requires the hero to
 * reach that region's required level, and then signals travel there. Unlocking creates the entity,
 * adds it to the world and makes it current.
 */
using Evvoto.Framework;
using strange.extensions.command.impl;

namespace Evvoto.KittensTwo
{
    public class TryToUnlockNextLocationCommand : Command
    {
        [Inject]
        public IWorld World { get; set; }
        [Inject]
        public IHero Hero { get; set; }
        [Inject]
        public IEntitiesFactory EntitiesFactory { get; set; }
        [Inject]
        public RegionSignals.GoToRegion SignalGoToRegion { get; set; }

        public override void Execute()
        {
            BFDebug.AssertNotNull(World);
            BFDebug.AssertNotNull(EntitiesFactory);

            if (World.LastLocation.IsWon && World.LastLocation.Definition.HasNextLocation)
            {
                var nextLocationDef = World.LastLocation.Definition.NextLocation;
                if(nextLocationDef.RegionDef != World.LastLocation.RegionDef)
                {
                    // For example, hero level 9 against a requirement of 10 leaves the next
                    // location locked and dispatches nothing.
                    if(Hero.Level >= nextLocationDef.RegionDef.LevelRequiredToUnlock)
                    {
                        UnlockNextLocation();
						SignalGoToRegion.Dispatch(nextLocationDef.RegionDef, nextLocationDef);
                    }
                }
                else
                {
                    UnlockNextLocation();
                }
            }
        }

        void UnlockNextLocation()
        {
            // Built from the successor of the world's last location, read before AddLocation runs.
            var unlockedLocation = EntitiesFactory.CreateEntity<ILocation, LocationDef>(World.LastLocation.Definition.NextLocation);
            BFDebug.AssertNotNull(unlockedLocation);
            World.AddLocation(unlockedLocation);
            World.CurrentLocation = unlockedLocation;
        }
    }
}
