using Evvoto.Framework;

namespace Evvoto.KittensTwo {
	/// <summary>
	/// The popup to open when confirming the buying of an IMerchantItem.
	/// </summary>
	public class BuyMerchantItemConfirmPopup : MessagePopup, IBuyMerchantItemConfirmPopup {
		public BuyMerchantItemConfirmPopup(IScreenViewFactory factory, IScreensNavigator navigator) : base(factory, navigator) {}

		/// <summary>
		/// Unlike the gold bundle popup, cancel has no default here; ownedQtty is unsigned and is 0
		/// when omitted.
		/// </summary>
		public void OpenOkCancel(IMerchantItem item, System.Action ok, System.Action cancel, uint ownedQtty = 0) {
			MerchantItemConfirmPopupView view = Open<MerchantItemConfirmPopupView>();
			view.OkAction = ok;
			view.CancelAction = cancel;
			view.UpdateWithItem(item, true, ownedQtty);
		}
	}
}
