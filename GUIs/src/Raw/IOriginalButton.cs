using System.Drawing;

namespace GUIs.Raw
{
    /// <summary>
    /// A button that keeps its unwrapped text and unresized images, to rebuild what it shows.
    /// </summary>
    public interface IOriginalButton
    {
        bool EditMode { get; set; }
        string OriginalText { get; set; }
        string OriginalExtraText { get; set; }
        Image OriginalImage { get; set; }
        Image OriginalBackImage { get; set; }
        string SetOriginalText(string text);
        string SetOriginalExtraText(string text);
        Image SetOriginalImages(Image img, bool isBackground);
    }
}

namespace GUIs.Raw
{
    public static class OriginalButtonHelper
    {
        /// <summary>
        /// SetOriginalImages for a record's image, which the entities hand over untyped (a bitmap
        /// or null); anything that is not an image counts as none.
        /// </summary>
        public static Image SetOriginalImages(this IOriginalButton btn, object img, bool isBackground)
        {
            return btn.SetOriginalImages(img as Image, isBackground);
        }
    }
}
