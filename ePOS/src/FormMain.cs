using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ePOS.GUI.Controls.Restaurant;
using ePOS.GUI.Forms;
using ePOS.GUI.MainPanels.Admin;
using ePOS.GUI.MainPanels.Customer;
using ePOS.GUI.MainPanels.Kitchen;
using ePOS.GUI.MainPanels.Order;
using ePOS.GUI.MainPanels.Restaurant;
using ePOS.GUI.MainPanels.Settle;
using ePOS.GUI.MainPanels.Split;
using ePOS.GUI.MainPanels.Transfer;
using GUIs;
using GUIs.Manager;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;

namespace ePOS
{
	/// <summary>
	/// The terminal's main form (restaurant, kds, ods, admin and config modes): it chooses the
	/// config profile, connects to its database and shows the main panel of the mode; the panels
	/// switch to each other through ActivateMain.
	/// </summary>
	public partial class FormMain : MainForm
	{
		public static FormMain me;

		public StatusStrip statusStrip;
		private ToolStripStatusLabel tsDatabase;
		private ToolStripStatusLabel tsUser;
		private ToolStripStatusLabel tsClock;
		private ToolStripStatusLabel tsError;
		private Timer timerPing;

		// ----------------------- MAIN PANELS --------------------------------- //
		// The main panels, all made at the start before any is shown (each one's constructor clears
		// GuiVars.CurrentMainPanel).
		internal RestaurantUC ucRestaurant { get; private set; }
		internal OrderUC ucOrder { get; private set; }
		internal SettleUC ucSettle { get; private set; }
		internal SplitUC ucSplit { get; private set; }
		internal TransferUC ucTransfer { get; private set; }
		internal KdsUC ucKds { get; private set; }
		internal OdsUC ucOds { get; private set; }
		internal AdminUC ucAdmin { get; private set; }

		/// <summary>The panel each mode starts with.</summary>
		private MainUserControl WelcomePanel()
		{
			switch (ArgsHelper.ApplicationMode)
			{
				case ArgsHelper.AppMode.kds: return ucKds;
				case ArgsHelper.AppMode.ods: return ucOds;
				case ArgsHelper.AppMode.admin: case ArgsHelper.AppMode.config: return ucAdmin;
				default: return ucRestaurant;
			}
		}

		public virtual Image EPOS_LOGO => Properties.Resources.logo;
		public virtual string EPOS_CONTACT_WWW => null;
		public virtual string EPOS_CONTACT_TEL => null;
		public virtual string EPOS_CONTACT_FAX => null;
		public virtual string EPOS_CONTACT_EMAIL => null;
		/// <summary>The navigation menus install script (008 Sql/nav_menus_postgresql.sql).</summary>
		public virtual string EPOS_NAV_MENUS_SQL => new System.IO.StreamReader(typeof(DbFactory).Assembly.GetManifestResourceStream("StandardDataDb.Sql.nav_menus_postgresql.sql")).ReadToEnd();

		public FormMain()
		{
			me = this;
			GuiVars.FormMain = this;
			GUIsHelper.Init(this);
			InitializeComponent();
			DbEvents.ReloadDatabase += DbEvents_RefreshCurrents;
			DbEvents.UserLogin += DbEvents_RefreshCurrents;
			DbEvents.UserLogout += DbEvents_RefreshCurrents;
		}

		private void InitializeComponent()
		{
			this.tsDatabase = new ToolStripStatusLabel();
			this.tsUser = new ToolStripStatusLabel();
			this.tsClock = new ToolStripStatusLabel();
			this.tsError = new ToolStripStatusLabel { ForeColor = Color.Red, Visible = false };
			this.statusStrip = new StatusStrip();
			this.statusStrip.Items.AddRange(new ToolStripItem[] { this.tsDatabase, this.tsUser, this.tsClock, this.tsError });
			this.timerPing = new Timer { Interval = 5000 };
			this.timerPing.Tick += new EventHandler(this.timerPing_Tick);
			this.ClientSize = new Size(1024, 768);
			this.Controls.Add(this.statusStrip);
			this.KeyPreview = true;
			this.Name = "FormMain";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = AppHelper.APPNAME_LONG;
			this.FormClosing += new FormClosingEventHandler(this.FormMain_FormClosing);
			this.Load += new EventHandler(this.FormMain_Load);
			// The start skips the panel's focus (IsStartingAppInProgress): the PIN box gets it once shown.
			this.Shown += (s, e) => GuiVars.CurrentMainPanel?.SetFocus();
		}

