/*
 * Turns on double buffering and all-in-WM_PAINT drawing for a Krypton panel to reduce flicker.
 */
using System.Windows.Forms;
using Krypton.Toolkit;

namespace GUIs.Raw
{
    public class FastKryptonPanel : KryptonPanel
    {
        public FastKryptonPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}
