/*
 * Store item that sells a treat for coins: its icon, title and price come from the treat's kitten,
 * while availability and sale bookkeeping go to the injected merchant. Equality and hashing follow
 * the wrapped treat.
 */
using Evvoto.Framework;
using Evvoto.Framework.Store;

namespace Evvoto.KittensTwo{
	public class TreatMerchantItem : MerchantItem, ITreatMerchantItem{

		#region Dependencies
		[Inject]
		public IInventory Inventory{ get; set; }
		
		[Inject]
		public IMerchant Merchant{ get; set;}

		
		#endregion

		#region Stored Properties

		[SerializedAssociation]
		public ITreat Treat{ get; set; }

		#endregion				
		
		
		#region Public API


		public override void Buy ()
		{
			BFDebug.AssertNotNull( Inventory );
			
			// The merchant is told of the sale before the treat reaches the inventory.
			Merchant.TreatWasSold( this );
			
			Treat.AddToInventory( Inventory );
			
			
		}

		public override string IconName{
			get {
				return Treat.IconName;
			}
		}
		
		public override decimal Price{
			get{
				return Treat.Kitten.CoinsForUnlock;
			}
		}
		
		public override string LocalizedTitle{
			get{
				return Treat.Kitten.Breed;
			}
		}

		public override bool PriceIsInCoins{
			get{
				return true;
			}
		}

		public override bool IsAvailable{
			get{
				return Merchant.IsTreatAvailable( this );
			}
		}
		
		


		public TreatMerchantItem() : base()
		{
		}
		
		public override bool Equals (object obj)
		{
			if (obj == null) {
				return false;
			} else if (object.ReferenceEquals(this, obj))
				return true;
			else {
				if (obj.GetType () != typeof(TreatMerchantItem)) {
					return false;
				}
				TreatMerchantItem other = (TreatMerchantItem)obj;
				// Static object.Equals counts two null treats as equal and otherwise defers to the
				// treat's Equals; a hash of 0 for a null treat keeps GetHashCode consistent with
				// this.
				return Equals(Treat, other.Treat);
			}
		}

		public override int GetHashCode ()
		{
			return (Treat != null) ? Treat.GetHashCode () : 0;
		}
		#endregion		
	}
	
}
