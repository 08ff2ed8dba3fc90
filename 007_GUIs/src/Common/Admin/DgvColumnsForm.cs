using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GUIs.Common.Admin
{
    /// <summary>
    /// Lets the user tick which columns of a grid are shown.
    /// </summary>
    public class DgvColumnsForm : Form
    {
        /// <summary>
        /// A grid column and whether it is shown.
        /// </summary>
        public class DbDgvColumn
        {
            public string columnname;
            public string headertext;
            public bool visible;
        }

        private readonly CheckedListBox clbColumns;
        private readonly List<DbDgvColumn> columns;

        public DgvColumnsForm(List<DbDgvColumn> columns, string configName)
        {
            this.columns = columns;
            Text = "Columns" + (string.IsNullOrEmpty(configName) ? null : " - " + configName);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 420);
            clbColumns = new CheckedListBox { Name = "clbColumns", Dock = DockStyle.Fill, CheckOnClick = true };
            foreach (var col in columns)
                clbColumns.Items.Add(col.headertext ?? col.columnname, col.visible);
            var btnOk = new Button { Name = "btnOk", Text = "OK", Dock = DockStyle.Bottom, Height = 44, DialogResult = DialogResult.OK };
            btnOk.Click += (s, e) => ApplyChecks();
            Controls.Add(clbColumns);
            Controls.Add(btnOk);
            AcceptButton = btnOk;
        }

        private void ApplyChecks()
        {
            for (int i = 0; i < columns.Count; i++)
                columns[i].visible = clbColumns.GetItemChecked(i);
        }

        /// <summary>
        /// Shows the form for the grid's columns and, when accepted, shows and hides them as
        /// ticked. Returns the columns with their visibility (as it was when cancelled); null
        /// without a grid.
        /// </summary>
        public static List<DbDgvColumn> ShowHideColumns(DataGridView dgv, string configName)
        {
            if (dgv == null)
                return null;
            var list = dgv.Columns.Cast<DataGridViewColumn>()
                .Select(c => new DbDgvColumn { columnname = c.Name, headertext = c.HeaderText, visible = c.Visible })
                .ToList();
            var form = new DgvColumnsForm(list, configName);
            if (GUIsHelper.ShowDialogFormMainAndDispose(form, dgv) == DialogResult.OK)
            {
                foreach (var col in list)
                    dgv.Columns[col.columnname].Visible = col.visible;
            }
            return list;
        }
    }
}
