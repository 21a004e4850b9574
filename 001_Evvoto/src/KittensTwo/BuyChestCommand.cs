/*
 * Runs the chest purchase flow. It opens a chest confirmation popup, and on OK the inherited
 * purchase logic spends the chest's price and buys it, then opens the chest-opening screen.
 */
using UnityEngine;
using Evvoto.Framework;
using Evvoto.KittensTwo;

namespace Evvoto.KittensTwo
{
	public class BuyChestCommand : SpendResourceWithConfirmationCommand {
		[Inject] public IMerchantChest Chest { get; set; }
		[Inject] public IMerchant Merchant { get; set; }
		[Inject] public IBuyChestConfirmPopup ConfirmPopup { get; set; }
		[Inject] public IScreen OpenChestScreen { get; set; }
		[Inject] public IScreen DialogScreen { get; set; }

		protected override IMerchantItem Item {
			get {
				return Chest;
			}
		}

		public override void Execute() {
			BFDebug.AssertNotNull(Chest);
			MerchantChestConfirmPopupView screen = DialogScreen.Open<MerchantChestConfirmPopupView>();
			screen.UpdateWithItem(Chest);
			screen.OkAction = OkAction;
			// HasEnoughCurrency is read here, when the popup opens, not when OK is pressed.
			screen.CloseOnOk = HasEnoughCurrency;
		}

		protected override void ShowSuccessDialog() {
			ChestOpenView screen = OpenChestScreen.Open<ChestOpenView>();
			// The chest contents are filled in when the screen's enter action runs, not right
			// after Open.
			screen.OnEnterAction = () => {
				screen.UpdateWithChest(Chest);
			};
		}

	}
}
