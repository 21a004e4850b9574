/*
 * Base for shop entries: holds title, icon and price, with a single flag choosing coins or catnip
 * as the currency; Buy is left to subclasses.
 */
using Evvoto.Framework.Store;

namespace Evvoto.KittensTwo
{
	public abstract class MerchantItem : IItemWithPrice, IMerchantItem
	{
		protected MerchantItem ()
		{
		}

		#region IMerchantItem implementation

		public virtual string IconName
		{
			get;
			set;
		}
		
		public virtual string LocalizedTitle
		{
			get;
			set;
		}

		private decimal InternalPrice { get; set; }

		public void SetPrice(decimal p)
		{
			Price = p;
		}

		public void SetTitle(string title)
		{
			LocalizedTitle = title;
		}

		public virtual decimal Price {
			get;
			private set;
		}

		public virtual bool PriceIsInCoins {
			get;
			set;
		}

		/// <summary>
		/// Stores nothing itself: it mirrors PriceIsInCoins, so the default of false means catnip.
		/// </summary>
		public virtual bool PriceIsInCatnip {
			get
			{
				return !PriceIsInCoins;
			}
			set
			{
				PriceIsInCoins = ! value;
			}
		}

		public string LocalizedPrice {
			get {
				// Concatenation turns the decimal into text using the current culture's
				// formatting.
				return string.Empty + Price;
			}
		}

		public string CurrencyName {
			get {
				return PriceIsInCoins ? "coins" : "catnip";
			}
		}

		public abstract void Buy();

		public virtual bool IsAvailable {
			get {
				return true;
			}
		}
		#endregion
	}
}
