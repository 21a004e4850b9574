/*
 * One inventory table row holding up to six loot portraits. UpdateWith takes six pairs of loot and
 * count. A null loot hides its portrait and skips its update, so a last row with fewer items shows
 * only the filled slots.
 */
using Evvoto.Framework;
using Evvoto.KittensTwo;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
	public class InventoryCell : global::Tacticsoft.TableViewCell
	{
		[SerializeField]
		private InventoryLootPortraitView LootView1;
		[SerializeField]
		private InventoryLootPortraitView LootView2;
		[SerializeField]
		private InventoryLootPortraitView LootView3;
		[SerializeField]
		private InventoryLootPortraitView LootView4;
		[SerializeField]
		private InventoryLootPortraitView LootView5;
		[SerializeField]
		private InventoryLootPortraitView LootView6;
    	
    	public void UpdateWith(ILoot l1, uint q1, ILoot l2, uint q2, ILoot l3, uint q3, ILoot l4, uint q4, ILoot l5, uint q5, ILoot l6, uint q6)
		{
    		// The shown state is reset on every call because cells are reused for other rows.
    		LootView1.gameObject.SetActive(l1 != null);
    		if(l1 != null)
				LootView1.UpdateWithLoot(l1, q1);
    		
    		LootView2.gameObject.SetActive(l2 != null);
    		if(l2 != null)
				LootView2.UpdateWithLoot(l2, q2);
    		    		
    		LootView3.gameObject.SetActive(l3 != null);
    		if(l3 != null)
				LootView3.UpdateWithLoot(l3, q3);
    		
    		LootView4.gameObject.SetActive(l4 != null);
    		if(l4 != null)
				LootView4.UpdateWithLoot(l4, q4);
    		    		
    		LootView5.gameObject.SetActive(l5 != null);
    		if(l5 != null)
				LootView5.UpdateWithLoot(l5, q5);

    		LootView6.gameObject.SetActive(l6 != null);
    		if(l6 != null)
				LootView6.UpdateWithLoot(l6, q6);
    	}
	}
}
