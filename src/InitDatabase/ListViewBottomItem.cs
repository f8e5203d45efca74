using System.Windows.Forms;

namespace InitDatabase
{
    /// <summary>
    /// A row that ListViewSorter always puts last, whatever the sort columns.
    /// </summary>
    public class ListViewBottomItem : ListViewItem
    {
    }
}
