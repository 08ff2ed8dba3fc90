/*
 * Turns on double buffering and all-in-WM_PAINT drawing for a FlowLayoutPanel, so redraws flicker
 * less.
 */
using System.Windows.Forms;

namespace GUIs.Raw
{
    public class FastFlowLayoutPanel : FlowLayoutPanel
    {
        public FastFlowLayoutPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}
