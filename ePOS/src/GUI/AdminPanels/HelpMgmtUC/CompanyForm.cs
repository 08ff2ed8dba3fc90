/*
 * Edits the company settings as one labelled text box per key, each filled from the cached value,
 * and writes every box back with AppSetts.SetStr on SAVE. The boxes dictionary ties each key to
 * its box for Save.
 */
using StandardDataDb.Entities;
using StandardPure;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.HelpMgmtUC
{
    /// <summary>
    /// Edit form of the registered company (HelpUC's "edit" button): the company_* settings that
    /// the help page shows (Env), one box each, stored with AppSetts.SetStr on SAVE.
    /// IsSuccess tells the caller whether they were stored.
    /// </summary>
    internal class CompanyForm : Forms.DialogForm
    {
        public bool IsSuccess;

        static readonly string[] Settings = { "company_name", "company_nip", "company_country", "company_city", "company_zip", "company_street",
            "company_streetnumber", "company_tel", "company_fax", "company_www", "company_email", "company_banknr" };

        readonly Dictionary<string, TextBox> boxes = new Dictionary<string, TextBox>();

        /// <summary>
        /// Height grows with the key count: 12 keys give 40 * 12 + 80 = 560.
        /// </summary>
        public CompanyForm() : base("Registered company", new Size(560, 40 * Settings.Length + 80))
        {
            var table = new TableLayoutPanel() { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            foreach (var s in Settings)
            {
                var tb = new TextBox() { Name = "tb_" + s, Dock = DockStyle.Fill, Text = AppSetts.GetCachedStr(s) };
                boxes[s] = tb;
                // Label and box fill the two columns, so each key takes one row; the label drops
                // the prefix, e.g. company_zip shows as zip.
                table.Controls.Add(new Label() { Text = s.Substring("company_".Length), AutoSize = true, Anchor = AnchorStyles.Left });
                table.Controls.Add(tb);
            }
            AcceptButton = AddOkCancel("&SAVE", (s, e) => Save(), table);
        }

        public bool Save()
        {
            try
            {
                // All stops at the first write that returns false, so keys before it stay written
                // and later ones are not tried.
                IsSuccess = boxes.All(b => AppSetts.SetStr(null, b.Key, b.Value.Text));
                if (IsSuccess)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
            // An exception is only logged and leaves IsSuccess unchanged.
            return IsSuccess;
        }
    }
}
