namespace GUIs.Common.Settle
{
    partial class SummaryPanel
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SummaryPanel));
            this.tbSummary = new System.Windows.Forms.TextBox();
            this.lSummary = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tbSummary
            // 
            this.tbSummary.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tbSummary, "tbSummary");
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.ReadOnly = true;
            // 
            // lSummary
            // 
            resources.ApplyResources(this.lSummary, "lSummary");
            this.lSummary.ForeColor = System.Drawing.Color.White;
            this.lSummary.Name = "lSummary";
            // 
            // SummaryPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.tbSummary);
            this.Controls.Add(this.lSummary);
            this.DoubleBuffered = true;
            this.Name = "SummaryPanel";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox tbSummary;
        private System.Windows.Forms.Label lSummary;
    }
}
