/*
 * Keeps a CraftIngredientView current: it initializes the view on registration and calls
 * UpdateView whenever InventoryIngredientUpdated fires. The listener is removed before the base
 * teardown, so a removed view is no longer refreshed.
 */
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
    public class CraftIngredientMediator : EventMediator
    {
        [Inject] public CraftIngredientView View { get; set; }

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
