/*
 * Lists a kitten's promotion ranks in a TableView of 15 rows, each 58 high. Initialize registers
 * the data source. UpdateWithKitten stores the kitten before reloading, because each row's rank is
 * looked up from SelectedKitten.
 */
using UnityEngine;
using UnityEngine.UI;
using Evvoto.Framework;
using Tacticsoft;

namespace Evvoto.KittensTwo
{
	public class SquadRanksView : InjectedView, ITableViewDataSource
	{
		private IKitten SelectedKitten;
		
		[SerializeField]
		private TableView RanksTableView;

		public SquadRanksView() {}

		[Inject]
		public IDefinitionsContainer Container {get;set;}

		[Inject]
		public IViewFactory ViewFactory {get;set;}
		
		public void Initialize()
		{
			this.RanksTableView.dataSource = this;
		}

		public void UpdateWithKitten(IKitten k)
		{
			this.SelectedKitten = k;
			this.RanksTableView.ReloadData();
		}

		public int GetNumberOfRowsForTableView(TableView tableView)
		{
			return 15;
		}
		
		public float GetHeightForRowInTableView(TableView tableView, int row)
		{
			return 58.0f;
		}

		public TableViewCell GetCellForRowInTableView(TableView tableView, int row)
		{
			var cell = tableView.GetReusableCell<SquadRankCell>();
			
			if(cell == null) {
				cell = ViewFactory.CreateView<SquadRankCell>();
			}
			
			var promotion = GetRank(row);
			cell.UpdateWithRank(promotion);
			return cell;
		}

		/// <summary>
		/// Row index maps to level row + 1, so row 0 shows level 1 and row 14 shows level 15. All
		/// PromotionDefs are scanned for each cell, and a missing match trips the assertion.
		/// </summary>
		private PromotionDef GetRank(int row)
		{
			var promotions = Container.AllDefinitions<PromotionDef>();
			var promotion = promotions.Find(p => p.KittenCode == SelectedKitten.Code && p.Level == row + 1);
			
			BFDebug.AssertNotNull(promotion);
			return promotion;
		}
	}
}
