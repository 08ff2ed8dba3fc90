/*
 * Lets the user choose which columns of a grid are shown, and keeps that choice per configName.
 * ConfigColumns reads the grid's columns into DbDgvColumn objects and opens the form over that
 * same list; on OK the form writes the ticks back into those objects, which are then applied to
 * the grid and stored as JSON. ShowHideColumns applies the stored choice without opening a dialog.
 * Errors while loading or saving are traced and do not reach the caller.
 */
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using System;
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
            // Items are added in the same order as columns, so list box index i matches
            // columns[i]; ApplyChecks depends on this.
            foreach (var col in columns)
                clbColumns.Items.Add(col.headertext ?? col.columnname, col.visible);
            var btnOk = new Button { Name = "btnOk", Text = "OK", Dock = DockStyle.Bottom, Height = 44, DialogResult = DialogResult.OK };
            // Enter reaches this handler too, through AcceptButton. Closing the form any other way
            // leaves the column objects unchanged.
            btnOk.Click += (s, e) => ApplyChecks();
            Controls.Add(clbColumns);
            Controls.Add(btnOk);
            AcceptButton = btnOk;
        }

        private void ApplyChecks()
        {
            // Writes into the caller's objects rather than copies, so ConfigColumns sees the ticks
            // in its own list once the dialog returns.
            for (int i = 0; i < columns.Count; i++)
                columns[i].visible = clbColumns.GetItemChecked(i);
        }

        /// <summary>
        /// The grid's columns with their visibility, after applying the visibility saved under
        /// configName (for the signed-in user, else for all); shows no dialog. Null without a grid.
        /// </summary>
        public static List<DbDgvColumn> ShowHideColumns(DataGridView dgv, string configName)
        {
            if (dgv == null)
                return null;
            var saved = LoadColumns(configName);
            if (saved != null)
            {
                // Saved entries with no name, or naming a column the grid no longer has, are
                // skipped. Grid columns missing from the saved list keep their current visibility.
                foreach (var col in saved.Where(c => c.columnname != null && dgv.Columns.Contains(c.columnname)))
                    dgv.Columns[col.columnname].Visible = col.visible;
            }
            return GetColumns(dgv);
        }

        /// <summary>
        /// Shows the form for the grid's columns and, when accepted, shows and hides them as
        /// ticked and saves the choice under configName. Returns the columns with their
        /// visibility; null when cancelled or without a grid.
        /// </summary>
        public static List<DbDgvColumn> ConfigColumns(DataGridView dgv, string configName)
        {
            if (dgv == null)
                return null;
            var list = GetColumns(dgv);
            var form = new DgvColumnsForm(list, configName);
            if (GUIsHelper.ShowDialogFormMainAndDispose(form, dgv) != DialogResult.OK)
                return null;
            // These are the objects ApplyChecks updated, so the grid now matches the ticks.
            foreach (var col in list)
                dgv.Columns[col.columnname].Visible = col.visible;
            SaveColumns(configName, list);
            return list;
        }

        private static List<DbDgvColumn> GetColumns(DataGridView dgv)
        {
            return dgv.Columns.Cast<DataGridViewColumn>()
                .Select(c => new DbDgvColumn { columnname = c.Name, headertext = c.HeaderText, visible = c.Visible })
                .ToList();
        }

        private static string SettingName(string configName)
        {
            // For example, "Orders" and "ORDERS" both map to "dgvcolumns_orders" and share one
            // setting. A null or empty configName gives null, and SaveColumns then stores nothing.
            return string.IsNullOrEmpty(configName) ? null : "dgvcolumns_" + configName.ToLowerInvariant();
        }

        private static List<DbDgvColumn> LoadColumns(string configName)
        {
            try
            {
                var json = AppSetts.GetCachedStr(SettingName(configName), null, null, null, DbVars.user);
                // A missing or empty setting returns null, so ShowHideColumns leaves the grid as
                // it is.
                return string.IsNullOrEmpty(json) ? null : json.DeserializeFromJson<List<DbDgvColumn>>();
            }
            catch (Exception ex)
            {
                // A failed read or parse counts as "nothing saved".
                TraceHelper.Ex(ex, typeof(DgvColumnsForm), false);
                return null;
            }
        }

        private static void SaveColumns(string configName, List<DbDgvColumn> columns)
        {
            try
            {
                var name = SettingName(configName);
                // Only the column name and visibility are stored, because the header text is read
                // from the grid again each time.
                if (name != null)
                    AppSetts.SetStr(null, name, columns.Select(c => new DbDgvColumn { columnname = c.columnname, visible = c.visible }).ToList().SerializeToJson(), u: DbVars.user);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DgvColumnsForm), false);
            }
        }
    }
}
