/*
 * Refreshes the hero HUD: registration subscribes UpdateHero to HeroUpdated and initializes the
 * view. Removal unsubscribes and calls TearDown before the base teardown.
 */
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
    public class HeroHudMediator : EventMediator
    {
		[Inject] public HeroHudView View { get; set; }

		[Inject] public ModelSignals.HeroUpdated SignalHeroUpdated { get; set; }
        
		public override void OnRegister ()
        {
			base.OnRegister();

			SignalHeroUpdated.AddListener (OnHeroUpdated);
			View.Initialize ();
		}

		public override void OnRemove ()
        {
			SignalHeroUpdated.RemoveListener (OnHeroUpdated);
			View.TearDown ();

			base.OnRemove ();
		}

		protected void OnHeroUpdated ()
        {
			View.UpdateHero ();
		}
    }
}
