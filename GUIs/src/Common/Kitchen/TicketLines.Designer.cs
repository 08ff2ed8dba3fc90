namespace GUIs.Common.Kitchen
{
	partial class TicketLines
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if(OwnerMainPanel != null)
			{
				OwnerMainPanel.ActivateMainPanel -= Events_ActivateMainPanel;
				OwnerMainPanel.RefreshTables -= Events_RefreshTickets;
				if(OwnerMainPanel.CurrentTicketLines == this)
				{
					OwnerMainPanel.CurrentTicketLines = null;
				}
			}
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TicketLines));
			this.tabLines = new Krypton.Navigator.KryptonNavigator();
			this.kryptonPage1 = new Krypton.Navigator.KryptonPage();
			this.kryptonPage2 = new Krypton.Navigator.KryptonPage();
			this.lNoTickets = new System.Windows.Forms.Label();
			this.panelNoTickets = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.tabLines)).BeginInit();
			this.tabLines.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonPage1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonPage2)).BeginInit();
			this.panelNoTickets.SuspendLayout();
			this.SuspendLayout();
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
			this.tabLines.Button.NextButton.Edge = ((Krypton.Toolkit.PaletteRelativeEdgeAlign)(resources.GetObject("tabLines.Button.NextButton.Edge")));
			this.tabLines.Button.NextButton.Image = global::GUIs.Properties.Resources.down_alt_tab;
			this.tabLines.Button.NextButton.ImageStates.ImageDisabled = global::GUIs.Properties.Resources.empty1;
			this.tabLines.Button.NextButton.Orientation = ((Krypton.Toolkit.PaletteButtonOrientation)(resources.GetObject("tabLines.Button.NextButton.Orientation")));
			this.tabLines.Button.NextButton.UniqueName = "8E441408156649D956BB2DD0421FEA49";
			this.tabLines.Button.PreviousButton.Edge = ((Krypton.Toolkit.PaletteRelativeEdgeAlign)(resources.GetObject("tabLines.Button.PreviousButton.Edge")));
			this.tabLines.Button.PreviousButton.Image = global::GUIs.Properties.Resources.up_alt_tab;
			this.tabLines.Button.PreviousButton.ImageStates.ImageDisabled = global::GUIs.Properties.Resources.empty1;
			this.tabLines.Button.PreviousButton.Orientation = ((Krypton.Toolkit.PaletteButtonOrientation)(resources.GetObject("tabLines.Button.PreviousButton.Orientation")));
			this.tabLines.Button.PreviousButton.UniqueName = "0887EC64B14E428220B128F6B4AF7225";
			resources.ApplyResources(this.tabLines, "tabLines");
			this.tabLines.Name = "tabLines";
			this.tabLines.NavigatorMode = Krypton.Navigator.NavigatorMode.BarCheckButtonGroupOutside;
			this.tabLines.Pages.AddRange(new Krypton.Navigator.KryptonPage[] {
			this.kryptonPage1,
			this.kryptonPage2});
			this.tabLines.SelectedIndex = 0;
			this.tabLines.StateCommon.CheckButton.Back.Color1 = System.Drawing.Color.Blue;
			this.tabLines.StateCommon.CheckButton.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch33;
			this.tabLines.StateCommon.CheckButton.Content.ShortText.Color1 = System.Drawing.Color.White;
			this.tabLines.StateCommon.CheckButton.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
			this.tabLines.StateCommon.CheckButton.Content.ShortText.MultiLine = Krypton.Toolkit.InheritBool.True;
			this.tabLines.StateCommon.CheckButton.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
			this.tabLines.StateCommon.CheckButton.Content.ShortText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Center;
			this.tabLines.StateCommon.CheckButton.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
			this.tabLines.StateCommon.HeaderGroup.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.None;
			this.tabLines.StateCommon.Page.Color1 = System.Drawing.Color.Black;
			this.tabLines.StateCommon.Panel.Color1 = System.Drawing.Color.Black;
			this.tabLines.StateCommon.Tab.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterLeft;
			this.tabLines.StateCommon.Tab.Content.Image.ImageV = Krypton.Toolkit.PaletteRelativeAlign.Far;
			this.tabLines.StateCommon.Tab.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
			this.tabLines.StateCommon.Tab.Content.ShortText.MultiLine = Krypton.Toolkit.InheritBool.True;
			this.tabLines.StateCommon.Tab.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
			this.tabLines.StateCommon.Tab.Content.ShortText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Near;
			this.tabLines.StateCommon.Tab.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
			this.tabLines.StateSelected.CheckButton.Back.Color1 = System.Drawing.Color.DarkOrange;
			this.tabLines.StateSelected.CheckButton.Back.ColorAngle = 45F;
			this.tabLines.StateSelected.CheckButton.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch33;
			this.tabLines.StateSelected.CheckButton.Content.ShortText.Color1 = System.Drawing.Color.White;
			this.tabLines.StateSelected.CheckButton.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline));
			this.tabLines.TabStop = false;
			this.tabLines.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tabLines_MouseUp);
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
			// lNoTickets
			// 
			resources.ApplyResources(this.lNoTickets, "lNoTickets");
			this.lNoTickets.ForeColor = System.Drawing.Color.White;
			this.lNoTickets.Name = "lNoTickets";
			// 
			// panelNoTickets
			// 
			this.panelNoTickets.Controls.Add(this.lNoTickets);
			resources.ApplyResources(this.panelNoTickets, "panelNoTickets");
			this.panelNoTickets.Name = "panelNoTickets";
			// 
			// TicketLines
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.tabLines);
			this.Controls.Add(this.panelNoTickets);
			this.DoubleBuffered = true;
			this.Name = "TicketLines";
			((System.ComponentModel.ISupportInitialize)(this.tabLines)).EndInit();
			this.tabLines.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.kryptonPage1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonPage2)).EndInit();
			this.panelNoTickets.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private Krypton.Navigator.KryptonPage kryptonPage1;
		private Krypton.Navigator.KryptonPage kryptonPage2;
		protected internal Krypton.Navigator.KryptonNavigator tabLines;
		private System.Windows.Forms.Label lNoTickets;
		private System.Windows.Forms.Panel panelNoTickets;
	}
}
