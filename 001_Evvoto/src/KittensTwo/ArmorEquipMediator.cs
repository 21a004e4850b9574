/*
 * Keeps an armor slot view in step with the model: on registration it subscribes to kitten updates
 * and inventory-ingredient updates and initializes the view, and either signal makes the view
 * redraw from the kitten it last showed.
 */
using strange.extensions.mediation.impl;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class ArmorEquipMediator : EventMediator
    {
        #region Injected properties
        [Inject]
        public ArmorEquipView View { get; set; }

        [Inject]
        public ModelSignals.KittenUpdated SignalKittenUpdated { get; set; }

        [Inject]
        public ModelSignals.InventoryIngredientUpdated SignalIngredientUpdated { get; set; }
        #endregion

        public override void OnRegister()
        {
            base.OnRegister();

            SignalIngredientUpdated.AddListener(OnIngredientUpdated);
            SignalKittenUpdated.AddListener(OnKittenUpdated);

            View.Initialize();
        }

        public override void OnRemove()
        {
            // The two listeners added in OnRegister are removed here, so a removed view is no
            // longer redrawn by later dispatches.
            SignalIngredientUpdated.RemoveListener(OnIngredientUpdated);
            SignalKittenUpdated.RemoveListener(OnKittenUpdated);
            base.OnRemove();
        }

        protected void OnKittenUpdated(IKitten k)
        {
            BFDebug.NotUsed(k);
            View.UpdateView();
        }


        protected void OnIngredientUpdated()
        {
            View.UpdateView();
        }
    }
}
