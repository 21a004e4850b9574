/*
 * One gold bundle entry. UpdateWithGold keeps the bundle and fills the price, title and amount
 * labels, and the buy button dispatches that bundle through the injected signal.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo {
    public class GoldItemView : Evvoto.Framework.InjectedView
    {
        #region UI

        [SerializeField]
        private Evvoto.Framework.BFLabel GoldAmount;
		[SerializeField]
		private Evvoto.Framework.BFLabel Cost;
        [SerializeField]
        private Evvoto.Framework.BFLabel Title;

        #endregion

        private IGoldBundle Gold { get; set; }

        [Inject]
        public MerchantSignals.BuyGoldButtonTapped BuyTapped { get; set; }

        /// <summary>
        /// Sends the bundle stored by the latest UpdateWithGold.
        /// </summary>
        public void BuyButtonTapped()
        {
            BuyTapped.Dispatch(Gold);
        }

        public void UpdateWithGold(IGoldBundle gold)
        {
            Evvoto.Framework.BFDebug.AssertNotNull(gold);

            Gold = gold;
            Cost.Text = gold.LocalizedPrice;
            Title.Text = gold.LocalizedTitle;
            GoldAmount.Text = "" + gold.GoldAmount;
        }
    }
}
