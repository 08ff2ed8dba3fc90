namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    partial class NewInstallUC
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewInstallUC));
            kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            btnClearAllSettings = new Krypton.Toolkit.KryptonButton();
            btnClearAllDevices = new Krypton.Toolkit.KryptonButton();
            btnClearAllLicense = new Krypton.Toolkit.KryptonButton();
            btnClearAllTransactions = new Krypton.Toolkit.KryptonButton();
            btnClearAllArticles = new Krypton.Toolkit.KryptonButton();
            btnClearAllUsers = new Krypton.Toolkit.KryptonButton();
            btnClearAllCashRegisters = new Krypton.Toolkit.KryptonButton();
            btnClearMultisite = new Krypton.Toolkit.KryptonButton();
            btnRestoreNavigationMenus = new Krypton.Toolkit.KryptonButton();
            btnRestoreReports = new Krypton.Toolkit.KryptonButton();
            ((System.ComponentModel.ISupportInitialize)kryptonPanel1).BeginInit();
            kryptonPanel1.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
            SuspendLayout();
            // 
            // kryptonPanel1
            // 
            kryptonPanel1.Controls.Add(flowLayoutPanel2);
            resources.ApplyResources(kryptonPanel1, "kryptonPanel1");
            kryptonPanel1.Name = "kryptonPanel1";
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(flowLayoutPanel2, "flowLayoutPanel2");
            flowLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            flowLayoutPanel2.Controls.Add(btnClearAllSettings);
            flowLayoutPanel2.Controls.Add(btnClearAllDevices);
            flowLayoutPanel2.Controls.Add(btnClearAllLicense);
            flowLayoutPanel2.Controls.Add(btnClearAllTransactions);
            flowLayoutPanel2.Controls.Add(btnClearAllArticles);
            flowLayoutPanel2.Controls.Add(btnClearAllUsers);
            flowLayoutPanel2.Controls.Add(btnClearAllCashRegisters);
            flowLayoutPanel2.Controls.Add(btnClearMultisite);
            flowLayoutPanel2.Controls.Add(btnRestoreNavigationMenus);
            flowLayoutPanel2.Controls.Add(btnRestoreReports);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // btnClearAllSettings
            // 
            resources.ApplyResources(btnClearAllSettings, "btnClearAllSettings");
            btnClearAllSettings.Name = "btnClearAllSettings";
            btnClearAllSettings.StateCommon.Border.Color1 = System.Drawing.Color.Orange;
            btnClearAllSettings.StateCommon.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            btnClearAllSettings.StateCommon.Border.Width = 2;
            btnClearAllSettings.StateCommon.Content.LongText.MultiLine = Krypton.Toolkit.InheritBool.True;
            btnClearAllSettings.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            btnClearAllSettings.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            btnClearAllSettings.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Bold);
            btnClearAllSettings.Values.ExtraText = resources.GetString("btnClearAllSettings.Values.ExtraText");
            btnClearAllSettings.Values.Text = resources.GetString("btnClearAllSettings.Values.Text");
            btnClearAllSettings.Click += btnClearAllSettings_Click;
            // 
            // btnClearAllDevices
            // 
            flowLayoutPanel2.SetFlowBreak(btnClearAllDevices, true);
            resources.ApplyResources(btnClearAllDevices, "btnClearAllDevices");
            btnClearAllDevices.Name = "btnClearAllDevices";
            btnClearAllDevices.StateCommon.Border.Color1 = System.Drawing.Color.Orange;
            btnClearAllDevices.StateCommon.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            btnClearAllDevices.StateCommon.Border.Width = 2;
            btnClearAllDevices.StateCommon.Content.LongText.MultiLine = Krypton.Toolkit.InheritBool.True;
            btnClearAllDevices.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            btnClearAllDevices.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            btnClearAllDevices.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Bold);
            btnClearAllDevices.Values.ExtraText = resources.GetString("btnClearAllDevices.Values.ExtraText");
            btnClearAllDevices.Values.Text = resources.GetString("btnClearAllDevices.Values.Text");
            btnClearAllDevices.Click += btnClearAllDevices_Click;
            // 
            // btnClearAllLicense
            // 
            flowLayoutPanel2.SetFlowBreak(btnClearAllLicense, true);
            resources.ApplyResources(btnClearAllLicense, "btnClearAllLicense");
            btnClearAllLicense.Name = "btnClearAllLicense";
            btnClearAllLicense.StateCommon.Border.Color1 = System.Drawing.Color.Peru;
            btnClearAllLicense.StateCommon.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            btnClearAllLicense.StateCommon.Border.Width = 2;
            btnClearAllLicense.StateCommon.Content.LongText.MultiLine = Krypton.Toolkit.InheritBool.True;
            btnClearAllLicense.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            btnClearAllLicense.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            btnClearAllLicense.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Bold);
            btnClearAllLicense.Values.ExtraText = resources.GetString("btnClearAllLicense.Values.ExtraText");
            btnClearAllLicense.Values.Text = resources.GetString("btnClearAllLicense.Values.Text");
            btnClearAllLicense.Click += btnClearAllLicense_Click;
            // 
            // btnClearAllTransactions
            // 
            resources.ApplyResources(btnClearAllTransactions, "btnClearAllTransactions");
            btnClearAllTransactions.Name = "btnClearAllTransactions";
            btnClearAllTransactions.StateCommon.Border.Color1 = System.Drawing.Color.Red;
            btnClearAllTransactions.StateCommon.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            btnClearAllTransactions.StateCommon.Border.Width = 2;
            btnClearAllTransactions.StateCommon.Content.LongText.MultiLine = Krypton.Toolkit.InheritBool.True;
            btnClearAllTransactions.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            btnClearAllTransactions.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            btnClearAllTransactions.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Bold);
            btnClearAllTransactions.Values.ExtraText = resources.GetString("btnClearAllTransactions.Values.ExtraText");
            btnClearAllTransactions.Values.Text = resources.GetString("btnClearAllTransactions.Values.Text");
            btnClearAllTransactions.Click += btnClearAllTransactions_Click;
            // 
            // btnClearAllArticles
            // 
            resources.ApplyResources(btnClearAllArticles, "btnClearAllArticles");
            btnClearAllArticles.Name = "btnClearAllArticles";
            btnClearAllArticles.StateCommon.Border.Color1 = System.Drawing.Color.Red;
            btnClearAllArticles.StateCommon.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            btnClearAllArticles.StateCommon.Border.Width = 2;
            btnClearAllArticles.StateCommon.Content.LongText.MultiLine = Krypton.Toolkit.InheritBool.True;
            btnClearAllArticles.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            btnClearAllArticles.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            btnClearAllArticles.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Bold);
            btnClearAllArticles.Values.ExtraText = resources.GetString("btnClearAllArticles.Values.ExtraText");
            btnClearAllArticles.Values.Text = resources.GetString("btnClearAllArticles.Values.Text");
            btnClearAllArticles.Click += btnClearAllArticles_Click;
            // 
            // btnClearAllUsers
            // 
            resources.ApplyResources(btnClearAllUsers, "btnClearAllUsers");
            btnClearAllUsers.Name = "btnClearAllUsers";
            btnClearAllUsers.StateCommon.Border.Color1 = System.Drawing.Color.Red;
            btnClearAllUsers.StateCommon.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            btnClearAllUsers.StateCommon.Border.Width = 2;
            btnClearAllUsers.StateCommon.Content.LongText.MultiLine = Krypton.Toolkit.InheritBool.True;
            btnClearAllUsers.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            btnClearAllUsers.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            btnClearAllUsers.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Bold);
            btnClearAllUsers.Values.ExtraText = resources.GetString("btnClearAllUsers.Values.ExtraText");
            btnClearAllUsers.Values.Text = resources.GetString("btnClearAllUsers.Values.Text");
            btnClearAllUsers.Click += btnClearAllUsers_Click;
            // 
            // btnClearAllCashRegisters
            // 
            resources.ApplyResources(btnClearAllCashRegisters, "btnClearAllCashRegisters");
            btnClearAllCashRegisters.Name = "btnClearAllCashRegisters";
            btnClearAllCashRegisters.StateCommon.Border.Color1 = System.Drawing.Color.Red;
            btnClearAllCashRegisters.StateCommon.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            btnClearAllCashRegisters.StateCommon.Border.Width = 2;
            btnClearAllCashRegisters.StateCommon.Content.LongText.MultiLine = Krypton.Toolkit.InheritBool.True;
            btnClearAllCashRegisters.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            btnClearAllCashRegisters.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            btnClearAllCashRegisters.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Bold);
            btnClearAllCashRegisters.Values.ExtraText = resources.GetString("btnClearAllCashRegisters.Values.ExtraText");
            btnClearAllCashRegisters.Values.Text = resources.GetString("btnClearAllCashRegisters.Values.Text");
            btnClearAllCashRegisters.Click += btnClearAllCashRegisters_Click;
            // 
            // btnClearMultisite
            // 
            flowLayoutPanel2.SetFlowBreak(btnClearMultisite, true);
            resources.ApplyResources(btnClearMultisite, "btnClearMultisite");
            btnClearMultisite.Name = "btnClearMultisite";
            btnClearMultisite.StateCommon.Border.Color1 = System.Drawing.Color.Red;
            btnClearMultisite.StateCommon.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            btnClearMultisite.StateCommon.Border.Width = 2;
            btnClearMultisite.StateCommon.Content.LongText.MultiLine = Krypton.Toolkit.InheritBool.True;
            btnClearMultisite.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            btnClearMultisite.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            btnClearMultisite.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Bold);
            btnClearMultisite.Values.ExtraText = resources.GetString("btnClearMultisite.Values.ExtraText");
            btnClearMultisite.Values.Text = resources.GetString("btnClearMultisite.Values.Text");
            btnClearMultisite.Click += btnClearMultisite_Click;
            // 
            // btnRestoreNavigationMenus
            // 
            resources.ApplyResources(btnRestoreNavigationMenus, "btnRestoreNavigationMenus");
            btnRestoreNavigationMenus.Name = "btnRestoreNavigationMenus";
            btnRestoreNavigationMenus.StateCommon.Border.Color1 = System.Drawing.Color.Blue;
            btnRestoreNavigationMenus.StateCommon.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            btnRestoreNavigationMenus.StateCommon.Border.Width = 2;
            btnRestoreNavigationMenus.StateCommon.Content.LongText.MultiLine = Krypton.Toolkit.InheritBool.True;
            btnRestoreNavigationMenus.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            btnRestoreNavigationMenus.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            btnRestoreNavigationMenus.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Bold);
            btnRestoreNavigationMenus.Values.ExtraText = resources.GetString("btnRestoreNavigationMenus.Values.ExtraText");
            btnRestoreNavigationMenus.Values.Text = resources.GetString("btnRestoreNavigationMenus.Values.Text");
            btnRestoreNavigationMenus.Click += btnRestoreNavigationMenus_Click;
            // 
            // btnRestoreReports
            // 
            flowLayoutPanel2.SetFlowBreak(btnRestoreReports, true);
            resources.ApplyResources(btnRestoreReports, "btnRestoreReports");
            btnRestoreReports.Name = "btnRestoreReports";
            btnRestoreReports.StateCommon.Border.Color1 = System.Drawing.Color.Blue;
            btnRestoreReports.StateCommon.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            btnRestoreReports.StateCommon.Border.Width = 2;
            btnRestoreReports.StateCommon.Content.LongText.MultiLine = Krypton.Toolkit.InheritBool.True;
            btnRestoreReports.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            btnRestoreReports.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            btnRestoreReports.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Bold);
            btnRestoreReports.Values.ExtraText = resources.GetString("btnRestoreReports.Values.ExtraText");
            btnRestoreReports.Values.Text = resources.GetString("btnRestoreReports.Values.Text");
            btnRestoreReports.Click += btnRestoreReports_Click;
            // 
            // NewInstallUC
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(kryptonPanel1);
            Name = "NewInstallUC";
            ((System.ComponentModel.ISupportInitialize)kryptonPanel1).EndInit();
            kryptonPanel1.ResumeLayout(false);
            flowLayoutPanel2.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private Krypton.Toolkit.KryptonButton btnClearAllTransactions;
        private Krypton.Toolkit.KryptonButton btnClearAllArticles;
        private Krypton.Toolkit.KryptonButton btnClearAllUsers;
        private Krypton.Toolkit.KryptonButton btnClearAllCashRegisters;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private Krypton.Toolkit.KryptonButton btnRestoreNavigationMenus;
        private Krypton.Toolkit.KryptonButton btnRestoreReports;
        private Krypton.Toolkit.KryptonButton btnClearMultisite;
        private Krypton.Toolkit.KryptonButton btnClearAllSettings;
        private Krypton.Toolkit.KryptonButton btnClearAllLicense;
        private Krypton.Toolkit.KryptonButton btnClearAllDevices;
    }
}
