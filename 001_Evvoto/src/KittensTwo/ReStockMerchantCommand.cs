/*
 * Restocks the merchant for catnip: it opens a restock confirmation whose OK spends the restock
 * price from the bank and restocks and cleans the merchant's treats.
 */
using UnityEngine;
using Evvoto.Framework;
using System;

namespace Evvoto.KittensTwo
{
	public class ReStockMerchantCommand : strange.extensions.command.impl.Command {

		[Inject] public IBank Bank { get; set; }
		[Inject] public IMerchant Merchant { get; set; }
		[Inject] public IRestockMerchantConfirmPopup Confirm { get; set; }

		protected bool HasEnoughCurrency {
			get {
				return Bank.Catnip >= Merchant.ReStockPrice;
			}
		}
		public override void Execute() {
			BFDebug.AssertNotNull(Merchant);
			// Callers are expected to have already checked that the bank holds enough catnip.
			BFDebug.Assert(Bank.Catnip >= Merchant.ReStockPrice);

			Action errorAction = null;
			Action okAction = () => {
				Bank.SpendCatnip(Merchant.ReStockPrice);
				Merchant.RestockAndCleanTreats();
			};

			Confirm.Open(okAction, errorAction);
		}
	}
}
