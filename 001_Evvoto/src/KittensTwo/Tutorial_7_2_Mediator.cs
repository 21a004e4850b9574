/*
 * Initializes the mandatory tutorial 7.2 view and closes it when any merchant chest's buy button
 * is tapped; which chest was tapped is ignored. CheckTutorial_7_2_Command opens this view after
 * freezing the merchant view.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class Tutorial_7_2_Mediator : EventMediator
    {

        [Inject]
        public Tutorial_7_2_View View { get; set; }

        [Inject]
        public MerchantSignals.BuyChestButtonTapped BuyChestButtonTappedSignal { get; set; }
   
        public override void OnRegister()
        {
            base.OnRegister();
            BuyChestButtonTappedSignal.AddListener(OnChestBuy);
            View.Initialize();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            BuyChestButtonTappedSignal.RemoveListener(OnChestBuy);
        }

        private void OnChestBuy(IMerchantChest c)
        {
            BFDebug.NotUsed(c);
            View.Close();
        }

    }
}
