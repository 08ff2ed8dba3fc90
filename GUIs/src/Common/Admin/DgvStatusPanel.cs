using System.Drawing;
using System.Windows.Forms;

namespace GUIs.Common.Admin
{
    /// <summary>
    /// Panel laid over a grid's place to say why it shows no data ("Loading...", an error); it is
    /// hidden while there is nothing to say.
    /// </summary>
    public class DgvStatusPanel : Panel
    {
        private readonly Label lStatus;

        public DgvStatusPanel()
        {
            lStatus = new Label
            {
                Name = "lStatus",
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font("Verdana", 12F, FontStyle.Bold),
                UseMnemonic = false,
            };
            Controls.Add(lStatus);
        }

        public void SetStatus(string text, bool isError)
        {
            lStatus.Text = text ?? string.Empty;
            lStatus.ForeColor = isError ? Color.Red : SystemColors.ControlText;
            Visible = !string.IsNullOrEmpty(text);
            if (Visible)
                BringToFront();
        }
    }
}
