using Krypton.Navigator;
using Krypton.Toolkit;
using System.Drawing;

namespace GUIs
{
    /// <summary>
    /// Krypton helpers: pages without a minimum size, and the colours that panels and pressed
    /// buttons take from a palette colour.
    /// </summary>
    public static class KryptonHelper
    {
        /// <summary>
        /// A page that can shrink to nothing, with the text and tag given.
        /// </summary>
        public static KryptonPage NewKryptonPageNoMinSize(string text = null, object tag = null, string uniqueName = null)
        {
            var page = new KryptonPage
            {
                Text = text ?? string.Empty,
                TextTitle = text,
                Tag = tag,
                MinimumSize = Size.Empty,
            };
            if (uniqueName != null)
                page.UniqueName = uniqueName;
            return page;
        }

        /// <summary>
        /// The plain back colour a control behind a Krypton panel of this colour needs; an empty
        /// colour means the control's default.
        /// </summary>
        public static Color PaletteGetBackColor1_Panel(Color color, PaletteState state = PaletteState.Normal)
        {
            return color.IsEmpty ? SystemColors.Control : color;
        }

        /// <summary>
        /// The colour shown while a button of this colour is held down: a fifth darker.
        /// </summary>
        public static Color PaletteGetBackColor1_Button_DarkerPressed(Color color)
        {
            if (color.IsEmpty)
                return color;
            return Color.FromArgb(color.A, color.R * 4 / 5, color.G * 4 / 5, color.B * 4 / 5);
        }
    }
}
