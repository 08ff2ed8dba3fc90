using System.Drawing;
using System.Windows.Forms;

namespace GUIs.Raw
{
    /// <summary>
    /// Flow panel that keeps its scroll position when a child takes the focus.
    /// </summary>
    public class FixFlowLayoutPanel : FastFlowLayoutPanel
    {
        protected override Point ScrollToControl(Control activeControl)
        {
            return DisplayRectangle.Location;
        }
    }
}
