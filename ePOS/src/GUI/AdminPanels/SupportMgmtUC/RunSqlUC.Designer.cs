namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    partial class RunSqlUC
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RunSqlUC));
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            this.tableMain = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tbConnString = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tableSql = new System.Windows.Forms.TableLayoutPanel();
            this.tbSql = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnRunSql = new GUIs.Raw.FastKryptonButton();
            this.btnClearSql = new GUIs.Raw.FastKryptonButton();
            this.tableOutput = new System.Windows.Forms.TableLayoutPanel();
            this.tbOutput = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.tableMain.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableSql.SuspendLayout();
            this.tableOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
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
            this.tableMain.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this.tableMain.Controls.Add(this.splitContainer1, 0, 3);
            this.tableMain.Name = "tableMain";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.tbConnString, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // tbConnString
            // 
            resources.ApplyResources(this.tbConnString, "tbConnString");
            this.tbConnString.Name = "tbConnString";
            this.tbConnString.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tableSql
            // 
            resources.ApplyResources(this.tableSql, "tableSql");
            this.tableSql.Controls.Add(this.tbSql, 1, 0);
            this.tableSql.Controls.Add(this.label2, 0, 0);
            this.tableSql.Controls.Add(this.btnRunSql, 3, 0);
            this.tableSql.Controls.Add(this.btnClearSql, 2, 0);
            this.tableSql.Name = "tableSql";
            // 
            // tbSql
            // 
            resources.ApplyResources(this.tbSql, "tbSql");
            this.tbSql.Name = "tbSql";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // btnRunSql
            // 
            resources.ApplyResources(this.btnRunSql, "btnRunSql");
            this.btnRunSql.BgColor = System.Drawing.Color.Empty;
            this.btnRunSql.Name = "btnRunSql";
            this.btnRunSql.OriginalBackImage = null;
            this.btnRunSql.OriginalExtraText = null;
            this.btnRunSql.OriginalImage = null;
            this.btnRunSql.OriginalText = "RUN";
            this.btnRunSql.ReloadTextAndImageOnSizeChanged = true;
            this.btnRunSql.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnRunSql.TextWrapping = true;
            this.btnRunSql.Values.ExtraText = resources.GetString("btnRunSql.Values.ExtraText");
            this.btnRunSql.Values.Text = resources.GetString("btnRunSql.Values.Text");
            this.btnRunSql.Click += new System.EventHandler(this.btnRunSql_Click);
            // 
            // btnClearSql
            // 
            resources.ApplyResources(this.btnClearSql, "btnClearSql");
            this.btnClearSql.BgColor = System.Drawing.Color.Empty;
            this.btnClearSql.Name = "btnClearSql";
            this.btnClearSql.OriginalBackImage = null;
            this.btnClearSql.OriginalExtraText = null;
            this.btnClearSql.OriginalImage = global::ePOS.Properties.Resources.delete_16;
            this.btnClearSql.OriginalText = "";
            this.btnClearSql.ReloadTextAndImageOnSizeChanged = true;
            this.btnClearSql.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnClearSql.TextWrapping = true;
            this.btnClearSql.Values.ExtraText = resources.GetString("btnClearSql.Values.ExtraText");
            this.btnClearSql.Values.Image = global::ePOS.Properties.Resources.delete_16;
            this.btnClearSql.Values.Text = resources.GetString("btnClearSql.Values.Text");
            this.btnClearSql.Click += new System.EventHandler(this.btnClearSql_Click);
            // 
            // tableOutput
            // 
            resources.ApplyResources(this.tableOutput, "tableOutput");
            this.tableOutput.Controls.Add(this.tbOutput, 1, 0);
            this.tableOutput.Controls.Add(this.label3, 0, 0);
            this.tableOutput.Name = "tableOutput";
            // 
            // tbOutput
            // 
            resources.ApplyResources(this.tbOutput, "tbOutput");
            this.tbOutput.Name = "tbOutput";
            this.tbOutput.ReadOnly = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tableSql);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tableOutput);
            // 
            // RunSqlUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "RunSqlUC";
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.tableMain.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableSql.ResumeLayout(false);
            this.tableSql.PerformLayout();
            this.tableOutput.ResumeLayout(false);
            this.tableOutput.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private System.Windows.Forms.TableLayoutPanel tableMain;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TextBox tbConnString;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableSql;
        private System.Windows.Forms.TextBox tbSql;
        private System.Windows.Forms.Label label2;
        private GUIs.Raw.FastKryptonButton btnRunSql;
        private GUIs.Raw.FastKryptonButton btnClearSql;
        private System.Windows.Forms.TableLayoutPanel tableOutput;
        private System.Windows.Forms.TextBox tbOutput;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.SplitContainer splitContainer1;
    }
}
