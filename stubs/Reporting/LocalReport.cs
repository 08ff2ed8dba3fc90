// Stand-in for Microsoft.Reporting.WinForms.LocalReport (the local report renderer). It does not read
// the .rdlc layout: Render writes each data source the report was given as a plain text table.
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Microsoft.Reporting.WinForms
{
	public class LocalReport
	{
		public bool EnableExternalImages { get; set; }
		public bool EnableHyperlinks { get; set; }
		public string ReportEmbeddedResource { get; set; }
		public string DisplayName { get; set; }
		public ReportDataSourceCollection DataSources { get; } = new ReportDataSourceCollection();

		/// <summary>
		/// Every format gives the same UTF-8 text: the display name, then per data source its name,
		/// a header of the row type's public properties and one tab-separated line per row.
		/// </summary>
		public byte[] Render(string format)
		{
			var sb = new StringBuilder();
			sb.AppendLine(DisplayName);
			foreach (var ds in DataSources)
			{
				sb.AppendLine().AppendLine(ds.Name);
				var rows = (ds.Value as IEnumerable)?.Cast<object>().Where(r => r != null).ToList();
				if (rows == null || rows.Count == 0) continue;
				var props = rows[0].GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0).ToList();
				sb.AppendLine(string.Join("\t", props.Select(p => p.Name)));
				foreach (var row in rows)
					sb.AppendLine(string.Join("\t", props.Select(p => { try { return p.GetValue(row)?.ToString(); } catch { return null; } })));
			}
			return Encoding.UTF8.GetBytes(sb.ToString());
		}
	}

	public class ReportDataSource
	{
		public ReportDataSource(string name, object dataSourceValue)
		{
			Name = name;
			Value = dataSourceValue;
		}

		public string Name { get; set; }
		public object Value { get; set; }
	}

	public sealed class ReportDataSourceCollection : Collection<ReportDataSource> { }
}
