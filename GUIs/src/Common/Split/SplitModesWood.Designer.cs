namespace GUIs.Common.Split
{
    partial class SplitModes
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplitModes));
            this.tableButtons = new System.Windows.Forms.TableLayoutPanel();
            this.cbtnSelect = new GUIs.Common.All.FunctionCheckButton();
            this.cbtnCombine = new GUIs.Common.All.FunctionCheckButton();
            this.cbtnSplitItem = new GUIs.Common.All.FunctionCheckButton();
            this.cbtnUnsplitItem = new GUIs.Common.All.FunctionCheckButton();
            this.btnSelectAllItems = new GUIs.Common.All.FunctionButton();
            this.btnSelectNoneItems = new GUIs.Common.All.FunctionButton();
            this.checkSet = new Krypton.Toolkit.KryptonCheckSet(this.components);
            this.tableButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkSet)).BeginInit();
            this.SuspendLayout();
            // 
            // tableButtons
            // 
            resources.ApplyResources(this.tableButtons, "tableButtons");
            this.tableButtons.Controls.Add(this.cbtnSelect, 0, 3);
            this.tableButtons.Controls.Add(this.cbtnCombine, 0, 4);
            this.tableButtons.Controls.Add(this.cbtnSplitItem, 0, 5);
            this.tableButtons.Controls.Add(this.cbtnUnsplitItem, 0, 6);
            this.tableButtons.Controls.Add(this.btnSelectAllItems, 0, 0);
            this.tableButtons.Controls.Add(this.btnSelectNoneItems, 0, 1);
            this.tableButtons.Name = "tableButtons";
            // 
            // cbtnSelect
            // 
            resources.ApplyResources(this.cbtnSelect, "cbtnSelect");
            this.cbtnSelect.BgColor = System.Drawing.Color.Blue;
            this.cbtnSelect.BgColorChecked = System.Drawing.Color.DarkOrange;
            this.cbtnSelect.BorderColor = System.Drawing.Color.Empty;
            this.cbtnSelect.BorderColorChecked = System.Drawing.Color.Empty;
            this.cbtnSelect.CheckPermission = true;
            this.cbtnSelect.CheckPermissionAsFn = null;
            this.cbtnSelect.EditMode = true;
            this.cbtnSelect.FunctionArg1 = null;
            this.cbtnSelect.FunctionArg2 = null;
            this.cbtnSelect.FunctionArg3 = null;
            this.cbtnSelect.FunctionNumber = StandardUtilities.FnNumbers.Flag_Split_Select;
            this.cbtnSelect.FunctionYesOrNo = false;
            this.cbtnSelect.Name = "cbtnSelect";
            this.cbtnSelect.OriginalBackImage = null;
            this.cbtnSelect.OriginalExtraText = null;
            this.cbtnSelect.OriginalImage = null;
            this.cbtnSelect.OriginalText = null;
            this.cbtnSelect.OverrideDefault.Back.Color1 = System.Drawing.Color.Blue;
            this.cbtnSelect.OverrideDefault.Back.Color2 = System.Drawing.Color.Blue;
            this.cbtnSelect.ReloadTextAndImageOnSizeChanged = true;
            this.cbtnSelect.StateCheckedNormal.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnSelect.StateCheckedPressed.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnSelect.StateCheckedTracking.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnSelect.StateCommon.Back.Color1 = System.Drawing.Color.Blue;
            this.cbtnSelect.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.cbtnSelect.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.Stretch;
            this.cbtnSelect.StateCommon.Border.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.cbtnSelect.StateCommon.Border.DrawBorders = ((Krypton.Toolkit.PaletteDrawBorders)((((Krypton.Toolkit.PaletteDrawBorders.Top | Krypton.Toolkit.PaletteDrawBorders.Bottom)
                        | Krypton.Toolkit.PaletteDrawBorders.Left)
                        | Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.cbtnSelect.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.cbtnSelect.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cbtnSelect.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.cbtnSelect.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.cbtnSelect.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.Word;
            this.cbtnSelect.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.cbtnSelect.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.cbtnSelect.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.cbtnSelect.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Word;
            this.cbtnSelect.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.cbtnSelect.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.cbtnSelect.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.cbtnSelect.StateNormal.Back.Color1 = System.Drawing.Color.Blue;
            this.cbtnSelect.StatePressed.Back.Color1 = System.Drawing.Color.Blue;
            this.cbtnSelect.StateTracking.Back.Color1 = System.Drawing.Color.Blue;
            this.cbtnSelect.TabStop = false;
            this.cbtnSelect.UseMnemonic = false;
            this.cbtnSelect.Values.ExtraText = resources.GetString("cbtnSelect.Values.ExtraText");
            this.cbtnSelect.Values.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("cbtnSelect.Values.ImageTransparentColor")));
            this.cbtnSelect.Values.Text = resources.GetString("cbtnSelect.Values.Text");
            // 
            // cbtnCombine
            // 
            resources.ApplyResources(this.cbtnCombine, "cbtnCombine");
            this.cbtnCombine.BgColor = System.Drawing.Color.Blue;
            this.cbtnCombine.BgColorChecked = System.Drawing.Color.DarkOrange;
            this.cbtnCombine.BorderColor = System.Drawing.Color.Empty;
            this.cbtnCombine.BorderColorChecked = System.Drawing.Color.Empty;
            this.cbtnCombine.CheckPermission = true;
            this.cbtnCombine.CheckPermissionAsFn = null;
            this.cbtnCombine.EditMode = true;
            this.cbtnCombine.FunctionArg1 = null;
            this.cbtnCombine.FunctionArg2 = null;
            this.cbtnCombine.FunctionArg3 = null;
            this.cbtnCombine.FunctionNumber = StandardUtilities.FnNumbers.Flag_Split_Combine;
            this.cbtnCombine.FunctionYesOrNo = false;
            this.cbtnCombine.Name = "cbtnCombine";
            this.cbtnCombine.OriginalBackImage = null;
            this.cbtnCombine.OriginalExtraText = null;
            this.cbtnCombine.OriginalImage = null;
            this.cbtnCombine.OriginalText = null;
            this.cbtnCombine.OverrideDefault.Back.Color1 = System.Drawing.Color.Blue;
            this.cbtnCombine.OverrideDefault.Back.Color2 = System.Drawing.Color.Blue;
            this.cbtnCombine.ReloadTextAndImageOnSizeChanged = true;
            this.cbtnCombine.StateCheckedNormal.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnCombine.StateCheckedPressed.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnCombine.StateCheckedTracking.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnCombine.StateCommon.Back.Color1 = System.Drawing.Color.Blue;
            this.cbtnCombine.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.cbtnCombine.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.Stretch;
            this.cbtnCombine.StateCommon.Border.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.cbtnCombine.StateCommon.Border.DrawBorders = ((Krypton.Toolkit.PaletteDrawBorders)((((Krypton.Toolkit.PaletteDrawBorders.Top | Krypton.Toolkit.PaletteDrawBorders.Bottom)
                        | Krypton.Toolkit.PaletteDrawBorders.Left)
                        | Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.cbtnCombine.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.cbtnCombine.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cbtnCombine.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.cbtnCombine.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.cbtnCombine.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.Word;
            this.cbtnCombine.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.cbtnCombine.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.cbtnCombine.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.cbtnCombine.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Word;
            this.cbtnCombine.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.cbtnCombine.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.cbtnCombine.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.cbtnCombine.StateNormal.Back.Color1 = System.Drawing.Color.Blue;
            this.cbtnCombine.StatePressed.Back.Color1 = System.Drawing.Color.Blue;
            this.cbtnCombine.StateTracking.Back.Color1 = System.Drawing.Color.Blue;
            this.cbtnCombine.TabStop = false;
            this.cbtnCombine.UseMnemonic = false;
            this.cbtnCombine.Values.ExtraText = resources.GetString("cbtnCombine.Values.ExtraText");
            this.cbtnCombine.Values.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("cbtnCombine.Values.ImageTransparentColor")));
            this.cbtnCombine.Values.Text = resources.GetString("cbtnCombine.Values.Text");
            // 
            // cbtnSplitItem
            // 
            resources.ApplyResources(this.cbtnSplitItem, "cbtnSplitItem");
            this.cbtnSplitItem.BgColor = System.Drawing.Color.Blue;
            this.cbtnSplitItem.BgColorChecked = System.Drawing.Color.DarkOrange;
            this.cbtnSplitItem.BorderColor = System.Drawing.Color.Empty;
            this.cbtnSplitItem.BorderColorChecked = System.Drawing.Color.Empty;
            this.cbtnSplitItem.CheckPermission = true;
            this.cbtnSplitItem.CheckPermissionAsFn = null;
            this.cbtnSplitItem.EditMode = true;
            this.cbtnSplitItem.FunctionArg1 = null;
            this.cbtnSplitItem.FunctionArg2 = null;
            this.cbtnSplitItem.FunctionArg3 = null;
            this.cbtnSplitItem.FunctionNumber = StandardUtilities.FnNumbers.Flag_Split_SplitItem;
            this.cbtnSplitItem.FunctionYesOrNo = false;
            this.cbtnSplitItem.Name = "cbtnSplitItem";
            this.cbtnSplitItem.OriginalBackImage = null;
            this.cbtnSplitItem.OriginalExtraText = null;
            this.cbtnSplitItem.OriginalImage = null;
            this.cbtnSplitItem.OriginalText = null;
            this.cbtnSplitItem.OverrideDefault.Back.Color1 = System.Drawing.Color.Blue;
            this.cbtnSplitItem.OverrideDefault.Back.Color2 = System.Drawing.Color.Blue;
            this.cbtnSplitItem.ReloadTextAndImageOnSizeChanged = true;
            this.cbtnSplitItem.StateCheckedNormal.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnSplitItem.StateCheckedPressed.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnSplitItem.StateCheckedTracking.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnSplitItem.StateCommon.Back.Color1 = System.Drawing.Color.Blue;
            this.cbtnSplitItem.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.cbtnSplitItem.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.Stretch;
            this.cbtnSplitItem.StateCommon.Border.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.cbtnSplitItem.StateCommon.Border.DrawBorders = ((Krypton.Toolkit.PaletteDrawBorders)((((Krypton.Toolkit.PaletteDrawBorders.Top | Krypton.Toolkit.PaletteDrawBorders.Bottom)
                        | Krypton.Toolkit.PaletteDrawBorders.Left)
                        | Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.cbtnSplitItem.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.cbtnSplitItem.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cbtnSplitItem.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.cbtnSplitItem.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.cbtnSplitItem.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.Word;
            this.cbtnSplitItem.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.cbtnSplitItem.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.cbtnSplitItem.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.cbtnSplitItem.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Word;
            this.cbtnSplitItem.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.cbtnSplitItem.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.cbtnSplitItem.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.cbtnSplitItem.StateNormal.Back.Color1 = System.Drawing.Color.Blue;
            this.cbtnSplitItem.StatePressed.Back.Color1 = System.Drawing.Color.Blue;
            this.cbtnSplitItem.StateTracking.Back.Color1 = System.Drawing.Color.Blue;
            this.cbtnSplitItem.TabStop = false;
            this.cbtnSplitItem.UseMnemonic = false;
            this.cbtnSplitItem.Values.ExtraText = resources.GetString("cbtnSplitItem.Values.ExtraText");
            this.cbtnSplitItem.Values.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("cbtnSplitItem.Values.ImageTransparentColor")));
            this.cbtnSplitItem.Values.Text = resources.GetString("cbtnSplitItem.Values.Text");
            // 
            // cbtnUnsplitItem
            // 
            resources.ApplyResources(this.cbtnUnsplitItem, "cbtnUnsplitItem");
            this.cbtnUnsplitItem.BgColor = System.Drawing.Color.Blue;
            this.cbtnUnsplitItem.BgColorChecked = System.Drawing.Color.DarkOrange;
            this.cbtnUnsplitItem.BorderColor = System.Drawing.Color.Empty;
            this.cbtnUnsplitItem.BorderColorChecked = System.Drawing.Color.Empty;
            this.cbtnUnsplitItem.CheckPermission = true;
            this.cbtnUnsplitItem.CheckPermissionAsFn = null;
            this.cbtnUnsplitItem.EditMode = true;
            this.cbtnUnsplitItem.FunctionArg1 = null;
            this.cbtnUnsplitItem.FunctionArg2 = null;
            this.cbtnUnsplitItem.FunctionArg3 = null;
            this.cbtnUnsplitItem.FunctionNumber = StandardUtilities.FnNumbers.Flag_Split_UnsplitItem;
            this.cbtnUnsplitItem.FunctionYesOrNo = false;
            this.cbtnUnsplitItem.Name = "cbtnUnsplitItem";
            this.cbtnUnsplitItem.OriginalBackImage = null;
            this.cbtnUnsplitItem.OriginalExtraText = null;
            this.cbtnUnsplitItem.OriginalImage = null;
            this.cbtnUnsplitItem.OriginalText = null;
            this.cbtnUnsplitItem.OverrideDefault.Back.Color1 = System.Drawing.Color.Blue;
            this.cbtnUnsplitItem.OverrideDefault.Back.Color2 = System.Drawing.Color.Blue;
            this.cbtnUnsplitItem.ReloadTextAndImageOnSizeChanged = true;
            this.cbtnUnsplitItem.StateCheckedNormal.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnUnsplitItem.StateCheckedPressed.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnUnsplitItem.StateCheckedTracking.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnUnsplitItem.StateCommon.Back.Color1 = System.Drawing.Color.Blue;
            this.cbtnUnsplitItem.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.cbtnUnsplitItem.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.Stretch;
            this.cbtnUnsplitItem.StateCommon.Border.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.cbtnUnsplitItem.StateCommon.Border.DrawBorders = ((Krypton.Toolkit.PaletteDrawBorders)((((Krypton.Toolkit.PaletteDrawBorders.Top | Krypton.Toolkit.PaletteDrawBorders.Bottom)
                        | Krypton.Toolkit.PaletteDrawBorders.Left)
                        | Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.cbtnUnsplitItem.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.cbtnUnsplitItem.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cbtnUnsplitItem.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.cbtnUnsplitItem.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.cbtnUnsplitItem.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.Word;
            this.cbtnUnsplitItem.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.cbtnUnsplitItem.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.cbtnUnsplitItem.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.cbtnUnsplitItem.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Word;
            this.cbtnUnsplitItem.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.cbtnUnsplitItem.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.cbtnUnsplitItem.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.cbtnUnsplitItem.StateNormal.Back.Color1 = System.Drawing.Color.Blue;
            this.cbtnUnsplitItem.StatePressed.Back.Color1 = System.Drawing.Color.Blue;
            this.cbtnUnsplitItem.StateTracking.Back.Color1 = System.Drawing.Color.Blue;
            this.cbtnUnsplitItem.TabStop = false;
            this.cbtnUnsplitItem.UseMnemonic = false;
            this.cbtnUnsplitItem.Values.ExtraText = resources.GetString("cbtnUnsplitItem.Values.ExtraText");
            this.cbtnUnsplitItem.Values.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("cbtnUnsplitItem.Values.ImageTransparentColor")));
            this.cbtnUnsplitItem.Values.Text = resources.GetString("cbtnUnsplitItem.Values.Text");
            // 
            // btnSelectAllItems
            // 
            resources.ApplyResources(this.btnSelectAllItems, "btnSelectAllItems");
            this.btnSelectAllItems.BgColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(136)))), ((int)(((byte)(255)))));
            this.btnSelectAllItems.CheckPermission = true;
            this.btnSelectAllItems.CheckPermissionAsFn = null;
            this.btnSelectAllItems.EditMode = false;
            this.btnSelectAllItems.FunctionArg1 = null;
            this.btnSelectAllItems.FunctionArg2 = null;
            this.btnSelectAllItems.FunctionArg3 = null;
            this.btnSelectAllItems.FunctionNumber = StandardUtilities.FnNumbers.Basket_Select_All;
            this.btnSelectAllItems.FunctionYesOrNo = false;
            this.btnSelectAllItems.ImageName = null;
            this.btnSelectAllItems.Name = "btnSelectAllItems";
            this.btnSelectAllItems.OriginalBackImage = null;
            this.btnSelectAllItems.OriginalExtraText = null;
            this.btnSelectAllItems.OriginalImage = null;
            this.btnSelectAllItems.OriginalText = null;
            this.btnSelectAllItems.OverrideDefault.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(136)))), ((int)(((byte)(255)))));
            this.btnSelectAllItems.OverrideDefault.Back.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(136)))), ((int)(((byte)(255)))));
            this.btnSelectAllItems.ReloadTextAndImageOnSizeChanged = true;
            this.btnSelectAllItems.StateCommon.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(136)))), ((int)(((byte)(255)))));
            this.btnSelectAllItems.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnSelectAllItems.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.Stretch;
            this.btnSelectAllItems.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnSelectAllItems.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnSelectAllItems.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnSelectAllItems.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnSelectAllItems.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.Word;
            this.btnSelectAllItems.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnSelectAllItems.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnSelectAllItems.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnSelectAllItems.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Word;
            this.btnSelectAllItems.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnSelectAllItems.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnSelectAllItems.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnSelectAllItems.TabStop = false;
            this.btnSelectAllItems.UseMnemonic = false;
            this.btnSelectAllItems.UseSmartMouseDown = false;
            this.btnSelectAllItems.Values.ExtraText = resources.GetString("btnSelectAllItems.Values.ExtraText");
            this.btnSelectAllItems.Values.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("btnSelectAllItems.Values.ImageTransparentColor")));
            this.btnSelectAllItems.Values.Text = resources.GetString("btnSelectAllItems.Values.Text");
            // 
            // btnSelectNoneItems
            // 
            resources.ApplyResources(this.btnSelectNoneItems, "btnSelectNoneItems");
            this.btnSelectNoneItems.BgColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(136)))), ((int)(((byte)(255)))));
            this.btnSelectNoneItems.CheckPermission = true;
            this.btnSelectNoneItems.CheckPermissionAsFn = null;
            this.btnSelectNoneItems.EditMode = false;
            this.btnSelectNoneItems.FunctionArg1 = null;
            this.btnSelectNoneItems.FunctionArg2 = null;
            this.btnSelectNoneItems.FunctionArg3 = null;
            this.btnSelectNoneItems.FunctionNumber = StandardUtilities.FnNumbers.Basket_Select_None;
            this.btnSelectNoneItems.FunctionYesOrNo = false;
            this.btnSelectNoneItems.ImageName = null;
            this.btnSelectNoneItems.Name = "btnSelectNoneItems";
            this.btnSelectNoneItems.OriginalBackImage = null;
            this.btnSelectNoneItems.OriginalExtraText = null;
            this.btnSelectNoneItems.OriginalImage = null;
            this.btnSelectNoneItems.OriginalText = null;
            this.btnSelectNoneItems.OverrideDefault.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(136)))), ((int)(((byte)(255)))));
            this.btnSelectNoneItems.OverrideDefault.Back.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(136)))), ((int)(((byte)(255)))));
            this.btnSelectNoneItems.ReloadTextAndImageOnSizeChanged = true;
            this.btnSelectNoneItems.StateCommon.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(136)))), ((int)(((byte)(255)))));
            this.btnSelectNoneItems.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnSelectNoneItems.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.Stretch;
            this.btnSelectNoneItems.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnSelectNoneItems.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnSelectNoneItems.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnSelectNoneItems.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnSelectNoneItems.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.Word;
            this.btnSelectNoneItems.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnSelectNoneItems.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnSelectNoneItems.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnSelectNoneItems.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Word;
            this.btnSelectNoneItems.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnSelectNoneItems.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnSelectNoneItems.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnSelectNoneItems.TabStop = false;
            this.btnSelectNoneItems.UseMnemonic = false;
            this.btnSelectNoneItems.UseSmartMouseDown = false;
            this.btnSelectNoneItems.Values.ExtraText = resources.GetString("btnSelectNoneItems.Values.ExtraText");
            this.btnSelectNoneItems.Values.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("btnSelectNoneItems.Values.ImageTransparentColor")));
            this.btnSelectNoneItems.Values.Text = resources.GetString("btnSelectNoneItems.Values.Text");
            // 
            // checkSet
            // 
            this.checkSet.AllowUncheck = true;
            this.checkSet.CheckButtons.Add(this.cbtnSelect);
            this.checkSet.CheckButtons.Add(this.cbtnCombine);
            this.checkSet.CheckButtons.Add(this.cbtnUnsplitItem);
            this.checkSet.CheckButtons.Add(this.cbtnSplitItem);
            this.checkSet.CheckedButtonChanged += new System.EventHandler(this.checkSet_CheckedButtonChanged);
            // 
            // SplitModes
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.tableButtons);
            this.DoubleBuffered = true;
            this.Name = "SplitModesNavigation";
            this.tableButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkSet)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableButtons;
        private GUIs.Common.All.FunctionCheckButton cbtnSelect;
        private GUIs.Common.All.FunctionCheckButton cbtnCombine;
        private GUIs.Common.All.FunctionCheckButton cbtnUnsplitItem;
        private GUIs.Common.All.FunctionCheckButton cbtnSplitItem;
        private Krypton.Toolkit.KryptonCheckSet checkSet;
        private GUIs.Common.All.FunctionButton btnSelectAllItems;
        private GUIs.Common.All.FunctionButton btnSelectNoneItems;
    }
}
