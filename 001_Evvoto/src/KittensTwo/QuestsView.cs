/*
 * Quest list screen that serves as its own table data source. ReloadQuestsData rebuilds the list
 * of quests the hero has not yet collected and sorts it. Initialize fills that list and then hands
 * the table this source. Reload refills the list and rebuilds the table; QuestsMediator calls it
 * after a collect finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Tacticsoft;

namespace Evvoto.KittensTwo
{
    public class QuestsView : Evvoto.Framework.ScreenView, ITableViewDataSource
    {
        [SerializeField]
        private TableView TableView;

        //Injected
        [Inject]
        public IHero Hero {get;set;}
        [Inject]
        public IWorld World {get;set;}
        [Inject]
        public Evvoto.Framework.IDefinitionsContainer DefinitionsContainer {get;set;}
        [Inject]
        public Evvoto.Framework.IEntitiesFactory EntitiesFactory {get;set;}
        [Inject]
        public Evvoto.Framework.IViewFactory ViewFactory {get;set;}

        /// <summary>
        /// Null until ReloadQuestsData runs, and the row count reads it, so the data must be loaded
        /// before the table queries rows.
        /// </summary>
        private List<QuestDef> UncollectedQuests {get;set;}

        public void Initialize()
        {
            // Fills the list before the table is pointed at this source.
            ReloadQuestsData();

            TableView.dataSource = this;
        }

        public void Reload()
        {
            ReloadQuestsData();

            TableView.ReloadData();
        }

        private void ReloadQuestsData()
        {            
            // Built as a fresh list each time, so the old contents are discarded instead of being
            // added to.
            UncollectedQuests = new List<QuestDef>();
            foreach(QuestDef quest in DefinitionsContainer.AllDefinitions<QuestDef>())
            {
                if(!Hero.HasCollectedQuest(quest))
                {
                    UncollectedQuests.Add(quest);
                }
            }

            // Completed quests come first, then daily quests, then the rest ordered by code. For
            // example, if q1 is completed and q2 is not, false.CompareTo(true) returns a negative
            // value, so q1 sorts first.
            UncollectedQuests.Sort((q1, q2) => 
            {
                // Completion is evaluated again on every comparison, against the current hero and
                // world state.
                bool completed1 = q1.CompletedFor(Hero, World);
                bool completed2 = q2.CompletedFor(Hero, World);

                if(completed1 != completed2)
                    return completed2.CompareTo(completed1);
                else if(q1.Daily != q2.Daily)
                    return q2.Daily.CompareTo(q1.Daily);
                else
                    return q1.Code.CompareTo(q2.Code);
            });
        }


        public int GetNumberOfRowsForTableView(TableView tableView)
        {
            return UncollectedQuests.Count;
        }

        public float GetHeightForRowInTableView(TableView tableView, int row)
        {
            // Every quest row has the same fixed height.
            return 60;
        }

        public TableViewCell GetCellForRowInTableView(TableView tableView, int row)
        {
            // Reuses a cell the table has recycled if one is free.
            var cell = tableView.GetReusableCell<QuestCell>();
            if ( cell == null ) 
            {
                cell = ViewFactory.CreateView<QuestCell>();
            }

            cell.UpdateWith(UncollectedQuests[row], Hero, World);

            return cell;
        }
    }

}
