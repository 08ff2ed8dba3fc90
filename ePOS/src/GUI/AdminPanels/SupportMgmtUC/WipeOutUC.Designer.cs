namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    partial class WipeOutUC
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WipeOutUC));
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.tbResult = new GUIs.Keyboard.TextBoxKB();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnGenSql = new GUIs.Raw.FastKryptonButton();
            this.btnStop = new GUIs.Raw.FastKryptonButton();
            this.btnWipeOut = new GUIs.Raw.FastKryptonButton();
            this.filterEODRange = new ePOS.GUI.Controls.Report.FilterEODRange();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.tableLayoutPanel8);
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            // 
            // tableLayoutPanel8
            // 
            this.tableLayoutPanel8.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel8, "tableLayoutPanel8");
            this.tableLayoutPanel8.Controls.Add(this.tbResult, 0, 3);
            this.tableLayoutPanel8.Controls.Add(this.tableLayoutPanel1, 0, 1);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            // 
            // tbResult
            // 
            resources.ApplyResources(this.tbResult, "tbResult");
            this.tbResult.KeyboardCheckGlobalFirst = true;
            this.tbResult.KeyboardISACTIVE = true;
            this.tbResult.KeyboardLocalOn = true;
            this.tbResult.KeyboardUseNumericOnly = false;
            this.tbResult.KeyboardUseNumericTextMode = false;
            this.tbResult.Name = "tbResult";
            this.tbResult.OmitAutomaticUppercase = false;
            this.tbResult.OmitNewLineChars = false;
            this.tbResult.ReadOnly = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.btnGenSql, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnStop, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnWipeOut, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.filterEODRange, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // btnGenSql
            // 
            resources.ApplyResources(this.btnGenSql, "btnGenSql");
            this.btnGenSql.BgColor = System.Drawing.Color.Empty;
            this.btnGenSql.EditMode = false;
            this.btnGenSql.Name = "btnGenSql";
            this.btnGenSql.OriginalBackImage = null;
            this.btnGenSql.OriginalExtraText = null;
            this.btnGenSql.OriginalImage = null;
            this.btnGenSql.OriginalText = "GENERATE SQL";
            this.btnGenSql.ReloadTextAndImageOnSizeChanged = true;
            this.btnGenSql.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Green;
            this.btnGenSql.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Italic);
            this.btnGenSql.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnGenSql.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(255, 228, 138);
            this.btnGenSql.TextWrapping = true;
            this.btnGenSql.Values.ExtraText = resources.GetString("btnGenSql.Values.ExtraText");
            this.btnGenSql.Values.Text = resources.GetString("btnGenSql.Values.Text");
            this.btnGenSql.Click += new System.EventHandler(this.btnGenSql_Click);
            // 
            // btnStop
            // 
            resources.ApplyResources(this.btnStop, "btnStop");
            this.btnStop.BgColor = System.Drawing.Color.Empty;
            this.btnStop.EditMode = false;
            this.btnStop.Name = "btnStop";
            this.btnStop.OriginalBackImage = null;
            this.btnStop.OriginalExtraText = null;
            this.btnStop.OriginalImage = null;
            this.btnStop.OriginalText = "STOP";
            this.btnStop.ReloadTextAndImageOnSizeChanged = true;
            this.btnStop.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnStop.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnStop.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnStop.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(255, 228, 138);
            this.btnStop.TextWrapping = true;
            this.btnStop.Values.ExtraText = resources.GetString("btnStop.Values.ExtraText");
            this.btnStop.Values.Text = resources.GetString("btnStop.Values.Text");
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnWipeOut
            // 
            resources.ApplyResources(this.btnWipeOut, "btnWipeOut");
            this.btnWipeOut.BgColor = System.Drawing.Color.Empty;
            this.btnWipeOut.EditMode = false;
            this.btnWipeOut.Name = "btnWipeOut";
            this.btnWipeOut.OriginalBackImage = null;
            this.btnWipeOut.OriginalExtraText = null;
            this.btnWipeOut.OriginalImage = null;
            this.btnWipeOut.OriginalText = "WIPE OUT ORDERS";
            this.btnWipeOut.ReloadTextAndImageOnSizeChanged = true;
            this.btnWipeOut.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnWipeOut.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnWipeOut.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnWipeOut.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(255, 228, 138);
            this.btnWipeOut.TextWrapping = true;
            this.btnWipeOut.Values.ExtraText = resources.GetString("btnWipeOut.Values.ExtraText");
            this.btnWipeOut.Values.Text = resources.GetString("btnWipeOut.Values.Text");
            this.btnWipeOut.Click += new System.EventHandler(this.btnWipeOut_Click);
            // 
            // filterEODRange
            // 
            resources.ApplyResources(this.filterEODRange, "filterEODRange");
            this.filterEODRange.BackColor = System.Drawing.Color.Transparent;
            this.filterEODRange.Name = "filterEODRange";
            this.filterEODRange.SharableFilter = true;
            // 
            // WipeOutUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "WipeOutUC";
            this.Load += new System.EventHandler(this.WipeOutUC_Load);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private GUIs.Keyboard.TextBoxKB tbResult;
        private GUIs.Raw.FastKryptonButton btnWipeOut;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private GUIs.Raw.FastKryptonButton btnStop;
        private ePOS.GUI.Controls.Report.FilterEODRange filterEODRange;
        private GUIs.Raw.FastKryptonButton btnGenSql;
    }
}