		private void FormMain_Load(object sender, EventArgs e)
		{
			try
			{
				DbVars.IsStartingAppInProgress = true;
				if (!SelectConfigProfile(this))
				{
					DbVars.IsClosingAppInProgress = true;
					this.Close();
					return;
				}
				this.Text = AppHelper.APPNAME_FORMTEXT;

				RR rr = SwitchDatabase(AppHelper.CurrentCfgProfile);
				if (rr.IsNotOk())
				{
					MessageBox.Show(this, rr.GetText(), AppHelper.APPNAME_LONG, MessageBoxButtons.OK, MessageBoxIcon.Error);
					DbVars.IsClosingAppInProgress = true;
					this.Close();
					return;
				}

				ucRestaurant = new RestaurantUC();
				ucOrder = new OrderUC();
				ucSettle = new SettleUC();
				ucSplit = new SplitUC();
				ucTransfer = new TransferUC();
				ucKds = new KdsUC();
				ucOds = new OdsUC();
				ucAdmin = new AdminUC();

				// The back office opens for a signed-in user only.
				if ((ArgsHelper.ApplicationMode == ArgsHelper.AppMode.admin || ArgsHelper.ApplicationMode == ArgsHelper.AppMode.config) && LoginPopup() != DialogResult.OK)
				{
					DbVars.IsClosingAppInProgress = true;
					this.Close();
					return;
				}

				GuiVars.WelcomeMainPanel = WelcomePanel();
				ActivateMain(GuiVars.WelcomeMainPanel);
				timerPing.Start();
			}
			catch (Exception ex)
			{
				ex.Ex(GetType());
				DbVars.IsClosingAppInProgress = true;
				this.Close();
			}
			finally
			{
				DbVars.IsStartingAppInProgress = false;
			}
		}

