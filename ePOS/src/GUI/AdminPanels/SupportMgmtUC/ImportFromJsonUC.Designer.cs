namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    partial class ImportFromJsonUC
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportFromJsonUC));
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            this.tableMain = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tbOutput = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tableStart = new System.Windows.Forms.TableLayoutPanel();
            this.btnStartImport = new GUIs.Raw.FastKryptonButton();
            this.btnOpenFile = new GUIs.Raw.FastKryptonButton();
            this.tbOpenFile = new System.Windows.Forms.TextBox();
            this.ofdAdd = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.tableMain.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableStart.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.tableMain);
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            // 
            // tableMain
            // 
            this.tableMain.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableMain, "tableMain");
            this.tableMain.Controls.Add(this.tableLayoutPanel2, 0, 3);
            this.tableMain.Controls.Add(this.tableStart, 0, 1);
            this.tableMain.Name = "tableMain";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.tbOutput, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // tbOutput
            // 
            resources.ApplyResources(this.tbOutput, "tbOutput");
            this.tbOutput.Name = "tbOutput";
            this.tbOutput.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tableStart
            // 
            resources.ApplyResources(this.tableStart, "tableStart");
            this.tableStart.Controls.Add(this.btnStartImport, 2, 0);
            this.tableStart.Controls.Add(this.btnOpenFile, 0, 0);
            this.tableStart.Controls.Add(this.tbOpenFile, 1, 0);
            this.tableStart.Name = "tableStart";
            // 
            // btnStartImport
            // 
            resources.ApplyResources(this.btnStartImport, "btnStartImport");
            this.btnStartImport.BgColor = System.Drawing.Color.Empty;
            this.btnStartImport.EditMode = false;
            this.btnStartImport.Name = "btnStartImport";
            this.btnStartImport.OriginalBackImage = null;
            this.btnStartImport.OriginalExtraText = null;
            this.btnStartImport.OriginalImage = null;
            this.btnStartImport.OriginalText = "START IMPORT";
            this.btnStartImport.ReloadTextAndImageOnSizeChanged = true;
            this.btnStartImport.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnStartImport.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnStartImport.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnStartImport.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnStartImport.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(255, 228, 138);
            this.btnStartImport.TextWrapping = true;
            this.btnStartImport.Values.ExtraText = resources.GetString("btnStartImport.Values.ExtraText");
            this.btnStartImport.Values.Text = resources.GetString("btnStartImport.Values.Text");
            this.btnStartImport.Click += new System.EventHandler(this.btnStartImport_Click);
            // 
            // btnOpenFile
            // 
            resources.ApplyResources(this.btnOpenFile, "btnOpenFile");
            this.btnOpenFile.BgColor = System.Drawing.Color.Empty;
            this.btnOpenFile.EditMode = false;
            this.btnOpenFile.Name = "btnOpenFile";
            this.btnOpenFile.OriginalBackImage = null;
            this.btnOpenFile.OriginalExtraText = null;
            this.btnOpenFile.OriginalImage = null;
            this.btnOpenFile.OriginalText = "OPEN FILES";
            this.btnOpenFile.ReloadTextAndImageOnSizeChanged = true;
            this.btnOpenFile.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnOpenFile.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnOpenFile.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnOpenFile.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(255, 228, 138);
            this.btnOpenFile.TextWrapping = true;
            this.btnOpenFile.Values.ExtraText = resources.GetString("btnOpenFile.Values.ExtraText");
            this.btnOpenFile.Values.Text = resources.GetString("btnOpenFile.Values.Text");
            this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFile_Click);
            // 
            // tbOpenFile
            // 
            resources.ApplyResources(this.tbOpenFile, "tbOpenFile");
            this.tbOpenFile.Name = "tbOpenFile";
            this.tbOpenFile.ReadOnly = true;
            // 
            // ofdAdd
            // 
            resources.ApplyResources(this.ofdAdd, "ofdAdd");
            this.ofdAdd.Multiselect = true;
            this.ofdAdd.RestoreDirectory = true;
            // 
            // ImportFromJsonUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "ImportFromJsonUC";
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.tableMain.ResumeLayout(false);
            this.tableMain.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableStart.ResumeLayout(false);
            this.tableStart.PerformLayout();
            this.ResumeLayout(false);
        }

        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private System.Windows.Forms.TableLayoutPanel tableMain;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbOutput;
        private System.Windows.Forms.OpenFileDialog ofdAdd;
        private System.Windows.Forms.TableLayoutPanel tableStart;
        private GUIs.Raw.FastKryptonButton btnOpenFile;
        private System.Windows.Forms.TextBox tbOpenFile;
        private GUIs.Raw.FastKryptonButton btnStartImport;
    }
}
