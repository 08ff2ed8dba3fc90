namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    partial class SupportSettingsUC
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupportSettingsUC));
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            this.flowLayoutPanel1 = new GUIs.Raw.FixFlowLayoutPanel();
            this.btnMaintenance = new GUIs.Raw.FastKryptonButton();
            this.btnTerminateLoginSession = new GUIs.Raw.FastKryptonButton();
            this.functionButton3 = new GUIs.Common.All.FunctionButton();
            this.btnDevices = new GUIs.Raw.FastKryptonButton();
            this.functionButton4 = new GUIs.Common.All.FunctionButton();
            this.btnApplication = new GUIs.Raw.FastKryptonButton();
            this.btnAzure = new GUIs.Raw.FastKryptonButton();
            this.btnEndpoints = new GUIs.Common.All.FunctionButton();
            this.functionButton5 = new GUIs.Common.All.FunctionButton();
            this.functionButton6 = new GUIs.Common.All.FunctionButton();
            this.btnMobileReports = new GUIs.Raw.FastKryptonButton();
            this.btnOnlineOrder = new GUIs.Raw.FastKryptonButton();
            this.btnZapper = new GUIs.Raw.FastKryptonButton();
            this.btnSnapScan = new GUIs.Raw.FastKryptonButton();
            this.btnLoyaltyBox = new GUIs.Raw.FastKryptonButton();
            this.btnUberEats = new GUIs.Raw.FastKryptonButton();
            this.btnGloriaFood = new GUIs.Raw.FastKryptonButton();
            this.btnLoop = new GUIs.Raw.FastKryptonButton();
            this.btnOneScan = new GUIs.Raw.FastKryptonButton();
            this.btnHmsQ2b = new GUIs.Raw.FastKryptonButton();
            this.btnHmsHotelier = new GUIs.Raw.FastKryptonButton();
            this.btnRoomMaster = new GUIs.Raw.FastKryptonButton();
            this.btnSmsFactory = new GUIs.Raw.FastKryptonButton();
            this.btnGoogle = new GUIs.Raw.FastKryptonButton();
            this.btnSendGrid = new GUIs.Raw.FastKryptonButton();
            this.btnEmailSmtp = new GUIs.Raw.FastKryptonButton();
            this.functionButton1 = new GUIs.Common.All.FunctionButton();
            this.functionButton2 = new GUIs.Common.All.FunctionButton();
            this.btnMultisite = new GUIs.Raw.FastKryptonButton();
            this.btnMultisiteActions = new GUIs.Raw.FastKryptonButton();
            this.btnMultisiteLogs = new GUIs.Common.All.FunctionButton();
            this.functionButton7 = new GUIs.Common.All.FunctionButton();
            this.functionButton8 = new GUIs.Common.All.FunctionButton();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.flowLayoutPanel1);
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.btnMaintenance);
            this.flowLayoutPanel1.Controls.Add(this.btnTerminateLoginSession);
            this.flowLayoutPanel1.Controls.Add(this.functionButton3);
            this.flowLayoutPanel1.Controls.Add(this.btnDevices);
            this.flowLayoutPanel1.Controls.Add(this.functionButton4);
            this.flowLayoutPanel1.Controls.Add(this.btnApplication);
            this.flowLayoutPanel1.Controls.Add(this.btnAzure);
            this.flowLayoutPanel1.Controls.Add(this.btnEndpoints);
            this.flowLayoutPanel1.Controls.Add(this.functionButton5);
            this.flowLayoutPanel1.Controls.Add(this.functionButton6);
            this.flowLayoutPanel1.Controls.Add(this.btnMobileReports);
            this.flowLayoutPanel1.Controls.Add(this.btnOnlineOrder);
            this.flowLayoutPanel1.Controls.Add(this.btnZapper);
            this.flowLayoutPanel1.Controls.Add(this.btnSnapScan);
            this.flowLayoutPanel1.Controls.Add(this.btnLoyaltyBox);
            this.flowLayoutPanel1.Controls.Add(this.btnUberEats);
            this.flowLayoutPanel1.Controls.Add(this.btnGloriaFood);
            this.flowLayoutPanel1.Controls.Add(this.btnLoop);
            this.flowLayoutPanel1.Controls.Add(this.btnOneScan);
            this.flowLayoutPanel1.Controls.Add(this.btnHmsQ2b);
            this.flowLayoutPanel1.Controls.Add(this.btnHmsHotelier);
            this.flowLayoutPanel1.Controls.Add(this.btnRoomMaster);
            this.flowLayoutPanel1.Controls.Add(this.btnSmsFactory);
            this.flowLayoutPanel1.Controls.Add(this.btnGoogle);
            this.flowLayoutPanel1.Controls.Add(this.btnSendGrid);
            this.flowLayoutPanel1.Controls.Add(this.btnEmailSmtp);
            this.flowLayoutPanel1.Controls.Add(this.functionButton1);
            this.flowLayoutPanel1.Controls.Add(this.functionButton2);
            this.flowLayoutPanel1.Controls.Add(this.btnMultisite);
            this.flowLayoutPanel1.Controls.Add(this.btnMultisiteActions);
            this.flowLayoutPanel1.Controls.Add(this.btnMultisiteLogs);
            this.flowLayoutPanel1.Controls.Add(this.functionButton7);
            this.flowLayoutPanel1.Controls.Add(this.functionButton8);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // btnMaintenance
            // 
            this.btnMaintenance.BgColor = System.Drawing.Color.DarkOrange;
            this.btnMaintenance.EditMode = false;
            resources.ApplyResources(this.btnMaintenance, "btnMaintenance");
            this.btnMaintenance.Name = "btnMaintenance";
            this.btnMaintenance.OriginalBackImage = null;
            this.btnMaintenance.OriginalExtraText = null;
            this.btnMaintenance.OriginalImage = global::ePOS.Properties.Resources.gears_white32;
            this.btnMaintenance.OriginalText = "Maintenance";
            this.btnMaintenance.OverrideDefault.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.btnMaintenance.OverrideDefault.Back.Color2 = System.Drawing.Color.DarkOrange;
            this.btnMaintenance.ReloadTextAndImageOnSizeChanged = true;
            this.btnMaintenance.StateCommon.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.btnMaintenance.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnMaintenance.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnMaintenance.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnMaintenance.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnMaintenance.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnMaintenance.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnMaintenance.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnMaintenance.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnMaintenance.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnMaintenance.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(229, 126, 0);
            this.btnMaintenance.TextWrapping = true;
            this.btnMaintenance.Values.ExtraText = resources.GetString("btnMaintenance.Values.ExtraText");
            this.btnMaintenance.Values.Image = global::ePOS.Properties.Resources.gears_white32;
            this.btnMaintenance.Values.Text = resources.GetString("btnMaintenance.Values.Text");
            this.btnMaintenance.Click += new System.EventHandler(this.btnMaintenance_Click);
            // 
            // btnTerminateLoginSession
            // 
            this.btnTerminateLoginSession.BgColor = System.Drawing.Color.Brown;
            this.btnTerminateLoginSession.EditMode = false;
            resources.ApplyResources(this.btnTerminateLoginSession, "btnTerminateLoginSession");
            this.btnTerminateLoginSession.Name = "btnTerminateLoginSession";
            this.btnTerminateLoginSession.OriginalBackImage = null;
            this.btnTerminateLoginSession.OriginalExtraText = "";
            this.btnTerminateLoginSession.OriginalImage = global::ePOS.Properties.Resources.clockout_white32;
            this.btnTerminateLoginSession.OriginalText = "Terminate Login Session";
            this.btnTerminateLoginSession.OverrideDefault.Back.Color1 = System.Drawing.Color.Brown;
            this.btnTerminateLoginSession.OverrideDefault.Back.Color2 = System.Drawing.Color.Brown;
            this.btnTerminateLoginSession.ReloadTextAndImageOnSizeChanged = true;
            this.btnTerminateLoginSession.StateCommon.Back.Color1 = System.Drawing.Color.Brown;
            this.btnTerminateLoginSession.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnTerminateLoginSession.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnTerminateLoginSession.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnTerminateLoginSession.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnTerminateLoginSession.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnTerminateLoginSession.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnTerminateLoginSession.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnTerminateLoginSession.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnTerminateLoginSession.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnTerminateLoginSession.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(148, 37, 37);
            this.btnTerminateLoginSession.TextWrapping = true;
            this.btnTerminateLoginSession.Values.Image = global::ePOS.Properties.Resources.clockout_white32;
            this.btnTerminateLoginSession.Values.Text = resources.GetString("btnTerminateLoginSession.Values.Text");
            this.btnTerminateLoginSession.Click += new System.EventHandler(this.btnTerminateLoginSession_Click);
            // 
            // functionButton3
            // 
            this.functionButton3.BgColor = System.Drawing.Color.Blue;
            this.functionButton3.CheckPermission = true;
            this.functionButton3.CheckPermissionAsFn = null;
            this.functionButton3.EditMode = false;
            this.functionButton3.FunctionArg1 = null;
            this.functionButton3.FunctionArg2 = null;
            this.functionButton3.FunctionArg3 = null;
            this.functionButton3.FunctionNumber = StandardUtilities.FnNumbers.GoTo_Admin_DevProfiles;
            this.functionButton3.FunctionYesOrNo = false;
            this.functionButton3.ImageName = null;
            resources.ApplyResources(this.functionButton3, "functionButton3");
            this.functionButton3.LastArticleIsStock = false;
            this.functionButton3.LastArticlePrice = null;
            this.functionButton3.LastArticleQty = null;
            this.functionButton3.LastPriceLevel = null;
            this.functionButton3.Name = "functionButton3";
            this.functionButton3.OpenQty = null;
            this.functionButton3.OriginalBackImage = null;
            this.functionButton3.OriginalExtraText = "Printer Redirection";
            this.functionButton3.OriginalImage = global::ePOS.Properties.Resources.expand_white32;
            this.functionButton3.OriginalText = "Device Profiles";
            this.functionButton3.OverrideDefault.Back.Color1 = System.Drawing.Color.Blue;
            this.functionButton3.OverrideDefault.Back.Color2 = System.Drawing.Color.Blue;
            this.functionButton3.ReloadTextAndImageOnSizeChanged = true;
            this.functionButton3.StateCommon.Back.Color1 = System.Drawing.Color.Blue;
            this.functionButton3.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.functionButton3.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.functionButton3.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.functionButton3.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.functionButton3.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.functionButton3.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.functionButton3.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.functionButton3.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.functionButton3.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.functionButton3.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(0, 0, 229);
            this.functionButton3.TabStop = false;
            this.functionButton3.TextWrapping = true;
            this.functionButton3.UseMnemonic = false;
            this.functionButton3.UseSmartMouseDown = false;
            this.functionButton3.Values.ExtraText = resources.GetString("functionButton3.Values.ExtraText");
            this.functionButton3.Values.Image = global::ePOS.Properties.Resources.expand_white32;
            this.functionButton3.Values.Text = resources.GetString("functionButton3.Values.Text");
            // 
            // btnDevices
            // 
            this.btnDevices.BgColor = System.Drawing.Color.BlueViolet;
            this.btnDevices.EditMode = false;
            resources.ApplyResources(this.btnDevices, "btnDevices");
            this.btnDevices.Name = "btnDevices";
            this.btnDevices.OriginalBackImage = null;
            this.btnDevices.OriginalExtraText = "Internal Settings";
            this.btnDevices.OriginalImage = global::ePOS.Properties.Resources.devices_white32;
            this.btnDevices.OriginalText = "Devices";
            this.btnDevices.OverrideDefault.Back.Color1 = System.Drawing.Color.BlueViolet;
            this.btnDevices.OverrideDefault.Back.Color2 = System.Drawing.Color.BlueViolet;
            this.btnDevices.ReloadTextAndImageOnSizeChanged = true;
            this.btnDevices.StateCommon.Back.Color1 = System.Drawing.Color.BlueViolet;
            this.btnDevices.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnDevices.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnDevices.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnDevices.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnDevices.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnDevices.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnDevices.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnDevices.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnDevices.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnDevices.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(124, 38, 203);
            this.btnDevices.TextWrapping = true;
            this.btnDevices.Values.ExtraText = resources.GetString("btnDevices.Values.ExtraText");
            this.btnDevices.Values.Image = global::ePOS.Properties.Resources.devices_white32;
            this.btnDevices.Values.Text = resources.GetString("btnDevices.Values.Text");
            this.btnDevices.Click += new System.EventHandler(this.btnDevices_Click);
            // 
            // functionButton4
            // 
            this.functionButton4.BgColor = System.Drawing.Color.DarkGreen;
            this.functionButton4.CheckPermission = true;
            this.functionButton4.CheckPermissionAsFn = null;
            this.functionButton4.EditMode = false;
            this.functionButton4.FunctionArg1 = null;
            this.functionButton4.FunctionArg2 = null;
            this.functionButton4.FunctionArg3 = null;
            this.functionButton4.FunctionNumber = StandardUtilities.FnNumbers.GoTo_Admin_Menus_All;
            this.functionButton4.FunctionYesOrNo = false;
            this.functionButton4.ImageName = null;
            resources.ApplyResources(this.functionButton4, "functionButton4");
            this.functionButton4.LastArticleIsStock = false;
            this.functionButton4.LastArticlePrice = null;
            this.functionButton4.LastArticleQty = null;
            this.functionButton4.LastPriceLevel = null;
            this.functionButton4.Name = "functionButton4";
            this.functionButton4.OpenQty = null;
            this.functionButton4.OriginalBackImage = null;
            this.functionButton4.OriginalExtraText = "All Menus";
            this.functionButton4.OriginalImage = global::ePOS.Properties.Resources.shapes_white32;
            this.functionButton4.OriginalText = "Menus";
            this.functionButton4.OverrideDefault.Back.Color1 = System.Drawing.Color.DarkGreen;
            this.functionButton4.OverrideDefault.Back.Color2 = System.Drawing.Color.DarkGreen;
            this.functionButton4.ReloadTextAndImageOnSizeChanged = true;
            this.functionButton4.StateCommon.Back.Color1 = System.Drawing.Color.DarkGreen;
            this.functionButton4.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.functionButton4.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.functionButton4.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.functionButton4.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.functionButton4.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.functionButton4.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.functionButton4.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.functionButton4.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.functionButton4.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.functionButton4.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(0, 90, 0);
            this.functionButton4.TabStop = false;
            this.functionButton4.TextWrapping = true;
            this.functionButton4.UseMnemonic = false;
            this.functionButton4.UseSmartMouseDown = false;
            this.functionButton4.Values.ExtraText = resources.GetString("functionButton4.Values.ExtraText");
            this.functionButton4.Values.Image = global::ePOS.Properties.Resources.shapes_white32;
            this.functionButton4.Values.Text = resources.GetString("functionButton4.Values.Text");
            // 
            // btnApplication
            // 
            this.btnApplication.BgColor = System.Drawing.Color.Chocolate;
            this.btnApplication.EditMode = false;
            this.flowLayoutPanel1.SetFlowBreak(this.btnApplication, true);
            resources.ApplyResources(this.btnApplication, "btnApplication");
            this.btnApplication.Name = "btnApplication";
            this.btnApplication.OriginalBackImage = null;
            this.btnApplication.OriginalExtraText = null;
            this.btnApplication.OriginalImage = global::ePOS.Properties.Resources.computer_white32;
            this.btnApplication.OriginalText = "Application";
            this.btnApplication.OverrideDefault.Back.Color1 = System.Drawing.Color.Chocolate;
            this.btnApplication.OverrideDefault.Back.Color2 = System.Drawing.Color.Chocolate;
            this.btnApplication.ReloadTextAndImageOnSizeChanged = true;
            this.btnApplication.StateCommon.Back.Color1 = System.Drawing.Color.Chocolate;
            this.btnApplication.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnApplication.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnApplication.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnApplication.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnApplication.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnApplication.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnApplication.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnApplication.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnApplication.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnApplication.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(189, 94, 27);
            this.btnApplication.TextWrapping = true;
            this.btnApplication.Values.ExtraText = resources.GetString("btnApplication.Values.ExtraText");
            this.btnApplication.Values.Image = global::ePOS.Properties.Resources.computer_white32;
            this.btnApplication.Values.Text = resources.GetString("btnApplication.Values.Text");
            this.btnApplication.Click += new System.EventHandler(this.btnApplication_Click);
            // 
            // btnAzure
            // 
            this.btnAzure.BgColor = System.Drawing.Color.Green;
            this.btnAzure.EditMode = false;
            resources.ApplyResources(this.btnAzure, "btnAzure");
            this.btnAzure.Name = "btnAzure";
            this.btnAzure.OriginalBackImage = null;
            this.btnAzure.OriginalExtraText = "API";
            this.btnAzure.OriginalImage = global::ePOS.Properties.Resources.sync_white32;
            this.btnAzure.OriginalText = "Azure";
            this.btnAzure.OverrideDefault.Back.Color1 = System.Drawing.Color.Green;
            this.btnAzure.OverrideDefault.Back.Color2 = System.Drawing.Color.Green;
            this.btnAzure.ReloadTextAndImageOnSizeChanged = true;
            this.btnAzure.StateCommon.Back.Color1 = System.Drawing.Color.Green;
            this.btnAzure.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnAzure.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnAzure.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnAzure.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnAzure.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnAzure.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnAzure.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnAzure.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnAzure.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnAzure.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(0, 115, 0);
            this.btnAzure.TextWrapping = true;
            this.btnAzure.Values.ExtraText = resources.GetString("btnAzure.Values.ExtraText");
            this.btnAzure.Values.Image = global::ePOS.Properties.Resources.sync_white32;
            this.btnAzure.Values.Text = resources.GetString("btnAzure.Values.Text");
            this.btnAzure.Click += new System.EventHandler(this.btnAzure_Click);
            // 
            // btnEndpoints
            // 
            this.btnEndpoints.BgColor = System.Drawing.Color.DarkGreen;
            this.btnEndpoints.CheckPermission = true;
            this.btnEndpoints.CheckPermissionAsFn = null;
            this.btnEndpoints.EditMode = false;
            this.btnEndpoints.FunctionArg1 = null;
            this.btnEndpoints.FunctionArg2 = null;
            this.btnEndpoints.FunctionArg3 = null;
            this.btnEndpoints.FunctionNumber = StandardUtilities.FnNumbers.GoTo_Admin_ApiAuths;
            this.btnEndpoints.FunctionYesOrNo = false;
            this.btnEndpoints.ImageName = null;
            resources.ApplyResources(this.btnEndpoints, "btnEndpoints");
            this.btnEndpoints.LastArticleIsStock = false;
            this.btnEndpoints.LastArticlePrice = null;
            this.btnEndpoints.LastArticleQty = null;
            this.btnEndpoints.LastPriceLevel = null;
            this.btnEndpoints.Name = "btnEndpoints";
            this.btnEndpoints.OpenQty = null;
            this.btnEndpoints.OriginalBackImage = null;
            this.btnEndpoints.OriginalExtraText = "API";
            this.btnEndpoints.OriginalImage = global::ePOS.Properties.Resources.sync_white32;
            this.btnEndpoints.OriginalText = "Endpoints";
            this.btnEndpoints.OverrideDefault.Back.Color1 = System.Drawing.Color.DarkGreen;
            this.btnEndpoints.OverrideDefault.Back.Color2 = System.Drawing.Color.DarkGreen;
            this.btnEndpoints.ReloadTextAndImageOnSizeChanged = true;
            this.btnEndpoints.StateCommon.Back.Color1 = System.Drawing.Color.DarkGreen;
            this.btnEndpoints.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnEndpoints.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnEndpoints.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnEndpoints.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnEndpoints.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnEndpoints.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnEndpoints.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnEndpoints.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnEndpoints.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnEndpoints.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(0, 90, 0);
            this.btnEndpoints.TabStop = false;
            this.btnEndpoints.TextWrapping = true;
            this.btnEndpoints.UseMnemonic = false;
            this.btnEndpoints.UseSmartMouseDown = false;
            this.btnEndpoints.Values.ExtraText = resources.GetString("btnEndpoints.Values.ExtraText");
            this.btnEndpoints.Values.Image = global::ePOS.Properties.Resources.sync_white32;
            this.btnEndpoints.Values.Text = resources.GetString("btnEndpoints.Values.Text");
            // 
            // functionButton5
            // 
            this.functionButton5.BgColor = System.Drawing.Color.Olive;
            this.functionButton5.CheckPermission = true;
            this.functionButton5.CheckPermissionAsFn = null;
            this.functionButton5.EditMode = false;
            this.functionButton5.FunctionArg1 = null;
            this.functionButton5.FunctionArg2 = null;
            this.functionButton5.FunctionArg3 = null;
            this.functionButton5.FunctionNumber = StandardUtilities.FnNumbers.GoTo_Admin_OutOrders;
            this.functionButton5.FunctionYesOrNo = false;
            this.functionButton5.ImageName = null;
            resources.ApplyResources(this.functionButton5, "functionButton5");
            this.functionButton5.LastArticleIsStock = false;
            this.functionButton5.LastArticlePrice = null;
            this.functionButton5.LastArticleQty = null;
            this.functionButton5.LastPriceLevel = null;
            this.functionButton5.Name = "functionButton5";
            this.functionButton5.OpenQty = null;
            this.functionButton5.OriginalBackImage = null;
            this.functionButton5.OriginalExtraText = "API";
            this.functionButton5.OriginalImage = global::ePOS.Properties.Resources.tabs_white32;
            this.functionButton5.OriginalText = "External Orders";
            this.functionButton5.OverrideDefault.Back.Color1 = System.Drawing.Color.Olive;
            this.functionButton5.OverrideDefault.Back.Color2 = System.Drawing.Color.Olive;
            this.functionButton5.ReloadTextAndImageOnSizeChanged = true;
            this.functionButton5.StateCommon.Back.Color1 = System.Drawing.Color.Olive;
            this.functionButton5.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.functionButton5.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.functionButton5.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.functionButton5.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.functionButton5.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.functionButton5.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.functionButton5.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.functionButton5.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.functionButton5.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.functionButton5.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(115, 115, 0);
            this.functionButton5.TabStop = false;
            this.functionButton5.TextWrapping = true;
            this.functionButton5.UseMnemonic = false;
            this.functionButton5.UseSmartMouseDown = false;
            this.functionButton5.Values.ExtraText = resources.GetString("functionButton5.Values.ExtraText");
            this.functionButton5.Values.Image = global::ePOS.Properties.Resources.tabs_white32;
            this.functionButton5.Values.Text = resources.GetString("functionButton5.Values.Text");
            // 
            // functionButton6
            // 
            this.functionButton6.BgColor = System.Drawing.Color.Olive;
            this.functionButton6.CheckPermission = true;
            this.functionButton6.CheckPermissionAsFn = null;
            this.functionButton6.EditMode = false;
            this.functionButton6.FunctionArg1 = null;
            this.functionButton6.FunctionArg2 = null;
            this.functionButton6.FunctionArg3 = null;
            this.functionButton6.FunctionNumber = StandardUtilities.FnNumbers.GoTo_Admin_OutPayments;
            this.functionButton6.FunctionYesOrNo = false;
            this.functionButton6.ImageName = null;
            resources.ApplyResources(this.functionButton6, "functionButton6");
            this.functionButton6.LastArticleIsStock = false;
            this.functionButton6.LastArticlePrice = null;
            this.functionButton6.LastArticleQty = null;
            this.functionButton6.LastPriceLevel = null;
            this.functionButton6.Name = "functionButton6";
            this.functionButton6.OpenQty = null;
            this.functionButton6.OriginalBackImage = null;
            this.functionButton6.OriginalExtraText = "API";
            this.functionButton6.OriginalImage = global::ePOS.Properties.Resources.tabs_white32;
            this.functionButton6.OriginalText = "External Payments";
            this.functionButton6.OverrideDefault.Back.Color1 = System.Drawing.Color.Olive;
            this.functionButton6.OverrideDefault.Back.Color2 = System.Drawing.Color.Olive;
            this.functionButton6.ReloadTextAndImageOnSizeChanged = true;
            this.functionButton6.StateCommon.Back.Color1 = System.Drawing.Color.Olive;
            this.functionButton6.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.functionButton6.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.functionButton6.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.functionButton6.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.functionButton6.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.functionButton6.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.functionButton6.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.functionButton6.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.functionButton6.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.functionButton6.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(115, 115, 0);
            this.functionButton6.TabStop = false;
            this.functionButton6.TextWrapping = true;
            this.functionButton6.UseMnemonic = false;
            this.functionButton6.UseSmartMouseDown = false;
            this.functionButton6.Values.ExtraText = resources.GetString("functionButton6.Values.ExtraText");
            this.functionButton6.Values.Image = global::ePOS.Properties.Resources.tabs_white32;
            this.functionButton6.Values.Text = resources.GetString("functionButton6.Values.Text");
            // 
            // btnMobileReports
            // 
            this.btnMobileReports.BgColor = System.Drawing.Color.DarkGreen;
            this.btnMobileReports.EditMode = false;
            resources.ApplyResources(this.btnMobileReports, "btnMobileReports");
            this.btnMobileReports.Name = "btnMobileReports";
            this.btnMobileReports.OriginalBackImage = null;
            this.btnMobileReports.OriginalExtraText = "API";
            this.btnMobileReports.OriginalImage = global::ePOS.Properties.Resources.reports_white32;
            this.btnMobileReports.OriginalText = "Mobile App";
            this.btnMobileReports.OverrideDefault.Back.Color1 = System.Drawing.Color.DarkGreen;
            this.btnMobileReports.OverrideDefault.Back.Color2 = System.Drawing.Color.DarkGreen;
            this.btnMobileReports.ReloadTextAndImageOnSizeChanged = true;
            this.btnMobileReports.StateCommon.Back.Color1 = System.Drawing.Color.DarkGreen;
            this.btnMobileReports.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnMobileReports.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnMobileReports.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnMobileReports.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnMobileReports.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnMobileReports.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnMobileReports.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnMobileReports.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnMobileReports.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnMobileReports.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(0, 90, 0);
            this.btnMobileReports.TextWrapping = true;
            this.btnMobileReports.Values.ExtraText = resources.GetString("btnMobileReports.Values.ExtraText");
            this.btnMobileReports.Values.Image = global::ePOS.Properties.Resources.reports_white32;
            this.btnMobileReports.Values.Text = resources.GetString("btnMobileReports.Values.Text");
            this.btnMobileReports.Click += new System.EventHandler(this.btnMobileReports_Click);
            // 
            // btnOnlineOrder
            // 
            this.btnOnlineOrder.BgColor = System.Drawing.Color.Green;
            this.btnOnlineOrder.EditMode = false;
            this.flowLayoutPanel1.SetFlowBreak(this.btnOnlineOrder, true);
            resources.ApplyResources(this.btnOnlineOrder, "btnOnlineOrder");
            this.btnOnlineOrder.Name = "btnOnlineOrder";
            this.btnOnlineOrder.OriginalBackImage = null;
            this.btnOnlineOrder.OriginalExtraText = "API";
            this.btnOnlineOrder.OriginalImage = global::ePOS.Properties.Resources.modifiers_white32;
            this.btnOnlineOrder.OriginalText = "Online Order";
            this.btnOnlineOrder.OverrideDefault.Back.Color1 = System.Drawing.Color.Green;
            this.btnOnlineOrder.OverrideDefault.Back.Color2 = System.Drawing.Color.Green;
            this.btnOnlineOrder.ReloadTextAndImageOnSizeChanged = true;
            this.btnOnlineOrder.StateCommon.Back.Color1 = System.Drawing.Color.Green;
            this.btnOnlineOrder.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnOnlineOrder.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnOnlineOrder.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnOnlineOrder.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnOnlineOrder.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnOnlineOrder.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnOnlineOrder.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnOnlineOrder.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnOnlineOrder.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnOnlineOrder.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(0, 115, 0);
            this.btnOnlineOrder.TextWrapping = true;
            this.btnOnlineOrder.Values.ExtraText = resources.GetString("btnOnlineOrder.Values.ExtraText");
            this.btnOnlineOrder.Values.Image = global::ePOS.Properties.Resources.modifiers_white32;
            this.btnOnlineOrder.Values.Text = resources.GetString("btnOnlineOrder.Values.Text");
            this.btnOnlineOrder.Click += new System.EventHandler(this.btnOnlineOrder_Click);
            // 
            // btnZapper
            // 
            this.btnZapper.BgColor = System.Drawing.Color.MediumBlue;
            this.btnZapper.EditMode = false;
            resources.ApplyResources(this.btnZapper, "btnZapper");
            this.btnZapper.Name = "btnZapper";
            this.btnZapper.OriginalBackImage = null;
            this.btnZapper.OriginalExtraText = "Payment";
            this.btnZapper.OriginalImage = global::ePOS.Properties.Resources.paidout_white32;
            this.btnZapper.OriginalText = "Zapper";
            this.btnZapper.OverrideDefault.Back.Color1 = System.Drawing.Color.MediumBlue;
            this.btnZapper.OverrideDefault.Back.Color2 = System.Drawing.Color.MediumBlue;
            this.btnZapper.ReloadTextAndImageOnSizeChanged = true;
            this.btnZapper.StateCommon.Back.Color1 = System.Drawing.Color.MediumBlue;
            this.btnZapper.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnZapper.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnZapper.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnZapper.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnZapper.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnZapper.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnZapper.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnZapper.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnZapper.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnZapper.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(0, 0, 184);
            this.btnZapper.TextWrapping = true;
            this.btnZapper.Values.ExtraText = resources.GetString("btnZapper.Values.ExtraText");
            this.btnZapper.Values.Image = global::ePOS.Properties.Resources.paidout_white32;
            this.btnZapper.Values.Text = resources.GetString("btnZapper.Values.Text");
            this.btnZapper.Click += new System.EventHandler(this.btnZapper_Click);
            // 
            // btnSnapScan
            // 
            this.btnSnapScan.BgColor = System.Drawing.Color.MediumBlue;
            this.btnSnapScan.EditMode = false;
            resources.ApplyResources(this.btnSnapScan, "btnSnapScan");
            this.btnSnapScan.Name = "btnSnapScan";
            this.btnSnapScan.OriginalBackImage = null;
            this.btnSnapScan.OriginalExtraText = "Payment";
            this.btnSnapScan.OriginalImage = global::ePOS.Properties.Resources.paidout_white32;
            this.btnSnapScan.OriginalText = "SnapScan";
            this.btnSnapScan.OverrideDefault.Back.Color1 = System.Drawing.Color.MediumBlue;
            this.btnSnapScan.OverrideDefault.Back.Color2 = System.Drawing.Color.MediumBlue;
            this.btnSnapScan.ReloadTextAndImageOnSizeChanged = true;
            this.btnSnapScan.StateCommon.Back.Color1 = System.Drawing.Color.MediumBlue;
            this.btnSnapScan.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnSnapScan.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnSnapScan.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnSnapScan.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnSnapScan.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnSnapScan.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnSnapScan.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnSnapScan.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnSnapScan.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnSnapScan.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(0, 0, 184);
            this.btnSnapScan.TextWrapping = true;
            this.btnSnapScan.Values.ExtraText = resources.GetString("btnSnapScan.Values.ExtraText");
            this.btnSnapScan.Values.Image = global::ePOS.Properties.Resources.paidout_white32;
            this.btnSnapScan.Values.Text = resources.GetString("btnSnapScan.Values.Text");
            this.btnSnapScan.Click += new System.EventHandler(this.btnSnapScan_Click);
            // 
            // btnLoyaltyBox
            // 
            this.btnLoyaltyBox.BgColor = System.Drawing.Color.Blue;
            this.btnLoyaltyBox.EditMode = false;
            resources.ApplyResources(this.btnLoyaltyBox, "btnLoyaltyBox");
            this.btnLoyaltyBox.Name = "btnLoyaltyBox";
            this.btnLoyaltyBox.OriginalBackImage = null;
            this.btnLoyaltyBox.OriginalExtraText = "Loyalty";
            this.btnLoyaltyBox.OriginalImage = global::ePOS.Properties.Resources.gift_white32;
            this.btnLoyaltyBox.OriginalText = "LoyaltyBox";
            this.btnLoyaltyBox.OverrideDefault.Back.Color1 = System.Drawing.Color.Blue;
            this.btnLoyaltyBox.OverrideDefault.Back.Color2 = System.Drawing.Color.Blue;
            this.btnLoyaltyBox.ReloadTextAndImageOnSizeChanged = true;
            this.btnLoyaltyBox.StateCommon.Back.Color1 = System.Drawing.Color.Blue;
            this.btnLoyaltyBox.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnLoyaltyBox.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnLoyaltyBox.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnLoyaltyBox.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnLoyaltyBox.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnLoyaltyBox.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnLoyaltyBox.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnLoyaltyBox.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnLoyaltyBox.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnLoyaltyBox.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(0, 0, 229);
            this.btnLoyaltyBox.TextWrapping = true;
            this.btnLoyaltyBox.Values.ExtraText = resources.GetString("btnLoyaltyBox.Values.ExtraText");
            this.btnLoyaltyBox.Values.Image = global::ePOS.Properties.Resources.gift_white32;
            this.btnLoyaltyBox.Values.Text = resources.GetString("btnLoyaltyBox.Values.Text");
            this.btnLoyaltyBox.Click += new System.EventHandler(this.btnLoyaltyBox_Click);
            // 
            // btnUberEats
            // 
            this.btnUberEats.BgColor = System.Drawing.Color.DarkSlateBlue;
            this.btnUberEats.EditMode = false;
            resources.ApplyResources(this.btnUberEats, "btnUberEats");
            this.btnUberEats.Name = "btnUberEats";
            this.btnUberEats.OriginalBackImage = null;
            this.btnUberEats.OriginalExtraText = "Web";
            this.btnUberEats.OriginalImage = global::ePOS.Properties.Resources.modifiers_white32;
            this.btnUberEats.OriginalText = "Uber Eats";
            this.btnUberEats.OverrideDefault.Back.Color1 = System.Drawing.Color.DarkSlateBlue;
            this.btnUberEats.OverrideDefault.Back.Color2 = System.Drawing.Color.DarkSlateBlue;
            this.btnUberEats.ReloadTextAndImageOnSizeChanged = true;
            this.btnUberEats.StateCommon.Back.Color1 = System.Drawing.Color.DarkSlateBlue;
            this.btnUberEats.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnUberEats.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnUberEats.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnUberEats.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnUberEats.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnUberEats.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnUberEats.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnUberEats.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnUberEats.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnUberEats.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(64, 54, 125);
            this.btnUberEats.TextWrapping = true;
            this.btnUberEats.Values.ExtraText = resources.GetString("btnUberEats.Values.ExtraText");
            this.btnUberEats.Values.Image = global::ePOS.Properties.Resources.modifiers_white32;
            this.btnUberEats.Values.Text = resources.GetString("btnUberEats.Values.Text");
            this.btnUberEats.Click += new System.EventHandler(this.btnUberEats_Click);
            // 
            // btnGloriaFood
            // 
            this.btnGloriaFood.BgColor = System.Drawing.Color.Chocolate;
            this.btnGloriaFood.EditMode = false;
            resources.ApplyResources(this.btnGloriaFood, "btnGloriaFood");
            this.btnGloriaFood.Name = "btnGloriaFood";
            this.btnGloriaFood.OriginalBackImage = null;
            this.btnGloriaFood.OriginalExtraText = "Web";
            this.btnGloriaFood.OriginalImage = global::ePOS.Properties.Resources.modifiers_white32;
            this.btnGloriaFood.OriginalText = "Gloria Food";
            this.btnGloriaFood.OverrideDefault.Back.Color1 = System.Drawing.Color.Chocolate;
            this.btnGloriaFood.OverrideDefault.Back.Color2 = System.Drawing.Color.Chocolate;
            this.btnGloriaFood.ReloadTextAndImageOnSizeChanged = true;
            this.btnGloriaFood.StateCommon.Back.Color1 = System.Drawing.Color.Chocolate;
            this.btnGloriaFood.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnGloriaFood.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnGloriaFood.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnGloriaFood.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnGloriaFood.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnGloriaFood.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnGloriaFood.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnGloriaFood.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnGloriaFood.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnGloriaFood.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(189, 94, 27);
            this.btnGloriaFood.TextWrapping = true;
            this.btnGloriaFood.Values.ExtraText = resources.GetString("btnGloriaFood.Values.ExtraText");
            this.btnGloriaFood.Values.Image = global::ePOS.Properties.Resources.modifiers_white32;
            this.btnGloriaFood.Values.Text = resources.GetString("btnGloriaFood.Values.Text");
            this.btnGloriaFood.Click += new System.EventHandler(this.btnGloriaFood_Click);
            // 
            // btnLoop
            // 
            this.btnLoop.BgColor = System.Drawing.Color.FromArgb(36, 49, 206);
            this.btnLoop.EditMode = false;
            resources.ApplyResources(this.btnLoop, "btnLoop");
            this.btnLoop.Name = "btnLoop";
            this.btnLoop.OriginalBackImage = null;
            this.btnLoop.OriginalExtraText = "Drivers";
            this.btnLoop.OriginalImage = global::ePOS.Properties.Resources.users_white32;
            this.btnLoop.OriginalText = "Loop";
            this.btnLoop.OverrideDefault.Back.Color1 = System.Drawing.Color.FromArgb(36, 49, 206);
            this.btnLoop.OverrideDefault.Back.Color2 = System.Drawing.Color.FromArgb(36, 49, 206);
            this.btnLoop.ReloadTextAndImageOnSizeChanged = true;
            this.btnLoop.StateCommon.Back.Color1 = System.Drawing.Color.FromArgb(36, 49, 206);
            this.btnLoop.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnLoop.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnLoop.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnLoop.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnLoop.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnLoop.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnLoop.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnLoop.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnLoop.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnLoop.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(32, 44, 185);
            this.btnLoop.TextWrapping = true;
            this.btnLoop.Values.ExtraText = resources.GetString("btnLoop.Values.ExtraText");
            this.btnLoop.Values.Image = global::ePOS.Properties.Resources.users_white32;
            this.btnLoop.Values.Text = resources.GetString("btnLoop.Values.Text");
            this.btnLoop.Click += new System.EventHandler(this.btnLoop_Click);
            // 
            // btnOneScan
            // 
            this.btnOneScan.BgColor = System.Drawing.SystemColors.MenuHighlight;
            this.btnOneScan.EditMode = false;
            resources.ApplyResources(this.btnOneScan, "btnOneScan");
            this.btnOneScan.Name = "btnOneScan";
            this.btnOneScan.OriginalBackImage = null;
            this.btnOneScan.OriginalExtraText = "Credit Card";
            this.btnOneScan.OriginalImage = global::ePOS.Properties.Resources.payments_white32;
            this.btnOneScan.OriginalText = "OneScan";
            this.btnOneScan.OverrideDefault.Back.Color1 = System.Drawing.SystemColors.MenuHighlight;
            this.btnOneScan.OverrideDefault.Back.Color2 = System.Drawing.SystemColors.MenuHighlight;
            this.btnOneScan.ReloadTextAndImageOnSizeChanged = true;
            this.btnOneScan.StateCommon.Back.Color1 = System.Drawing.SystemColors.MenuHighlight;
            this.btnOneScan.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnOneScan.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnOneScan.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnOneScan.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnOneScan.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnOneScan.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnOneScan.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnOneScan.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnOneScan.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnOneScan.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(0, 108, 193);
            this.btnOneScan.TextWrapping = true;
            this.btnOneScan.Values.ExtraText = resources.GetString("btnOneScan.Values.ExtraText");
            this.btnOneScan.Values.Image = global::ePOS.Properties.Resources.payments_white32;
            this.btnOneScan.Values.Text = resources.GetString("btnOneScan.Values.Text");
            this.btnOneScan.Click += new System.EventHandler(this.btnOneScan_Click);
            // 
            // btnHmsQ2b
            // 
            this.btnHmsQ2b.BgColor = System.Drawing.Color.DarkViolet;
            this.btnHmsQ2b.EditMode = false;
            resources.ApplyResources(this.btnHmsQ2b, "btnHmsQ2b");
            this.btnHmsQ2b.Name = "btnHmsQ2b";
            this.btnHmsQ2b.OriginalBackImage = null;
            this.btnHmsQ2b.OriginalExtraText = "HMS";
            this.btnHmsQ2b.OriginalImage = global::ePOS.Properties.Resources.home_white32;
            this.btnHmsQ2b.OriginalText = "Q2B";
            this.btnHmsQ2b.OverrideDefault.Back.Color1 = System.Drawing.Color.DarkViolet;
            this.btnHmsQ2b.OverrideDefault.Back.Color2 = System.Drawing.Color.DarkViolet;
            this.btnHmsQ2b.ReloadTextAndImageOnSizeChanged = true;
            this.btnHmsQ2b.StateCommon.Back.Color1 = System.Drawing.Color.DarkViolet;
            this.btnHmsQ2b.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnHmsQ2b.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnHmsQ2b.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnHmsQ2b.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnHmsQ2b.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnHmsQ2b.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnHmsQ2b.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnHmsQ2b.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnHmsQ2b.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnHmsQ2b.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(133, 0, 189);
            this.btnHmsQ2b.TextWrapping = true;
            this.btnHmsQ2b.Values.ExtraText = resources.GetString("btnHmsQ2b.Values.ExtraText");
            this.btnHmsQ2b.Values.Image = global::ePOS.Properties.Resources.home_white32;
            this.btnHmsQ2b.Values.Text = resources.GetString("btnHmsQ2b.Values.Text");
            this.btnHmsQ2b.Click += new System.EventHandler(this.btnHmsQ2b_Click);
            // 
            // btnHmsHotelier
            // 
            this.btnHmsHotelier.BgColor = System.Drawing.Color.DarkViolet;
            this.btnHmsHotelier.EditMode = false;
            resources.ApplyResources(this.btnHmsHotelier, "btnHmsHotelier");
            this.btnHmsHotelier.Name = "btnHmsHotelier";
            this.btnHmsHotelier.OriginalBackImage = null;
            this.btnHmsHotelier.OriginalExtraText = "HMS";
            this.btnHmsHotelier.OriginalImage = global::ePOS.Properties.Resources.home_white32;
            this.btnHmsHotelier.OriginalText = "Hotelier";
            this.btnHmsHotelier.OverrideDefault.Back.Color1 = System.Drawing.Color.DarkViolet;
            this.btnHmsHotelier.OverrideDefault.Back.Color2 = System.Drawing.Color.DarkViolet;
            this.btnHmsHotelier.ReloadTextAndImageOnSizeChanged = true;
            this.btnHmsHotelier.StateCommon.Back.Color1 = System.Drawing.Color.DarkViolet;
            this.btnHmsHotelier.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnHmsHotelier.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnHmsHotelier.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnHmsHotelier.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnHmsHotelier.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnHmsHotelier.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnHmsHotelier.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnHmsHotelier.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnHmsHotelier.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnHmsHotelier.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(133, 0, 189);
            this.btnHmsHotelier.TextWrapping = true;
            this.btnHmsHotelier.Values.ExtraText = resources.GetString("btnHmsHotelier.Values.ExtraText");
            this.btnHmsHotelier.Values.Image = global::ePOS.Properties.Resources.home_white32;
            this.btnHmsHotelier.Values.Text = resources.GetString("btnHmsHotelier.Values.Text");
            this.btnHmsHotelier.Click += new System.EventHandler(this.btnHmsHotelier_Click);
            // 
            // btnRoomMaster
            // 
            this.btnRoomMaster.BgColor = System.Drawing.Color.DarkViolet;
            this.btnRoomMaster.EditMode = false;
            resources.ApplyResources(this.btnRoomMaster, "btnRoomMaster");
            this.btnRoomMaster.Name = "btnRoomMaster";
            this.btnRoomMaster.OriginalBackImage = null;
            this.btnRoomMaster.OriginalExtraText = "HMS";
            this.btnRoomMaster.OriginalImage = global::ePOS.Properties.Resources.home_white32;
            this.btnRoomMaster.OriginalText = "Micros";
            this.btnRoomMaster.OverrideDefault.Back.Color1 = System.Drawing.Color.DarkViolet;
            this.btnRoomMaster.OverrideDefault.Back.Color2 = System.Drawing.Color.DarkViolet;
            this.btnRoomMaster.ReloadTextAndImageOnSizeChanged = true;
            this.btnRoomMaster.StateCommon.Back.Color1 = System.Drawing.Color.DarkViolet;
            this.btnRoomMaster.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnRoomMaster.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnRoomMaster.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnRoomMaster.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnRoomMaster.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnRoomMaster.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnRoomMaster.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnRoomMaster.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnRoomMaster.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnRoomMaster.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(133, 0, 189);
            this.btnRoomMaster.TextWrapping = true;
            this.btnRoomMaster.Values.ExtraText = resources.GetString("btnRoomMaster.Values.ExtraText");
            this.btnRoomMaster.Values.Image = global::ePOS.Properties.Resources.home_white32;
            this.btnRoomMaster.Values.Text = resources.GetString("btnRoomMaster.Values.Text");
            this.btnRoomMaster.Click += new System.EventHandler(this.btnRoomMaster_Click);
            // 
            // btnSmsFactory
            // 
            this.btnSmsFactory.BgColor = System.Drawing.Color.RoyalBlue;
            this.btnSmsFactory.EditMode = false;
            resources.ApplyResources(this.btnSmsFactory, "btnSmsFactory");
            this.btnSmsFactory.Name = "btnSmsFactory";
            this.btnSmsFactory.OriginalBackImage = null;
            this.btnSmsFactory.OriginalExtraText = "SMS Notification";
            this.btnSmsFactory.OriginalImage = global::ePOS.Properties.Resources.mail_white32;
            this.btnSmsFactory.OriginalText = "SMS Factory";
            this.btnSmsFactory.OverrideDefault.Back.Color1 = System.Drawing.Color.RoyalBlue;
            this.btnSmsFactory.OverrideDefault.Back.Color2 = System.Drawing.Color.RoyalBlue;
            this.btnSmsFactory.ReloadTextAndImageOnSizeChanged = true;
            this.btnSmsFactory.StateCommon.Back.Color1 = System.Drawing.Color.RoyalBlue;
            this.btnSmsFactory.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnSmsFactory.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnSmsFactory.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnSmsFactory.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnSmsFactory.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnSmsFactory.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnSmsFactory.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnSmsFactory.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnSmsFactory.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnSmsFactory.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(58, 94, 202);
            this.btnSmsFactory.TextWrapping = true;
            this.btnSmsFactory.Values.ExtraText = resources.GetString("btnSmsFactory.Values.ExtraText");
            this.btnSmsFactory.Values.Image = global::ePOS.Properties.Resources.mail_white32;
            this.btnSmsFactory.Values.Text = resources.GetString("btnSmsFactory.Values.Text");
            this.btnSmsFactory.Click += new System.EventHandler(this.btnSmsFactory_Click);
            // 
            // btnGoogle
            // 
            this.btnGoogle.BgColor = System.Drawing.Color.DarkGoldenrod;
            this.btnGoogle.EditMode = false;
            resources.ApplyResources(this.btnGoogle, "btnGoogle");
            this.btnGoogle.Name = "btnGoogle";
            this.btnGoogle.OriginalBackImage = null;
            this.btnGoogle.OriginalExtraText = "APIs";
            this.btnGoogle.OriginalImage = global::ePOS.Properties.Resources.search_white32;
            this.btnGoogle.OriginalText = "Google";
            this.btnGoogle.OverrideDefault.Back.Color1 = System.Drawing.Color.DarkGoldenrod;
            this.btnGoogle.OverrideDefault.Back.Color2 = System.Drawing.Color.DarkGoldenrod;
            this.btnGoogle.ReloadTextAndImageOnSizeChanged = true;
            this.btnGoogle.StateCommon.Back.Color1 = System.Drawing.Color.DarkGoldenrod;
            this.btnGoogle.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnGoogle.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnGoogle.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnGoogle.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnGoogle.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnGoogle.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnGoogle.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnGoogle.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnGoogle.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnGoogle.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(165, 120, 9);
            this.btnGoogle.TextWrapping = true;
            this.btnGoogle.Values.ExtraText = resources.GetString("btnGoogle.Values.ExtraText");
            this.btnGoogle.Values.Image = global::ePOS.Properties.Resources.search_white32;
            this.btnGoogle.Values.Text = resources.GetString("btnGoogle.Values.Text");
            this.btnGoogle.Click += new System.EventHandler(this.btnGoogle_Click);
            // 
            // btnSendGrid
            // 
            this.btnSendGrid.BgColor = System.Drawing.Color.SlateBlue;
            this.btnSendGrid.EditMode = false;
            resources.ApplyResources(this.btnSendGrid, "btnSendGrid");
            this.btnSendGrid.Name = "btnSendGrid";
            this.btnSendGrid.OriginalBackImage = null;
            this.btnSendGrid.OriginalExtraText = "Email Notification";
            this.btnSendGrid.OriginalImage = global::ePOS.Properties.Resources.mail_white32;
            this.btnSendGrid.OriginalText = "Send Grid";
            this.btnSendGrid.OverrideDefault.Back.Color1 = System.Drawing.Color.SlateBlue;
            this.btnSendGrid.OverrideDefault.Back.Color2 = System.Drawing.Color.SlateBlue;
            this.btnSendGrid.ReloadTextAndImageOnSizeChanged = true;
            this.btnSendGrid.StateCommon.Back.Color1 = System.Drawing.Color.SlateBlue;
            this.btnSendGrid.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnSendGrid.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnSendGrid.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnSendGrid.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnSendGrid.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnSendGrid.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnSendGrid.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnSendGrid.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnSendGrid.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnSendGrid.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(95, 81, 184);
            this.btnSendGrid.TextWrapping = true;
            this.btnSendGrid.Values.ExtraText = resources.GetString("btnSendGrid.Values.ExtraText");
            this.btnSendGrid.Values.Image = global::ePOS.Properties.Resources.mail_white32;
            this.btnSendGrid.Values.Text = resources.GetString("btnSendGrid.Values.Text");
            this.btnSendGrid.Click += new System.EventHandler(this.btnSendGrid_Click);
            // 
            // btnEmailSmtp
            // 
            this.btnEmailSmtp.BgColor = System.Drawing.Color.SlateBlue;
            this.btnEmailSmtp.EditMode = false;
            this.flowLayoutPanel1.SetFlowBreak(this.btnEmailSmtp, true);
            resources.ApplyResources(this.btnEmailSmtp, "btnEmailSmtp");
            this.btnEmailSmtp.Name = "btnEmailSmtp";
            this.btnEmailSmtp.OriginalBackImage = null;
            this.btnEmailSmtp.OriginalExtraText = "Email Notification";
            this.btnEmailSmtp.OriginalImage = global::ePOS.Properties.Resources.mail_white32;
            this.btnEmailSmtp.OriginalText = "Send SMTP";
            this.btnEmailSmtp.OverrideDefault.Back.Color1 = System.Drawing.Color.SlateBlue;
            this.btnEmailSmtp.OverrideDefault.Back.Color2 = System.Drawing.Color.SlateBlue;
            this.btnEmailSmtp.ReloadTextAndImageOnSizeChanged = true;
            this.btnEmailSmtp.StateCommon.Back.Color1 = System.Drawing.Color.SlateBlue;
            this.btnEmailSmtp.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnEmailSmtp.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnEmailSmtp.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnEmailSmtp.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnEmailSmtp.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnEmailSmtp.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnEmailSmtp.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnEmailSmtp.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnEmailSmtp.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnEmailSmtp.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(95, 81, 184);
            this.btnEmailSmtp.TextWrapping = true;
            this.btnEmailSmtp.Values.ExtraText = resources.GetString("btnEmailSmtp.Values.ExtraText");
            this.btnEmailSmtp.Values.Image = global::ePOS.Properties.Resources.mail_white32;
            this.btnEmailSmtp.Values.Text = resources.GetString("btnEmailSmtp.Values.Text");
            this.btnEmailSmtp.Click += new System.EventHandler(this.btnEmailSmtp_Click);
            // 
            // functionButton1
            // 
            this.functionButton1.BgColor = System.Drawing.Color.Chocolate;
            this.functionButton1.CheckPermission = true;
            this.functionButton1.CheckPermissionAsFn = null;
            this.functionButton1.EditMode = false;
            this.functionButton1.FunctionArg1 = null;
            this.functionButton1.FunctionArg2 = null;
            this.functionButton1.FunctionArg3 = null;
            this.functionButton1.FunctionNumber = StandardUtilities.FnNumbers.GoTo_Admin_RunSql;
            this.functionButton1.FunctionYesOrNo = false;
            this.functionButton1.ImageName = null;
            resources.ApplyResources(this.functionButton1, "functionButton1");
            this.functionButton1.LastArticleIsStock = false;
            this.functionButton1.LastArticlePrice = null;
            this.functionButton1.LastArticleQty = null;
            this.functionButton1.LastPriceLevel = null;
            this.functionButton1.Name = "functionButton1";
            this.functionButton1.OpenQty = null;
            this.functionButton1.OriginalBackImage = null;
            this.functionButton1.OriginalExtraText = null;
            this.functionButton1.OriginalImage = global::ePOS.Properties.Resources.calculator_white32;
            this.functionButton1.OriginalText = "Run SQL";
            this.functionButton1.OverrideDefault.Back.Color1 = System.Drawing.Color.Chocolate;
            this.functionButton1.OverrideDefault.Back.Color2 = System.Drawing.Color.Chocolate;
            this.functionButton1.ReloadTextAndImageOnSizeChanged = true;
            this.functionButton1.StateCommon.Back.Color1 = System.Drawing.Color.Chocolate;
            this.functionButton1.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.functionButton1.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.functionButton1.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.functionButton1.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.functionButton1.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.functionButton1.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.functionButton1.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.functionButton1.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.functionButton1.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.functionButton1.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(189, 94, 27);
            this.functionButton1.TabStop = false;
            this.functionButton1.TextWrapping = true;
            this.functionButton1.UseMnemonic = false;
            this.functionButton1.UseSmartMouseDown = false;
            this.functionButton1.Values.ExtraText = resources.GetString("functionButton1.Values.ExtraText");
            this.functionButton1.Values.Image = global::ePOS.Properties.Resources.calculator_white32;
            this.functionButton1.Values.Text = resources.GetString("functionButton1.Values.Text");
            // 
            // functionButton2
            // 
            this.functionButton2.BgColor = System.Drawing.Color.Olive;
            this.functionButton2.CheckPermission = true;
            this.functionButton2.CheckPermissionAsFn = null;
            this.functionButton2.EditMode = false;
            this.flowLayoutPanel1.SetFlowBreak(this.functionButton2, true);
            this.functionButton2.FunctionArg1 = null;
            this.functionButton2.FunctionArg2 = null;
            this.functionButton2.FunctionArg3 = null;
            this.functionButton2.FunctionNumber = StandardUtilities.FnNumbers.GoTo_Admin_WipeOut;
            this.functionButton2.FunctionYesOrNo = false;
            this.functionButton2.ImageName = null;
            resources.ApplyResources(this.functionButton2, "functionButton2");
            this.functionButton2.LastArticleIsStock = false;
            this.functionButton2.LastArticlePrice = null;
            this.functionButton2.LastArticleQty = null;
            this.functionButton2.LastPriceLevel = null;
            this.functionButton2.Name = "functionButton2";
            this.functionButton2.OpenQty = null;
            this.functionButton2.OriginalBackImage = null;
            this.functionButton2.OriginalExtraText = null;
            this.functionButton2.OriginalImage = global::ePOS.Properties.Resources.bank_white32;
            this.functionButton2.OriginalText = "Wipe Out Old Orders";
            this.functionButton2.OverrideDefault.Back.Color1 = System.Drawing.Color.Olive;
            this.functionButton2.OverrideDefault.Back.Color2 = System.Drawing.Color.Olive;
            this.functionButton2.ReloadTextAndImageOnSizeChanged = true;
            this.functionButton2.StateCommon.Back.Color1 = System.Drawing.Color.Olive;
            this.functionButton2.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.functionButton2.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.functionButton2.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.functionButton2.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.functionButton2.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.functionButton2.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.functionButton2.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.functionButton2.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.functionButton2.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.functionButton2.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(115, 115, 0);
            this.functionButton2.TabStop = false;
            this.functionButton2.TextWrapping = true;
            this.functionButton2.UseMnemonic = false;
            this.functionButton2.UseSmartMouseDown = false;
            this.functionButton2.Values.ExtraText = resources.GetString("functionButton2.Values.ExtraText");
            this.functionButton2.Values.Image = global::ePOS.Properties.Resources.bank_white32;
            this.functionButton2.Values.Text = resources.GetString("functionButton2.Values.Text");
            // 
            // btnMultisite
            // 
            this.btnMultisite.BgColor = System.Drawing.Color.Green;
            this.btnMultisite.EditMode = false;
            resources.ApplyResources(this.btnMultisite, "btnMultisite");
            this.btnMultisite.Name = "btnMultisite";
            this.btnMultisite.OriginalBackImage = null;
            this.btnMultisite.OriginalExtraText = null;
            this.btnMultisite.OriginalImage = global::ePOS.Properties.Resources.expand_white32;
            this.btnMultisite.OriginalText = "Multisite";
            this.btnMultisite.OverrideDefault.Back.Color1 = System.Drawing.Color.Green;
            this.btnMultisite.OverrideDefault.Back.Color2 = System.Drawing.Color.Green;
            this.btnMultisite.ReloadTextAndImageOnSizeChanged = true;
            this.btnMultisite.StateCommon.Back.Color1 = System.Drawing.Color.Green;
            this.btnMultisite.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnMultisite.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnMultisite.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnMultisite.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnMultisite.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnMultisite.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnMultisite.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnMultisite.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnMultisite.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnMultisite.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(0, 115, 0);
            this.btnMultisite.TextWrapping = true;
            this.btnMultisite.Values.ExtraText = resources.GetString("btnMultisite.Values.ExtraText");
            this.btnMultisite.Values.Image = global::ePOS.Properties.Resources.expand_white32;
            this.btnMultisite.Values.Text = resources.GetString("btnMultisite.Values.Text");
            this.btnMultisite.Click += new System.EventHandler(this.btnMultisite_Click);
            // 
            // btnMultisiteActions
            // 
            this.btnMultisiteActions.BgColor = System.Drawing.Color.SeaGreen;
            this.btnMultisiteActions.EditMode = false;
            resources.ApplyResources(this.btnMultisiteActions, "btnMultisiteActions");
            this.btnMultisiteActions.Name = "btnMultisiteActions";
            this.btnMultisiteActions.OriginalBackImage = null;
            this.btnMultisiteActions.OriginalExtraText = null;
            this.btnMultisiteActions.OriginalImage = global::ePOS.Properties.Resources.home_white32;
            this.btnMultisiteActions.OriginalText = "Multisite Actions";
            this.btnMultisiteActions.OverrideDefault.Back.Color1 = System.Drawing.Color.SeaGreen;
            this.btnMultisiteActions.OverrideDefault.Back.Color2 = System.Drawing.Color.SeaGreen;
            this.btnMultisiteActions.ReloadTextAndImageOnSizeChanged = true;
            this.btnMultisiteActions.StateCommon.Back.Color1 = System.Drawing.Color.SeaGreen;
            this.btnMultisiteActions.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnMultisiteActions.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnMultisiteActions.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnMultisiteActions.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnMultisiteActions.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnMultisiteActions.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnMultisiteActions.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnMultisiteActions.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnMultisiteActions.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnMultisiteActions.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(41, 125, 78);
            this.btnMultisiteActions.TextWrapping = true;
            this.btnMultisiteActions.Values.ExtraText = resources.GetString("btnMultisiteActions.Values.ExtraText");
            this.btnMultisiteActions.Values.Image = global::ePOS.Properties.Resources.home_white32;
            this.btnMultisiteActions.Values.Text = resources.GetString("btnMultisiteActions.Values.Text");
            this.btnMultisiteActions.Click += new System.EventHandler(this.btnMultisiteActions_Click);
            // 
            // btnMultisiteLogs
            // 
            this.btnMultisiteLogs.BgColor = System.Drawing.Color.SeaGreen;
            this.btnMultisiteLogs.CheckPermission = true;
            this.btnMultisiteLogs.CheckPermissionAsFn = null;
            this.btnMultisiteLogs.EditMode = false;
            this.flowLayoutPanel1.SetFlowBreak(this.btnMultisiteLogs, true);
            this.btnMultisiteLogs.FunctionArg1 = null;
            this.btnMultisiteLogs.FunctionArg2 = null;
            this.btnMultisiteLogs.FunctionArg3 = null;
            this.btnMultisiteLogs.FunctionNumber = StandardUtilities.FnNumbers.GoTo_Admin_Syncs_Multisite;
            this.btnMultisiteLogs.FunctionYesOrNo = false;
            this.btnMultisiteLogs.ImageName = null;
            resources.ApplyResources(this.btnMultisiteLogs, "btnMultisiteLogs");
            this.btnMultisiteLogs.LastArticleIsStock = false;
            this.btnMultisiteLogs.LastArticlePrice = null;
            this.btnMultisiteLogs.LastArticleQty = null;
            this.btnMultisiteLogs.LastPriceLevel = null;
            this.btnMultisiteLogs.Name = "btnMultisiteLogs";
            this.btnMultisiteLogs.OpenQty = null;
            this.btnMultisiteLogs.OriginalBackImage = null;
            this.btnMultisiteLogs.OriginalExtraText = null;
            this.btnMultisiteLogs.OriginalImage = global::ePOS.Properties.Resources.expand_white32;
            this.btnMultisiteLogs.OriginalText = "Multisite Logs";
            this.btnMultisiteLogs.OverrideDefault.Back.Color1 = System.Drawing.Color.SeaGreen;
            this.btnMultisiteLogs.OverrideDefault.Back.Color2 = System.Drawing.Color.SeaGreen;
            this.btnMultisiteLogs.ReloadTextAndImageOnSizeChanged = true;
            this.btnMultisiteLogs.StateCommon.Back.Color1 = System.Drawing.Color.SeaGreen;
            this.btnMultisiteLogs.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnMultisiteLogs.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnMultisiteLogs.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnMultisiteLogs.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnMultisiteLogs.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnMultisiteLogs.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnMultisiteLogs.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnMultisiteLogs.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnMultisiteLogs.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnMultisiteLogs.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(41, 125, 78);
            this.btnMultisiteLogs.TabStop = false;
            this.btnMultisiteLogs.TextWrapping = true;
            this.btnMultisiteLogs.UseMnemonic = false;
            this.btnMultisiteLogs.UseSmartMouseDown = false;
            this.btnMultisiteLogs.Values.ExtraText = resources.GetString("btnMultisiteLogs.Values.ExtraText");
            this.btnMultisiteLogs.Values.Image = global::ePOS.Properties.Resources.expand_white32;
            this.btnMultisiteLogs.Values.Text = resources.GetString("btnMultisiteLogs.Values.Text");
            // 
            // functionButton7
            // 
            this.functionButton7.BgColor = System.Drawing.Color.RoyalBlue;
            this.functionButton7.CheckPermission = true;
            this.functionButton7.CheckPermissionAsFn = null;
            this.functionButton7.EditMode = false;
            this.functionButton7.FunctionArg1 = null;
            this.functionButton7.FunctionArg2 = null;
            this.functionButton7.FunctionArg3 = null;
            this.functionButton7.FunctionNumber = StandardUtilities.FnNumbers.GoTo_Admin_ImportFromJson;
            this.functionButton7.FunctionYesOrNo = false;
            this.functionButton7.ImageName = null;
            resources.ApplyResources(this.functionButton7, "functionButton7");
            this.functionButton7.LastArticleIsStock = false;
            this.functionButton7.LastArticlePrice = null;
            this.functionButton7.LastArticleQty = null;
            this.functionButton7.LastPriceLevel = null;
            this.functionButton7.Name = "functionButton7";
            this.functionButton7.OpenQty = null;
            this.functionButton7.OriginalBackImage = null;
            this.functionButton7.OriginalExtraText = "Import";
            this.functionButton7.OriginalImage = global::ePOS.Properties.Resources.expand_white32;
            this.functionButton7.OriginalText = "Import from JSON";
            this.functionButton7.OverrideDefault.Back.Color1 = System.Drawing.Color.RoyalBlue;
            this.functionButton7.OverrideDefault.Back.Color2 = System.Drawing.Color.RoyalBlue;
            this.functionButton7.ReloadTextAndImageOnSizeChanged = true;
            this.functionButton7.StateCommon.Back.Color1 = System.Drawing.Color.RoyalBlue;
            this.functionButton7.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.functionButton7.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.functionButton7.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.functionButton7.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.functionButton7.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.functionButton7.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.functionButton7.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.functionButton7.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.functionButton7.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.functionButton7.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(58, 94, 202);
            this.functionButton7.TabStop = false;
            this.functionButton7.TextWrapping = true;
            this.functionButton7.UseMnemonic = false;
            this.functionButton7.UseSmartMouseDown = false;
            this.functionButton7.Values.ExtraText = resources.GetString("functionButton7.Values.ExtraText");
            this.functionButton7.Values.Image = global::ePOS.Properties.Resources.expand_white32;
            this.functionButton7.Values.Text = resources.GetString("functionButton7.Values.Text");
            // 
            // functionButton8
            // 
            this.functionButton8.BgColor = System.Drawing.Color.RoyalBlue;
            this.functionButton8.CheckPermission = true;
            this.functionButton8.CheckPermissionAsFn = null;
            this.functionButton8.EditMode = false;
            this.flowLayoutPanel1.SetFlowBreak(this.functionButton8, true);
            this.functionButton8.FunctionArg1 = null;
            this.functionButton8.FunctionArg2 = null;
            this.functionButton8.FunctionArg3 = null;
            this.functionButton8.FunctionNumber = StandardUtilities.FnNumbers.GoTo_Admin_Syncs_Import;
            this.functionButton8.FunctionYesOrNo = false;
            this.functionButton8.ImageName = null;
            resources.ApplyResources(this.functionButton8, "functionButton8");
            this.functionButton8.LastArticleIsStock = false;
            this.functionButton8.LastArticlePrice = null;
            this.functionButton8.LastArticleQty = null;
            this.functionButton8.LastPriceLevel = null;
            this.functionButton8.Name = "functionButton8";
            this.functionButton8.OpenQty = null;
            this.functionButton8.OriginalBackImage = null;
            this.functionButton8.OriginalExtraText = null;
            this.functionButton8.OriginalImage = global::ePOS.Properties.Resources.expand_white32;
            this.functionButton8.OriginalText = "Import Logs";
            this.functionButton8.OverrideDefault.Back.Color1 = System.Drawing.Color.RoyalBlue;
            this.functionButton8.OverrideDefault.Back.Color2 = System.Drawing.Color.RoyalBlue;
            this.functionButton8.ReloadTextAndImageOnSizeChanged = true;
            this.functionButton8.StateCommon.Back.Color1 = System.Drawing.Color.RoyalBlue;
            this.functionButton8.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.functionButton8.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.functionButton8.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.functionButton8.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.functionButton8.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.functionButton8.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.functionButton8.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.functionButton8.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.functionButton8.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.functionButton8.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(58, 94, 202);
            this.functionButton8.TabStop = false;
            this.functionButton8.TextWrapping = true;
            this.functionButton8.UseMnemonic = false;
            this.functionButton8.UseSmartMouseDown = false;
            this.functionButton8.Values.ExtraText = resources.GetString("functionButton8.Values.ExtraText");
            this.functionButton8.Values.Image = global::ePOS.Properties.Resources.expand_white32;
            this.functionButton8.Values.Text = resources.GetString("functionButton8.Values.Text");
            // 
            // SupportSettingsUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "SupportSettingsUC";
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private GUIs.Raw.FixFlowLayoutPanel flowLayoutPanel1;
        private GUIs.Raw.FastKryptonButton btnMaintenance;
        private GUIs.Raw.FastKryptonButton btnAzure;
        private GUIs.Raw.FastKryptonButton btnDevices;
        private GUIs.Raw.FastKryptonButton btnHmsQ2b;
        private GUIs.Raw.FastKryptonButton btnRoomMaster;
        private GUIs.Raw.FastKryptonButton btnMultisite;
        private GUIs.Raw.FastKryptonButton btnOnlineOrder;
        private GUIs.Raw.FastKryptonButton btnZapper;
        private GUIs.Raw.FastKryptonButton btnApplication;
        private GUIs.Raw.FastKryptonButton btnLoyaltyBox;
        private GUIs.Common.All.FunctionButton btnEndpoints;
        private GUIs.Common.All.FunctionButton btnMultisiteLogs;
        private GUIs.Raw.FastKryptonButton btnMultisiteActions;
        private GUIs.Raw.FastKryptonButton btnGloriaFood;
        private GUIs.Raw.FastKryptonButton btnUberEats;
        private GUIs.Raw.FastKryptonButton btnHmsHotelier;
        private GUIs.Common.All.FunctionButton functionButton1;
        private GUIs.Raw.FastKryptonButton btnSnapScan;
        private GUIs.Raw.FastKryptonButton btnSmsFactory;
        private GUIs.Raw.FastKryptonButton btnTerminateLoginSession;
        private GUIs.Raw.FastKryptonButton btnLoop;
        private GUIs.Raw.FastKryptonButton btnSendGrid;
        private GUIs.Raw.FastKryptonButton btnEmailSmtp;
        private GUIs.Common.All.FunctionButton functionButton2;
        private GUIs.Common.All.FunctionButton functionButton3;
        private GUIs.Common.All.FunctionButton functionButton4;
        private GUIs.Raw.FastKryptonButton btnGoogle;
        private GUIs.Common.All.FunctionButton functionButton5;
        private GUIs.Common.All.FunctionButton functionButton7;
        private GUIs.Common.All.FunctionButton functionButton8;
        private GUIs.Common.All.FunctionButton functionButton6;
        private GUIs.Raw.FastKryptonButton btnMobileReports;
        private GUIs.Raw.FastKryptonButton btnOneScan;
    }
}
