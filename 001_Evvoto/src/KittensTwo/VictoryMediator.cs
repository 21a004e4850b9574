/*
 * Mediates the victory screen by initializing its view on registration; removal does nothing
 * extra.
 */
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{

    public class VictoryMediator : Mediator
    {

        // ***** Injected properties ***** //
		[Inject]
		public VictoryView View { get; set; }

		public override void OnRegister()
		{
            base.OnRegister();
			View.Initialize();
		}

		public override void OnRemove()
		{
		}
	}
}
