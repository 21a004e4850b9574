/*
 * One merchant chest slot: UpdateWithChest stores the chest and shows its price, and the buy
 * button dispatches the stored chest through BuySignal.
 */
using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo
{
    public class MerchantChestItemView : InjectedView
    {
        #region UI components
		[SerializeField]
		protected Evvoto.Framework.BFLabel LabelCost;
		#endregion
		[Inject]
		public MerchantSignals.BuyChestButtonTapped BuySignal { get; set; }
        private IMerchantChest Chest { get; set; }
		public void BuyButtonTapped()
		{
            BuySignal.Dispatch(Chest);
		}

		public void UpdateWithChest(IMerchantChest chest) {
            Chest = chest;
			LabelCost.Text = chest.LocalizedPrice;
		}
    }
}
