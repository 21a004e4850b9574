/*
 * A purchasable shop chest holding randomly rolled kittens and treats, priced and titled through
 * MerchantItem. Buy grants each kitten to the hero, or converts it into treats when the hero
 * already has that kitten type, and records which path each kitten took. It then adds every treat
 * to the inventory and finally tells the Merchant, which removes the chest and rolls a replacement
 * of the same tier. The list properties are created on first read, so callers never see null.
 */
using System.Collections.Generic;
using Evvoto.Framework;
using Evvoto.Framework.Store;

namespace Evvoto.KittensTwo
{
	public class MerchantChest : MerchantItem, IMerchantChest
	{
		#region Injectable dependencies
		[Inject]
		public IMerchant Merchant { get; set; }

		[Inject]
		public ICrossContextInstanceProvider InstanceProvider { get; set; }

		[Inject]
		public IHero Hero { get; set; }

		[Inject]
		public IInventory Inventory { get; set; }
		#endregion

		#region Properties
		private List<ITreat> _Treats { get; set; }
		public List<ITreat> Treats {
			get {
				if( null == _Treats )
				{
					_Treats = new List<ITreat>();
				}
				return _Treats;
			}
			set {
				_Treats = value;
			}
		}
		private List<IKitten> _Kittens { get; set; }
		public List<IKitten> Kittens { 
			get {
				if( null == _Kittens )
				{
					_Kittens = new List<IKitten>();
				}
				return _Kittens;
			}
			set {
				_Kittens = value;
			}
		}

		private List<IKitten> _KittensAddedToHero { get; set; }
		public List<IKitten> KittensAddedToHero { 
			get {
				if( null == _KittensAddedToHero )
				{
					_KittensAddedToHero = new List<IKitten>();
				}
				return _KittensAddedToHero;
			}
			private set {
				_KittensAddedToHero = value;
			}
		}

		private List<IKitten> _KittensConvertedToTreats { get; set; }
		public List<IKitten> KittensConvertedToTreats { 
			get {
				if( null == _KittensConvertedToTreats )
				{
					_KittensConvertedToTreats = new List<IKitten>();
				}
				return _KittensConvertedToTreats;
			}
			private set {
				_KittensConvertedToTreats = value;
			}
		}
		#endregion

		#region IMerchantChest implementation
		override public void Buy()
		{
			BFDebug.Assert( Treats.Count > 0 );
			BFDebug.Assert( Kittens.Count > 0 );
			BFDebug.AssertNotNull(Hero);
			BFDebug.AssertNotNull(Inventory);

			// Add Stuff First
			foreach( IKitten k in Kittens )
			{
				if( ! Hero.HasUnlockedKittenWithType( k.Definition ) )
				{
					Hero.AddUnlockedKitten( k );
					KittensAddedToHero.Add( k );
				}
				else
				{
					// The Kittens that can't be added to the User, must be converted into treats.
					Inventory.AddTreatsForKitten(k.Definition, Constants.Kitten.KittenToTreats);
					KittensConvertedToTreats.Add( k );

				}
			}
			
			foreach( ITreat t in Treats )
			{
				t.AddToInventory( Inventory );
			}

			// Called last, after all grants, because the Merchant drops this chest from its list
			// and creates its replacement.
			Merchant.ChestWasSold(this);
		}

		public uint TreatsCount {
			get {
				return (uint)Treats.Count;
			}
		}

		public uint RareKittensCount
		{
			get {
				// Counts by definition flags, so a kitten flagged neither rare nor common is
				// counted by neither property.
				return (uint)Kittens.FindAll(k => k.Definition.IsRare).Count;
			}
		}

		public uint CommonKittensCount
		{
			get {
				return (uint)Kittens.FindAll(k => k.Definition.IsCommon).Count;
			}
		}

		/// <summary>
		/// Set by the Merchant when rolling the chest; the Is properties below and
		/// Merchant.ChestWasSold branch on it.
		/// </summary>
		public ChestTypes ChestType { get; set; }
		
		public bool IsBronze
		{
			get {
				return ChestType == ChestTypes.Bronze;
			}
		}
		
		public bool IsGold
		{
			get {
				return ChestType == ChestTypes.Gold;
			}
		}

		public bool IsSilver
		{
			get {
				return ChestType == ChestTypes.Silver;
			}
		}
		#endregion
	}
}
