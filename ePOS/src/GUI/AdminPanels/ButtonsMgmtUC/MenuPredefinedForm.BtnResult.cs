/*
 * Holds a copy of a function button's caption, extra text, back colour, function number, three
 * arguments and yes/no flag, read from the button when constructed, alongside a reference to the
 * button itself.
 */
using GUIs.Common.All;
using System.Windows.Forms;
using StandardUtilities;
using System.Drawing;

namespace ePOS.GUI.AdminPanels.ButtonsMgmtUC
{
    internal partial class MenuPredefinedForm : Form
    {
        public class MenuPredefinedBtnResult
        {
            /// <summary>
            /// Later edits to the button show through this reference but not in the fields read
            /// here at construction.
            /// </summary>
            public FunctionButton FnButton;
            public string FnButtonText;
            public string FnButtonExtraText;
            /// <summary>
            /// The only constructor always overwrites this default with the button's colour.
            /// </summary>
            public Color FnButtonBgColor = Color.Empty;
            public FnNumbers FnNumber;
            public string FnArg1, FnArg2, FnArg3;
            public bool FnYesNo;

            public MenuPredefinedBtnResult(FunctionButton btn)
            {
                FnButton = btn;
                FnButtonText = btn.Text;
                FnButtonExtraText = btn.Values.ExtraText;
                FnButtonBgColor = btn.StateCommon.Back.Color1;
                FnNumber = btn.FunctionNumber;
                FnArg1 = btn.FunctionArg1;
                FnArg2 = btn.FunctionArg2;
                FnArg3 = btn.FunctionArg3;
                FnYesNo = btn.FunctionYesOrNo;
            }
        }

    }
}
