using StandardDataDb.Entities;
using System.Drawing;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.SettingsMgmtUC
{
    /// <summary>
    /// Shows one out-payment (OutPaymentsUC's Show): its fields in a property grid; nothing is stored from here.
    /// </summary>
    internal class OutPaymentForm : Form
    {
        public OutPaymentForm(OutPayments ent)
        {
            Text = ent.name;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(640, 720);
            var btnClose = new Button() { Text = "&CLOSE", Dock = DockStyle.Bottom, Height = 64, DialogResult = DialogResult.Cancel };
            Controls.Add(new PropertyGrid() { Dock = DockStyle.Fill, SelectedObject = ent, ToolbarVisible = false, HelpVisible = false });
            Controls.Add(btnClose);
            CancelButton = btnClose;
        }
    }
}
