/*
 * Turns on double buffering and all-in-WM_PAINT drawing for a Krypton navigator, so redraws
 * flicker less.
 */
using System.Windows.Forms;
using Krypton.Navigator;

namespace GUIs.Raw
{
    public class FastKryptonNavigator : KryptonNavigator
    {
        public FastKryptonNavigator()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}
