/*
 * Turns on double buffering and all-in-WM_PAINT drawing for a Label to reduce flicker.
 */
using StandardPure;
using System.Windows.Forms;

namespace GUIs.Raw
{
    public class FastLabel : Label
    {

        public FastLabel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}
