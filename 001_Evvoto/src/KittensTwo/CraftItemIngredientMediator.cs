/*
 * Keeps a CraftItemIngredientView current: it calls the view's Initialize on registration and its
 * UpdateView each time InventoryIngredientUpdated fires. The listener is removed on OnRemove,
 * before the base teardown, so a removed view stops receiving refreshes.
 */
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
    public class CraftItemIngredientMediator : EventMediator
    {
        [Inject] public CraftItemIngredientView View { get; set; }

        [Inject] public ModelSignals.InventoryIngredientUpdated SignalIngredientUpdated { get; set; }
        
        public override void OnRegister ()
        {
			base.OnRegister();
            SignalIngredientUpdated.AddListener(OnIngredientUpdated);
            View.Initialize();
		}

		public override void OnRemove ()
		{
            SignalIngredientUpdated.RemoveListener(OnIngredientUpdated);
            base.OnRemove ();
		}

        protected void OnIngredientUpdated()
        {
            View.UpdateView();
        }
    }
}
