/*
 * Mediates the home screen; unlike the other mediators here, it calls View.Initialize before
 * base.OnRegister.
 */
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
    public class HomeMediator : Mediator
    {
        [Inject] public HomeView View { get; set; }

		public override void OnRegister ()
        {
            View.Initialize ();
            base.OnRegister ();
        }

		public override void OnRemove ()
        {
			base.OnRemove ();
        }
    }
}
