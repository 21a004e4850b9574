/*
 * Opens the location info screen and hands it the location definition carried by the command.
 */
namespace Evvoto.KittensTwo
{
    public class OpenLocationInfoCommand : strange.extensions.command.impl.Command
	{
		[Inject] public LocationDef LocationDef {get;set;}
		[Inject] public Evvoto.Framework.IScreen Screen { get; set; }

		public override void Execute()
		{
			LocationInfoView locationInfoView = Screen.Open<LocationInfoView>();
			locationInfoView.LocationDef = LocationDef;
		}
	}
}
