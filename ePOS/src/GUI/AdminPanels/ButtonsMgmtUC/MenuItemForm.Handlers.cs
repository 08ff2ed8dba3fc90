/*
 * Event handlers of the menu-button edit form keep its fields in line with the selected tab and
 * the entity picked there. The picked entities live in the Tag of each picker and of pbImage, and
 * SelectedPageEntityButton turns the selected tab into the picker to read. ReloadButtonText,
 * ReloadButtonImage and ReloadInfoPrice read that Tag and the override checkboxes to decide which
 * boxes are editable and what they show. Most handlers then call ReloadPreviewButton so the
 * preview follows each change. Handlers that open popups or dialogs catch and trace exceptions, so
 * a failed pick leaves the form open and unchanged.
 */
using GUIs;
using GUIs.Raw;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.ButtonsMgmtUC
{
    internal partial class MenuItemForm
    {
        /// <summary>
        /// The entity picker of the selected tab (article, category, modifier article, label,
        /// kitchen note or surcharge); null for the function tab.
        /// </summary>
        private EntityDropButton SelectedPageEntityButton()
        {
            // Pages are compared by reference. A tab not listed here, such as the function tab,
            // falls through to null.
            if (tabCtrl.SelectedPage == tpageItem) return cbArticle;
            if (tabCtrl.SelectedPage == tpageCategory) return cbCategory;
            if (tabCtrl.SelectedPage == tpageItemAsModif) return cbArticleModif;
            if (tabCtrl.SelectedPage == tpageLabel) return cbLabel;
            if (tabCtrl.SelectedPage == tpageKitchenNote) return cbKitchenNote;
            if (tabCtrl.SelectedPage == tpageSurcharge) return cbSurcharge;
            return null;
        }

        /// <summary>
        /// The name override can be chosen only when the selected tab has an entity; while the
        /// entity's name is used, the name box shows it and is locked.
        /// </summary>
        private void ReloadButtonText()
        {
            var ent = SelectedPageEntityButton()?.Tag;
            // Articles give their DisplayName and categories their name. A label, kitchen note or
            // surcharge gives null, and so does an empty picker.
            var entityName = ent is Articles a ? a.DisplayName : (ent as MenuCategories)?.name;
            // Only articles and categories offer a name override. For any other tab the checkbox
            // is disabled, which makes ownName true and keeps the name box editable whatever its
            // checked state.
            bOverrideText.Enabled = ent is Articles || ent is MenuCategories;
            var ownName = !bOverrideText.Enabled || bOverrideText.Checked;
            tbName.Enabled = ownName;
            // Example: an article is picked and the override is unchecked, so Enabled is true and
            // Checked is false. ownName is then false, the name box is locked and it is filled
            // with the article's DisplayName.
            if (!ownName)
                tbName.Text = entityName;
        }

        /// <summary>
        /// Like the name: while the entity's image is used, the picture shows it and cannot be
        /// picked or cleared.
        /// </summary>
        private void ReloadButtonImage()
        {
            var ent = SelectedPageEntityButton()?.Tag;
            bOverrideImage.Enabled = ent is Articles || ent is MenuCategories;
            var ownImage = !bOverrideImage.Enabled || bOverrideImage.Checked;
            pbImage.Enabled = ownImage;
            btnClearImage.Enabled = ownImage;
            if (!ownImage)
            {
                // Tag keeps the image entity and Image its bitmap. pbImage_Click hands this Tag to
                // the popup as the current choice.
                pbImage.Tag = ent is Articles a ? a.image : (ent as MenuCategories)?.image;
                pbImage.Image = (ent is Articles a2 ? a2.ImageBitmap : (ent as MenuCategories)?.ImageBitmap) as Image;
            }
        }

        /// <summary>
        /// The price box is editable only while the price override is on; otherwise it shows the
        /// article's price (at the button's price level when one is set) for information.
        /// </summary>
        private void ReloadInfoPrice()
        {
            // A disabled override box locks the price box just as an unchecked one does; in both
            // cases the looked-up price is shown instead.
            tbArticlePriceBrutto.Enabled = bArticleOverridePrice.Enabled && bArticleOverridePrice.Checked;
            if (!tbArticlePriceBrutto.Enabled)
            {
                // While the level checkbox is off, a level still held by the picker is ignored and
                // GetPrice is given null.
                var pl = bIsPriceLvl.Checked ? cbPriceLvl.GetTagEntity<PriceLevels>() : null;
                // With no article picked, or no price returned, the ?. chain sets the box to null
                // rather than throwing.
                tbArticlePriceBrutto.Decimal = cbArticle.GetTagEntity<Articles>()?.GetPrice(pl)?.brutto;
            }
        }

        private void tabCtrl_SelectedPageChanged(object sender, EventArgs e)
        {
            // A tab switch changes which picker SelectedPageEntityButton returns, so the fields
            // that depend on the picked entity are refreshed.
            ArticleCategoryHasChanged();
        }

        //
        //////////
        //
        // Item

        private void cbPriceLvl_Click(object sender, EventArgs e)
        {
            try
            {
                // Popup gives the chosen level or null. The ?? falls back to the current Tag, so a
                // cancelled popup keeps the previous level instead of clearing it. The crud panel
                // is hidden, so the popup only picks.
                var a = (EntityPopup<PriceLevels>.Popup(null, new RestaurantMgmtUC.PriceLevelsUC(), cbPriceLvl.Tag, crudButtonsPanelVisible: false) as PriceLevels
                        ?? (cbPriceLvl.Tag as PriceLevels));
                cbPriceLvl.SetEntity(a);
                // The info price depends on the level, so it is reloaded before the preview.
                ReloadInfoPrice();
                ReloadPreviewButton();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        private void btnPriceLvlClear_Click(object sender, EventArgs e)
        {
            try
            {
                // After the clear, the info price is looked up again with no level.
                cbPriceLvl.ClearEntity();
                ReloadInfoPrice();
                ReloadPreviewButton();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        private void bIsPriceLvl_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Unchecking only disables the picker and its clear button; the level stays in the
                // Tag, and ReloadInfoPrice ignores it while unchecked.
                cbPriceLvl.Enabled = bIsPriceLvl.Checked;
                btnPriceLvlClear.Enabled = bIsPriceLvl.Checked;
                ReloadInfoPrice();
                ReloadPreviewButton();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        /// <summary>
        /// Wired to CheckedChanged and EnabledChanged: the box is editable only while the override
        /// is both enabled and checked.
        /// </summary>
        private void bArticleOverridePrice_CheckedChanged(object sender, EventArgs e)
        {
            ReloadInfoPrice();
            ReloadPreviewButton();
        }

        private void bArticleOverrideQty_CheckedChanged(object sender, EventArgs e)
        {
            // The article quantity box, like the article price box, needs its override to be both
            // enabled and checked.
            tbArticleQty.Enabled = bArticleOverrideQty.Enabled && bArticleOverrideQty.Checked;
            ReloadPreviewButton();
        }

        private void tbArticlePriceBrutto_TextChanged(object sender, EventArgs e)
        {
            ReloadPreviewButton();
        }

        private void tbArticleQty_TextChanged(object sender, EventArgs e)
        {
            ReloadPreviewButton();
        }

        private void bOutOfStock_CheckedChanged(object sender, EventArgs e)
        {
            ReloadPreviewButton();
        }

        //
        //////////
        //
        // Item as modifier

        private void cbArticleModif_Click(object sender, EventArgs e)
        {
            try
            {
                // Same fallback as the price level: a cancelled popup keeps the current modifier
                // article. The refresh comes from TagChanged.
                var a = (EntityPopup<Articles>.Popup(null, new ArticlesMgmtUC.ArticlesUC(), cbArticleModif.Tag, crudButtonsPanelVisible: false) as Articles
                        ?? (cbArticleModif.Tag as Articles));
                cbArticleModif.SetEntity(a);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        private void btnArticleModifClear_Click(object sender, EventArgs e)
        {
            try
            {
                cbArticleModif.ClearEntity();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        /// <summary>
        /// SetEntity and ClearEntity raise TagChanged, so the pick and the clear refresh from here.
        /// </summary>
        private void cbArticleModif_TagChanged(object sender, EventArgs e)
        {
            ArticleCategoryHasChanged();
        }

        private void bModifOverridePrice_CheckedChanged(object sender, EventArgs e)
        {
            // The modifier boxes follow only the checked state, unlike the article boxes.
            tbModifPriceBrutto.Enabled = bModifOverridePrice.Checked;
            ReloadPreviewButton();
        }

        private void bModifOverrideQty_CheckedChanged(object sender, EventArgs e)
        {
            tbModifQty.Enabled = bModifOverrideQty.Checked;
            ReloadPreviewButton();
        }

        private void tbModifPriceBrutto_TextChanged(object sender, EventArgs e)
        {
            ReloadPreviewButton();
        }

        private void tbModifQty_TextChanged(object sender, EventArgs e)
        {
            ReloadPreviewButton();
        }

        private void bModifPrintReceipt_CheckStateChanged(object sender, EventArgs e)
        {
            ReloadPreviewButton();
        }

        private void bModifPrintKitchen_CheckStateChanged(object sender, EventArgs e)
        {
            ReloadPreviewButton();
        }

        //
        //////////
        //
        // Function

        /// <summary>
        /// Opens the predefined functions picker (MenuPredefinedForm) and puts the chosen function
        /// and its arguments into the function fields; a cancel (null Result) leaves them as they
        /// were.
        /// </summary>
        private void btnPredefinedFunctions_Click(object sender, EventArgs e)
        {
            var frm = new MenuPredefinedForm();
            GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
            // A cancelled picker leaves Result null, and the function fields keep their values.
            if (frm.Result != null)
            {
                // The function number is put in as its string form, so it matches the combo's
                // items as strings.
                cbFunctionNr.SelectedItem = frm.Result.FnNumber.ToString();
                tbFnArg1.Text = frm.Result.FnArg1;
                tbFnArg2.Text = frm.Result.FnArg2;
                tbFnArg3.Text = frm.Result.FnArg3;
                bFnYesNo.Checked = frm.Result.FnYesNo;
            }
        }

        //
        //////////
        //
        // Name, display group, active

        private void bOverrideText_CheckedChanged(object sender, EventArgs e)
        {
            ReloadButtonText();
            ReloadPreviewButton();
        }

        private void bDisplayGroup_CheckedChanged(object sender, EventArgs e)
        {
            // Only the picker's enabled state follows the checkbox; the preview is not refreshed
            // here.
            cbDisplayGroup.Enabled = bDisplayGroup.Checked;
        }

        private void bActive_CheckedChanged(object sender, EventArgs e)
        {
            ReloadPreviewButton();
        }

        //
        //////////
        //
        // Image

        private void bOverrideImage_CheckedChanged(object sender, EventArgs e)
        {
            ReloadButtonImage();
            ReloadPreviewButton();
        }

        private void pbImage_Click(object sender, EventArgs e)
        {
            try
            {
                // A cancelled popup keeps the current image entity through the ?? fallback.
                var img = (EntityPopup<Images>.Popup(null, new ArticlesMgmtUC.ImagesUC(), pbImage.Tag, crudButtonsPanelVisible: false) as Images
                        ?? (pbImage.Tag as Images));
                pbImage.Tag = img;
                // The box shows the small bitmap of the picked image, or nothing when no image is
                // held.
                pbImage.Image = img?.GetImageBitmapSmall() as Image;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        private void btnClearImage_Click(object sender, EventArgs e)
        {
            try
            {
                // The entity and the bitmap are cleared together, so the next popup opens with no
                // current image.
                pbImage.Tag = null;
                pbImage.Image = null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        private void pbImage_AfterImageChanged(object sender, EventArgs e)
        {
            ReloadPreviewButton();
        }

        //
        //////////
        //
        // Font styles & extra text

        private void cbtnFontStyleBold_Click(object sender, EventArgs e)
        {
            ReloadPreviewButton();
        }

        private void cbtnFontStyleItalic_Click(object sender, EventArgs e)
        {
            ReloadPreviewButton();
        }

        private void cbtnFontStyleUnderline_Click(object sender, EventArgs e)
        {
            ReloadPreviewButton();
        }

        private void cbtnExtraFontStyleBold_Click(object sender, EventArgs e)
        {
            ReloadPreviewButton();
        }

        private void cbtnExtraFontStyleItalic_Click(object sender, EventArgs e)
        {
            ReloadPreviewButton();
        }

        private void cbtnExtraFontStyleUnderline_Click(object sender, EventArgs e)
        {
            ReloadPreviewButton();
        }

        private void tbExtraFontSize_TextChanged(object sender, EventArgs e)
        {
            ReloadPreviewButton();
        }

        private void pbExtraFontColor_Click(object sender, EventArgs e)
        {
            try
            {
                // After OK, the colour is read back from GetColorDialog and becomes the swatch's
                // BackColor, which stores the chosen extra colour.
                if (CtrlHelper.GetColorDialog().ShowDialog(this) == DialogResult.OK)
                {
                    pbExtraFontColor.BackColor = CtrlHelper.GetColorDialog().Color;
                    ReloadPreviewButton();
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }

        private void btnClearExtraFontColor_Click(object sender, EventArgs e)
        {
            try
            {
                // Transparent marks that no extra text colour is chosen.
                pbExtraFontColor.BackColor = Color.Transparent;
                ReloadPreviewButton();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MenuItemForm));
            }
        }
    }
}