		/// <summary>
		/// Reads the config file, then takes the profile named on the command line, or lets the
		/// user choose among the active profiles, or keeps the config file's own profile when there
		/// are none or the start is at log-on (startup). Returns false when no profile was chosen.
		/// </summary>
		public static bool SelectConfigProfile(Form owner)
		{
			if (!ConfigHelper.Initialize(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile))
				return false;

			List<ConfigProfiles> cfgProfiles = ConfigHelper.GetConfigProfiles(null, true);
			if (ArgsHelper.ApplicationConfigProfileName.IsNotNOE())
			{
				ConfigProfiles named = cfgProfiles?.FirstOrDefault(c => c.name == ArgsHelper.ApplicationConfigProfileName);
				if (named == null)
				{
					MessageBox.Show(owner, $"Config profile '{ArgsHelper.ApplicationConfigProfileName}' not found", AppHelper.APPNAME_LONG, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
				AppHelper.CurrentCfgProfile = named;
				return true;
			}
			if (cfgProfiles.IsNOE() || ArgsHelper.IsModeExtra_Startup)
				return true;

			using (var form = new ConfigProfilesForm(new[] { AppHelper.CurrentCfgProfile }.Concat(cfgProfiles).ToList()))
			{
				form.ShowDialog(owner);
				if (form.ResultConfigProfile == null)
					return false;
				AppHelper.CurrentCfgProfile = form.ResultConfigProfile;
				return true;
			}
		}

		/// <summary>
		/// Connects to the profile's database: on success it becomes the current one, the POS
		/// terminal of the profile is started, the caches are reloaded, its licence is checked and
		/// its devices are opened. Returns null on success.
		/// </summary>
		public RR SwitchDatabase(ConfigProfiles cfgProfile)
		{
			try
			{
				if (DbVars.IsLoggedIn)
					DbLogin.Logout(null);
				DbVars.ClearAll(true, true);

				var cfg = new CfgFactory(cfgProfile);
				if (cfg.CheckConnection() != null)
					return new RR($"Unable to connect to database '{cfgProfile.name}':\n{cfg.LastConnectionError}", true);
				if (!cfg.IsDbVersionValid)
					return new RR($"Database version {cfg.DbVersionStringV} does not match {AppHelper.APPNAME} {VersionHelper.AppVersionStringV}", true);
				DbVars.cfg = cfg;
				AppHelper.CurrentCfgProfile = cfgProfile;

				if (!CashRegisters.Startup(null, cfgProfile.crnr ?? -1, false, out _) || DbVars.cashregister == null)
					return new RR("Unable to initialize POS Terminal in database!", true);

				PreloadCaches(true);
				AppSetts.ReloadCache(null, AppSetts.PreCachedListVid, applyPreCache: true);
				PriceLevels.ReloadCache(null, PriceLevels.PreCachedListVid, applyPreCache: true);
				Currencies.ReloadCache(null, Currencies.PreCachedListVid, applyPreCache: true);
				DbVars.CR_LicenseValidationRR = LicenseHelper.VerifyLicense(DbVars.cashregister.License_Base64, true,
					Env.E.CompanyName, Env.E.CompanyTaxID, ClockHelper.Clock, DbVars.cashregister.nr, AppSetts.LicensePOS_SupportedVersion);
				CultureHelper.Init(AppSetts.LanguageChangeCode, Currencies.DefaultSymbol);
				Devices.DeviceManager.Inititalize(this);

				DbEvents.OnReloadDatabase(this, EventArgs.Empty);
				return null;
			}
			catch (Exception ex)
			{
				ex.Ex(GetType());
				return new RR(ex);
			}
		}

		/// <summary>
		/// Loads the lists the panels take over when they activate (ReloadCache with their
		/// PreCachedListVid): all of them with force, else those whose database version moved.
		/// </summary>
		private static void PreloadCaches(bool force)
		{
			AppSetts.ReloadCache(null, force ? null : BaseEntity<AppSetts>.RefreshLastRemoteVid(null), false);
			PriceLevels.ReloadCache(null, force ? null : BaseEntity<PriceLevels>.RefreshLastRemoteVid(null), false);
			Users.ReloadCache(null, force ? null : BaseEntity<Users>.RefreshLastRemoteVid(null), false);
			Currencies.ReloadCache(null, force ? null : BaseEntity<Currencies>.RefreshLastRemoteVid(null), false);
			Menus.ReloadCache(null, force ? null : BaseEntity<Menus>.RefreshLastRemoteVid(null), false);
			Payments.ReloadCache(null, force ? null : BaseEntity<Payments>.RefreshLastRemoteVid(null), false);
			ModifTemplates.ReloadCache(null, force ? null : BaseEntity<ModifTemplates>.RefreshLastRemoteVid(null), false);
			FloorsTab.ReloadCache(null, force ? null : BaseEntity<FlexPanels>.RefreshLastRemoteVid(null));
		}

		/// <summary>Signs a user in on this terminal with the password asked for.</summary>
		public static DialogResult LoginPopup()
		{
			string password = PasswordPopup("Login");
			if (password == null)
				return DialogResult.Cancel;
			var res = DbLogin.Login(password, null, DbVars.cashregister, DbVars.session);
			if (res.IsNotOk())
			{
				GuiVars.SetActiveStatus(res.GetText(), true);
				return DialogResult.No;
			}
			return DialogResult.OK;
		}

		/// <summary>
		/// Whether the current level reaches the action's security weight; when it does not and
		/// showLoginPopup is set, an executive user can sign in for it. The user who passed is
		/// returned, with the security log written when a function number is given.
		/// </summary>
		public static bool ActivateExe(int pro_weight, string pro_name, string actionDescr, bool showLoginPopup, bool showError, bool clearExeLevelAtTheEnd, out Users exeUser, out SecLogs exeUserSecLog, FnNumbers? exeUserSecLogFnNr)
		{
			exeUser = null;
			exeUserSecLog = null;
			try
			{
				if (DbVars.CurrentLevel < pro_weight && showLoginPopup)
				{
					string password = PasswordPopup(actionDescr ?? pro_name);
					string error = password == null ? null : DbLogin.LoginExecutive(password, null, true);
					if (error != null && showError)
						GuiVars.SetActiveStatus(error, true);
				}
				if (DbVars.CurrentLevel < pro_weight)
				{
					if (showError)
						GuiVars.SetActiveStatus($"Access denied: '{pro_name}' required", true);
					return false;
				}
				exeUser = DbVars.ExeUser ?? DbVars.user;
				if (exeUserSecLogFnNr != null)
				{
					exeUserSecLog = new SecLogs(exeUserSecLogFnNr.Value, DbVars.session, DbVars.CurrentClockin, null, exeUser);
					exeUserSecLog.Save(null);
				}
				return true;
			}
			finally
			{
				if (clearExeLevelAtTheEnd)
					DbVars.ClearExeLevel();
			}
		}

		/// <summary>Asks for a password; null when cancelled.</summary>
		private static string PasswordPopup(string caption)
		{
			using (var form = new Form { Text = caption, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(300, 90), MinimizeBox = false, MaximizeBox = false })
			{
				var tbPassword = new TextBox { PasswordChar = '*', Location = new Point(10, 10), Width = 280 };
				var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(130, 50) };
				var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(210, 50) };
				form.Controls.AddRange(new Control[] { tbPassword, btnOk, btnCancel });
				form.AcceptButton = btnOk;
				form.CancelButton = btnCancel;
				return form.ShowDialog(me) == DialogResult.OK ? tbPassword.Text : null;
			}
		}

