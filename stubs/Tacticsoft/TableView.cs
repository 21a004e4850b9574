// Stand-in for Tacticsoft's TableView (Tacticsoft.TableView) in this game's form, where cells are reused
// by type: nothing is drawn or scrolled. ReloadData asks the data source for the number of rows and, for
// each row, its height and a cell; the cells become the table's children, in row order, laid out top down.
// Cells of the last load wait for reuse (GetReusableCell); those not taken again are hidden. Setting
// dataSource reloads at the table's next Update, as the library does.
using System.Collections.Generic;
using UnityEngine;

namespace Tacticsoft
{
    public class TableView : MonoBehaviour
    {
        private ITableViewDataSource source;
        private bool requiresReload;
        private readonly List<TableViewCell> cells = new List<TableViewCell>();
        private readonly List<TableViewCell> reusable = new List<TableViewCell>();

        public ITableViewDataSource dataSource
        {
            get { return source; }
            set
            {
                source = value;
                requiresReload = true;
            }
        }

        public float scrollY { get; set; }

        public void ReloadData()
        {
            requiresReload = false;
            reusable.AddRange(cells);
            cells.Clear();
            int rows = source.GetNumberOfRowsForTableView(this);
            float top = 0f;
            for (int row = 0; row < rows; row++)
            {
                float height = source.GetHeightForRowInTableView(this, row);
                TableViewCell cell = source.GetCellForRowInTableView(this, row);
                reusable.Remove(cell);
                cell.transform.SetParent(transform);
                cell.transform.localPosition = new Vector3(0f, -top, 0f);
                cell.gameObject.SetActive(true);
                cells.Add(cell);
                top += height;
            }
            reusable.RemoveAll(c => c == null);
            foreach (TableViewCell cell in reusable)
            {
                cell.gameObject.SetActive(false);
            }
        }

        public T GetReusableCell<T>() where T : TableViewCell
        {
            TableViewCell cell = reusable.Find(c => c != null && c.GetType() == typeof(T));
            reusable.Remove(cell);
            return (T)cell;
        }

        private void Update()
        {
            if (requiresReload)
            {
                ReloadData();
            }
        }
    }
}
