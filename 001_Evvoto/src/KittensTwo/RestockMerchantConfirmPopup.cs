/*
 * Opens a confirmation popup for restocking a merchant, handing the caller's confirm and optional
 * cancel callbacks to the view along with a restock cost read from imported constants.
 */
using System;
using Evvoto;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class RestockMerchantConfirmPopup : MessagePopup, IRestockMerchantConfirmPopup
	{
		public RestockMerchantConfirmPopup(IScreenViewFactory factory, IScreensNavigator navigator) : base(factory, navigator) {}

		/// <summary>
		/// Open reads this property, so it must be set before Open is called.
		/// </summary>
		[Inject]
		public IImportedConstants ImportedConstants { get;set; }
		
		public void Open(Action ok, Action cancel = null)
		{
			RestockMerchantConfirmPopupView view = Open<RestockMerchantConfirmPopupView>();
			view.OkAction = ok;
			view.CancelAction = cancel;
			// The cost is looked up on every open and converted to decimal for the view.
			view.Cost = (decimal)ImportedConstants.ValueAt("MerchantRestockCost");
		}
	}
}
