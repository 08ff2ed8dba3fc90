/*
 * Turns on double buffering and all-in-WM_PAINT drawing for a UserControl to reduce flicker.
 */
using System.Windows.Forms;

namespace GUIs.Raw
{
    public class FastUserControl : UserControl
    {
        public FastUserControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}
