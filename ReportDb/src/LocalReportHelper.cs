using Microsoft.Reporting.WinForms;

namespace ReportDb
{
    public static class LocalReportHelper
    {
        /// <summary>
        /// Renders the report in the given format ("PDF", "Excel") and returns the file bytes.
        /// </summary>
        public static byte[] ExportTo(this LocalReport lp, string format)
        {
            return lp.Render(format);
        }
    }
}
