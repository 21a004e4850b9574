using Evvoto.Framework;

namespace Evvoto.KittensTwo {
	/// <summary>
	/// The popup to open when confirming the buying of an IGoldBundle.
	/// </summary>
	public class BuyGoldBundleConfirmPopup : MessagePopup, IBuyGoldBundleConfirmPopup {
		public BuyGoldBundleConfirmPopup(IScreenViewFactory factory, IScreensNavigator navigator) : base(factory, navigator) {}

		public void OpenOkCancel(IGoldBundle item, System.Action ok, System.Action cancel = null) {
			BuyGoldBundleConfirmPopupView view = Open<BuyGoldBundleConfirmPopupView>();
			view.OkAction = ok;
			// cancel defaults to null and is handed to the view unchanged, so callers may leave it
			// out.
			view.CancelAction = cancel;
			view.UpdateWithItem(item);
		}
	}
}
