/*
 * Base for purchases paid in catnip or coins. Subclasses supply Item and open a confirmation with
 * OkAction. On OK, TryToBuy checks the balance, spends the price in the item's currency, buys the
 * item, shows a success dialog and plays the purchase sound; if the balance is short, it shows the
 * shortage message instead.
 */
using System;
using UnityEngine;
using Evvoto.Framework;
using Evvoto.KittensTwo;

namespace Evvoto.KittensTwo
{
	public class SpendResourceWithConfirmationCommand : strange.extensions.command.impl.Command {
		[Inject] public IMessagePopup MessagePopup { get; set; }
		[Inject] public ISoundPlayer SoundPlayer { get; set; }
		[Inject] public IBank Bank { get; set; }
		protected virtual IMerchantItem Item { get; set; }

		protected virtual Action OkAction {
			get {
				Action okAction = () => {
					TryToBuy();
				};
				return okAction;
			}
		}

		protected virtual void TryToBuy () {
			// The balance is checked when OK is pressed. Example: a price of 50 catnip with 30
			// catnip in the bank shows NotEnoughCurrencyMessage and spends nothing.
			if (HasEnoughCurrency) {
				if (Item.PriceIsInCatnip) {
					Bank.SpendCatnip ((uint)Item.Price);
				} else {
					Bank.SpendCoins ((uint)Item.Price);
				}

				Item.Buy();
				ShowSuccessDialog();
				SoundPlayer.PlaySound(SoundIdentifier.SFX_PURCHASE);
			}
			else {
				MessagePopup.Open(NotEnoughCurrencyMessage);
			}
		}

		protected virtual void ShowSuccessDialog() {
			MessagePopup.Open("Congratulations! You just purchased: " + Item.LocalizedTitle);
		}

		protected virtual bool HasEnoughCurrency {
			get {
				BFDebug.AssertNotNull(Item);
				
				if (Item.PriceIsInCatnip) {
					return Bank.Catnip >= Item.Price;
				} else {
					return Bank.Coins >= Item.Price;
				}
			}
		}

		protected virtual string NotEnoughCurrencyMessage {
			get {
				return "You don't have enough catnip";
			}
		}
	}
}
