using System;
using System.Windows.Forms;
using GUIs.Common.All;
using StandardDataDb.Entities;
using ePOS.GUI.AdminPanels.PaymentsMgmtUC;
using ePOS.GUI.AdminPanels.RestaurantMgmtUC;
using ePOS.GUI.AdminPanels.SystemMgmtUC;

namespace ePOS.GUI.AdminPanels.ButtonsMgmtUC
{
    internal partial class MenuPredefinedForm
    {
        /// <summary>
        /// The function button the user picked; null while nothing is picked (cancel).
        /// </summary>
        public MenuPredefinedBtnResult Result;

        public MenuPredefinedForm()
        {
            InitializeComponent();
        }

        private void InitializeComponentPart21()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuPredefinedForm));
            functionButton113.BgColor = System.Drawing.Color.SteelBlue;
            functionButton113.CheckPermission = true;
            functionButton113.CheckPermissionAsFn = null;
            functionButton113.EditMode = true;
            functionButton113.FunctionArg1 = null;
            functionButton113.FunctionArg2 = null;
            functionButton113.FunctionArg3 = null;
            functionButton113.FunctionNumber = StandardUtilities.FnNumbers.GoTo_Admin_StoreSettings;
            functionButton113.FunctionYesOrNo = false;
            functionButton113.ImageName = "home_white32.png";
            functionButton113.LastArticleIsStock = false;
            functionButton113.LastArticlePrice = null;
            functionButton113.LastArticleQty = null;
            functionButton113.LastPriceLevel = null;
            functionButton113.Name = "functionButton113";
            functionButton113.OpenQty = null;
            functionButton113.OriginalBackImage = null;
            functionButton113.OriginalExtraText = null;
            functionButton113.OriginalImage = null;
            functionButton113.OriginalText = null;
            functionButton113.OverrideDefault.Back.Color1 = System.Drawing.Color.SteelBlue;
            functionButton113.OverrideDefault.Back.Color2 = System.Drawing.Color.SteelBlue;
            functionButton113.ReloadTextAndImageOnSizeChanged = true;
            functionButton113.StateCommon.Back.Color1 = System.Drawing.Color.SteelBlue;
            functionButton113.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Linear;
            functionButton113.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterMiddle;
            functionButton113.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            functionButton113.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            functionButton113.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            functionButton113.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            functionButton113.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisCharacter;
            functionButton113.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            functionButton113.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            functionButton113.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            functionButton113.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisCharacter;
            functionButton113.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            functionButton113.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            functionButton113.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            functionButton113.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(63, 117, 162);
            functionButton113.TabStop = false;
            functionButton113.TextWrapping = true;
            functionButton113.UseMnemonic = false;
            functionButton113.UseSmartMouseDown = false;
            functionButton113.Values.ExtraText = resources.GetString("functionButton113.Values.ExtraText");
            functionButton113.Values.Image = global::ePOS.Properties.Resources.home_white32;
            functionButton113.Values.Text = resources.GetString("functionButton113.Values.Text");
            functionButton113.Click += new System.EventHandler(btnFunction_Click);
            // 
            // functionButton72
            // 
            resources.ApplyResources(this.functionButton72, "functionButton72");
            functionButton72.BgColor = System.Drawing.Color.Green;
            functionButton72.CheckPermission = true;
            functionButton72.CheckPermissionAsFn = null;
            functionButton72.EditMode = true;
            functionButton72.FunctionArg1 = null;
            functionButton72.FunctionArg2 = null;
            functionButton72.FunctionArg3 = null;
            functionButton72.FunctionNumber = StandardUtilities.FnNumbers.GoTo_Admin_Payments;
            functionButton72.FunctionYesOrNo = false;
            functionButton72.ImageName = "payments_white32.png";
            functionButton72.LastArticleIsStock = false;
            functionButton72.LastArticlePrice = null;
            functionButton72.LastArticleQty = null;
            functionButton72.LastPriceLevel = null;
            functionButton72.Name = "functionButton72";
            functionButton72.OpenQty = null;
            functionButton72.OriginalBackImage = null;
            functionButton72.OriginalExtraText = null;
            functionButton72.OriginalImage = null;
            functionButton72.OriginalText = null;
            functionButton72.OverrideDefault.Back.Color1 = System.Drawing.Color.Green;
            functionButton72.OverrideDefault.Back.Color2 = System.Drawing.Color.Green;
            functionButton72.ReloadTextAndImageOnSizeChanged = true;
            functionButton72.StateCommon.Back.Color1 = System.Drawing.Color.Green;
            functionButton72.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Linear;
            functionButton72.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterMiddle;
            functionButton72.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            functionButton72.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            functionButton72.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            functionButton72.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            functionButton72.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisCharacter;
            functionButton72.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            functionButton72.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            functionButton72.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            functionButton72.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisCharacter;
            functionButton72.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            functionButton72.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            functionButton72.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            functionButton72.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(0, 115, 0);
            functionButton72.TabStop = false;
            functionButton72.TextWrapping = true;
            functionButton72.UseMnemonic = false;
            functionButton72.UseSmartMouseDown = false;
            functionButton72.Values.ExtraText = resources.GetString("functionButton72.Values.ExtraText");
            functionButton72.Values.Image = global::ePOS.Properties.Resources.payments_white32;
            functionButton72.Values.Text = resources.GetString("functionButton72.Values.Text");
            functionButton72.Click += new System.EventHandler(btnFunction_Click);
            // 
            // functionButton87
            // 
            resources.ApplyResources(this.functionButton87, "functionButton87");
            functionButton87.BgColor = System.Drawing.Color.Green;
            functionButton87.CheckPermission = true;
            functionButton87.CheckPermissionAsFn = null;
            functionButton87.EditMode = true;
            functionButton87.FunctionArg1 = null;
            functionButton87.FunctionArg2 = null;
            functionButton87.FunctionArg3 = null;
            functionButton87.FunctionNumber = StandardUtilities.FnNumbers.GoTo_Admin_Currencies;
            functionButton87.FunctionYesOrNo = false;
            functionButton87.ImageName = "currencies_white32.png";
            functionButton87.LastArticleIsStock = false;
            functionButton87.LastArticlePrice = null;
            functionButton87.LastArticleQty = null;
            functionButton87.LastPriceLevel = null;
            functionButton87.Name = "functionButton87";
            functionButton87.OpenQty = null;
            functionButton87.OriginalBackImage = null;
            functionButton87.OriginalExtraText = null;
            functionButton87.OriginalImage = null;
            functionButton87.OriginalText = null;
            functionButton87.OverrideDefault.Back.Color1 = System.Drawing.Color.Green;
            functionButton87.OverrideDefault.Back.Color2 = System.Drawing.Color.Green;
            functionButton87.ReloadTextAndImageOnSizeChanged = true;
            functionButton87.StateCommon.Back.Color1 = System.Drawing.Color.Green;
            functionButton87.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Linear;
            functionButton87.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterMiddle;
            functionButton87.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            functionButton87.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            functionButton87.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            functionButton87.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            functionButton87.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisCharacter;
            functionButton87.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            functionButton87.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            functionButton87.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            functionButton87.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisCharacter;
            functionButton87.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            functionButton87.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            functionButton87.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            functionButton87.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(0, 115, 0);
            functionButton87.TabStop = false;
            functionButton87.TextWrapping = true;
            functionButton87.UseMnemonic = false;
            functionButton87.UseSmartMouseDown = false;
            functionButton87.Values.ExtraText = resources.GetString("functionButton87.Values.ExtraText");
            functionButton87.Values.Image = global::ePOS.Properties.Resources.currencies_white32;
            functionButton87.Values.Text = resources.GetString("functionButton87.Values.Text");
            functionButton87.Click += new System.EventHandler(btnFunction_Click);
            // 
            // functionButton94
            // 
            resources.ApplyResources(this.functionButton94, "functionButton94");
            functionButton94.BgColor = System.Drawing.Color.Green;
            functionButton94.CheckPermission = true;
            functionButton94.CheckPermissionAsFn = null;
            functionButton94.EditMode = true;
            functionButton94.FunctionArg1 = null;
            functionButton94.FunctionArg2 = null;
            functionButton94.FunctionArg3 = null;
            functionButton94.FunctionNumber = StandardUtilities.FnNumbers.GoTo_Admin_Denominations;
            functionButton94.FunctionYesOrNo = false;
            functionButton94.ImageName = "money_white32.png";
            functionButton94.LastArticleIsStock = false;
            functionButton94.LastArticlePrice = null;
            functionButton94.LastArticleQty = null;
            functionButton94.LastPriceLevel = null;
            functionButton94.Name = "functionButton94";
            functionButton94.OpenQty = null;
            functionButton94.OriginalBackImage = null;
            functionButton94.OriginalExtraText = null;
            functionButton94.OriginalImage = null;
            functionButton94.OriginalText = null;
            functionButton94.OverrideDefault.Back.Color1 = System.Drawing.Color.Green;
            functionButton94.OverrideDefault.Back.Color2 = System.Drawing.Color.Green;
            functionButton94.ReloadTextAndImageOnSizeChanged = true;
            functionButton94.StateCommon.Back.Color1 = System.Drawing.Color.Green;
            functionButton94.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Linear;
            functionButton94.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterMiddle;
            functionButton94.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            functionButton94.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            functionButton94.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            functionButton94.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            functionButton94.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisCharacter;
            functionButton94.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            functionButton94.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            functionButton94.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            functionButton94.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisCharacter;
            functionButton94.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            functionButton94.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            functionButton94.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            functionButton94.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(0, 115, 0);
            functionButton94.TabStop = false;
            functionButton94.TextWrapping = true;
            functionButton94.UseMnemonic = false;
            functionButton94.UseSmartMouseDown = false;
            functionButton94.Values.ExtraText = resources.GetString("functionButton94.Values.ExtraText");
            functionButton94.Values.Image = global::ePOS.Properties.Resources.money_white32;
            functionButton94.Values.Text = resources.GetString("functionButton94.Values.Text");
            functionButton94.Click += new System.EventHandler(btnFunction_Click);
            // 
            // functionButton98
            // 
            resources.ApplyResources(this.functionButton98, "functionButton98");
            functionButton98.BgColor = System.Drawing.Color.Green;
            functionButton98.CheckPermission = true;
            functionButton98.CheckPermissionAsFn = null;
            functionButton98.EditMode = true;
            functionButton98.FunctionArg1 = null;
            functionButton98.FunctionArg2 = null;
            functionButton98.FunctionArg3 = null;
            functionButton98.FunctionNumber = StandardUtilities.FnNumbers.GoTo_Admin_Discounts;
            functionButton98.FunctionYesOrNo = false;
            functionButton98.ImageName = "tag_white32.png";
            functionButton98.LastArticleIsStock = false;
            functionButton98.LastArticlePrice = null;
            functionButton98.LastArticleQty = null;
            functionButton98.LastPriceLevel = null;
            functionButton98.Name = "functionButton98";
            functionButton98.OpenQty = null;
            functionButton98.OriginalBackImage = null;
            functionButton98.OriginalExtraText = null;
            functionButton98.OriginalImage = null;
            functionButton98.OriginalText = null;
            functionButton98.OverrideDefault.Back.Color1 = System.Drawing.Color.Green;
            functionButton98.OverrideDefault.Back.Color2 = System.Drawing.Color.Green;
            functionButton98.ReloadTextAndImageOnSizeChanged = true;
            functionButton98.StateCommon.Back.Color1 = System.Drawing.Color.Green;
            functionButton98.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Linear;
            functionButton98.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterMiddle;
            functionButton98.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            functionButton98.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            functionButton98.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            functionButton98.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            functionButton98.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisCharacter;
            functionButton98.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            functionButton98.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            functionButton98.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            functionButton98.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisCharacter;
            functionButton98.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            functionButton98.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            functionButton98.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            functionButton98.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(0, 115, 0);
            functionButton98.TabStop = false;
            functionButton98.TextWrapping = true;
            functionButton98.UseMnemonic = false;
            functionButton98.UseSmartMouseDown = false;
            functionButton98.Values.ExtraText = resources.GetString("functionButton98.Values.ExtraText");
            functionButton98.Values.Image = global::ePOS.Properties.Resources.tag_white32;
            functionButton98.Values.Text = resources.GetString("functionButton98.Values.Text");
            functionButton98.Click += new System.EventHandler(btnFunction_Click);
            // 
            // functionButton68
            // 
            resources.ApplyResources(this.functionButton68, "functionButton68");
            functionButton68.BgColor = System.Drawing.Color.Green;
            functionButton68.CheckPermission = true;
            functionButton68.CheckPermissionAsFn = null;
            functionButton68.EditMode = true;
            functionButton68.FunctionArg1 = null;
            functionButton68.FunctionArg2 = null;
            functionButton68.FunctionArg3 = null;
            functionButton68.FunctionNumber = StandardUtilities.FnNumbers.GoTo_Admin_Gratuities;
            functionButton68.FunctionYesOrNo = false;
            functionButton68.ImageName = "gift_white32.png";
            functionButton68.LastArticleIsStock = false;
            functionButton68.LastArticlePrice = null;
            functionButton68.LastArticleQty = null;
            functionButton68.LastPriceLevel = null;
            functionButton68.Name = "functionButton68";
            functionButton68.OpenQty = null;
            functionButton68.OriginalBackImage = null;
            functionButton68.OriginalExtraText = null;
            functionButton68.OriginalImage = null;
            functionButton68.OriginalText = null;
            functionButton68.OverrideDefault.Back.Color1 = System.Drawing.Color.Green;
            functionButton68.OverrideDefault.Back.Color2 = System.Drawing.Color.Green;
            functionButton68.ReloadTextAndImageOnSizeChanged = true;
            functionButton68.StateCommon.Back.Color1 = System.Drawing.Color.Green;
            functionButton68.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Linear;
            functionButton68.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterMiddle;
            functionButton68.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            functionButton68.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            functionButton68.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            functionButton68.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            functionButton68.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisCharacter;
            functionButton68.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            functionButton68.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            functionButton68.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            functionButton68.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisCharacter;
            functionButton68.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            functionButton68.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            functionButton68.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            functionButton68.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(0, 115, 0);
            functionButton68.TabStop = false;
            functionButton68.TextWrapping = true;
            functionButton68.UseMnemonic = false;
            functionButton68.UseSmartMouseDown = false;
            functionButton68.Values.ExtraText = resources.GetString("functionButton68.Values.ExtraText");
            functionButton68.Values.Image = global::ePOS.Properties.Resources.gift_white32;
            functionButton68.Values.Text = resources.GetString("functionButton68.Values.Text");
            functionButton68.Click += new System.EventHandler(btnFunction_Click);
            // 
            // functionButton86
            // 
            resources.ApplyResources(this.functionButton86, "functionButton86");
            functionButton86.BgColor = System.Drawing.Color.Green;
            functionButton86.CheckPermission = true;
            functionButton86.CheckPermissionAsFn = null;
            functionButton86.EditMode = true;
            functionButton86.FunctionArg1 = null;
            functionButton86.FunctionArg2 = null;
            functionButton86.FunctionArg3 = null;
            functionButton86.FunctionNumber = StandardUtilities.FnNumbers.GoTo_Admin_DeleteCodes;
            functionButton86.FunctionYesOrNo = false;
            functionButton86.ImageName = "trash_white32.png";
            functionButton86.LastArticleIsStock = false;
            functionButton86.LastArticlePrice = null;
            functionButton86.LastArticleQty = null;
            functionButton86.LastPriceLevel = null;
            functionButton86.Name = "functionButton86";
            functionButton86.OpenQty = null;
            functionButton86.OriginalBackImage = null;
            functionButton86.OriginalExtraText = null;
            functionButton86.OriginalImage = null;
            functionButton86.OriginalText = null;
            functionButton86.OverrideDefault.Back.Color1 = System.Drawing.Color.Green;
            functionButton86.OverrideDefault.Back.Color2 = System.Drawing.Color.Green;
            functionButton86.ReloadTextAndImageOnSizeChanged = true;
            functionButton86.StateCommon.Back.Color1 = System.Drawing.Color.Green;
            functionButton86.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Linear;
            functionButton86.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterMiddle;
            functionButton86.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            functionButton86.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            functionButton86.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            functionButton86.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            functionButton86.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisCharacter;
            functionButton86.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            functionButton86.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            functionButton86.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            functionButton86.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisCharacter;
            functionButton86.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            functionButton86.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            functionButton86.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            functionButton86.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(0, 115, 0);
            functionButton86.TabStop = false;
            functionButton86.TextWrapping = true;
            functionButton86.UseMnemonic = false;
            functionButton86.UseSmartMouseDown = false;
            functionButton86.Values.ExtraText = resources.GetString("functionButton86.Values.ExtraText");
            functionButton86.Values.Image = global::ePOS.Properties.Resources.trash_white32;
            functionButton86.Values.Text = resources.GetString("functionButton86.Values.Text");
            functionButton86.Click += new System.EventHandler(btnFunction_Click);
            // 
            // functionButton147
            // 
            resources.ApplyResources(this.functionButton147, "functionButton147");
            functionButton147.BgColor = System.Drawing.Color.Green;
            functionButton147.CheckPermission = true;
            functionButton147.CheckPermissionAsFn = null;
            functionButton147.EditMode = true;
            functionButton147.FunctionArg1 = null;
            functionButton147.FunctionArg2 = null;
            functionButton147.FunctionArg3 = null;
            functionButton147.FunctionNumber = StandardUtilities.FnNumbers.GoTo_Admin_Users;
            functionButton147.FunctionYesOrNo = false;
            functionButton147.ImageName = "users_white32.png";
            functionButton147.LastArticleIsStock = false;
            functionButton147.LastArticlePrice = null;
            functionButton147.LastArticleQty = null;
            functionButton147.LastPriceLevel = null;
            functionButton147.Name = "functionButton147";
            functionButton147.OpenQty = null;
            functionButton147.OriginalBackImage = null;
            functionButton147.OriginalExtraText = null;
            functionButton147.OriginalImage = null;
            functionButton147.OriginalText = null;
            functionButton147.OverrideDefault.Back.Color1 = System.Drawing.Color.Green;
            functionButton147.OverrideDefault.Back.Color2 = System.Drawing.Color.Green;
            functionButton147.ReloadTextAndImageOnSizeChanged = true;
            functionButton147.StateCommon.Back.Color1 = System.Drawing.Color.Green;
            functionButton147.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Linear;
            functionButton147.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterMiddle;
            functionButton147.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            functionButton147.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            functionButton147.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            functionButton147.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            functionButton147.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisCharacter;
            functionButton147.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            functionButton147.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            functionButton147.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            functionButton147.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisCharacter;
            functionButton147.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            functionButton147.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            functionButton147.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            functionButton147.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(0, 115, 0);
            functionButton147.TabStop = false;
            functionButton147.TextWrapping = true;
            functionButton147.UseMnemonic = false;
            functionButton147.UseSmartMouseDown = false;
            functionButton147.Values.ExtraText = resources.GetString("functionButton147.Values.ExtraText");
            functionButton147.Values.Image = global::ePOS.Properties.Resources.users_white32;
            functionButton147.Values.Text = resources.GetString("functionButton147.Values.Text");
            functionButton147.Click += new System.EventHandler(btnFunction_Click);
            // 
            // functionButton134
            // 
            resources.ApplyResources(this.functionButton134, "functionButton134");
            functionButton134.BgColor = System.Drawing.Color.SteelBlue;
            functionButton134.CheckPermission = true;
            functionButton134.CheckPermissionAsFn = null;
            functionButton134.EditMode = true;
            functionButton134.FunctionArg1 = null;
            functionButton134.FunctionArg2 = null;
            functionButton134.FunctionArg3 = null;
            functionButton134.FunctionNumber = StandardUtilities.FnNumbers.GoTo_Admin_UserJobs;
            functionButton134.FunctionYesOrNo = false;
            functionButton134.ImageName = "user_white32.png";
            functionButton134.LastArticleIsStock = false;
            functionButton134.LastArticlePrice = null;
            functionButton134.LastArticleQty = null;
            functionButton134.LastPriceLevel = null;
            functionButton134.Name = "functionButton134";
            functionButton134.OpenQty = null;
            functionButton134.OriginalBackImage = null;
            functionButton134.OriginalExtraText = null;
            functionButton134.OriginalImage = null;
            functionButton134.OriginalText = null;
            functionButton134.OverrideDefault.Back.Color1 = System.Drawing.Color.SteelBlue;
            functionButton134.OverrideDefault.Back.Color2 = System.Drawing.Color.SteelBlue;
            functionButton134.ReloadTextAndImageOnSizeChanged = true;
            functionButton134.StateCommon.Back.Color1 = System.Drawing.Color.SteelBlue;
            functionButton134.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Linear;
            functionButton134.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterMiddle;
            functionButton134.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            functionButton134.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            functionButton134.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            functionButton134.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            functionButton134.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisCharacter;
            functionButton134.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            functionButton134.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            functionButton134.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            functionButton134.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisCharacter;
            functionButton134.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            functionButton134.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            functionButton134.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            functionButton134.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(63, 117, 162);
            functionButton134.TabStop = false;
            functionButton134.TextWrapping = true;
            functionButton134.UseMnemonic = false;
            functionButton134.UseSmartMouseDown = false;
            functionButton134.Values.ExtraText = resources.GetString("functionButton134.Values.ExtraText");
            functionButton134.Values.Image = global::ePOS.Properties.Resources.user_white32;
            functionButton134.Values.Text = resources.GetString("functionButton134.Values.Text");
            functionButton134.Click += new System.EventHandler(btnFunction_Click);
            // 
            // functionButton133
            // 
            resources.ApplyResources(this.functionButton133, "functionButton133");
            functionButton133.BgColor = System.Drawing.Color.SteelBlue;
            functionButton133.CheckPermission = true;
            functionButton133.CheckPermissionAsFn = null;
            functionButton133.EditMode = true;
            functionButton133.FunctionArg1 = null;
            functionButton133.FunctionArg2 = null;
            functionButton133.FunctionArg3 = null;
            functionButton133.FunctionNumber = StandardUtilities.FnNumbers.GoTo_Admin_RevCenters;
            functionButton133.FunctionYesOrNo = false;
            functionButton133.ImageName = "money_left_white32.png";
            functionButton133.LastArticleIsStock = false;
            functionButton133.LastArticlePrice = null;
            functionButton133.LastArticleQty = null;
            functionButton133.LastPriceLevel = null;
            functionButton133.Name = "functionButton133";
            functionButton133.OpenQty = null;
            functionButton133.OriginalBackImage = null;
            functionButton133.OriginalExtraText = null;
            functionButton133.OriginalImage = null;
            functionButton133.OriginalText = null;
            functionButton133.OverrideDefault.Back.Color1 = System.Drawing.Color.SteelBlue;
            functionButton133.OverrideDefault.Back.Color2 = System.Drawing.Color.SteelBlue;
            functionButton133.ReloadTextAndImageOnSizeChanged = true;
            functionButton133.StateCommon.Back.Color1 = System.Drawing.Color.SteelBlue;
            functionButton133.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Linear;
            functionButton133.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterMiddle;
            functionButton133.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            functionButton133.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            functionButton133.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            functionButton133.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            functionButton133.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisCharacter;
            functionButton133.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            functionButton133.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            functionButton133.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            functionButton133.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisCharacter;
            functionButton133.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            functionButton133.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            functionButton133.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            functionButton133.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(63, 117, 162);
            functionButton133.TabStop = false;
            functionButton133.TextWrapping = true;
            functionButton133.UseMnemonic = false;
            functionButton133.UseSmartMouseDown = false;
            functionButton133.Values.ExtraText = resources.GetString("functionButton133.Values.ExtraText");
            functionButton133.Values.Image = global::ePOS.Properties.Resources.money_left_white32;
            functionButton133.Values.Text = resources.GetString("functionButton133.Values.Text");
            functionButton133.Click += new System.EventHandler(btnFunction_Click);
            // 
            // functionButton107
            // 
            resources.ApplyResources(this.functionButton107, "functionButton107");
            functionButton107.BgColor = System.Drawing.Color.SteelBlue;
            functionButton107.CheckPermission = true;
            functionButton107.CheckPermissionAsFn = null;
            functionButton107.EditMode = true;
            functionButton107.FunctionArg1 = null;
            functionButton107.FunctionArg2 = null;
            functionButton107.FunctionArg3 = null;
            functionButton107.FunctionNumber = StandardUtilities.FnNumbers.GoTo_Admin_TerminalSettings;
            functionButton107.FunctionYesOrNo = false;
            functionButton107.ImageName = "computer_white32.png";
            functionButton107.LastArticleIsStock = false;
            functionButton107.LastArticlePrice = null;
            functionButton107.LastArticleQty = null;
            functionButton107.LastPriceLevel = null;
            functionButton107.Name = "functionButton107";
            functionButton107.OpenQty = null;
            functionButton107.OriginalBackImage = null;
            functionButton107.OriginalExtraText = null;
            functionButton107.OriginalImage = null;
            functionButton107.OriginalText = null;
            functionButton107.OverrideDefault.Back.Color1 = System.Drawing.Color.SteelBlue;
            functionButton107.OverrideDefault.Back.Color2 = System.Drawing.Color.SteelBlue;
            functionButton107.ReloadTextAndImageOnSizeChanged = true;
            functionButton107.StateCommon.Back.Color1 = System.Drawing.Color.SteelBlue;
            functionButton107.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Linear;
            functionButton107.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterMiddle;
            functionButton107.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            functionButton107.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            functionButton107.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            functionButton107.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            functionButton107.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisCharacter;
            functionButton107.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            functionButton107.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            functionButton107.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            functionButton107.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisCharacter;
            functionButton107.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            functionButton107.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
        }

        #region Button clicks

        private void btnFunction_Click(object sender, EventArgs e)
        {
            SelectButton(sender, null);
        }

        // The "X ..." buttons take the record chosen in the popup as their first argument; a popup
        // closed without a choice leaves the form open.

        private void btnFunctionGratuity_Click(object sender, EventArgs e)
        {
            if (EntityPopup<Gratuities>.Popup(null, new GratuitiesUC()) is Gratuities gratuity)
                SelectButton(sender, gratuity.id.ToString());
        }

        private void btnFunctionPriceLevel_Click(object sender, EventArgs e)
        {
            if (EntityPopup<PriceLevels>.Popup(null, new PriceLevelsUC()) is PriceLevels priceLevel)
                SelectButton(sender, priceLevel.id.ToString());
        }

        private void btnFunctionDiscount_Click(object sender, EventArgs e)
        {
            if (EntityPopup<Discounts>.Popup(null, new DiscountsUC()) is Discounts discount)
                SelectButton(sender, discount.id.ToString());
        }

        private void btnFunctionPayment_Click(object sender, EventArgs e)
        {
            if (EntityPopup<Payments>.Popup(null, new PaymentsUC()) is Payments payment)
                SelectButton(sender, payment.id.ToString());
        }

        private void btnFunctionOrderState_Click(object sender, EventArgs e)
        {
            if (EntityPopup<OrderStates>.Popup(null, new OrderStatesUC()) is OrderStates orderState)
                SelectButton(sender, orderState.id.ToString());
        }

        private void btnFunctionLabel_Click(object sender, EventArgs e)
        {
            if (EntityPopup<Articles>.Popup(null, new LabelsUC()) is Articles label)
                SelectButton(sender, label.id.ToString());
        }

        /// <summary>
        /// Takes the clicked button as the result and closes the form with OK; a given fnArg1
        /// replaces the button's own first argument.
        /// </summary>
        private void SelectButton(object sender, string fnArg1)
        {
            Result = new MenuPredefinedBtnResult((FunctionButton)sender);
            if (fnArg1 != null)
                Result.FnArg1 = fnArg1;
            DialogResult = DialogResult.OK;
        }

        #endregion
    }
}
