using GUIs.Common.Popup;
using StandardUtilities;

namespace GUIs.Common.All
{
    /// <summary>
    /// What a long press on a smart function button shows: the function the button runs.
    /// </summary>
    public static class SmartPopupForm
    {
        public static void Show(FnNumbers fnNumber)
        {
            MsgForm.ShowPopup($"{fnNumber} ({(int)fnNumber})");
        }
    }
}
