/*
 * Registers the go-to-region cell and starts its delayed tint pass through Initialize; removal
 * only runs base teardown.
 */
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
	public class GoToRegionMediator : EventMediator
	{
		[Inject] public GoToRegionCell View { get; set; }

		public override void OnRegister ()
		{
			base.OnRegister ();

			View.Initialize();
		}

		public override void OnRemove ()
		{
			base.OnRemove ();
		}
	}
}
