/*
 * Shows where a kitten's treat can be found, using a two-row table. The first row is the region of
 * the first treat chest that lists the treat's code; the second row points to the store.
 * UpdateWithKittenTreat must run before Initialize, which computes the region before making this
 * view the table's data source.
 */
using Tacticsoft;
using UnityEngine;
using UnityEngine.UI;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class MoreTreatsView : ScreenView, ITableViewDataSource
    {
        #region Shortcuts

        [SerializeField]
        public Text NameLabel;
        [SerializeField]
        private TableView RegionsTableView;

        #endregion

        #region Properties

        private ITreat KittenTreat { get; set; }

        [Inject]
        public IDefinitionsContainer DefinitionsContainer { get; set; }

        [Inject]
        public IViewFactory ViewFactory { get; set; }

        private RegionDef RegionWithTreat { get; set; }

        #endregion

        #region Public Operations

        public void Initialize()
        {
            NameLabel.text = KittenTreat.Kitten.Breed + " " + Language.Get("Location") + ":";
            RegionWithTreat = RegionDroppingTreat(KittenTreat.Code);
            RegionsTableView.dataSource = this;
        }

        public void UpdateWithKittenTreat(ITreat kittenTreat)
        {
            KittenTreat = kittenTreat;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Scans every TreatChestDef and returns the region of the first one whose Treats list
        /// contains the code. With no match it asserts and returns null, and row 0 then receives
        /// that null.
        /// </summary>
        private RegionDef RegionDroppingTreat(int lootCode)
        {
            var chests = DefinitionsContainer.AllDefinitions<TreatChestDef>();
            foreach (var chestDef in chests)
            {
                if (chestDef.Treats.Exists(code => code == lootCode))
                    return chestDef.RegionDef;
            }

            BFDebug.Assert(false);
            return null;
        }

        #endregion

        public int GetNumberOfRowsForTableView(TableView tableView)
        {
            // There are always two rows: the region and the store.
            return 2;
        }

        public float GetHeightForRowInTableView(TableView tableView, int row)
        {
            return 44f;
        }

        public TableViewCell GetCellForRowInTableView(TableView tableView, int row)
        {
            // Cells are reused when available, else created through the view factory. Row 0 gets
            // the region and every other row gets the store.
            ChestCell cell = tableView.GetReusableCell<ChestCell>() as ChestCell;

            if (cell == null)
            {
                cell = ViewFactory.CreateView<ChestCell>();
            }

            if (row == 0)
            {
                cell.UpdateWithRegion(RegionWithTreat);
            }
            else
            {
                cell.UpdateWithStore();
            }

            return cell;
        }

    }
}
