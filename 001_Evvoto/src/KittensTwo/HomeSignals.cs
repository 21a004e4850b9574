/*
 * Signals for the home screen; tapping the merchant button dispatches the view type to open.
 */
using System;
using Evvoto.Framework;
using strange.extensions.signal.impl;

namespace Evvoto.KittensTwo
{
    public static class HomeSignals
    {
        public class EnterHome : Signal<HomeView> {}
        public class MerchantButtonTapped : Signal<System.Type> 
        {
            /// <summary>
            /// Lets callers fire the signal without naming MerchantView themselves.
            /// </summary>
            public void Dispatch()
            {
                Dispatch(typeof(MerchantView));
            }
        }
    }
}
