/*
 * Missions screen with two tabs, available and in progress. Both tabs share one TableView, and
 * this class acts as its data source. ShowingAvailable picks which list, row layout and cell type
 * are used. Initialize sets the table source, opens the available tab and starts a one-second
 * timer that refreshes the countdown and notification badge. That timer also reloads the table
 * when Missions asks for it. TearDown stops the timer.
 */
using UnityEngine;
using UnityEngine.UI;
using Tacticsoft;

namespace Evvoto.KittensTwo
{
    public class MissionsView : Evvoto.Framework.ScreenView, ITableViewDataSource
    {
        [SerializeField]
        private Evvoto.Framework.BFButton AvailableBtn;
        [SerializeField]
        private Evvoto.Framework.BFButton InProgressBtn;
        [SerializeField]
        private Image NotificationImg;
        [SerializeField]
        private Image MaxReachedImg;
        [SerializeField]
        private Text TimeForNextMissionsLabel;
        [SerializeField]
        private Text ActiveMissionsLabel;
        [SerializeField]
        private TableView TableView;

        //Injected
        [Inject]
        public Evvoto.Framework.IViewFactory ViewFactory {get;set;}
        [Inject]
        public Evvoto.Framework.IDefinitionsContainer DefinitionsContainer {get;set;}
        [Inject]
        public Evvoto.Framework.IEntitiesFactory EntitiesFactory {get;set;}
        [Inject]
        public IMissions Missions {get;set;}
        [Inject]
        public IHero Hero {get;set;}
        
        /// <summary>
        /// True for the available tab and false for the in-progress tab; read by every data source
        /// method.
        /// </summary>
        private bool ShowingAvailable {get;set;}

        public void Initialize()
        {
            TableView.dataSource = this;
            
            FilterAvailable();
            this.TimeForNextMissionsLabel.text = Evvoto.Framework.Extensions.AppendFormatHHMMSS(string.Empty, Missions.RemainingTime);

            // Calls UpdateTimers once per second, starting after one second; stopped only by
            // CancelInvoke in TearDown.
            InvokeRepeating("UpdateTimers", 1, 1);

            UpdateNotificationBadge();
        }

        public void TearDown()
        {
            CancelInvoke();
        }

        private void UpdateTimers()
        {
            // Lets the missions model request a table refresh without firing a signal.
            if(Missions.RequiresReload)
                Reload();

            this.TimeForNextMissionsLabel.text = Evvoto.Framework.Extensions.AppendFormatHHMMSS(string.Empty, Missions.RemainingTime);

            UpdateNotificationBadge();
        }

        private void UpdateNotificationBadge()
        {
            // The badge is visible while Missions reports something ready to collect.
            NotificationImg.gameObject.SetActive(Missions.ReadyToCollect);
        }

        public void FilterAvailable()
        {
            this.ShowingAvailable = true;

            // Switching tabs scrolls back to the top before the table is rebuilt.
            TableView.scrollY = 0;
            TableView.ReloadData();

            // The "_flip" sprite marks the selected tab button.
            AvailableBtn.ReloadWithName("bk_button_tan_gradient_flip");
            InProgressBtn.ReloadWithName("bk_button_tan_gradient");
            
            // Shows the count of active missions against the cap, for example "2/3" followed by
            // the localised word.
            ActiveMissionsLabel.text = Missions.InProgresssMissions.Count + "/" + Constants.Missions.MaxActiveMissions + " " + Language.Get("Missions");
            // The max-reached marker appears once active missions reach the cap; it is only shown
            // on the available tab.
            this.MaxReachedImg.gameObject.SetActive(Missions.InProgresssMissions.Count >= Constants.Missions.MaxActiveMissions);
        }

        public void FilterInProgress()
        {
            this.ShowingAvailable = false;

            AvailableBtn.ReloadWithName("bk_button_tan_gradient");
            InProgressBtn.ReloadWithName("bk_button_tan_gradient_flip");

            this.MaxReachedImg.gameObject.SetActive(false);

            // Soonest-finishing first.
            Missions.InProgresssMissions.Sort((IMission m1, IMission m2) => 
            {
                return m1.RemainingTime.CompareTo(m2.RemainingTime);
            });

            TableView.scrollY = 0;
            TableView.ReloadData();
        }

        public void Reload()
        {
            // Keeps the current tab and scroll position, unlike the Filter methods.
            TableView.ReloadData();

            ActiveMissionsLabel.text = Missions.InProgresssMissions.Count + "/" + Constants.Missions.MaxActiveMissions + " " + Language.Get("Missions");

            if(this.ShowingAvailable)
                this.MaxReachedImg.gameObject.SetActive(Missions.InProgresssMissions.Count >= Constants.Missions.MaxActiveMissions);
        }

        public int GetNumberOfRowsForTableView(TableView tableView)
        {
            if(this.ShowingAvailable)
            {
                // For example, 5 available missions give (5+1)/2 = 3 rows, and the last row has
                // one mission.
                return (Missions.AvailableMissions.Count + 1) / 2; //Two missions per row. Needs to round up!
            }
            else
            {
                return Missions.InProgresssMissions.Count;
            }
        }

        public float GetHeightForRowInTableView(TableView tableView, int row)
        {
            // Every row has the same fixed height on both tabs.
            return 80;
        }

        public TableViewCell GetCellForRowInTableView(TableView tableView, int row)
        {
            if(this.ShowingAvailable)
            {
                // Reuses a cell the table has recycled, and builds a new one only when none is
                // free.
                var cell = tableView.GetReusableCell<AvailableMissionCell>();
                if ( cell == null ) 
                    cell = ViewFactory.CreateView<AvailableMissionCell>();

                IMission leftMission = Missions.AvailableMissions[row * 2];
                // Row r holds missions 2r and 2r+1. With 5 missions, row 2 gets mission 4 on the
                // left and null on the right, since 5 > 5 is false.
                IMission rightMission = (Missions.AvailableMissions.Count > row * 2 + 1) ? Missions.AvailableMissions[row * 2 + 1] : null;
                
                cell.UpdateWith(leftMission, rightMission);

                return cell;
            }
            else
            {
                var cell = tableView.GetReusableCell<InProgressMissionCell>();
                if ( cell == null )
                    cell = ViewFactory.CreateView<InProgressMissionCell>();

                // The in-progress tab shows one mission per row, in the order set by the sort in
                // FilterInProgress.
                cell.UpdateWithMission(Missions.InProgresssMissions[row]);

                return cell;
            }
        }
    }
}