		/// <summary>Shows the database, user and clock, and the first failed check (connection, database version, end of day, then the cash-register licence); the open end of day is read again unless given.</summary>
		public void RefreshCurrents(Eods eod = null)
		{
			try
			{
				RR rr = DbVars.ValidateCurrent(null, false, eod == null) ?? DbVars.CR_LicenseValidationRR;
				tsError.Text = rr.IsNotOk() ? rr.GetText() : null;
				tsError.Visible = rr.IsNotOk();
				tsDatabase.Text = DbVars.cfg != null ? $"'{DbVars.CurrentCfgSqlInstanceName}' : '{DbVars.CurrentCfgDbName}'" : string.Empty;
				tsUser.Text = DbVars.user?.name;
				tsClock.Text = ClockHelper.Clock.ToString("G");
			}
			catch (Exception ex)
			{
				ex.Ex(GetType());
			}
		}

		public void DbEvents_RefreshCurrents(object sender, EventArgs e)
		{
			this.SafeBeginInvokeIfRequired(() => RefreshCurrents(), true);
		}

		/// <summary>Checks the database connection (with its lost/back events) and refreshes the status bar.</summary>
		public void timerPing_Tick(object sender, EventArgs e)
		{
			try
			{
				DbFactory.ConnectionHandle();
				PreloadCaches(false);
				RefreshCurrents();
			}
			catch (Exception ex)
			{
				ex.Ex(GetType());
			}
		}

		public override DialogResult ExitApp(bool withoutAsking)
		{
			try
			{
				DialogResult rr = withoutAsking ? DialogResult.Yes : MessageBox.Show($"Are you sure you want to close {AppHelper.APPNAME_FORMTEXT}?", "Close " + AppHelper.APPNAME_LONG, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (rr == DialogResult.Yes)
				{
					DbVars.IsClosingAppInProgress = true;
					timerPing.Stop();
					GuiVars.CurrentMainPanel?.Deactivate();
					if (DbVars.IsLoggedIn)
						DbLogin.Logout(null);
					this.Close();
				}
				return rr;
			}
			catch (Exception ex)
			{
				ex.Ex(GetType());
				return DialogResult.Yes;
			}
		}

		private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing && !DbVars.IsClosingAppInProgress && ExitApp(false) != DialogResult.Yes)
				e.Cancel = true;
		}
	}
}
