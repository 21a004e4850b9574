/*
 * Connects the craft screen to inventory changes. On registration it listens for ingredient
 * updates and then initialises the view, and each update redraws it. The listener is removed
 * before base teardown.
 */
using Evvoto.KittensTwo;
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
	public class CraftItemMediator : EventMediator
	{
    
		[Inject] public CraftItemView View { get; set; }

		[Inject] public ModelSignals.InventoryIngredientUpdated SignalIngredientUpdated { get; set; }

		public override void OnRegister ()
		{
			base.OnRegister ();

			SignalIngredientUpdated.AddListener (OnIngredientUpdated);

			View.Initialize ();
		}

		public override void OnRemove ()
		{
			SignalIngredientUpdated.RemoveListener (OnIngredientUpdated);
			
			base.OnRemove ();
		}

		protected void OnIngredientUpdated ()
		{
			View.UpdateView ();
		}
	}
}
