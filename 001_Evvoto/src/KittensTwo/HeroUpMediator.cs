/*
 * Mediates the hero level-up screen: registration calls the view's Initialize, and removal only
 * defers to the base.
 */
using strange.extensions.mediation.impl;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class HeroUpMediator : EventMediator
    {
        [Inject] public HeroUpView View { get; set; }
        
        public override void OnRegister ()
        {
			base.OnRegister();
            View.Initialize();
		}

		public override void OnRemove ()
		{
			base.OnRemove ();
		}
    }
}
