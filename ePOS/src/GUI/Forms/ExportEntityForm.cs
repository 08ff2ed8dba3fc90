/*
 * Small dialog whose one action writes grid rows to a CSV file the user names. ExportCsv asks for
 * the path and writes the text built by the static ToCsv as UTF-8. It then closes with OK.
 * Cancelling the save dialog leaves this dialog open, and a failure is traced and shown in a
 * message box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using StandardPure;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Export of an admin grid: the visible columns of the selected rows (all rows when none is
	/// selected) to a CSV file the user picks. The id column tells which rows are entities.
	/// </summary>
	internal class ExportEntityForm : DialogForm
	{
		readonly DataGridView dgv;
		readonly DataGridViewColumn idColumn;
		readonly string tableName;

		public ExportEntityForm(DataGridView dgv, DataGridViewColumn idColumn, string configSuffix, string tableName)
			: base("Print / Export - " + (configSuffix ?? tableName), new Size(420, 90))
		{
			this.dgv = dgv;
			this.idColumn = idColumn;
			// The suggested file name falls back to configSuffix when no table name is given.
			this.tableName = tableName ?? configSuffix;

			var btnCsv = new Button { Name = "btnCsv", Text = "Export to CSV...", Size = new Size(200, 60), Location = new Point(8, 15) };
			btnCsv.Click += (s, e) => ExportCsv();
			var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Size = new Size(190, 60), Location = new Point(220, 15), DialogResult = DialogResult.Cancel };
			Controls.Add(btnCsv);
			Controls.Add(btnCancel);
			CancelButton = btnCancel;
		}

		void ExportCsv()
		{
			try
			{
				using (var sfd = new SaveFileDialog { Filter = "CSV (*.csv)|*.csv", FileName = tableName + ".csv" })
				{
					if (sfd.ShowDialog(this) != DialogResult.OK) return;
					File.WriteAllText(sfd.FileName, ToCsv(dgv, idColumn), Encoding.UTF8);
				}
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex);
				MessageBox.Show(ex.Message, "Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		public static string ToCsv(DataGridView dgv, DataGridViewColumn idColumn)
		{
			// Visible non-image columns in on-screen order, so the file matches what the user
			// sees.
			var cols = dgv.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible && !(c is DataGridViewImageColumn)).OrderBy(c => c.DisplayIndex).ToList();
			// Selected rows are sorted by index so they come out in grid order rather than
			// selection order.
			IEnumerable<DataGridViewRow> rows = dgv.SelectedRows.Count > 0 ? dgv.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index) : dgv.Rows.Cast<DataGridViewRow>();
			var sb = new StringBuilder();
			sb.AppendLine(string.Join(";", cols.Select(c => Csv(c.HeaderText))));
			// Only rows whose id cell holds a Guid are written, so rows without an entity, such as
			// the empty new row, are skipped.
			foreach (var row in rows.Where(r => r.Cells[idColumn.Name].Value is Guid))
				sb.AppendLine(string.Join(";", cols.Select(c => Csv(row.Cells[c.Name].FormattedValue?.ToString()))));
			return sb.ToString();
		}

		/// <summary>
		/// Every field is quoted and inner quotes are doubled: a"b becomes "a""b". This keeps
		/// semicolons inside values from splitting the field.
		/// </summary>
		static string Csv(string s) => "\"" + (s ?? "").Replace("\"", "\"\"") + "\"";
	}
}
