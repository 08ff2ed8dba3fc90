namespace ePOS.GUI.AdminPanels.SettingsMgmtUC
{
    partial class TerminalSettingsUC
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TerminalSettingsUC));
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            this.flowButtonsPanel = new GUIs.Raw.FixFlowLayoutPanel();
            this.btnPeripherals = new GUIs.Raw.FastKryptonButton();
            this.btnOptions = new GUIs.Raw.FastKryptonButton();
            this.btnPermissions = new GUIs.Raw.FastKryptonButton();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.flowButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.flowButtonsPanel);
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            // 
            // flowButtonsPanel
            // 
            resources.ApplyResources(this.flowButtonsPanel, "flowButtonsPanel");
            this.flowButtonsPanel.BackColor = System.Drawing.Color.Transparent;
            this.flowButtonsPanel.Controls.Add(this.btnPeripherals);
            this.flowButtonsPanel.Controls.Add(this.btnOptions);
            this.flowButtonsPanel.Controls.Add(this.btnPermissions);
            this.flowButtonsPanel.Name = "flowButtonsPanel";
            // 
            // btnPeripherals
            // 
            this.btnPeripherals.BgColor = System.Drawing.Color.DodgerBlue;
            this.flowButtonsPanel.SetFlowBreak(this.btnPeripherals, true);
            resources.ApplyResources(this.btnPeripherals, "btnPeripherals");
            this.btnPeripherals.Name = "btnPeripherals";
            this.btnPeripherals.OriginalBackImage = null;
            this.btnPeripherals.OriginalExtraText = "Printer, Cash Drawer, Line Display, Fingerprint Reader, Scale, Secondary Display";
            this.btnPeripherals.OriginalImage = global::ePOS.Properties.Resources.computer_white32;
            this.btnPeripherals.OriginalText = "Peripherals";
            this.btnPeripherals.OverrideDefault.Back.Color1 = System.Drawing.Color.DodgerBlue;
            this.btnPeripherals.OverrideDefault.Back.Color2 = System.Drawing.Color.DodgerBlue;
            this.btnPeripherals.ReloadTextAndImageOnSizeChanged = true;
            this.btnPeripherals.StateCommon.Back.Color1 = System.Drawing.Color.DodgerBlue;
            this.btnPeripherals.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnPeripherals.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnPeripherals.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnPeripherals.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnPeripherals.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnPeripherals.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnPeripherals.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnPeripherals.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnPeripherals.TextWrapping = true;
            this.btnPeripherals.Values.ExtraText = resources.GetString("btnPeripherals.Values.ExtraText");
            this.btnPeripherals.Values.Image = global::ePOS.Properties.Resources.computer_white32;
            this.btnPeripherals.Values.Text = resources.GetString("btnPeripherals.Values.Text");
            this.btnPeripherals.Click += new System.EventHandler(this.btnPeripherals_Click);
            // 
            // btnOptions
            // 
            this.btnOptions.BgColor = System.Drawing.Color.OliveDrab;
            resources.ApplyResources(this.btnOptions, "btnOptions");
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.OriginalBackImage = null;
            this.btnOptions.OriginalExtraText = null;
            this.btnOptions.OriginalImage = global::ePOS.Properties.Resources.gears_white32;
            this.btnOptions.OriginalText = "Terminal Options";
            this.btnOptions.OverrideDefault.Back.Color1 = System.Drawing.Color.OliveDrab;
            this.btnOptions.OverrideDefault.Back.Color2 = System.Drawing.Color.OliveDrab;
            this.btnOptions.ReloadTextAndImageOnSizeChanged = true;
            this.btnOptions.StateCommon.Back.Color1 = System.Drawing.Color.OliveDrab;
            this.btnOptions.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnOptions.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnOptions.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnOptions.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnOptions.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnOptions.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnOptions.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnOptions.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnOptions.TextWrapping = true;
            this.btnOptions.Values.ExtraText = resources.GetString("btnOptions.Values.ExtraText");
            this.btnOptions.Values.Image = global::ePOS.Properties.Resources.gears_white32;
            this.btnOptions.Values.Text = resources.GetString("btnOptions.Values.Text");
            this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
            // 
            // btnPermissions
            // 
            this.btnPermissions.BgColor = System.Drawing.Color.DarkOrange;
            resources.ApplyResources(this.btnPermissions, "btnPermissions");
            this.btnPermissions.Name = "btnPermissions";
            this.btnPermissions.OriginalBackImage = null;
            this.btnPermissions.OriginalExtraText = null;
            this.btnPermissions.OriginalImage = global::ePOS.Properties.Resources.key_white32;
            this.btnPermissions.OriginalText = "Override Permissions";
            this.btnPermissions.OverrideDefault.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.btnPermissions.OverrideDefault.Back.Color2 = System.Drawing.Color.DarkOrange;
            this.btnPermissions.ReloadTextAndImageOnSizeChanged = true;
            this.btnPermissions.StateCommon.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.btnPermissions.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnPermissions.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnPermissions.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnPermissions.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnPermissions.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnPermissions.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnPermissions.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnPermissions.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnPermissions.TextWrapping = true;
            this.btnPermissions.Values.ExtraText = resources.GetString("btnPermissions.Values.ExtraText");
            this.btnPermissions.Values.Image = global::ePOS.Properties.Resources.key_white32;
            this.btnPermissions.Values.Text = resources.GetString("btnPermissions.Values.Text");
            this.btnPermissions.Click += new System.EventHandler(this.btnPermissions_Click);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "TerminalSettingsUC";
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.flowButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private GUIs.Raw.FixFlowLayoutPanel flowButtonsPanel;
        private GUIs.Raw.FastKryptonButton btnPermissions;
        private GUIs.Raw.FastKryptonButton btnPeripherals;
        private GUIs.Raw.FastKryptonButton btnOptions;
    }
}
