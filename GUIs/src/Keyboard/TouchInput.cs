using GUIs.Keyboard.Touch;
using System.Windows.Forms;

namespace GUIs.Keyboard
{
    /// <summary>
    /// The touch keyboard rule shared by the keyboard inputs: whether a tap opens the keyboard,
    /// and editing the input's text in it.
    /// </summary>
    internal static class TouchInput
    {
        /// <summary>
        /// With checkGlobalFirst the global switch (KeyHelper.KeyboardGlobalOn) decides, otherwise
        /// the input's own switch.
        /// </summary>
        public static bool IsKeyboardOn(bool checkGlobalFirst, bool localOn)
        {
            return checkGlobalFirst ? KeyHelper.KeyboardGlobalOn : localOn;
        }

        /// <summary>
        /// Opens the keyboard on the control's text and puts the accepted text back; new lines
        /// are dropped when omitNewLineChars.
        /// </summary>
        public static bool Edit(Control ctrl, bool numericOnly, bool omitAutomaticUppercase, bool omitNewLineChars)
        {
            if (!TouchKeyboardPopup.ShowPopup(ctrl.Name, ctrl.Text, out string result, numericOnly, omitAutomaticUppercase))
                return false;
            ctrl.Text = omitNewLineChars ? OmitNewLines(result) : result;
            return true;
        }

        public static string OmitNewLines(string text)
        {
            return text?.Replace("\r", string.Empty).Replace("\n", string.Empty);
        }
    }
}
