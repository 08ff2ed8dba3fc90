namespace ePOS.GUI.Controls.Report;

partial class ReportsTab
{
    private System.ComponentModel.IContainer? components = null;

    #region Component Designer generated code

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportsTab));
        this.tabControl = new GUIs.Raw.FastKryptonNavigator();
        this.kryptonPage3 = new Krypton.Navigator.KryptonPage();
        this.flowSample = new System.Windows.Forms.FlowLayoutPanel();
        this.btnSample = new GUIs.Common.All.FunctionCheckButton();
        this.functionCheckButton2 = new GUIs.Common.All.FunctionCheckButton();
        this.kryptonPage2 = new Krypton.Navigator.KryptonPage();
        this.panelFilters = new Krypton.Toolkit.KryptonPanel();
        ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.kryptonPage3)).BeginInit();
        this.kryptonPage3.SuspendLayout();
        this.flowSample.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.kryptonPage2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.panelFilters)).BeginInit();
        this.SuspendLayout();
        // 
        // tabControl
        // 
        this.tabControl.AllowPageReorder = false;
        this.tabControl.AllowTabFocus = false;
        this.tabControl.Bar.BarMinimumHeight = 60;
        this.tabControl.Bar.ItemMaximumSize = new System.Drawing.Size(200, 120);
        this.tabControl.Bar.ItemMinimumSize = new System.Drawing.Size(100, 100);
        this.tabControl.Bar.ItemSizing = Krypton.Navigator.BarItemSizing.SameWidthAndHeight;
        resources.ApplyResources(this.tabControl, "tabControl");
        this.tabControl.Name = "tabControl";
        this.tabControl.NavigatorMode = Krypton.Navigator.NavigatorMode.StackCheckButtonGroup;
        this.tabControl.Pages.AddRange(new Krypton.Navigator.KryptonPage[] {
        this.kryptonPage3,
        this.kryptonPage2});
        this.tabControl.SelectedIndex = 0;
        this.tabControl.Stack.CheckButtonStyle = Krypton.Toolkit.ButtonStyle.Standalone;
        this.tabControl.Stack.StackMapExtraText = Krypton.Navigator.MapKryptonPageText.TextTitle;
        this.tabControl.Stack.StackMapImage = ((Krypton.Navigator.MapKryptonPageImage)(resources.GetObject("tabControl.Stack.StackMapImage")));
        this.tabControl.Stack.StackMapText = Krypton.Navigator.MapKryptonPageText.TextTitle;
        this.tabControl.StateCommon.CheckButton.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Dashed;
        this.tabControl.StateCommon.CheckButton.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
        this.tabControl.StateCommon.CheckButton.Content.Padding = new System.Windows.Forms.Padding(-1, 4, -1, 4);
        this.tabControl.StateCommon.CheckButton.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        this.tabControl.StateSelected.CheckButton.Border.Color1 = System.Drawing.Color.DarkOrange;
        this.tabControl.StateSelected.CheckButton.Border.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Dashed;
        this.tabControl.StateSelected.CheckButton.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
        this.tabControl.StateSelected.CheckButton.Border.Width = 2;
        this.tabControl.SelectedPageChanged += new System.EventHandler(this.tabControl_SelectedPageChanged);
        this.tabControl.TabMoved += new System.EventHandler<Krypton.Navigator.TabMovedEventArgs>(this.tabControl_TabMoved);
        // 
        // kryptonPage3
        // 
        this.kryptonPage3.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
        this.kryptonPage3.Controls.Add(this.flowSample);
        this.kryptonPage3.Flags = 65534;
        this.kryptonPage3.LastVisibleSet = true;
        resources.ApplyResources(this.kryptonPage3, "kryptonPage3");
        this.kryptonPage3.Name = "kryptonPage3";
        this.kryptonPage3.StateSelected.CheckButton.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
        this.kryptonPage3.StateSelected.CheckButton.Border.Width = 2;
        this.kryptonPage3.UniqueName = "7FDAC213DD3F4EB8C68A3861CB31E736";
        // 
        // flowSample
        // 
        resources.ApplyResources(this.flowSample, "flowSample");
        this.flowSample.BackColor = System.Drawing.Color.White;
        this.flowSample.Controls.Add(this.btnSample);
        this.flowSample.Controls.Add(this.functionCheckButton2);
        this.flowSample.Name = "flowSample";
        // 
        // btnSample
        // 
        this.btnSample.BgColor = System.Drawing.Color.Empty;
        this.btnSample.BgColorChecked = System.Drawing.Color.Empty;
        this.btnSample.BorderColor = System.Drawing.Color.Empty;
        this.btnSample.BorderColorChecked = System.Drawing.Color.Empty;
        this.btnSample.BorderWidthChecked = -1;
        this.btnSample.CheckPermission = true;
        this.btnSample.CheckPermissionAsFn = null;
        this.btnSample.EditMode = true;
        this.btnSample.FunctionArg1 = null;
        this.btnSample.FunctionArg2 = null;
        this.btnSample.FunctionArg3 = null;
        this.btnSample.FunctionNumber = default(StandardUtilities.FnNumbers);
        this.btnSample.FunctionYesOrNo = false;
        this.btnSample.LastArticleIsStock = false;
        this.btnSample.LastArticlePrice = null;
        this.btnSample.LastArticleQty = null;
        resources.ApplyResources(this.btnSample, "btnSample");
        this.btnSample.Name = "btnSample";
        this.btnSample.OriginalBackImage = null;
        this.btnSample.OriginalExtraText = "EOD, Clock Out, Cashup";
        this.btnSample.OriginalImage = null;
        this.btnSample.OriginalText = "Report A";
        this.btnSample.ReloadTextAndImageOnSizeChanged = true;
        this.btnSample.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Dashed;
        this.btnSample.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.TopRight;
        this.btnSample.StateCommon.Border.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Dashed;
        this.btnSample.StateCommon.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
        this.btnSample.StateCommon.Content.LongText.Font = new System.Drawing.Font("Segoe UI", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnSample.StateCommon.Content.LongText.MultiLine = Krypton.Toolkit.InheritBool.True;
        this.btnSample.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
        this.btnSample.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
        this.btnSample.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.Hide;
        this.btnSample.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
        this.btnSample.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
        this.btnSample.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Hide;
        this.btnSample.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
        this.btnSample.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
        this.btnSample.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
        this.btnSample.TabStop = false;
        this.btnSample.TextWrapping = true;
        this.btnSample.UseMnemonic = false;
        this.btnSample.Values.ExtraText = resources.GetString("btnSample.Values.ExtraText");
        this.btnSample.Values.Text = resources.GetString("btnSample.Values.Text");
        // 
        // functionCheckButton2
        // 
        this.functionCheckButton2.BgColor = System.Drawing.Color.Empty;
        this.functionCheckButton2.BgColorChecked = System.Drawing.Color.Empty;
        this.functionCheckButton2.BorderColor = System.Drawing.Color.Empty;
        this.functionCheckButton2.BorderColorChecked = System.Drawing.Color.Empty;
        this.functionCheckButton2.BorderWidthChecked = -1;
        this.functionCheckButton2.CheckPermission = true;
        this.functionCheckButton2.CheckPermissionAsFn = null;
        this.functionCheckButton2.EditMode = true;
        this.functionCheckButton2.FunctionArg1 = null;
        this.functionCheckButton2.FunctionArg2 = null;
        this.functionCheckButton2.FunctionArg3 = null;
        this.functionCheckButton2.FunctionNumber = default(StandardUtilities.FnNumbers);
        this.functionCheckButton2.FunctionYesOrNo = false;
        this.functionCheckButton2.LastArticleIsStock = false;
        this.functionCheckButton2.LastArticlePrice = null;
        this.functionCheckButton2.LastArticleQty = null;
        resources.ApplyResources(this.functionCheckButton2, "functionCheckButton2");
        this.functionCheckButton2.Name = "functionCheckButton2";
        this.functionCheckButton2.OriginalBackImage = null;
        this.functionCheckButton2.OriginalExtraText = null;
        this.functionCheckButton2.OriginalImage = null;
        this.functionCheckButton2.OriginalText = null;
        this.functionCheckButton2.ReloadTextAndImageOnSizeChanged = true;
        this.functionCheckButton2.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Dashed;
        this.functionCheckButton2.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.TopRight;
        this.functionCheckButton2.StateCommon.Border.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Dashed;
        this.functionCheckButton2.StateCommon.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
        this.functionCheckButton2.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 7F, System.Drawing.FontStyle.Bold);
        this.functionCheckButton2.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
        this.functionCheckButton2.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
        this.functionCheckButton2.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.Hide;
        this.functionCheckButton2.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
        this.functionCheckButton2.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
        this.functionCheckButton2.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Hide;
        this.functionCheckButton2.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
        this.functionCheckButton2.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
        this.functionCheckButton2.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
        this.functionCheckButton2.TabStop = false;
        this.functionCheckButton2.TextWrapping = true;
        this.functionCheckButton2.UseMnemonic = false;
        this.functionCheckButton2.Values.ExtraText = resources.GetString("functionCheckButton2.Values.ExtraText");
        this.functionCheckButton2.Values.Text = resources.GetString("functionCheckButton2.Values.Text");
        // 
        // kryptonPage2
        // 
        this.kryptonPage2.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
        this.kryptonPage2.Flags = 65534;
        this.kryptonPage2.LastVisibleSet = true;
        resources.ApplyResources(this.kryptonPage2, "kryptonPage2");
        this.kryptonPage2.Name = "kryptonPage2";
        this.kryptonPage2.UniqueName = "E0118607173547A438818772AB6E6DC7";
        // 
        // panelFilters
        // 
        resources.ApplyResources(this.panelFilters, "panelFilters");
        this.panelFilters.Name = "panelFilters";
        // 
        // ReportsTab
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.Black;
        this.Controls.Add(this.panelFilters);
        this.Controls.Add(this.tabControl);
        this.Name = "ReportsTab";
        ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.kryptonPage3)).EndInit();
        this.kryptonPage3.ResumeLayout(false);
        this.flowSample.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.kryptonPage2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.panelFilters)).EndInit();
        this.ResumeLayout(false);
    }

    #endregion

    private GUIs.Raw.FastKryptonNavigator tabControl;
    private Krypton.Navigator.KryptonPage kryptonPage3;
    private Krypton.Navigator.KryptonPage kryptonPage2;
    private Krypton.Toolkit.KryptonPanel panelFilters;
    private System.Windows.Forms.FlowLayoutPanel flowSample;
    private GUIs.Common.All.FunctionCheckButton btnSample;
    private GUIs.Common.All.FunctionCheckButton functionCheckButton2;
}
