using UnityEngine;
using Tacticsoft;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// A cell in the table to display in each skill/treat cell.
	/// </summary>
	public class SpoilsCell : TableViewCell
	{
		/// <summary>
		/// The cell holds no state of its own. Every update is forwarded to this portrait view.
		/// </summary>
		[SerializeField] SmallLootPortraitView LootView;
		
		public void UpdateWithLoot(ILoot k)
		{
			BFDebug.AssertNotNull(LootView);
			LootView.UpdateWithLoot(k);
		}

		/// <summary>
		/// Same as the overload above, but also passes a quantity to the portrait view.
		/// </summary>
		public void UpdateWithLoot(ILoot k, uint qtty)
		{
			BFDebug.AssertNotNull(LootView);
			LootView.UpdateWithLoot(k, qtty);
		}

		
		public void UpdateWithCatnip(uint qtty)
		{
			LootView.UpdateWithCatnip(qtty);
		}
		
		
		public void UpdateWithCoins(uint qtty)
		{
			LootView.UpdateWithCoins(qtty);
		}
	}
}
