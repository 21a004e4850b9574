/*
 * Builds a new location entity from definition code 79001 and makes it the world's current
 * location. It then asks for the first-battle kittens to be preloaded from that location's
 * definition, and finally opens the battle in campaign mode.
 */
using strange.extensions.command.impl;
using Evvoto.KittensTwo;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class EnterFirstBattleCommand : Command
    {
        [Inject]
        public IWorld World { get; set; }

        [Inject]
        public ScenesSignals.OpenBattleInCampaignMode OpenBattleInCampaignModeSignal { get; set; }

        [Inject]
        public TutorialSignals.PreloadFirstBattleKittens PreloadFirstBattleKittensSignal { get; set; }

        [Inject]
        public IEntitiesFactory EntitiesFactory { get; set; }

        public override void Execute()
        {
            ILocation location = EntitiesFactory.CreateEntity<ILocation, LocationDef>(79001);

            // The current location is set before either signal goes out, so handlers that read
            // World.CurrentLocation find the new location.
            World.CurrentLocation = location;

            PreloadFirstBattleKittensSignal.Dispatch( location.Definition);

            OpenBattleInCampaignModeSignal.Dispatch();
        }

        
    }
}
