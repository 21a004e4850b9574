/*
 * Opens the info panel for the world's current location by dispatching the open-location-info
 * signal with its definition.
 */
namespace Evvoto.KittensTwo
{
    public class TryToOpenInitialLocationCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public IWorld World { get; set; }
        [Inject]
        public RegionSignals.OpenLocationInfo OpenLocationInfoSignal { get; set; }

        public override void Execute()
        {
            LocationDef initialLocation = World.CurrentLocation.Definition;
            OpenLocationInfoSignal.Dispatch(initialLocation);
        }
    }
}
