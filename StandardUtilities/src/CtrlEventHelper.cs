/*
 * Holds event-argument classes that carry a text field, one subclass adding an error flag, plus a
 * constant equal to "UserControl".
 */
using System;

namespace StandardUtilities
{
    public static class CtrlEventHelper
    {
        public class Text_Args : EventArgs { public string text = null; }
        public class TextAndResult_Args : Text_Args { public bool isError = false; }

        public const string UserControl = nameof(UserControl);
    }
}
