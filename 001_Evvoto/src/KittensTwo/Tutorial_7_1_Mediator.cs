/*
 * Initializes the mandatory tutorial 7.1 view and closes it when the merchant button is tapped, so
 * going to the merchant dismisses the tutorial. The listener is removed on removal, so a later tap
 * doesn't reach this mediator.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using System;

namespace Evvoto.KittensTwo 
{
    public class Tutorial_7_1_Mediator :  EventMediator 
    {
        [Inject]
        public Tutorial_7_1_View View { get; set; }

        [Inject]
        public HomeSignals.MerchantButtonTapped WillOpenMerchantSignal { get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
            WillOpenMerchantSignal.AddListener(OnWillOpenMerchant);
            View.Initialize();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            WillOpenMerchantSignal.RemoveListener(OnWillOpenMerchant);
        }

        private void OnWillOpenMerchant(Type t)
        {
            View.Close();
        }

    }
}
