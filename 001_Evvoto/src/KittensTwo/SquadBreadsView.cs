/*
 * Supplies a TableView with the hero's unlocked breads, five per row, for the kitten set by
 * UpdateWithKitten. Initialize must register this view as the data source before any reload. Rows
 * reuse an existing SquadBreadCell or create a new one.
 */
using UnityEngine;
using UnityEngine.UI;
using Evvoto.Framework;
using Tacticsoft;

namespace Evvoto.KittensTwo
{
	public class SquadBreadsView : InjectedView, ITableViewDataSource
	{
		[SerializeField]
		private TableView RanksTableView;

		[SerializeField]
		private Text NoBreadsText;
		
		public SquadBreadsView()
		{}

		[Inject]
		public IDefinitionsContainer Container {get;set;}

		[Inject]
		public IViewFactory ViewFactory {get;set;}

		[Inject]
		public IHero Hero { get; set; }
		
		private IKitten Kitten { get; set; }
		
		public void Initialize()
		{
			this.RanksTableView.dataSource = this;
		}
		
		/// <summary>
		/// The kitten is stored before ReloadData so that rebuilt cells receive the new kitten. The
		/// empty-state text appears only when no bread is unlocked.
		/// </summary>
		public void UpdateWithKitten(IKitten k)
		{
			this.Kitten = k;
			this.RanksTableView.ReloadData();
			this.NoBreadsText.gameObject.SetActive(Hero.UnlockedBreads.Count == 0);
		}
		
		public int GetNumberOfRowsForTableView(TableView tableView)
		{
			// Rounds up: 7 breads give (7+4)/5 = 2 rows, and 0 breads give 0 rows.
			return (Hero.UnlockedBreads.Count + 4) / 5;
		}
		
		public float GetHeightForRowInTableView(TableView tableView, int row)
		{
			return 36.0f;
		}

		
		public TableViewCell GetCellForRowInTableView(TableView tableView, int row)
		{
			var cell = tableView.GetReusableCell<SquadBreadCell>();
			
			if(cell == null) {
				cell = ViewFactory.CreateView<SquadBreadCell>();
			}

			// Row 1 covers indices 5 to 9. In a final partial row, some indices go past the
			// unlocked count; for example, with 7 breads the indices 7, 8 and 9 are still passed.
			var firstBread = (uint)(row * 5);
			cell.UpdateWithBreads(firstBread, firstBread + 1, firstBread + 2, firstBread + 3, firstBread + 4, this.Kitten);
			return cell;
		}

	}
}
