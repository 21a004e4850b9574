/*
 * Jumps progress to a region's first location by filling in every earlier location code that isn't
 * unlocked yet. Each filler location is created through the entities factory, added to the world
 * and given a random star rating. The first location itself is then added with no stars set. If it
 * is already unlocked nothing is created, and either way it becomes current.
 */
using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo
{
    public class HackCompleteNodesToGoToRegionCommand : strange.extensions.command.impl.Command
    {
        [Inject]
		public RegionDef Region {get;set;}
        [Inject]
		public IWorld World {get;set;}
        [Inject]
        public Evvoto.Framework.IEntitiesFactory EntitiesFactory {get;set;}

        public override void Execute()
		{
            BFDebug.AssertNotNull(World);
            BFDebug.AssertNotNull(Region);
            BFDebug.AssertNotNull(Region.FirstLocation);


            // We will fill the game with completed locations and then open this location
            uint firstLocation = (uint)Region.FirstLocation.Code;

            if(World.HasUnlockedLocationWithCode(firstLocation) == false )
            {
                // Codes run from 70001 up to, but not including, the first location's code;
                // unlocked codes are skipped, so a repeated run adds no duplicates.
                for(uint code = 70001; code < firstLocation; ++code)
                {
                    if(World.HasUnlockedLocationWithCode(code) == false)
                    {
                        var location = EntitiesFactory.CreateEntity<ILocation, LocationDef>((int)code);
                        World.AddLocation(location);
                        // Random.Range with int bounds excludes the maximum, so each filler gets
                        // 1, 2 or 3 stars.
                        World.LastLocation.Stars = (uint)UnityEngine.Random.Range(1, 4);
                    }
                }

                var finalNotUnlockedLocation = EntitiesFactory.CreateEntity<ILocation, LocationDef>((int)firstLocation);
                World.AddLocation(finalNotUnlockedLocation);
            }

            World.CurrentLocation = World.LocationWithCode(firstLocation);
		}
	}
}
