using System.Drawing;
using System.Windows.Forms;

namespace ePOS.GUI.MainPanels.Transfer
{
    partial class TransferUC
    {
        private System.ComponentModel.IContainer components;
        private Krypton.Toolkit.KryptonPanel wholePanel;
        private GUIs.Common.All.StatusLabel loginStatus1;
        private ePOS.GUI.Controls.Restaurant.TransferNavigation transNavigation1;
        private GUIs.Common.Split.SplitModes splitModesNavigation1;
        private ePOS.GUI.Controls.Restaurant.TransferCheckLines transferCheckLines1;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransferUC));
            this.wholePanel = new Krypton.Toolkit.KryptonPanel();
            this.transferCheckLines1 = new ePOS.GUI.Controls.Restaurant.TransferCheckLines();
            this.splitModesNavigation1 = new GUIs.Common.Split.SplitModes();
            this.loginStatus1 = new GUIs.Common.All.StatusLabel();
            this.transNavigation1 = new ePOS.GUI.Controls.Restaurant.TransferNavigation();
            ((System.ComponentModel.ISupportInitialize)(this.wholePanel)).BeginInit();
            this.wholePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // wholePanel
            // 
            this.wholePanel.Controls.Add(this.transferCheckLines1);
            this.wholePanel.Controls.Add(this.splitModesNavigation1);
            this.wholePanel.Controls.Add(this.loginStatus1);
            this.wholePanel.Controls.Add(this.transNavigation1);
            resources.ApplyResources(this.wholePanel, "wholePanel");
            this.wholePanel.Name = "wholePanel";
            this.wholePanel.StateCommon.Color1 = System.Drawing.Color.Black;
            // 
            // transferCheckLines1
            // 
            this.transferCheckLines1.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.transferCheckLines1, "transferCheckLines1");
            this.transferCheckLines1.Name = "transferCheckLines1";
            this.transferCheckLines1.TransferItemsMode = true;
            // 
            // splitModesNavigation1
            // 
            this.splitModesNavigation1.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.splitModesNavigation1, "splitModesNavigation1");
            this.splitModesNavigation1.Name = "splitModesNavigation1";
            // 
            // loginStatus1
            // 
            this.loginStatus1.BackColor = System.Drawing.Color.Black;
            this.loginStatus1.ColorFailure = System.Drawing.Color.Red;
            this.loginStatus1.ColorSuccess = System.Drawing.Color.Green;
            resources.ApplyResources(this.loginStatus1, "loginStatus1");
            this.loginStatus1.ForeColor = System.Drawing.Color.Green;
            this.loginStatus1.HideWhenEmpty = true;
            this.loginStatus1.Name = "loginStatus1";
            // 
            // transNavigation1
            // 
            this.transNavigation1.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.transNavigation1, "transNavigation1");
            this.transNavigation1.Name = "transNavigation1";
            // 
            // TransferUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.wholePanel);
            this.Cursor = System.Windows.Forms.Cursors.Cross;
            this.Name = "TransferUC";
            ((System.ComponentModel.ISupportInitialize)(this.wholePanel)).EndInit();
            this.wholePanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
