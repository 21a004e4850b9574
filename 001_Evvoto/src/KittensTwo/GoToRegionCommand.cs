/*
 * Moves the world to a chosen location inside a chosen region, then opens the region scene. It
 * resolves the world's location by the definition's code and asserts it is unlocked and belongs to
 * the region. It sets that location as current and dispatches the open-scene signal only after
 * checking that the current region matches.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class GoToRegionCommand : strange.extensions.command.impl.Command
    {
        [Inject]
		public RegionDef RegionDef {get;set;}
        [Inject]
        public LocationDef LocationDef { get; set; }
        [Inject]
		public IWorld World {get;set;}
		[Inject]
		public ScenesSignals.OpenRegionScene OpenRegionSceneSignal {get;set;}

        public override void Execute()
		{
			BFDebug.AssertNotNull(World);


            var location = World.LocationWithCode((uint)LocationDef.Code);

            BFDebug.AssertNotNull(location);
            BFDebug.Assert(World.HasUnlockedLocationWithCode((uint)location.Code));
            BFDebug.Assert(LocationDef.RegionDef == RegionDef);

            World.CurrentLocation = location;

            BFDebug.Assert(World.CurrentRegion.Definition == RegionDef);

			OpenRegionSceneSignal.Dispatch();
		}
	}
}
