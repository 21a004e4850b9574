// Stand-in for Tacticsoft's table cell (Tacticsoft.TableViewCell) in this game's form: a cell is one of the
// game's injected views (made by its ViewFactory and given a mediator), and a TableView reuses it by type.
namespace Tacticsoft
{
    public class TableViewCell : Evvoto.Framework.InjectedView
    {
    }
}
