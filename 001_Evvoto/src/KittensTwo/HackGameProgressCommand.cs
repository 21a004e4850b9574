/*
 * Advances world progress until location 70001 is unlocked. Each time, it marks the last location
 * as won with a random star count and adds the location with the next consecutive code. It then
 * makes 70001 the current location.
 */
using UnityEngine;
using strange.extensions.command.impl;
using Evvoto.KittensTwo;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class HackGameProgressCommand : Command
    {

        private const uint CONST_LOCATION_CODE = 70001;

        [Inject]
        public IWorld World { get; set; }

        [Inject]
        public IEntitiesFactory EntitiesFactory { get; set; }

        public override void Execute()
        {
            while (!World.HasUnlockedLocationWithCode(CONST_LOCATION_CODE))
            {
                // Unity's integer Random.Range excludes its upper bound, so the star count is 1 or
                // 2.
                World.LastLocation.Stars = (uint)Random.Range(1, 3);
                World.LastLocation.IsWon = true;
                ILocation nextLocation = EntitiesFactory.CreateEntity<ILocation, LocationDef>(World.LastLocation.Code + 1);
                World.AddLocation(nextLocation);
            }
            World.CurrentLocation = World.LocationWithCode(CONST_LOCATION_CODE);
        }

    }
}
