/*
 * Mediates the armor-crafted screen: registration calls the view's Initialize, and removal only
 * defers to the base.
 */
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
    public class ArmorCraftedMediator : EventMediator
    {
        [Inject] public ArmorCraftedView View { get; set; }
        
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
