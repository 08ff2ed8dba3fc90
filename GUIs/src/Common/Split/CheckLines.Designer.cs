namespace GUIs.Common.Split
{
    partial class CheckLines
    {
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckLines));
            this.tableAll = new System.Windows.Forms.TableLayoutPanel();
            this.basketLineCurrent = new GUIs.Common.Split.CheckLine();
            this.panelRight = new System.Windows.Forms.Panel();
            this.tabLines = new Krypton.Navigator.KryptonNavigator();
            this.kryptonPage1 = new Krypton.Navigator.KryptonPage();
            this.kryptonPage2 = new Krypton.Navigator.KryptonPage();
            this.tableAll.SuspendLayout();
            this.panelRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabLines)).BeginInit();
            this.tabLines.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPage2)).BeginInit();
            this.SuspendLayout();
            // 
            // tableAll
            // 
            resources.ApplyResources(this.tableAll, "tableAll");
            this.tableAll.Controls.Add(this.basketLineCurrent, 0, 0);
            this.tableAll.Controls.Add(this.panelRight, 1, 0);
            this.tableAll.Name = "tableAll";
            // 
            // basketLineCurrent
            // 
            resources.ApplyResources(this.basketLineCurrent, "basketLineCurrent");
            this.basketLineCurrent.BackColor = System.Drawing.Color.Black;
            this.basketLineCurrent.Name = "basketLineCurrent";
            this.basketLineCurrent.BasketDgvClick += new System.EventHandler(this.basketLineCtrl_BasketDgvClick);
            // 
            // panelRight
            // 
            resources.ApplyResources(this.panelRight, "panelRight");
            this.panelRight.Controls.Add(this.tabLines);
            this.panelRight.Name = "panelRight";
            // 
            // tabLines
            // 
            this.tabLines.AllowPageReorder = false;
            this.tabLines.AllowTabFocus = false;
            this.tabLines.Bar.BarAnimation = false;
            this.tabLines.Bar.BarMultiline = Krypton.Navigator.BarMultiline.Multiline;
            this.tabLines.Bar.BarOrientation = Krypton.Toolkit.VisualOrientation.Bottom;
            this.tabLines.Bar.ItemAlignment = Krypton.Toolkit.RelativePositionAlign.Center;
            this.tabLines.Bar.ItemMaximumSize = new System.Drawing.Size(80, 50);
            this.tabLines.Bar.ItemMinimumSize = new System.Drawing.Size(80, 50);
            this.tabLines.Bar.ItemOrientation = Krypton.Toolkit.ButtonOrientation.FixedTop;
            this.tabLines.Bar.ItemSizing = Krypton.Navigator.BarItemSizing.SameWidthAndHeight;
            this.tabLines.Button.ButtonDisplayLogic = Krypton.Navigator.ButtonDisplayLogic.None;
            this.tabLines.Button.CloseButtonDisplay = Krypton.Navigator.ButtonDisplay.Hide;
            this.tabLines.Button.ContextButtonDisplay = Krypton.Navigator.ButtonDisplay.Hide;
            this.tabLines.Button.NextButton.Edge = ((Krypton.Toolkit.PaletteRelativeEdgeAlign)(resources.GetObject("tabExtraReceipts.Button.NextButton.Edge")));
            this.tabLines.Button.NextButton.Image = global::GUIs.Properties.Resources.down_alt_tab;
            this.tabLines.Button.NextButton.ImageStates.ImageDisabled = global::GUIs.Properties.Resources.empty1;
            this.tabLines.Button.NextButton.Orientation = ((Krypton.Toolkit.PaletteButtonOrientation)(resources.GetObject("tabExtraReceipts.Button.NextButton.Orientation")));
            this.tabLines.Button.NextButton.UniqueName = "8E441408156649D956BB2DD0421FEA49";
            this.tabLines.Button.PreviousButton.Edge = ((Krypton.Toolkit.PaletteRelativeEdgeAlign)(resources.GetObject("tabExtraReceipts.Button.PreviousButton.Edge")));
            this.tabLines.Button.PreviousButton.Image = global::GUIs.Properties.Resources.up_alt_tab;
            this.tabLines.Button.PreviousButton.ImageStates.ImageDisabled = global::GUIs.Properties.Resources.empty1;
            this.tabLines.Button.PreviousButton.Orientation = ((Krypton.Toolkit.PaletteButtonOrientation)(resources.GetObject("tabExtraReceipts.Button.PreviousButton.Orientation")));
            this.tabLines.Button.PreviousButton.UniqueName = "0887EC64B14E428220B128F6B4AF7225";
            resources.ApplyResources(this.tabLines, "tabLines");
            this.tabLines.Name = "tabLines";
            this.tabLines.NavigatorMode = Krypton.Navigator.NavigatorMode.BarCheckButtonGroupOutside;
            this.tabLines.Pages.AddRange(new Krypton.Navigator.KryptonPage[] {
            this.kryptonPage1,
            this.kryptonPage2});
            this.tabLines.SelectedIndex = 0;
            this.tabLines.StateCommon.CheckButton.Back.Color1 = System.Drawing.Color.Blue;
            this.tabLines.StateCommon.CheckButton.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.tabLines.StateCommon.CheckButton.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.tabLines.StateCommon.CheckButton.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.tabLines.StateCommon.CheckButton.Content.ShortText.MultiLine = Krypton.Toolkit.InheritBool.True;
            this.tabLines.StateCommon.CheckButton.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.tabLines.StateCommon.CheckButton.Content.ShortText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.tabLines.StateCommon.CheckButton.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Hide;
            this.tabLines.StateCommon.HeaderGroup.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.None;
            this.tabLines.StateCommon.Page.Color1 = System.Drawing.Color.Black;
            this.tabLines.StateCommon.Panel.Color1 = System.Drawing.Color.Black;
            this.tabLines.StateCommon.Tab.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.TopRight;
            this.tabLines.StateCommon.Tab.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            this.tabLines.StateCommon.Tab.Content.Image.ImageV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.tabLines.StateCommon.Tab.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.tabLines.StateCommon.Tab.Content.ShortText.MultiLine = Krypton.Toolkit.InheritBool.True;
            this.tabLines.StateCommon.Tab.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.tabLines.StateCommon.Tab.Content.ShortText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.tabLines.StateCommon.Tab.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Hide;
            this.tabLines.StateSelected.CheckButton.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.tabLines.StateSelected.CheckButton.Back.ColorAngle = 45F;
            this.tabLines.StateSelected.CheckButton.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.tabLines.StateSelected.CheckButton.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.tabLines.StateSelected.CheckButton.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
            this.tabLines.TabStop = false;
            // 
            // kryptonPage1
            // 
            this.kryptonPage1.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.kryptonPage1.Flags = 65534;
            this.kryptonPage1.LastVisibleSet = true;
            resources.ApplyResources(this.kryptonPage1, "kryptonPage1");
            this.kryptonPage1.Name = "kryptonPage1";
            this.kryptonPage1.UniqueName = "A6BABE862ADC40EBDF85B0621A69B947";
            // 
            // kryptonPage2
            // 
            this.kryptonPage2.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.kryptonPage2.Flags = 65534;
            this.kryptonPage2.LastVisibleSet = true;
            resources.ApplyResources(this.kryptonPage2, "kryptonPage2");
            this.kryptonPage2.Name = "kryptonPage2";
            this.kryptonPage2.UniqueName = "D2B6F3FA836F4BDE59AB1D4F555C53D8";
            // 
            // CheckLines
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.tableAll);
            this.DoubleBuffered = true;
            this.Name = "CheckLines";
            this.tableAll.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabLines)).EndInit();
            this.tabLines.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPage2)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableAll;
        private Krypton.Navigator.KryptonPage kryptonPage1;
        private Krypton.Navigator.KryptonPage kryptonPage2;
        protected internal System.Windows.Forms.Panel panelRight;
        protected internal Krypton.Navigator.KryptonNavigator tabLines;
    }
}
