namespace ePOS
{
	partial class FormService
	{
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// The window: a Logs tab (the log list with clear, auto-scroll and the rows a repeated log
		/// merges over), a Service tab (host, IPs, database, connection test, activate/deactivate),
		/// an Update tab, the status bar, the tray icon with its menu, the clock and the reload timer.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
			this.tabMain = new Krypton.Navigator.KryptonNavigator();
			this.kryptonPage1 = new Krypton.Navigator.KryptonPage();
			this.kryptonPanel5 = new Krypton.Toolkit.KryptonPanel();
			this.lbLogs = new Krypton.Toolkit.KryptonListBox();
			this.kryptonPanel4 = new Krypton.Toolkit.KryptonPanel();
			this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
			this.btnClearLogs = new Krypton.Toolkit.KryptonButton();
			this.bAutoScroll = new Krypton.Toolkit.KryptonCheckBox();
			this.kryptonLabel1 = new Krypton.Toolkit.KryptonLabel();
			this.tbUpdateLastRows = new GUIs.Keyboard.NumericTextBoxKB();
			this.kryptonPage2 = new Krypton.Navigator.KryptonPage();
			this.kryptonPanel2 = new Krypton.Toolkit.KryptonPanel();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.lHostname = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.lLocalIPs = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lRemoteConnString = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.btnRemoteTest = new Krypton.Toolkit.KryptonButton();
			this.pbRemoteTest = new System.Windows.Forms.PictureBox();
			this.lRemoteInfo = new System.Windows.Forms.Label();
			this.lAD = new System.Windows.Forms.Label();
			this.tableAD = new System.Windows.Forms.TableLayoutPanel();
			this.btnActivateService = new Krypton.Toolkit.KryptonButton();
			this.btnDeactivateService = new Krypton.Toolkit.KryptonButton();
			this.lRemember = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.lWarnService = new System.Windows.Forms.Label();
			this.kryptonPage3 = new Krypton.Navigator.KryptonPage();
			this.kryptonPanel3 = new Krypton.Toolkit.KryptonPanel();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.autoUpdatePanel1 = new ePOS.GUI.Controls.Update.AutoUpdatePanel();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.tsVersion = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsDatabase = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsWcf = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsClock = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsError = new System.Windows.Forms.ToolStripStatusLabel();
			this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.cmsNotifyIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmiCloseApp = new System.Windows.Forms.ToolStripMenuItem();
			this.timerClock = new System.Windows.Forms.Timer(this.components);
			this.timerReloadAll = new System.Windows.Forms.Timer(this.components);
			this.kryptonPanel1.SuspendLayout();
			this.tabMain.SuspendLayout();
			this.kryptonPage1.SuspendLayout();
			this.kryptonPage2.SuspendLayout();
			this.kryptonPage3.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.tableAD.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.cmsNotifyIcon.SuspendLayout();
			this.SuspendLayout();
			// 
			// kryptonPanel1
			// 
			this.kryptonPanel1.Controls.Add(this.tabMain);
			this.kryptonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.kryptonPanel1.Name = "kryptonPanel1";
			// 
			// tabMain
			// 
			this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabMain.Name = "tabMain";
			this.tabMain.Pages.AddRange(new Krypton.Navigator.KryptonPage[] {
			this.kryptonPage1,
			this.kryptonPage2,
			this.kryptonPage3});
			// 
			// kryptonPage1
			// 
			this.kryptonPage1.Controls.Add(this.kryptonPanel5);
			this.kryptonPage1.Controls.Add(this.kryptonPanel4);
			this.kryptonPage1.Name = "kryptonPage1";
			this.kryptonPage1.Text = "Logs";
			// 
			// kryptonPanel5
			// 
			this.kryptonPanel5.Controls.Add(this.lbLogs);
			this.kryptonPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.kryptonPanel5.Name = "kryptonPanel5";
			// 
			// lbLogs
			// 
			this.lbLogs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbLogs.Name = "lbLogs";
			// 
			// kryptonPanel4
			// 
			this.kryptonPanel4.Controls.Add(this.tableLayoutPanel4);
			this.kryptonPanel4.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.kryptonPanel4.Name = "kryptonPanel4";
			this.kryptonPanel4.Size = new System.Drawing.Size(800, 40);
			// 
			// tableLayoutPanel4
			// 
			this.tableLayoutPanel4.ColumnCount = 5;
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanel4.Controls.Add(this.btnClearLogs, 0, 0);
			this.tableLayoutPanel4.Controls.Add(this.bAutoScroll, 1, 0);
			this.tableLayoutPanel4.Controls.Add(this.kryptonLabel1, 3, 0);
			this.tableLayoutPanel4.Controls.Add(this.tbUpdateLastRows, 4, 0);
			this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			this.tableLayoutPanel4.RowCount = 1;
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			// 
			// btnClearLogs
			// 
			this.btnClearLogs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnClearLogs.Name = "btnClearLogs";
			this.btnClearLogs.Values.Text = "Clear logs";
			this.btnClearLogs.Click += new System.EventHandler(this.btnClearLogs_Click);
			// 
			// bAutoScroll
			// 
			this.bAutoScroll.Checked = true;
			this.bAutoScroll.Dock = System.Windows.Forms.DockStyle.Fill;
			this.bAutoScroll.Name = "bAutoScroll";
			this.bAutoScroll.Text = "Auto scroll";
			// 
			// kryptonLabel1
			// 
			this.kryptonLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.kryptonLabel1.Name = "kryptonLabel1";
			this.kryptonLabel1.Text = "Merge a repeated log over rows:";
			// 
			// tbUpdateLastRows
			// 
			this.tbUpdateLastRows.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbUpdateLastRows.Name = "tbUpdateLastRows";
			this.tbUpdateLastRows.Text = "3";
			// 
			// kryptonPage2
			// 
			this.kryptonPage2.Controls.Add(this.kryptonPanel2);
			this.kryptonPage2.Name = "kryptonPage2";
			this.kryptonPage2.Text = "Service";
			// 
			// kryptonPanel2
			// 
			this.kryptonPanel2.Controls.Add(this.tableLayoutPanel1);
			this.kryptonPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.kryptonPanel2.Name = "kryptonPanel2";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.lHostname, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.label4, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.lLocalIPs, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.label2, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.lRemoteConnString, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.label3, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.lAD, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.tableAD, 1, 4);
			this.tableLayoutPanel1.Controls.Add(this.label5, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.lWarnService, 1, 5);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 7;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.Name = "label1";
			this.label1.Text = "Hostname:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lHostname
			// 
			this.lHostname.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lHostname.Name = "lHostname";
			this.lHostname.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label4.Name = "label4";
			this.label4.Text = "Local IPs:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lLocalIPs
			// 
			this.lLocalIPs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lLocalIPs.Name = "lLocalIPs";
			this.lLocalIPs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label2.Name = "label2";
			this.label2.Text = "Database:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lRemoteConnString
			// 
			this.lRemoteConnString.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lRemoteConnString.Name = "lRemoteConnString";
			this.lRemoteConnString.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label3.Name = "label3";
			this.label3.Text = "Connection:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 3;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Controls.Add(this.btnRemoteTest, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.pbRemoteTest, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.lRemoteInfo, 2, 0);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 1;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			// 
			// btnRemoteTest
			// 
			this.btnRemoteTest.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnRemoteTest.Name = "btnRemoteTest";
			this.btnRemoteTest.Values.Text = "Test connection";
			this.btnRemoteTest.Click += new System.EventHandler(this.btnRemoteTest_Click);
			// 
			// pbRemoteTest
			// 
			this.pbRemoteTest.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pbRemoteTest.Name = "pbRemoteTest";
			this.pbRemoteTest.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pbRemoteTest.TabStop = false;
			// 
			// lRemoteInfo
			// 
			this.lRemoteInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lRemoteInfo.Name = "lRemoteInfo";
			this.lRemoteInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lAD
			// 
			this.lAD.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lAD.Name = "lAD";
			this.lAD.Text = "Service:";
			this.lAD.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tableAD
			// 
			this.tableAD.ColumnCount = 2;
			this.tableAD.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
			this.tableAD.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableAD.Controls.Add(this.btnActivateService, 0, 0);
			this.tableAD.Controls.Add(this.btnDeactivateService, 0, 1);
			this.tableAD.Controls.Add(this.lRemember, 1, 0);
			this.tableAD.SetRowSpan(this.lRemember, 2);
			this.tableAD.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableAD.Name = "tableAD";
			this.tableAD.RowCount = 2;
			this.tableAD.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableAD.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			// 
			// btnActivateService
			// 
			this.btnActivateService.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnActivateService.Name = "btnActivateService";
			this.btnActivateService.Values.Text = "Activate";
			this.btnActivateService.Click += new System.EventHandler(this.btnActivateService_Click);
			// 
			// btnDeactivateService
			// 
			this.btnDeactivateService.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnDeactivateService.Enabled = false;
			this.btnDeactivateService.Name = "btnDeactivateService";
			this.btnDeactivateService.Values.Text = "Deactivate";
			this.btnDeactivateService.Click += new System.EventHandler(this.btnDeactivateService_Click);
			// 
			// lRemember
			// 
			this.lRemember.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lRemember.Name = "lRemember";
			this.lRemember.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label5.Name = "label5";
			this.label5.Text = "Warning:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lWarnService
			// 
			this.lWarnService.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lWarnService.ForeColor = System.Drawing.Color.Red;
			this.lWarnService.Name = "lWarnService";
			this.lWarnService.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lWarnService.Visible = false;
			// 
			// kryptonPage3
			// 
			this.kryptonPage3.Controls.Add(this.kryptonPanel3);
			this.kryptonPage3.Name = "kryptonPage3";
			this.kryptonPage3.Text = "Update";
			// 
			// kryptonPanel3
			// 
			this.kryptonPanel3.Controls.Add(this.tableLayoutPanel3);
			this.kryptonPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.kryptonPanel3.Name = "kryptonPanel3";
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.ColumnCount = 1;
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel3.Controls.Add(this.autoUpdatePanel1, 0, 0);
			this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 2;
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 120F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			// 
			// autoUpdatePanel1
			// 
			this.autoUpdatePanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.autoUpdatePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.autoUpdatePanel1.Name = "autoUpdatePanel1";
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsVersion,
			this.tsDatabase,
			this.tsWcf,
			this.tsClock,
			this.tsError});
			this.statusStrip.Name = "statusStrip";
			// 
			// tsVersion
			// 
			this.tsVersion.Name = "tsVersion";
			// 
			// tsDatabase
			// 
			this.tsDatabase.Name = "tsDatabase";
			// 
			// tsWcf
			// 
			this.tsWcf.Name = "tsWcf";
			// 
			// tsClock
			// 
			this.tsClock.Name = "tsClock";
			// 
			// tsError
			// 
			this.tsError.ForeColor = System.Drawing.Color.Red;
			this.tsError.Name = "tsError";
			this.tsError.Visible = false;
			// 
			// notifyIcon
			// 
			this.notifyIcon.ContextMenuStrip = this.cmsNotifyIcon;
			this.notifyIcon.Visible = true;
			this.notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseDoubleClick);
			// 
			// cmsNotifyIcon
			// 
			this.cmsNotifyIcon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsmiCloseApp});
			this.cmsNotifyIcon.Name = "cmsNotifyIcon";
			// 
			// tsmiCloseApp
			// 
			this.tsmiCloseApp.Name = "tsmiCloseApp";
			this.tsmiCloseApp.Text = "Close";
			this.tsmiCloseApp.Click += new System.EventHandler(this.tsmiCloseApp_Click);
			// 
			// timerClock
			// 
			this.timerClock.Interval = 1000;
			this.timerClock.Tick += new System.EventHandler(this.timerClock_Tick);
			// 
			// timerReloadAll
			// 
			this.timerReloadAll.Interval = 10000;
			this.timerReloadAll.Tick += new System.EventHandler(this.timerReloadAll_Tick);
			// 
			// FormService
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.Controls.Add(this.kryptonPanel1);
			this.Controls.Add(this.statusStrip);
			this.Name = "FormService";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.Resize += new System.EventHandler(this.FormService_Resize);
			this.kryptonPanel1.ResumeLayout(false);
			this.tabMain.ResumeLayout(false);
			this.kryptonPage1.ResumeLayout(false);
			this.kryptonPage2.ResumeLayout(false);
			this.kryptonPage3.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableAD.ResumeLayout(false);
			this.tableLayoutPanel4.ResumeLayout(false);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.cmsNotifyIcon.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
