/*
 * Shows the running version and the state of the latest downloaded update, with an install button
 * that is enabled only when the download is ready to install. The constructor fills both labels
 * once and then subscribes to the static MainHelper.AutoUpdateChanged event. Each event re-reads
 * the downloaded version on the UI thread. Dispose unsubscribes so the static event stops holding
 * and refreshing this panel.
 */
using System;
using System.Windows.Forms;
using ePOS.GUI.MainPanels;
using GUIs;
using StandardPure;
using StandardUtilities;
using Utilities;

namespace ePOS.GUI.Controls.Update
{
	/// <summary>
	/// Auto update: the running version, the state of the latest download (MainHelper reports it)
	/// and the button that installs a downloaded newer version.
	/// </summary>
	public class AutoUpdatePanel : UserControl
	{
		private TableLayoutPanel tableLayoutPanel;
		private Label lVersion;
		private Label lStatus;
		private Krypton.Toolkit.KryptonButton btnInstall;

		public AutoUpdatePanel()
		{
			InitializeComponent();
			lVersion.Text = "Version " + VersionHelper.AppVersionStringV;
			// Passing null makes the status line show the downloaded version, or that none is
			// downloaded.
			RefreshDownloaded(null);
			MainHelper.AutoUpdateChanged += MainHelper_AutoUpdateChanged;
		}

		protected override void Dispose(bool disposing)
		{
			// The event is static, so without this the disposed panel would stay referenced and
			// keep being refreshed.
			if (disposing)
				MainHelper.AutoUpdateChanged -= MainHelper_AutoUpdateChanged;
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.tableLayoutPanel = new TableLayoutPanel();
			this.lVersion = new Label();
			this.lStatus = new Label();
			this.btnInstall = new Krypton.Toolkit.KryptonButton();
			this.tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			this.tableLayoutPanel.ColumnCount = 2;
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
			this.tableLayoutPanel.Controls.Add(this.lVersion, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.lStatus, 0, 1);
			this.tableLayoutPanel.Controls.Add(this.btnInstall, 1, 0);
			this.tableLayoutPanel.SetRowSpan(this.btnInstall, 2);
			this.tableLayoutPanel.Dock = DockStyle.Fill;
			this.tableLayoutPanel.RowCount = 2;
			this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			this.lVersion.Dock = DockStyle.Fill;
			this.lVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lStatus.Dock = DockStyle.Fill;
			this.lStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnInstall.Dock = DockStyle.Fill;
			this.btnInstall.Enabled = false;
			this.btnInstall.Values.Text = "Install update";
			this.btnInstall.Click += new EventHandler(this.btnInstall_Click);
			this.Controls.Add(this.tableLayoutPanel);
			this.Size = new System.Drawing.Size(400, 80);
			this.tableLayoutPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>Shows the given state, or the downloaded version, and enables the install when it is newer.</summary>
		private void RefreshDownloaded(string status)
		{
			Version version = UpdateHelper.GetDownloadedVersion(ArgsHelper.IsMode_Service, out _, out bool readyToInstall);
			// A status text from the event takes the place of the version text. The version is
			// still read either way, so the button follows the download state.
			lStatus.Text = status ?? (version != null ? "Downloaded v" + version.Version2String(false, false) : "No update downloaded");
			btnInstall.Enabled = readyToInstall;
		}

		private void MainHelper_AutoUpdateChanged(object sender, MainHelper.AutoUpdate_Args e)
		{
			// The refresh is posted through BeginInvokeIfRequired. An event without arguments
			// counts as no status.
			this.BeginInvokeIfRequired(() => RefreshDownloaded(e?.status));
		}

		private void btnInstall_Click(object sender, EventArgs e)
		{
			try
			{
				MainHelper.InstallNewVersionIfDownloaded(ArgsHelper.IsMode_Service);
			}
			catch (Exception ex)
			{
				ex.Ex(typeof(AutoUpdatePanel));
			}
		}
	}
}
