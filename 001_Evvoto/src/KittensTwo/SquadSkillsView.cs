/*
 * Lists the selected kitten's three skills in a table, acting as the table's data source, and
 * refreshes the hero's skill points every frame. UpdateWithKitten stores the kitten and reloads
 * the table, and UpdateView repeats this with the stored kitten. Initialize must run before the
 * table asks for rows.
 */
using UnityEngine;
using Evvoto.Framework;
using Tacticsoft;

namespace Evvoto.KittensTwo
{
	public class SquadSkillsView : InjectedView, ITableViewDataSource
	{
		[SerializeField]
		private TableView SkillsTableView;
		
		[SerializeField]
		private BFLabel SkillPointsLabel;
		
		[SerializeField]
		private BFLabel SkillPointsTimeLabel;
		
		[SerializeField]
		private BFButton RefillButton;
		
		private IKitten SelectedKitten;
		
		[Inject]
		public IHero Hero { get; set; }
		
		[Inject]
		public IBank Bank { get; set; }
		
		[Inject]
		public IViewFactory ViewFactory { get; set; }
		
		[Inject]
		public IImportedConstants ImportedConstants { get; set; }
		
		protected override void Update()
		{
			base.Update();
			UpdateSkillPointsInfo();
		}
		
		public void Initialize()
		{
			SkillsTableView.dataSource = this;
		}
		
		public void TearDown()
		{
		}
		
		public void UpdateWithKitten(IKitten k)
		{
			SelectedKitten = k;
			SkillsTableView.ReloadData();
		}

		public void UpdateView()
		{
			UpdateWithKitten(SelectedKitten);
		}

		public void UpdateSkillPointsInfo()
		{
			// Points count as full when they are at or above the maximum, and then no refill
			// countdown is shown.
			bool full = Hero.SkillPoints >= Hero.MaxSkillPoints;
			
			SkillPointsLabel.Text = Language.Get("SkillPoints") + ": " + Hero.SkillPoints;
			// Refill is offered only when no skill points are left.
			RefillButton.IsEnabled = Hero.SkillPoints == 0;
			SkillPointsTimeLabel.Visible = !full;
			
			if(!full)
			{
				uint value = Hero.SecondsUntilNextSkillPoint;
				SkillPointsTimeLabel.Text = Extensions.AppendFormatHHMMSS("+1 in: ", value);
			}
		}

		public void Refill()
		{
			// Opens the refill dialog only when catnip covers the imported cost; otherwise it does
			// nothing.
			if(Bank.Catnip >= ImportedConstants.ValueAt("SkillPointsRefillCost"))
			{
				IScreen dialog = ScreenFactory.GetScreen();
				dialog.Open<SkillPointsRefillView>();
			}
		}

		public int GetNumberOfRowsForTableView(TableView tableView)
		{
			return 3;
		}

		public float GetHeightForRowInTableView(TableView tableView, int row)
		{
			return 50;
		}

		public TableViewCell GetCellForRowInTableView(TableView tableView, int row)
		{
			// The table's reusable cell is used when one is offered, and a new one is created
			// through the view factory otherwise.
			SquadSkillCell cell = tableView.GetReusableCell<SquadSkillCell>();
			
			if (cell == null)
			{
				cell = ViewFactory.CreateView<SquadSkillCell>();
			}
			
			if(SelectedKitten != null)
			{
				// Rows map to fixed skills: 0 is ultimate, 1 is secondary and 2 is passive,
				// matching the three rows reported above.
				switch(row)
				{
					case 0:
					cell.UpdateWithSkill(SelectedKitten.UltimateAttackSkill, SelectedKitten, Bank);
					break;
					case 1:
					cell.UpdateWithSkill(SelectedKitten.SecondaryAttackSkill, SelectedKitten, Bank);
					break;
					case 2:
					cell.UpdateWithSkill(SelectedKitten.PassiveSkill, SelectedKitten, Bank);
					break;
				}
			}
			
			return cell;
		}
	}
}
