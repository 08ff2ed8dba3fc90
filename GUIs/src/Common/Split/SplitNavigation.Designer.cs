using GUIs.Common.All;

namespace GUIs.Common.Split;

partial class SplitNavigation
{
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources =
            new System.ComponentModel.ComponentResourceManager(typeof(SplitNavigation));
        this.tableButtons = new System.Windows.Forms.TableLayoutPanel();
        this.functionButton1 = new FunctionButton();
        this.functionButton3 = new FunctionButton();
        this.functionButton2 = new FunctionButton();
        this.btnSplitEvenly = new FunctionButton();
        this.btnCombineAll = new FunctionButton();
        this.tableButtons.SuspendLayout();
        this.SuspendLayout();
        // 
        // tableButtons
        // 
        resources.ApplyResources(this.tableButtons, "tableButtons");
        this.tableButtons.Controls.Add(this.functionButton1, 0, 0);
        this.tableButtons.Controls.Add(this.functionButton3, 5, 0);
        this.tableButtons.Controls.Add(this.functionButton2, 6, 0);
        this.tableButtons.Controls.Add(this.btnSplitEvenly, 2, 0);
        this.tableButtons.Controls.Add(this.btnCombineAll, 3, 0);
        this.tableButtons.Name = "tableButtons";
        // 
        // functionButton1
        // 
        resources.ApplyResources(this.functionButton1, "functionButton1");
        this.functionButton1.BgColor = System.Drawing.Color.Green;
        this.functionButton1.CheckPermission = true;
        this.functionButton1.CheckPermissionAsFn = null;
        this.functionButton1.EditMode = false;
        this.functionButton1.FunctionArg1 = null;
        this.functionButton1.FunctionArg2 = null;
        this.functionButton1.FunctionArg3 = null;
        this.functionButton1.FunctionNumber = StandardUtilities.FnNumbers.Order_Add;
        this.functionButton1.FunctionYesOrNo = false;
        this.functionButton1.ImageName = null;
        this.functionButton1.Name = "functionButton1";
        this.functionButton1.OriginalBackImage = null;
        this.functionButton1.OriginalExtraText = null;
        this.functionButton1.OriginalImage = null;
        this.functionButton1.OriginalText = null;
        this.functionButton1.OverrideDefault.Back.Color1 = System.Drawing.Color.Green;
        this.functionButton1.OverrideDefault.Back.Color2 = System.Drawing.Color.Green;
        this.functionButton1.ReloadTextAndImageOnSizeChanged = true;
        this.functionButton1.StateCommon.Back.Color1 = System.Drawing.Color.Green;
        this.functionButton1.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Linear;
        this.functionButton1.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterMiddle;
        this.functionButton1.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
        this.functionButton1.StateCommon.Content.LongText.Font =
            new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
        this.functionButton1.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
        this.functionButton1.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
        this.functionButton1.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisWord;
        this.functionButton1.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
        this.functionButton1.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
        this.functionButton1.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
        this.functionButton1.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisWord;
        this.functionButton1.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
        this.functionButton1.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
        this.functionButton1.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
        this.functionButton1.TabStop = false;
        this.functionButton1.UseMnemonic = false;
        this.functionButton1.UseSmartMouseDown = false;
        this.functionButton1.Values.ExtraText = resources.GetString("functionButton1.Values.ExtraText");
        this.functionButton1.Values.Text = resources.GetString("functionButton1.Values.Text");
        // 
        // functionButton3
        // 
        resources.ApplyResources(this.functionButton3, "functionButton3");
        this.functionButton3.BgColor = System.Drawing.Color.Red;
        this.functionButton3.CheckPermission = true;
        this.functionButton3.CheckPermissionAsFn = null;
        this.functionButton3.EditMode = false;
        this.functionButton3.FunctionArg1 = null;
        this.functionButton3.FunctionArg2 = null;
        this.functionButton3.FunctionArg3 = null;
        this.functionButton3.FunctionNumber = StandardUtilities.FnNumbers.Logout;
        this.functionButton3.FunctionYesOrNo = false;
        this.functionButton3.ImageName = null;
        this.functionButton3.Name = "functionButton3";
        this.functionButton3.OriginalBackImage = null;
        this.functionButton3.OriginalExtraText = null;
        this.functionButton3.OriginalImage = null;
        this.functionButton3.OriginalText = null;
        this.functionButton3.OverrideDefault.Back.Color1 = System.Drawing.Color.Red;
        this.functionButton3.OverrideDefault.Back.Color2 = System.Drawing.Color.Red;
        this.functionButton3.ReloadTextAndImageOnSizeChanged = false;
        this.functionButton3.StateCommon.Back.Color1 = System.Drawing.Color.Red;
        this.functionButton3.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Linear;
        this.functionButton3.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterMiddle;
        this.functionButton3.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
        this.functionButton3.StateCommon.Content.LongText.Font =
            new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
        this.functionButton3.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
        this.functionButton3.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
        this.functionButton3.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisWord;
        this.functionButton3.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
        this.functionButton3.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Bold);
        this.functionButton3.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
        this.functionButton3.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisWord;
        this.functionButton3.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
        this.functionButton3.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
        this.functionButton3.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
        this.functionButton3.TabStop = false;
        this.functionButton3.UseMnemonic = false;
        this.functionButton3.UseSmartMouseDown = false;
        this.functionButton3.Values.ExtraText = resources.GetString("functionButton3.Values.ExtraText");
        this.functionButton3.Values.Image = global::GUIs.Properties.Resources.cross_white32;
        this.functionButton3.Values.Text = resources.GetString("functionButton3.Values.Text");
        // 
        // functionButton2
        // 
        resources.ApplyResources(this.functionButton2, "functionButton2");
        this.functionButton2.BgColor = System.Drawing.Color.Green;
        this.functionButton2.CheckPermission = true;
        this.functionButton2.CheckPermissionAsFn = null;
        this.functionButton2.EditMode = false;
        this.functionButton2.FunctionArg1 = null;
        this.functionButton2.FunctionArg2 = null;
        this.functionButton2.FunctionArg3 = null;
        this.functionButton2.FunctionNumber = StandardUtilities.FnNumbers.Finalize;
        this.functionButton2.FunctionYesOrNo = false;
        this.functionButton2.ImageName = null;
        this.functionButton2.Name = "functionButton2";
        this.functionButton2.OriginalBackImage = null;
        this.functionButton2.OriginalExtraText = null;
        this.functionButton2.OriginalImage = null;
        this.functionButton2.OriginalText = null;
        this.functionButton2.OverrideDefault.Back.Color1 = System.Drawing.Color.Green;
        this.functionButton2.OverrideDefault.Back.Color2 = System.Drawing.Color.Green;
        this.functionButton2.ReloadTextAndImageOnSizeChanged = false;
        this.functionButton2.StateCommon.Back.Color1 = System.Drawing.Color.Green;
        this.functionButton2.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Linear;
        this.functionButton2.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterMiddle;
        this.functionButton2.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
        this.functionButton2.StateCommon.Content.LongText.Font =
            new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
        this.functionButton2.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
        this.functionButton2.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
        this.functionButton2.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisWord;
        this.functionButton2.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
        this.functionButton2.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Bold);
        this.functionButton2.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
        this.functionButton2.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisWord;
        this.functionButton2.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
        this.functionButton2.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
        this.functionButton2.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
        this.functionButton2.TabStop = false;
        this.functionButton2.UseMnemonic = false;
        this.functionButton2.UseSmartMouseDown = false;
        this.functionButton2.Values.ExtraText = resources.GetString("functionButton2.Values.ExtraText");
        this.functionButton2.Values.Image = global::GUIs.Properties.Resources.check_white32;
        this.functionButton2.Values.Text = resources.GetString("functionButton2.Values.Text");
        // 
        // btnSplitEvenly
        // 
        resources.ApplyResources(this.btnSplitEvenly, "btnSplitEvenly");
        this.btnSplitEvenly.BgColor = System.Drawing.Color.Blue;
        this.btnSplitEvenly.CheckPermission = true;
        this.btnSplitEvenly.CheckPermissionAsFn = null;
        this.btnSplitEvenly.EditMode = false;
        this.btnSplitEvenly.FunctionArg1 = null;
        this.btnSplitEvenly.FunctionArg2 = null;
        this.btnSplitEvenly.FunctionArg3 = null;
        this.btnSplitEvenly.FunctionNumber = StandardUtilities.FnNumbers.Split_Evenly;
        this.btnSplitEvenly.FunctionYesOrNo = false;
        this.btnSplitEvenly.ImageName = null;
        this.btnSplitEvenly.Name = "btnSplitEvenly";
        this.btnSplitEvenly.OriginalBackImage = null;
        this.btnSplitEvenly.OriginalExtraText = null;
        this.btnSplitEvenly.OriginalImage = null;
        this.btnSplitEvenly.OriginalText = null;
        this.btnSplitEvenly.OverrideDefault.Back.Color1 = System.Drawing.Color.Blue;
        this.btnSplitEvenly.OverrideDefault.Back.Color2 = System.Drawing.Color.Blue;
        this.btnSplitEvenly.ReloadTextAndImageOnSizeChanged = true;
        this.btnSplitEvenly.StateCommon.Back.Color1 = System.Drawing.Color.Blue;
        this.btnSplitEvenly.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Linear;
        this.btnSplitEvenly.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterMiddle;
        this.btnSplitEvenly.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
        this.btnSplitEvenly.StateCommon.Content.LongText.Font =
            new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
        this.btnSplitEvenly.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
        this.btnSplitEvenly.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
        this.btnSplitEvenly.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisWord;
        this.btnSplitEvenly.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
        this.btnSplitEvenly.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
        this.btnSplitEvenly.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
        this.btnSplitEvenly.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisWord;
        this.btnSplitEvenly.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
        this.btnSplitEvenly.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
        this.btnSplitEvenly.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
        this.btnSplitEvenly.TabStop = false;
        this.btnSplitEvenly.UseMnemonic = false;
        this.btnSplitEvenly.UseSmartMouseDown = false;
        this.btnSplitEvenly.Values.ExtraText = resources.GetString("btnSplitEvenly.Values.ExtraText");
        this.btnSplitEvenly.Values.Text = resources.GetString("btnSplitEvenly.Values.Text");
        // 
        // btnCombineAll
        // 
        resources.ApplyResources(this.btnCombineAll, "btnCombineAll");
        this.btnCombineAll.BgColor = System.Drawing.Color.Blue;
        this.btnCombineAll.CheckPermission = true;
        this.btnCombineAll.CheckPermissionAsFn = null;
        this.btnCombineAll.EditMode = false;
        this.btnCombineAll.FunctionArg1 = null;
        this.btnCombineAll.FunctionArg2 = null;
        this.btnCombineAll.FunctionArg3 = null;
        this.btnCombineAll.FunctionNumber = StandardUtilities.FnNumbers.Split_Combine_All;
        this.btnCombineAll.FunctionYesOrNo = false;
        this.btnCombineAll.ImageName = null;
        this.btnCombineAll.Name = "btnCombineAll";
        this.btnCombineAll.OriginalBackImage = null;
        this.btnCombineAll.OriginalExtraText = null;
        this.btnCombineAll.OriginalImage = null;
        this.btnCombineAll.OriginalText = null;
        this.btnCombineAll.OverrideDefault.Back.Color1 = System.Drawing.Color.Blue;
        this.btnCombineAll.OverrideDefault.Back.Color2 = System.Drawing.Color.Blue;
        this.btnCombineAll.ReloadTextAndImageOnSizeChanged = true;
        this.btnCombineAll.StateCommon.Back.Color1 = System.Drawing.Color.Blue;
        this.btnCombineAll.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Linear;
        this.btnCombineAll.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterMiddle;
        this.btnCombineAll.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
        this.btnCombineAll.StateCommon.Content.LongText.Font =
            new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
        this.btnCombineAll.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
        this.btnCombineAll.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
        this.btnCombineAll.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisWord;
        this.btnCombineAll.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
        this.btnCombineAll.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
        this.btnCombineAll.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
        this.btnCombineAll.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisWord;
        this.btnCombineAll.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
        this.btnCombineAll.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
        this.btnCombineAll.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
        this.btnCombineAll.TabStop = false;
        this.btnCombineAll.UseMnemonic = false;
        this.btnCombineAll.UseSmartMouseDown = false;
        this.btnCombineAll.Values.ExtraText = resources.GetString("btnCombineAll.Values.ExtraText");
        this.btnCombineAll.Values.Text = resources.GetString("btnCombineAll.Values.Text");
        // 
        // SplitNavigation
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.Black;
        this.Controls.Add(this.tableButtons);
        this.DoubleBuffered = true;
        this.Name = "SplitNavigation";
        this.tableButtons.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.TableLayoutPanel tableButtons;
    private FunctionButton functionButton1;
    private FunctionButton functionButton3;
    private FunctionButton functionButton2;
    private FunctionButton btnSplitEvenly;
    private FunctionButton btnCombineAll;
}
