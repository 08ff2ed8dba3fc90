/*
 * Copies the menu-item editor's controls onto a MenuItems entity, checks that the active tab has
 * the entity it needs, and keeps a live preview button in step with the controls. GetFields first
 * resets every mode-specific field and then fills only the fields that belong to the selected tab
 * page, so the selected page decides what kind of button gets saved. The entity pickers keep their
 * choice in the control's Tag, and most of them then call ArticleCategoryHasChanged, which
 * refreshes the text, the image, the price info and the preview. The style handlers change colors,
 * sizes and text and then rebuild the preview through ReloadPreviewButton, which runs GetFields on
 * a new entity. Exceptions in these handlers are passed to TraceHelper.Ex and are not rethrown.
 */
using DataDb;
using Devices;
using Equin.ApplicationFramework;
using GUIs;
using GUIs.Common.All;
using GUIs.Keyboard;
using Krypton.Toolkit;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using Krypton.Navigator;
using System.Drawing.Drawing2D;
using System.Dynamic;
using Microsoft.AspNet.SignalR.Client.Http;
using System.Net.Http;
using ToolTipItem = System.Tuple<System.Windows.Forms.Control, System.Windows.Forms.ToolTip, string>;

namespace ePOS.GUI.AdminPanels.ButtonsMgmtUC
{
    internal partial class MenuItemForm
    {
        /// <summary>
        /// Writes the current control state into m and does not save it. The same method serves
        /// both saving and the preview, so the preview shows exactly what would be stored. If a
        /// step throws, the error is logged and m keeps whatever was assigned before the failure.
        /// </summary>
        private void GetFields(StandardDataDb.Entities.MenuItems m)
        {
            try
            {
                // The reset comes first because m may already hold values from another mode. For
                // example, if an item was a surcharge with fnarg1 "10" and the user switches to
                // the Label tab, fnarg1 ends up null instead of keeping the surcharge value.
                m.article = null;
                m.ismodiftemp = false;
                m.modiftemplate = null;
                m.pricelvl = null;
                m.displaygroup = null;
                m.linkmenucat = null;
                m.linkmodeEnum = MenuItems.LinkMode.GoTo;
                m.fnnrEnum = FnNumbers.NotSet;
                m.fnarg1 = null;
                m.fnarg2 = null;
                m.fnarg3 = null;
                m.fnyesorno = false;
                m.price_brutto = null;
                m.qty = null;
                m.isaddcost = false;
                m.isprint = false;
                m.iskitchenprint = false;
                m.isprintaddcost = false;
                m.isoutofstock = null;

                m.isactive = bActive.Checked;
                m.name = tbName.Text;
                // The entity name is used unless the override box is both enabled and checked, so
                // a checked box that is disabled has no effect.
                m.useentityname = !(bOverrideText.Enabled && bOverrideText.Checked);
                m.displaygroup = bDisplayGroup.Checked ? cbDisplayGroup.GetTagEntity<DisplayGroups>() : null;

                if (tabCtrl.SelectedPage == tpageItem)
                {
                    var a = cbArticle.Tag as Articles;
                    m.fnnrEnum = FnNumbers.Item_Buy_ID;
                    m.article = a;
                    // When a price or quantity box is disabled, null is stored instead of the text
                    // it still shows, so only enabled overrides reach the entity.
                    m.price_brutto = !tbArticlePriceBrutto.Enabled ? null : tbArticlePriceBrutto.Decimal;
                    m.qty = !tbArticleQty.Enabled ? null : tbArticleQty.Decimal;
                    // The out-of-stock flag is stored as true or null and never as false.
                    m.isoutofstock = !bOutOfStock.Checked ? (bool?)null : true;

                    m.pricelvl = bIsPriceLvl.Checked ? cbPriceLvl.GetTagEntity<PriceLevels>() : null;
                    m.ismodiftemp = bIsModifTemp.Checked;
                    // The template is kept only while the flag is checked. Otherwise the picker
                    // may still show the article's own template (see bIsModifTemp_CheckedChanged),
                    // but null is stored.
                    m.modiftemplate = bIsModifTemp.Checked ? cbModifTemp.GetTagEntity<ModifTemplates>() : null;
                }
                else if (tabCtrl.SelectedPage == tpageCategory)
                {
                    var a = cbCategory.Tag as MenuCategories;
                    m.fnnrEnum = FnNumbers.NotSet;
                    // A category link has no function number. The linked category plus the link
                    // mode below decide what the button does.
                    m.linkmenucat = a;

                    // If neither link-mode radio is checked the mode falls back to GoTo, the same
                    // value set in the reset above.
                    if (rbLinkModeEmbed.Checked)
                        m.linkmodeEnum = MenuItems.LinkMode.Embed;
                    else if (rbLinkModeComboPopups.Checked)
                        m.linkmodeEnum = MenuItems.LinkMode.ComboPopups;
                    else
                        m.linkmodeEnum = MenuItems.LinkMode.GoTo;
                }
                else if (tabCtrl.SelectedPage == tpageItemAsModif)
                {
                    var a = cbArticleModif.Tag as Articles;
                    m.fnnrEnum = FnNumbers.FreeModif_MenuItem_Buy_ID;
                    m.article = a;
                    m.price_brutto = !tbModifPriceBrutto.Enabled ? null : tbModifPriceBrutto.Decimal;
                    m.qty = !tbModifQty.Enabled ? null : tbModifQty.Decimal;
                    // The two tri-state print boxes go through CtrlHelper.CheckState2BoolN, so
                    // their full CheckState is converted, not just Checked. The other two flags
                    // use plain Checked.
                    m.iskitchenprint = CtrlHelper.CheckState2BoolN(bModifPrintKitchen.CheckState);
                    m.isprint = CtrlHelper.CheckState2BoolN(bModifPrintReceipt.CheckState);
                    m.isaddcost = bModifOverridePrice.Checked;
                    m.isprintaddcost = bModifPrintAddCost.Checked;
                }
                else if (tabCtrl.SelectedPage == tpageLabel)
                {
                    var a = cbLabel.Tag as Articles;
                    m.fnnrEnum = FnNumbers.Label_ID;
                    m.article = a;
                }
                else if (tabCtrl.SelectedPage == tpageKitchenNote)
                {
                    var a = cbKitchenNote.Tag as Articles;
                    m.fnnrEnum = FnNumbers.Kitchen_Note_ID;
                    m.article = a;
                }
                else if (tabCtrl.SelectedPage == tpageSurcharge)
                {
                    var a = cbSurcharge.Tag as Articles;
                    // Percentage is chosen only when its radio is checked, and any other state
                    // saves an amount surcharge. The numbers are written with the invariant
                    // culture, so 12,5 typed under a comma-decimal culture is stored as "12.5",
                    // and an empty box stores null.
                    m.fnnrEnum = rbScPercentage.Checked ? FnNumbers.Surcharge_Percentage : FnNumbers.Surcharge_Amount;
                    m.fnarg1 = tbScValue.Decimal.HasValue ? tbScValue.Decimal.GetValueOrDefault().ToString(CultureInfo.InvariantCulture) : null;
                    m.fnarg2 = tbScMinValue.Decimal.HasValue ? tbScMinValue.Decimal.GetValueOrDefault().ToString(CultureInfo.InvariantCulture) : null;
                    m.fnarg3 = tbScMaxValue.Decimal.HasValue ? tbScMaxValue.Decimal.GetValueOrDefault().ToString(CultureInfo.InvariantCulture) : null;
                    m.article = a;
                }
                else if (tabCtrl.SelectedPage == tpageFunction)
                {
                    // The selected item's text is parsed as an FnNumbers name. If nothing is
                    // selected or the text is not a member name, this throws, and the catch leaves
                    // m partly filled. The three argument boxes are stored as raw text, even when
                    // empty.
                    m.fnnr = (int)Enum.Parse(typeof(FnNumbers), cbFunctionNr.SelectedItem.ToString());
                    m.fnarg1 = tbFnArg1.Text;
                    m.fnarg2 = tbFnArg2.Text;
                    m.fnarg3 = tbFnArg3.Text;
                    m.fnyesorno = bFnYesNo.Checked;
                }    

                // Custom Style
                if (bCustomStyles.Checked)
                {
                    // A picked image is stored only when the override is checked. useentityimage
                    // is the inverse of that box, so the entity's own image is used otherwise.
                    m.image = bOverrideImage.Checked ? pbImage.Tag as Images : null;
                    m.useentityimage = !bOverrideImage.Checked;
                    m.extraname = tbExtraName.Text;
                    // Transparent stands for "no color" and is stored as null. Any other color is
                    // stored as its 32-bit ARGB value.
                    m.backcolor = pbBackColor.BackColor == Color.Transparent ? (int?)null : pbBackColor.BackColor.ToArgb();
                    m.bordercolor = pbBorderColor.BackColor == Color.Transparent ? (int?)null : pbBorderColor.BackColor.ToArgb();
                    m.borderwidth = tbBorderWidth.Integer;
                    m.fontcolor = pbFontColor.BackColor == Color.Transparent ? (int?)null : pbFontColor.BackColor.ToArgb();
                    m.fontsize = tbFontSize.Decimal;
                    // Each toggle ORs its FontStyle flag into the value. For example, Bold (1)
                    // with Underline (4) is stored as 5, and no toggles stores 0 (Regular).
                    var fs = FontStyle.Regular;
                    if (cbtnFontStyleBold.Checked) fs |= FontStyle.Bold;
                    if (cbtnFontStyleItalic.Checked) fs |= FontStyle.Italic;
                    if (cbtnFontStyleUnderline.Checked) fs |= FontStyle.Underline;
                    m.fontstyle = (int)fs;
                    m.extrafontcolor = pbExtraFontColor.BackColor == Color.Transparent ? (int?)null : pbExtraFontColor.BackColor.ToArgb();
                    m.extrafontsize = tbExtraFontSize.Decimal;
                    var es = FontStyle.Regular;
                    if (cbtnExtraFontStyleBold.Checked) es |= FontStyle.Bold;
                    if (cbtnExtraFontStyleItalic.Checked) es |= FontStyle.Italic;
                    if (cbtnExtraFontStyleUnderline.Checked) es |= FontStyle.Underline;
                    m.extrafontstyle = (int)es;
                }
                else
                {
                    // With custom styles off, every style field is cleared and the entity image is
                    // used, so settings hidden in the collapsed group are not saved.
                    m.image = null;
                    m.useentityimage = true;
                    m.extraname = null;
                    m.backcolor = null;
                    m.bordercolor = null;
                    m.borderwidth = null;
                    m.fontcolor = null;
                    m.fontsize = null;
                    m.fontstyle = null;
                    m.extrafontcolor = null;
                    m.extrafontsize = null;
                    m.extrafontstyle = null;
                }
                // Size
                m.colspan = tbColSpan.Integer ?? 1;
                // Like the column span above, an empty row-span box gives a span of 1.
                m.rowspan = tbRowSpan.Integer ?? 1;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        /// <summary>
        /// Runs after almost every edit. It replaces the preview button instead of updating it, and
        /// any failure is logged while the old preview stays.
        /// </summary>
        private void ReloadPreviewButton()
        {
            try
            {
                var m = new MenuItems();
                GetFields(m);
                // The preview is built from a throwaway MenuItems filled by GetFields, so it
                // always reflects the current controls without touching the entity being edited.
                // FunctionNumber is forced to NotSet after construction, overriding the value
                // GetFields chose for the tab.
                btnPreview = new FunctionButton(m, null, m.article != null, null) { FunctionNumber = FnNumbers.NotSet, EditMode = true, Dock = DockStyle.Fill };
                // The old preview is cleared and disposed before the new one is added, so the
                // panel never holds two buttons. The btnPreview field always points at the latest
                // one.
                CtrlHelper.ControlsClearAndDispose(panelPreview);
                panelPreview.Controls.Add(btnPreview);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }


        /// <summary>
        /// Each error is cleared before its tab is checked, so an error left from a tab the user
        /// has since left goes away. Only the article, category, label, kitchen-note and surcharge
        /// tabs are checked, so the item-as-modifier and function tabs always pass here.
        /// </summary>
        private bool ValidateFields()
        {
            var ret = true;
            errorProvider.SetError(cbArticle, string.Empty);
            if (tabCtrl.SelectedPage == tpageItem)
            {
                // A null Tag fails this type test as well, so an empty picker counts as unset.
                if (!(cbArticle.Tag is Articles))
                {
                    errorProvider.SetError(cbArticle, "Must be set!");
                    ret = false;
                }
            }
            errorProvider.SetError(cbCategory, string.Empty);
            if (tabCtrl.SelectedPage == tpageCategory)
            {
                if (!(cbCategory.Tag is MenuCategories))
                {
                    errorProvider.SetError(cbCategory, "Must be set!");
                    ret = false;
                }
            }
            errorProvider.SetError(cbLabel, string.Empty);
            if (tabCtrl.SelectedPage == tpageLabel)
            {
                if (!(cbLabel.Tag is Articles))
                {
                    errorProvider.SetError(cbLabel, "Must be set!");
                    ret = false;
                }
            }
            errorProvider.SetError(cbKitchenNote, string.Empty);
            if (tabCtrl.SelectedPage == tpageKitchenNote)
            {
                if (!(cbKitchenNote.Tag is Articles))
                {
                    errorProvider.SetError(cbKitchenNote, "Must be set!");
                    ret = false;
                }
            }
            errorProvider.SetError(cbSurcharge, string.Empty);
            if (tabCtrl.SelectedPage == tpageSurcharge)
            {
                if (!(cbSurcharge.Tag is Articles))
                {
                    errorProvider.SetError(cbSurcharge, "Must be set!");
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Opens the article list as a picker with the current article preselected. Cancelling, or
        /// a result that is not an Articles, keeps the previous Tag, and the form is then refreshed
        /// through ArticleCategoryHasChanged.
        /// </summary>
        private void cbArticle_Click(object sender, EventArgs e)
        {
            try
            {
                var a = (EntityPopup<Articles>.Popup(null, new ArticlesMgmtUC.ArticlesUC(), cbArticle.Tag, crudButtonsPanelVisible: false) as Articles
                        ?? (cbArticle.Tag as Articles));
                cbArticle.SetEntity(a);
                ArticleCategoryHasChanged();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        /// <summary>
        /// Clearing also goes through ArticleCategoryHasChanged, so the price and quantity
        /// overrides become disabled again.
        /// </summary>
        private void btnArticleClear_Click(object sender, EventArgs e)
        {
            try
            {
                cbArticle.ClearEntity();
                ArticleCategoryHasChanged();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        /// <summary>
        /// Uses the same pattern as the article picker. A null result keeps the current template.
        /// </summary>
        private void cbModifTemp_Click(object sender, EventArgs e)
        {
            try
            {
                var a = (EntityPopup<ModifTemplates>.Popup(null, new ButtonsMgmtUC.ModifTemplatesUC(), cbModifTemp.Tag, crudButtonsPanelVisible: false) as StandardDataDb.Entities.ModifTemplates
                        ?? (cbModifTemp.Tag as StandardDataDb.Entities.ModifTemplates));
                cbModifTemp.SetEntity(a);
                ArticleCategoryHasChanged();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        private void btnModifTempClear_Click(object sender, EventArgs e)
        {
            try
            {
                cbModifTemp.ClearEntity();
                ArticleCategoryHasChanged();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        /// <summary>
        /// The template picker and its clear button work only while the flag is on. Turning the
        /// flag off puts the article's own template back into the picker for display, but GetFields
        /// then stores null.
        /// </summary>
        private void bIsModifTemp_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                var b = bIsModifTemp.Checked;
                cbModifTemp.Enabled = b;
                btnModifTempClear.Enabled = b;
                if (!b)
                {
                    var article = cbArticle.GetTagEntity<Articles>();
                    cbModifTemp.SetEntity(article != null ? article.modiftemplate : null);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        //
        //////////
        //
        // Category

        private void cbCategory_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog is shown modally and disposed, and its results are still read
                // afterwards. They are applied only when both a category and its button come back.
                var frm = new MenuCatTabsForm("SELECT MENU CATEGORY", MenuTab, false);
                GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
                if (frm.ResultMenuCategory != null && frm.ResultButton != null)
                {
                    var mc = frm.ResultMenuCategory;
                    var kb = frm.ResultButton;
                    cbCategory.Text = frm.ResultMenuCategory.name;
                    cbCategory.Tag = frm.ResultMenuCategory;
                    // The category button's background, its image and the tab font color are
                    // copied into the custom-style controls, and custom styles are switched on so
                    // that these values are saved with the link.
                    pbBackColor.BackColor = kb.StateCommon.Back.Color1;
                    pbImage.Tag = mc.image;
                    pbImage.Image = mc.ImageBitmap as Image;
                    pbFontColor.BackColor = MenuTab.tabControl.StateCommon.CheckButton.Content.ShortText.Color1;
                    bCustomStyles.Checked = true;
                }
                // This runs whether or not a category was picked, so the preview is refreshed
                // after a cancel too.
                ArticleCategoryHasChanged();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        /// <summary>
        /// Only the category's Text and Tag are reset. Colors and the image copied in by
        /// cbCategory_Click stay in the style controls.
        /// </summary>
        private void btnCategoryClear_Click(object sender, EventArgs e)
        {
            try
            {
                cbCategory.Text = null;
                cbCategory.Tag = null;
                ArticleCategoryHasChanged();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        //
        //////////
        //
        // Label

        private void cbLabel_Click(object sender, EventArgs e)
        {
            try
            {
                // Labels are picked from the labels list, but the result is stored and checked as
                // an Articles, the same as items.
                var a = (EntityPopup<Articles>.Popup(null, new RestaurantMgmtUC.LabelsUC(), cbLabel.Tag, crudButtonsPanelVisible: false) as Articles
                        ?? (cbLabel.Tag as Articles));
                cbLabel.SetEntity(a);
                ArticleCategoryHasChanged();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        private void btnLabelClear_Click(object sender, EventArgs e)
        {
            try
            {
                cbLabel.ClearEntity();
                ArticleCategoryHasChanged();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        //
        //////////
        //
        // Kitchen note

        private void cbKitchenNote_Click(object sender, EventArgs e)
        {
            try
            {
                // Kitchen notes follow the label pattern and are also held as Articles.
                var a = (EntityPopup<Articles>.Popup(null, new RestaurantMgmtUC.KitchenNotesUC(), cbKitchenNote.Tag, crudButtonsPanelVisible: false) as Articles
                        ?? (cbKitchenNote.Tag as Articles));
                cbKitchenNote.SetEntity(a);
                ArticleCategoryHasChanged();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        private void btnKitchenNoteClear_Click(object sender, EventArgs e)
        {
            try
            {
                cbKitchenNote.ClearEntity();
                ArticleCategoryHasChanged();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        //
        //////////
        //
        // Surcharge

        private void cbSurcharge_Click(object sender, EventArgs e)
        {
            try
            {
                // The surcharge article is picked from the full article list, and a cancel keeps
                // the previous one.
                var a = (EntityPopup<Articles>.Popup(null, new ArticlesMgmtUC.ArticlesUC(), cbSurcharge.Tag, crudButtonsPanelVisible: false) as Articles
                        ?? (cbSurcharge.Tag as Articles));
                cbSurcharge.SetEntity(a);
                ArticleCategoryHasChanged();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        private void btnSurchargeClear_Click(object sender, EventArgs e)
        {
            try
            {
                cbSurcharge.ClearEntity();
                ArticleCategoryHasChanged();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        /// <summary>
        /// Percentage mode shows three decimals, caps values at 100 and shows the symbol labels.
        /// Amount mode shows two decimals with no cap.
        /// </summary>
        private void rbScPercentage_CheckedChanged(object sender, EventArgs e)
        {
            const int MaxPercentHardCode = 100;
            try
            {
                var format = rbScPercentage.Checked ? "0.###" : "0.00";
                tbScValue.TextFormat = format;
                // Assigning the current value back makes the box render it again under the format
                // just set, for example 5 showing as 5.00 in amount mode.
                tbScValue.Decimal = tbScValue.Decimal;
                tbScValue.DecimalMax = rbScPercentage.Checked ? (decimal?)MaxPercentHardCode : null;
                lScValueSymbol.Visible = rbScPercentage.Checked;
                tbScMinValue.TextFormat = format;
                tbScMinValue.Decimal = tbScMinValue.Decimal;
                // The min and max boxes copy the main box's cap, so tbScValue.DecimalMax has to be
                // set before these lines.
                tbScMinValue.DecimalMax = tbScValue.DecimalMax;
                lScMinValueSymbol.Visible = rbScPercentage.Checked;
                tbScMaxValue.TextFormat = format;
                tbScMaxValue.Decimal = tbScMaxValue.Decimal;
                tbScMaxValue.DecimalMax = tbScValue.DecimalMax;
                lScMaxValueSymbol.Visible = rbScPercentage.Checked;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        private void tbScValue_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The min/max table can be edited only while the main value is empty. GetFields
                // still saves whatever those boxes contain.
                tableScMinMax.Enabled = tbScValue.Decimal == null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        /// <summary>
        /// The shared refresh after any picker changes. The price and quantity override boxes
        /// depend only on cbArticle holding an Articles, whichever tab is selected. The preview is
        /// rebuilt last so it sees the refreshed controls.
        /// </summary>
        private void ArticleCategoryHasChanged()
        {
            try
            {
                ReloadButtonText();
                ReloadButtonImage();
                var articleIsEnabled = cbArticle.Tag is Articles;
                bArticleOverridePrice.Enabled = articleIsEnabled;
                ReloadInfoPrice();
                bArticleOverrideQty.Enabled = articleIsEnabled;
                ReloadPreviewButton();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        /// <summary>
        /// Typing in the name rebuilds the preview on every keystroke.
        /// </summary>
        private void tbName_TextChanged(object sender, EventArgs e)
        {
            ReloadPreviewButton();
        }

        /// <summary>
        /// The display group is not shown on the preview, so this picker does not refresh it. A
        /// cancel keeps the current group.
        /// </summary>
        private void cbDisplayGroup_Click(object sender, EventArgs e)
        {
            try
            {
                var a = (EntityPopup<DisplayGroups>.Popup(null, new RestaurantMgmtUC.DisplayGroupsUC(), cbDisplayGroup.Tag, crudButtonsPanelVisible: false) as DisplayGroups
                        ?? (cbDisplayGroup.Tag as DisplayGroups));
                cbDisplayGroup.SetEntity(a);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        //
        //////////
        //
        // Button styles & colors

        private void bCustomStyle_CheckedChanged(object sender, EventArgs e)
        {
            // The form is re-centered after the style group is shown or hidden, and the preview is
            // rebuilt so it applies or drops the custom styles.
            gbCustomStyles.Visible = bCustomStyles.Checked;
            this.CenterToParent();
            ReloadPreviewButton();
        }

        private void pbColorBg_Click(object sender, EventArgs e)
        {
            try
            {
                // Only an OK result changes the color. A cancel leaves both the color swatch and
                // the preview as they were.
                if (CtrlHelper.GetColorDialog().ShowDialog(this) == DialogResult.OK)
                {
                    pbBackColor.BackColor = CtrlHelper.GetColorDialog().Color;
                    ReloadPreviewButton();
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        /// <summary>
        /// Transparent is the "no color" value, which GetFields stores as null.
        /// </summary>
        private void btnClearColor_Click(object sender, EventArgs e)
        {
            try
            {
                pbBackColor.BackColor = Color.Transparent;
                ReloadPreviewButton();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        /// <summary>
        /// Works like the background picker, for the border color.
        /// </summary>
        private void pbBorderColor_Click(object sender, EventArgs e)
        {
            try
            {
                if (CtrlHelper.GetColorDialog().ShowDialog(this) == DialogResult.OK)
                {
                    pbBorderColor.BackColor = CtrlHelper.GetColorDialog().Color;
                    ReloadPreviewButton();
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        private void btnClearBorderColor_Click(object sender, EventArgs e)
        {
            try
            {
                pbBorderColor.BackColor = Color.Transparent;
                ReloadPreviewButton();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        /// <summary>
        /// Resets the font color to Transparent, so no font color is stored.
        /// </summary>
        private void btnClearFontColor_Click(object sender, EventArgs e)
        {
            try
            {
                pbFontColor.BackColor = Color.Transparent;
                ReloadPreviewButton();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        private void pbFontColor_Click(object sender, EventArgs e)
        {
            try
            {
                if (CtrlHelper.GetColorDialog().ShowDialog(this) == DialogResult.OK)
                {
                    pbFontColor.BackColor = CtrlHelper.GetColorDialog().Color;
                    ReloadPreviewButton();
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        /// <summary>
        /// Width, size and extra-name edits rebuild the preview on each change. An empty width or
        /// size box gives null in GetFields.
        /// </summary>
        private void tbBorderWidth_TextChanged(object sender, EventArgs e)
        {
            ReloadPreviewButton();
        }

        private void tbFontSize_TextChanged(object sender, EventArgs e)
        {
            ReloadPreviewButton();
        }

        private void tbExtraName_TextChanged(object sender, EventArgs e)
        {
            ReloadPreviewButton();
        }
    }
}
