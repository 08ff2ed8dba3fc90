// Stand-in for the Krypton.Toolkit library (not served by any registry), written from the callers
// in this tree: the grid is the WinForms DataGridView, its button column the WinForms one.
using System.Windows.Forms;

namespace Krypton.Toolkit
{
    public class KryptonDataGridView : DataGridView
    {
    }

    public class KryptonDataGridViewButtonColumn : DataGridViewButtonColumn
    {
    }
}
