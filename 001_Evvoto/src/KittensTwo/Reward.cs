/*
 * Reward entity whose coins and catnip add treat-chest winnings to the definition's amounts, and
 * whose loot list is computed from the definition's drops on first read and then cached. Assigning
 * treat-chest winnings merges them into that list and drops the treat chest itself.
 */
using System;
using System.Collections.Generic;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class Reward : GameEntity<RewardDef>, IGameEntity<RewardDef>, IReward
	{
		#region Dependencies

		[Inject]
		public ILootFactory LootFactory{ get; set; }

		#endregion


		#region Internal State

		public List<ILoot> _LootsWonByOpeningTreatChest;

		public uint CoinsWonByOpeningTreatChest{ get; set; }

		public uint CatnipWonByOpeningTreatChest{ get; set; }

		#endregion

		#region Public API

		public Reward() : base()
		{
		}

		public uint Coins{
			get {
				return Definition.Coins + CoinsWonByOpeningTreatChest;
			}
		}

		public uint Catnip{
			get {
				return Definition.Catnip + CatnipWonByOpeningTreatChest;
			}
		}

		public uint Energy{
			get {
				return Definition.Energy;
			}
		}

		private List<ILoot> _Loots{ get; set; }

		public List<ILoot> Loots{
			get{
				if( _Loots == null ){
					BFDebug.AssertNotNull( LootFactory );
					BFDebug.AssertNotNull( Definition );
					_Loots = LootFactory.CalculateLootsWithCodes( Definition.Drops, true );
				}
				return _Loots;
			}
			private set{
				_Loots = value;
			}
		}


		public TreatChestDef TreatChestOrNull{
			get {
				// Matches the exact type TreatChestDef only, not subclasses; null when there is
				// none.
				return Loots.Find( loot => loot.GetType().Equals(typeof(TreatChestDef))) as TreatChestDef;
			}
		}
		public List<ILoot> LootsWonByOpeningTreatChest{
			get{
				return _LootsWonByOpeningTreatChest;
			}
			set{
				_LootsWonByOpeningTreatChest = value;
				// Reading Loots here forces the lazy calculation first, so the chest to remove is
				// present; Find returns the first match, which is an original chest ahead of the
				// appended winnings.
				if( _LootsWonByOpeningTreatChest.Count > 0 ){
					Loots.AddRange( _LootsWonByOpeningTreatChest );
				}
				TreatChestDef treatChest = Loots.Find( loot => loot.GetType().Equals(typeof(TreatChestDef))) as TreatChestDef;
				if( treatChest != null ){
					Loots.Remove( treatChest );
				}
			}
		}


		#endregion
	}
}
