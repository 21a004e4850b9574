// Stand-in for Tacticsoft's TableView data source interface (Tacticsoft.ITableViewDataSource), which the
// game's list views implement.
namespace Tacticsoft
{
    public interface ITableViewDataSource
    {
        int GetNumberOfRowsForTableView(TableView tableView);
        float GetHeightForRowInTableView(TableView tableView, int row);
        TableViewCell GetCellForRowInTableView(TableView tableView, int row);
    }
}
