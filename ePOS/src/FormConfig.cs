using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using StandardDataDb;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;

namespace ePOS
{
	/// <summary>
	/// The configuration window (mode 'config'): the default profile of the config file first, then
	/// the profiles of config_profiles.xml; add, delete, test, create the database of the chosen
	/// profile, and save.
	/// </summary>
	public partial class FormConfig : Form
	{
		private readonly BindingList<ConfigProfiles> profiles;

		private ConfigProfiles CurrentProfile => gridProfiles.CurrentRow?.DataBoundItem as ConfigProfiles;

		public FormConfig()
		{
			InitializeComponent();
			ConfigHelper.Initialize(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
			this.Text = AppHelper.APPNAME_FORMTEXT;
			profiles = new BindingList<ConfigProfiles>(new[] { AppHelper.CurrentCfgProfile }.Concat(ConfigHelper.GetConfigProfiles() ?? Enumerable.Empty<ConfigProfiles>()).ToList());
			gridProfiles.DataSource = profiles;
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			profiles.Add(new ConfigProfiles());
			gridProfiles.CurrentCell = gridProfiles.Rows[profiles.Count - 1].Cells[0];
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			if (CurrentProfile?.IsDefault == false)
				profiles.Remove(CurrentProfile);
		}

		private async void btnTest_Click(object sender, EventArgs e)
		{
			try
			{
				await TestConnectionAsync(CurrentProfile.connstring, this, btnTest, pbTest, lInfo);
			}
			catch (Exception ex)
			{
				ex.Ex(GetType());
			}
		}

		/// <summary>Makes the database that the chosen profile's connection string names, with the install script.</summary>
		private void btnCreateDb_Click(object sender, EventArgs e)
		{
			string error;
			using (var s = typeof(DbFactory).Assembly.GetManifestResourceStream("StandardDataDb.Sql.install_postgresql.sql"))
				error = DbSupport.CreateDatabase(CurrentProfile.connstring, new StreamReader(s).ReadToEnd());
			lInfo.Text = error == null ? "Database created" : "Create database failed: " + error;
		}

		/// <summary>The first row goes to the config file, the others to config_profiles.xml.</summary>
		private void btnSave_Click(object sender, EventArgs e)
		{
			ConfigHelper.CfgFile_ConnectionString = profiles[0].connstring;
			ConfigHelper.CfgFile_CRNR = profiles[0].crnr;
			lInfo.Text = ConfigHelper.SaveConfigProfiles(profiles.Skip(1).ToList()) ? "Saved" : "Save failed";
		}

		/// <summary>
		/// Tests a connection string off the UI thread: the button is disabled meanwhile, and the
		/// picture and the label show the result. Returns whether the database could be reached.
		/// </summary>
		public static async Task<bool> TestConnectionAsync(string connectionString, Form owner, Krypton.Toolkit.KryptonButton btnTest, PictureBox pbTest, Label lInfo)
		{
			btnTest.Enabled = false;
			owner.Cursor = Cursors.WaitCursor;
			pbTest.Image = null;
			lInfo.Text = "Testing connection...";
			try
			{
				string error = await Task.Run(() => CfgFactory.CheckConnection(connectionString));
				pbTest.Image = error == null ? Properties.Resources.check_white32 : Properties.Resources.cross_white32;
				lInfo.Text = error == null ? "Connection succeeded" : "Connection failed: " + error;
				return error == null;
			}
			finally
			{
				owner.Cursor = Cursors.Default;
				btnTest.Enabled = true;
			}
		}
	}
}
