using UnityEngine;
using Evvoto.Framework;
using Evvoto.KittensTwo;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// Gold bundle purchase: it opens the OK/Cancel confirmation with the inherited OkAction, so
	/// the currency check, the spending and Item.Buy happen in the base class when OK is pressed.
	/// </summary>
	public class BuyGoldBundleCommand : SpendResourceWithConfirmationCommand {

		[Inject] public IGoldBundle GoldBundle { get; set; }
		[Inject] public IBuyGoldBundleConfirmPopup ConfirmPopup { get; set; }

		protected override IMerchantItem Item {
			get {
				return GoldBundle;
			}
		}

		public override void Execute() {
			BFDebug.AssertNotNull(Item);
			BFDebug.AssertNotNull (Bank);
			ConfirmPopup.OpenOkCancel(GoldBundle, OkAction);
		}
	}
}
