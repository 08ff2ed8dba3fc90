/*
 * A CheckBox that carries a designer-editable FnNumbers value, which starts as FnNumbers.NotSet
 * until assigned.
 */
using StandardUtilities;
using System.ComponentModel;
using System.Windows.Forms;

namespace GUIs.Raw
{
    public class FnCheckBox : CheckBox
    {
        [Category("Simple")]
        public FnNumbers FunctionNumber { get; set; }
        
        public FnCheckBox()
        {
            FunctionNumber = FnNumbers.NotSet;
        }
    }
}
