using System.Windows.Forms;

namespace GUIs
{
    /// <summary>
    /// Keyboard switches: whether the touch keyboard pops up, and the prefix and suffix characters
    /// that a card reader or scanner sends around its data.
    /// </summary>
    public static class KeyHelper
    {
        /// <summary>
        /// When on, inputs open the touch keyboard on entry unless they turn it off themselves.
        /// </summary>
        public static bool KeyboardGlobalOn { get; set; }

        /// <summary>
        /// Start of text (STX) and end of text (ETX): a reader sends them before and after its
        /// data, and no one types them.
        /// </summary>
        public const char Prefix = '\u0002', Suffix = '\u0003';

        public static bool IsPrefixSuffix_KeyPress(KeyPressEventArgs e)
        {
            return e != null && (e.KeyChar == Prefix || e.KeyChar == Suffix);
        }

        /// <summary>
        /// The prefix, the suffix, or Enter (13 or 10), which ends typed data as the suffix ends a
        /// reader's.
        /// </summary>
        public static bool IsPrefixSuffix_KeyDown(KeyEventArgs e)
        {
            return e != null && (e.KeyValue == Prefix || e.KeyValue == Suffix || e.KeyValue == 13 || e.KeyValue == 10);
        }
    }
}
