/*
 * Table row for one promotion rank. UpdateWithRank shows the five armor definitions the rank
 * requires and its localized title, looked up by level; for example, level 3 uses the key
 * "Promotion_3".
 */
using UnityEngine.UI;
using Tacticsoft;

namespace Evvoto.KittensTwo
{
	public class SquadRankCell : TableViewCell
	{
		[UnityEngine.SerializeField]
		private Text NameText;
		
		[UnityEngine.SerializeField]
		private ArmorInfoView ArmorInfoView1;
		[UnityEngine.SerializeField]
		private ArmorInfoView ArmorInfoView2;
		[UnityEngine.SerializeField]
		private ArmorInfoView ArmorInfoView3;
		[UnityEngine.SerializeField]
		private ArmorInfoView ArmorInfoView4;
		[UnityEngine.SerializeField]
		private ArmorInfoView ArmorInfoView5;
		
		/// <summary>
		/// Reads the rank's fields directly, so it expects a non-null rank; SquadRanksView asserts
		/// its lookup before calling.
		/// </summary>
		public void UpdateWithRank(PromotionDef rank)
		{
			this.ArmorInfoView1.UpdateWithArmor(rank.Armor1Def);
			this.ArmorInfoView2.UpdateWithArmor(rank.Armor2Def);
			this.ArmorInfoView3.UpdateWithArmor(rank.Armor3Def);
			this.ArmorInfoView4.UpdateWithArmor(rank.Armor4Def);
			this.ArmorInfoView5.UpdateWithArmor(rank.Armor5Def);
			this.NameText.text =  Language.Get("Promotion_" + rank.Level);
		}
	}
}
