/*
 * Fills a back-office help page with contact labels, the registered company text, a licence
 * control, an update panel and buttons for remote support and sending trace files. The constructor
 * builds the controls, then fills each contact label from FormMain.me and hides it with its
 * caption when the value is null or empty. Activate and Reload differ only in the flag they pass
 * to the inherited TemplateBeginReloadEnd. The TemplateReloadMainlist override reloads the
 * settings cache, rebuilds the company text, gates the edit button and reactivates the licence
 * control. A successful company edit calls Reload, so the page refills with the saved data.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ePOS;
using ePOS.GUI.AdminPanels.HelpMgmtUC.VS;
using ePOS.GUI.AdminPanels.SystemMgmtUC;
using GUIs;
using GUIs.Common.All;
using GUIs.Raw;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;

namespace ePOS.GUI.AdminPanels.HelpMgmtUC
{
    /// <summary>
    /// Help page of the back-office: vendor contacts, registered company details, licence, updates,
    /// remote support and trace sending.
    /// </summary>
    class HelpUC : VSHelpUC
    {
        IContainer components;
        TextBox tbRegistred;
        Krypton.Toolkit.KryptonPanel kryptonPanel1;
        FastTableLayoutPanel tableLayoutPanel1;
        Label label1;
        Label lTel;
        Label lFax;
        Label lEmail;
        Label lContactTel;
        Label lContactFax;
        Label lWeb;
        Label label7;
        Label label10;
        Label lContactWeb;
        Label lContactEmail;
        Krypton.Toolkit.KryptonButton btnEditRegistred;
        Krypton.Toolkit.KryptonPanel kryptonPanel2;
        Label label11;
        /// <summary>
        /// Refreshed on every page reload through PreActivate followed by Activate.
        /// </summary>
        CRsLicenseUC cRsLicenseUC1;
        Label label2;
        ePOS.GUI.Controls.Update.AutoUpdatePanel autoUpdatePanel1;
        FastKryptonButton btnRemoteSupport;
        TableLayoutPanel tableLayoutPanel2;
        /// <summary>
        /// Runs FnNumbers.Trace_SendFiles with CheckPermission set; no click handler is attached in
        /// this class.
        /// </summary>
        GUIs.Common.All.FunctionButton functionButton78;

        public HelpUC()
            : base()
        {
            // Must run before the contact labels are touched, because the labels are created here.
            this.InitializeComponent();
            Text = "Help";
            Dock = DockStyle.Fill;

            // In demo data mode the contact labels keep their designer text and visibility.
            if (!DebugHelper.IsDemusData)
            {
                // FormMain.me is read directly, so the main form must exist before this control is
                // constructed.
                lContactTel.Text = FormMain.me.EPOS_CONTACT_TEL;
                // A null or empty contact value hides both the value label and its caption, so no
                // bare caption row is left.
                lContactTel.Visible = StrHelper.IsNotNOE(FormMain.me.EPOS_CONTACT_TEL);
                lTel.Visible = StrHelper.IsNotNOE(FormMain.me.EPOS_CONTACT_TEL);

                lContactFax.Text = FormMain.me.EPOS_CONTACT_FAX;
                lContactFax.Visible = StrHelper.IsNotNOE(FormMain.me.EPOS_CONTACT_FAX);
                lFax.Visible = StrHelper.IsNotNOE(FormMain.me.EPOS_CONTACT_FAX);

                lContactEmail.Text = FormMain.me.EPOS_CONTACT_EMAIL;
                lContactEmail.Visible = StrHelper.IsNotNOE(FormMain.me.EPOS_CONTACT_EMAIL);
                lEmail.Visible = StrHelper.IsNotNOE(FormMain.me.EPOS_CONTACT_EMAIL);

                lContactWeb.Text = FormMain.me.EPOS_CONTACT_WWW;
                lContactWeb.Visible = StrHelper.IsNotNOE(FormMain.me.EPOS_CONTACT_WWW);
                lWeb.Visible = StrHelper.IsNotNOE(FormMain.me.EPOS_CONTACT_WWW);
            }
        }

        /// <summary>
        /// Null means the page itself is opened without an app-settings permission profile.
        /// </summary>
        public override string SecProfileAppSettsName => null;

        /// <summary>
        /// Passes false, so the settings cache is checked against the last remote version rather
        /// than reloaded outright.
        /// </summary>
        public override bool Activate()
        {
            return TemplateBeginReloadEnd(false);
        }

        /// <summary>
        /// Passes true to force a full settings reload; also used after a successful company edit.
        /// </summary>
        public override bool Reload()
        {
            return TemplateBeginReloadEnd(true);
        }

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // A normal activate refreshes settings only against the last remote version; a forced
            // reload passes null and reloads the cache regardless.
            AppSetts.ReloadCache(null, !forceReload ? BaseEntity<AppSetts>.RefreshLastRemoteVid(null) : null, true);

            // The company text is read after the cache reload so it shows the current settings.
            tbRegistred.Text = string.Join(Environment.NewLine, new string[] { Env.E.CompanyName,
                "VAT Number: " + Env.E.CompanyTaxID,
                "Address: " + Env.E.CompanyCity + " " + Env.E.CompanyZip + ", " + Env.E.CompanyStreet + " " + Env.E.CompanyStreetnumber,
            });
            // Editing the registered company is allowed only with the store-settings permission;
            // the text itself is always shown.
            bool q = AppSetts.HasLevelCurrents("secpro_bo_storesettings", null, null, null);
            btnEditRegistred.Enabled = q;

            // PreActivate runs before Activate on each reload.
            cRsLicenseUC1.PreActivate();
            cRsLicenseUC1.Activate();

            // Base call runs last so the shared reload finishes after this page is filled.
            return base.TemplateReloadMainlist(forceReload);
        }

        private void btnRemoteSupport_Click(object sender, EventArgs e)
        {
            try
            {
                SupportHelper.StartRemoteDesktop();
            }
            catch (Exception x)
            {
                // Failures are only traced, so a failing remote-support start never breaks the
                // page.
                TraceHelper.Ex(x, typeof(HelpUC), false, false);
            }
        }

        /// <summary>
        /// The try also covers the Reload call, so a failed refresh is traced like a failed dialog.
        /// </summary>
        private void btnEditRegistred_Click(object sender, EventArgs e)
        {
            try
            {
                CompanyForm cForm = new CompanyForm();
                GUIsHelper.ShowDialogFormMainAndDispose(cForm, this);
                // Reload only on success so a cancelled dialog keeps the page as it is.
                if (cForm.IsSuccess)
                    Reload();
            }
            catch (Exception x)
            {
                TraceHelper.Ex(x, typeof(HelpUC), false, false);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The null check lets Dispose run when no component container was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the page layout. Resources supply each control's localized text and placement. In
        /// tableLayoutPanel1, captions sit in column 0 and values in column 1: rows 2 to 5 hold
        /// telephone, fax, email and web; row 7 holds the remote support and trace buttons; row 9
        /// the update panel; row 11 the company text with its edit button; row 13 the licence
        /// control. Layout stays suspended until all controls are added.
        /// </summary>
        void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HelpUC));
            this.tbRegistred = new System.Windows.Forms.TextBox();
            this.btnEditRegistred = new Krypton.Toolkit.KryptonButton();
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            this.tableLayoutPanel1 = new GUIs.Raw.FastTableLayoutPanel();
            this.btnRemoteSupport = new GUIs.Raw.FastKryptonButton();
            this.lWeb = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lTel = new System.Windows.Forms.Label();
            this.lFax = new System.Windows.Forms.Label();
            this.lEmail = new System.Windows.Forms.Label();
            this.lContactTel = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.lContactFax = new System.Windows.Forms.Label();
            this.lContactWeb = new System.Windows.Forms.Label();
            this.lContactEmail = new System.Windows.Forms.Label();
            this.kryptonPanel2 = new Krypton.Toolkit.KryptonPanel();
            this.label11 = new System.Windows.Forms.Label();
            this.cRsLicenseUC1 = new ePOS.GUI.AdminPanels.SystemMgmtUC.CRsLicenseUC();
            this.label2 = new System.Windows.Forms.Label();
            this.autoUpdatePanel1 = new ePOS.GUI.Controls.Update.AutoUpdatePanel();
            this.label7 = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.functionButton78 = new GUIs.Common.All.FunctionButton();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel2)).BeginInit();
            this.kryptonPanel2.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbRegistred
            // 
            resources.ApplyResources(this.tbRegistred, "tbRegistred");
            this.tbRegistred.Name = "tbRegistred";
            this.tbRegistred.ReadOnly = true;
            // 
            // btnEditRegistred
            // 
            resources.ApplyResources(this.btnEditRegistred, "btnEditRegistred");
            this.btnEditRegistred.Name = "btnEditRegistred";
            this.btnEditRegistred.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnEditRegistred.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnEditRegistred.Values.Text = resources.GetString("btnEditRegistred.Values.Text");
            this.btnEditRegistred.Click += new System.EventHandler(this.btnEditRegistred_Click);
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.Controls.Add(this.lWeb, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lTel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lFax, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lEmail, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lContactTel, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label10, 0, 11);
            this.tableLayoutPanel1.Controls.Add(this.lContactFax, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lContactWeb, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.lContactEmail, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.kryptonPanel2, 1, 11);
            this.tableLayoutPanel1.Controls.Add(this.label11, 0, 13);
            this.tableLayoutPanel1.Controls.Add(this.cRsLicenseUC1, 1, 13);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.autoUpdatePanel1, 1, 9);
            this.tableLayoutPanel1.Controls.Add(this.label7, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 7);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // btnRemoteSupport
            // 
            resources.ApplyResources(this.btnRemoteSupport, "btnRemoteSupport");
            this.btnRemoteSupport.BgColor = System.Drawing.Color.Empty;
            this.btnRemoteSupport.Name = "btnRemoteSupport";
            this.btnRemoteSupport.OriginalBackImage = null;
            this.btnRemoteSupport.OriginalExtraText = "";
            this.btnRemoteSupport.OriginalImage = global::ePOS.Properties.Resources.teamviewer_logo48;
            this.btnRemoteSupport.OriginalText = "Run TeamViewer Quick Support";
            this.btnRemoteSupport.ReloadTextAndImageOnSizeChanged = true;
            this.btnRemoteSupport.StateCommon.Content.LongText.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btnRemoteSupport.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnRemoteSupport.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnRemoteSupport.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnRemoteSupport.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnRemoteSupport.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnRemoteSupport.TextWrapping = true;
            this.btnRemoteSupport.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoteSupport.Values.Image")));
            this.btnRemoteSupport.Values.Text = resources.GetString("btnRemoteSupport.Values.Text");
            this.btnRemoteSupport.Click += new System.EventHandler(this.btnRemoteSupport_Click);
            // 
            // lWeb
            // 
            resources.ApplyResources(this.lWeb, "lWeb");
            this.lWeb.BackColor = System.Drawing.Color.Transparent;
            this.lWeb.ForeColor = System.Drawing.Color.Black;
            this.lWeb.Name = "lWeb";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Name = "label1";
            // 
            // lTel
            // 
            resources.ApplyResources(this.lTel, "lTel");
            this.lTel.BackColor = System.Drawing.Color.Transparent;
            this.lTel.ForeColor = System.Drawing.Color.Black;
            this.lTel.Name = "lTel";
            // 
            // lFax
            // 
            resources.ApplyResources(this.lFax, "lFax");
            this.lFax.BackColor = System.Drawing.Color.Transparent;
            this.lFax.ForeColor = System.Drawing.Color.Black;
            this.lFax.Name = "lFax";
            // 
            // lEmail
            // 
            resources.ApplyResources(this.lEmail, "lEmail");
            this.lEmail.BackColor = System.Drawing.Color.Transparent;
            this.lEmail.ForeColor = System.Drawing.Color.Black;
            this.lEmail.Name = "lEmail";
            // 
            // lContactTel
            // 
            resources.ApplyResources(this.lContactTel, "lContactTel");
            this.lContactTel.BackColor = System.Drawing.Color.Transparent;
            this.lContactTel.ForeColor = System.Drawing.Color.Black;
            this.lContactTel.Name = "lContactTel";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Name = "label10";
            // 
            // lContactFax
            // 
            resources.ApplyResources(this.lContactFax, "lContactFax");
            this.lContactFax.BackColor = System.Drawing.Color.Transparent;
            this.lContactFax.ForeColor = System.Drawing.Color.Black;
            this.lContactFax.Name = "lContactFax";
            // 
            // lContactWeb
            // 
            resources.ApplyResources(this.lContactWeb, "lContactWeb");
            this.lContactWeb.BackColor = System.Drawing.Color.Transparent;
            this.lContactWeb.ForeColor = System.Drawing.Color.Black;
            this.lContactWeb.Name = "lContactWeb";
            // 
            // lContactEmail
            // 
            resources.ApplyResources(this.lContactEmail, "lContactEmail");
            this.lContactEmail.BackColor = System.Drawing.Color.Transparent;
            this.lContactEmail.ForeColor = System.Drawing.Color.Black;
            this.lContactEmail.Name = "lContactEmail";
            // 
            // kryptonPanel2
            // 
            resources.ApplyResources(this.kryptonPanel2, "kryptonPanel2");
            this.kryptonPanel2.Controls.Add(this.tbRegistred);
            this.kryptonPanel2.Controls.Add(this.btnEditRegistred);
            this.kryptonPanel2.Name = "kryptonPanel2";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.ForeColor = System.Drawing.Color.Black;
            this.label11.Name = "label11";
            // 
            // cRsLicenseUC1
            // 
            resources.ApplyResources(this.cRsLicenseUC1, "cRsLicenseUC1");
            this.cRsLicenseUC1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cRsLicenseUC1.EnableShowHideDgvColumns = true;
            this.cRsLicenseUC1.FingerprintEnabled = false;
            this.cRsLicenseUC1.Name = "cRsLicenseUC1";
            this.cRsLicenseUC1.SelectionModeEnabled = false;
            this.cRsLicenseUC1.SelectionModeMultiple = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            // 
            // autoUpdatePanel1
            // 
            resources.ApplyResources(this.autoUpdatePanel1, "autoUpdatePanel1");
            this.autoUpdatePanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.autoUpdatePanel1.Name = "autoUpdatePanel1";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.ForeColor = System.Drawing.Color.Red;
            this.label7.Name = "label7";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.btnRemoteSupport, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.functionButton78, 2, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // functionButton78
            // 
            resources.ApplyResources(this.functionButton78, "functionButton78");
            this.functionButton78.BgColor = System.Drawing.Color.DarkOrange;
            this.functionButton78.CheckPermission = true;
            this.functionButton78.CheckPermissionAsFn = null;
            this.functionButton78.EditMode = false;
            this.functionButton78.FunctionArg1 = null;
            this.functionButton78.FunctionArg2 = null;
            this.functionButton78.FunctionArg3 = null;
            this.functionButton78.FunctionNumber = StandardUtilities.FnNumbers.Trace_SendFiles;
            this.functionButton78.FunctionYesOrNo = false;
            this.functionButton78.ImageName = "left_white32.png";
            this.functionButton78.LastArticleIsStock = false;
            this.functionButton78.LastArticlePrice = null;
            this.functionButton78.LastArticleQty = null;
            this.functionButton78.Name = "functionButton78";
            this.functionButton78.OriginalBackImage = null;
            this.functionButton78.OriginalExtraText = null;
            this.functionButton78.OriginalImage = global::ePOS.Properties.Resources.left_white32;
            this.functionButton78.OriginalText = "SEND TRACE";
            this.functionButton78.OverrideDefault.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.functionButton78.OverrideDefault.Back.Color2 = System.Drawing.Color.DarkOrange;
            this.functionButton78.ReloadTextAndImageOnSizeChanged = true;
            this.functionButton78.StateCommon.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.functionButton78.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Linear;
            this.functionButton78.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterLeft;
            this.functionButton78.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.functionButton78.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.functionButton78.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.functionButton78.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.functionButton78.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
            this.functionButton78.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.functionButton78.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.functionButton78.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.functionButton78.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
            this.functionButton78.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.functionButton78.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.functionButton78.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.functionButton78.TabStop = false;
            this.functionButton78.TextWrapping = true;
            this.functionButton78.UseMnemonic = false;
            this.functionButton78.UseSmartMouseDown = false;
            this.functionButton78.Values.ExtraText = resources.GetString("functionButton78.Values.ExtraText");
            this.functionButton78.Values.Image = ((System.Drawing.Image)(resources.GetObject("functionButton78.Values.Image")));
            this.functionButton78.Values.Text = resources.GetString("functionButton78.Values.Text");
            // 
            // HelpUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(kryptonPanel1);
            this.Name = "HelpUC";
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel2)).EndInit();
            this.kryptonPanel2.ResumeLayout(false);
            this.kryptonPanel2.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
