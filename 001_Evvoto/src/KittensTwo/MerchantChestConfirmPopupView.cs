/*
 * Purchase confirmation popup for chests. It fills the title, price, counts and chest icon from
 * either a subscription chest or a merchant chest. Depending on CloseOnOk, its Ok runs either the
 * base Ok or only the stored OkAction.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo {
    public class MerchantChestConfirmPopupView : Evvoto.Framework.MessagePopupView
    {
		#region UI components
		[SerializeField]
		private Evvoto.Framework.BFLabel CostLabel;
		[SerializeField]
		private Evvoto.Framework.BFLabel TreatsCount;
		[SerializeField]
        private Evvoto.Framework.BFLabel RareKittensCount;
		[SerializeField]
		private Evvoto.Framework.BFLabel CommonKittensCount;
        [SerializeField]
        private Evvoto.Framework.BFSprite ChestIcon;
		#endregion

		/// <summary>
		/// Fills only the treat count and uses a fixed icon; the kitten count labels keep whatever
		/// they showed before.
		/// </summary>
		public void UpdateWithSubscriptionChest(ISubscriptionChest item) {
			
			Framework.BFDebug.AssertNotNull(item);
			Framework.BFDebug.AssertNotNull(CostLabel);
			Title = item.LocalizedTitle;
			CostLabel.Text = "" + item.LocalizedPrice;
			TreatsCount.Text = "" + item.NumberOfTreats;
			ChestIcon.ReloadWithName ("chest_merch_4_lg");

        }

		public void UpdateWithItem(IMerchantChest item) {

			Framework.BFDebug.AssertNotNull(item);
			Framework.BFDebug.AssertNotNull(CostLabel);
			Title = item.LocalizedTitle;
			CostLabel.Text = "" + item.LocalizedPrice;
			TreatsCount.Text = "" + item.TreatsCount;
			RareKittensCount.Text = "" + item.RareKittensCount;
			CommonKittensCount.Text = "" + item.CommonKittensCount;
			// Default icon for a chest that is neither bronze nor silver; the bronze and silver
			// branches below replace it.
			string prefabName = "chest_merch_3";

			if (item.IsBronze) {
				prefabName = "chest_merch_1";
			} else if (item.IsSilver) {
				prefabName = "chest_merch_2";
			}

			ChestIcon.ReloadWithName (prefabName);
		}

		public bool CloseOnOk { get; set; }
		/// <summary>
		/// With CloseOnOk false, the base Ok is skipped and only OkAction is run through
		/// Extensions.Execute.
		/// </summary>
		public override void Ok(){
			if(CloseOnOk){
				base.Ok ();
			}else{
				Framework.Extensions.Execute (this, OkAction);
			}
		}
	}
}
