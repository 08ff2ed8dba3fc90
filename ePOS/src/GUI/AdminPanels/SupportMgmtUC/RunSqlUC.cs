/*
 * Runs a typed SQL statement against the connection string of the current configuration profile
 * and shows every returned value as plain text. Activate copies that connection string into the
 * read-only connection box, and the run handler opens its connection from that box, so results
 * come from whatever profile was current when Activate last ran. The same read-only output box
 * gets either the results or the text of any exception.
 */
using StandardUtilities;
using System;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    partial class RunSqlUC : VS.VSRunSqlUC
    {
        public RunSqlUC() :
            base()
        {
            InitializeComponent();
            this.Text = "Run SQL";
            this.Dock = DockStyle.Fill;
        }

        public override string SecProfileAppSettsName { get { return "secpro_bo_supportsettings"; } }

        public override bool Activate()
        {
            // Refreshing the box here means a profile change takes effect the next time the panel
            // is activated, because the run handler reads only this text.
            tbConnString.Text = AppHelper.CurrentConfigProfile_ConnString;
            return base.Activate();
        }

        private void btnClearSql_Click(object sender, EventArgs e)
        {
            tbSql.Text = null;
            tbOutput.Text = null;
        }

        private void btnRunSql_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing first means a run that returns early on blank SQL leaves an empty
                // output box rather than the previous run's results.
                tbOutput.Text = null;

                string sql = tbSql.Text;
                if (StandardPure.StrHelper.IsNOE(sql)) return;

                var sb = new System.Text.StringBuilder();
                // A PostgreSQL profile runs the query through Npgsql, a SQL Server one through SqlClient.
                using (System.Data.Common.DbConnection c = SqlHelper.IsPostgreSql(tbConnString.Text) ? new Npgsql.NpgsqlConnection(tbConnString.Text) : (System.Data.Common.DbConnection)SqlHelper.CreateValidatedSqlConnection(tbConnString.Text))
                {
                    c.Open();
                    using (System.Data.Common.DbCommand cmd = c.CreateCommand())
                    {
                        cmd.CommandText = sql;
                        using (System.Data.Common.DbDataReader reader = cmd.ExecuteReader())
                        {
                            // The do/while reads the first result set before calling NextResult,
                            // so every result set of a multi-statement batch is appended in order.
                            do
                            {
                                // Column count is read once per result set because each set can
                                // have a different width.
                                int fieldCount = reader.FieldCount;
                                while (reader.Read())
                                {
                                    for (int i = 0; i < fieldCount; i++)
                                    {
                                        sb.Append(reader.GetValue(i));
                                        sb.AppendLine();
                                    }
                                }
                            }
                            while (reader.NextResult());
                        }
                    }
                    c.Close();
                }
                // The text box is filled only after the whole read finishes, so a failure partway
                // through shows the exception alone, not partial rows.
                tbOutput.Text = sb.ToString();
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(RunSqlUC));
                tbOutput.Text = ex.ToString();
            }
        }
    }
}
