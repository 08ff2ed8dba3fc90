/*
 * Edits a single menu button entry, and can also restyle several entries at once. The constructor
 * takes the passed MenuItems (or a new one) and copies it into the controls. It opens one tab
 * page, chosen by what the entry points at: a linked menu category, a free modifier, an article, a
 * label, a kitchen note, a surcharge, or else a plain function. It then fills the function,
 * display and style controls, using the button's initial fonts wherever a value is missing. On OK
 * the form validates, passes MenuItem to GetFields, sets IsSuccess and closes, so callers check
 * IsSuccess and then read the public MenuItem field.
 */
using Equin.ApplicationFramework;
using GUIs;
using GUIs.Common.All;
using GUIs.Keyboard;
using GUIs.Raw;
using ePOS.GUI.Controls.Menu;
using Krypton.Navigator;
using Krypton.Toolkit;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardUtilities;
using StandardPure;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.ButtonsMgmtUC
{
	internal partial class MenuItemForm : Form
	{
		/// <summary>
		/// Kept as the constructor's argument, or as a new instance when that argument is null, so
		/// a caller that passed null gets the created entry back through this field.
		/// </summary>
		public readonly MenuItems MenuItem;
		private readonly GlobalUserControl.FormMode Mode;
		private readonly MenuTab MenuTab;
		/// <summary>
		/// Stays false unless btnOK_Click gets past both validation and GetFields; cancelling,
		/// closing or an exception leaves it false.
		/// </summary>
		public bool IsSuccess;

		private FunctionButton btnPreview;
		private IContainer components;
		private ErrorProvider errorProvider;
		private TextBoxKB tbName;
		private KryptonPanel panelMain;
		private KryptonButton btnOK;
		private KryptonButton btnCancel;
		private KryptonPanel panelButtons;
		private EntityDropButton cbArticle;
		private KryptonButton btnArticleClear;
		private KryptonGroupBox gbCustomStyles;
		private PictureBox pbBackColor;
		private PictureBox pbBorderColor;
		private NumericTextBoxKB tbBorderWidth;
		private KryptonLabel kryptonLabel1;
		private KryptonCheckBox bOverrideText;
		private TableLayoutPanel tableLayoutPanel1;
		private KryptonLabel kryptonLabel2;
		private KryptonLabel kryptonLabel3;
		private KryptonLabel kryptonLabel4;
		private PictureBox pbFontColor;
		private KryptonLabel kryptonLabel5;
		private DecimalTextBoxKB tbFontSize;
		private KryptonLabel kryptonLabel7;
		private TextBoxKB tbExtraName;
		private TableLayoutPanel tableLayoutPanel2;
		private KryptonLabel kryptonLabel10;
		private PictureBox pbExtraFontColor;
		private KryptonLabel kryptonLabel11;
		private DecimalTextBoxKB tbExtraFontSize;
		private Panel panelPreview;
		private Panel panel1;
		private KryptonCheckButton cbtnExtraFontStyleUnderline;
		private KryptonCheckButton cbtnExtraFontStyleItalic;
		private KryptonCheckButton cbtnExtraFontStyleBold;
		private Panel panel2;
		private KryptonCheckButton cbtnFontStyleUnderline;
		private KryptonCheckButton cbtnFontStyleItalic;
		private KryptonCheckButton cbtnFontStyleBold;
		private KryptonCheckBox bCustomStyles;
		private KryptonGroupBox gbName;
		private KryptonComboBoxKB cbFunctionNr;
		private Label label5;
		private TextBoxKB tbFnArg3;
		private Label label4;
		private TextBoxKB tbFnArg2;
		private Label label3;
		private TextBoxKB tbFnArg1;
		private Label label2;
		private KryptonCheckBox bOverrideImage;
		private CurrencyTextBoxKB tbArticlePriceBrutto;
		private KryptonCheckBox bArticleOverridePrice;
		private KryptonButton btnPredefinedFunctions;
		private CheckBox bFnYesNo;
		private KryptonCheckBox bActive;
		private KryptonNavigator tabCtrl;
		private KryptonPage tpageItem;
		private KryptonPanel kryptonPanel2;
		private KryptonPage tpageCategory;
		private KryptonPanel kryptonPanel3;
		private EntityDropButton cbCategory;
		private KryptonButton btnCategoryClear;
		private KryptonPage tpageKitchenNote;
		private KryptonPanel kryptonPanel4;
		private KryptonPage tpageFunction;
		private KryptonPanel kryptonPanel5;
		private KryptonButton btnClearImage;
		private KryptonButton btnClearBackColor;
		private KryptonButton btnClearBorderColor;
		private KryptonButton btnClearFontColor;
		private KryptonButton btnClearExtraFontColor;
		private EntityDropButton cbKitchenNote;
		private KryptonButton btnKitchenNoteClear;
		private KryptonPanel panelImage;
		private FastPictureBox pbImage;
		private DecimalTextBoxKB tbArticleQty;
		private KryptonCheckBox bArticleOverrideQty;
		private TableLayoutPanel tableLayoutPanel4;
		private KryptonPage tpageItemAsModif;
		private KryptonPanel kryptonPanel6;
		private TableLayoutPanel tableLayoutPanel6;
		private TableLayoutPanel tableLayoutPanel7;
		private KryptonCheckBox bModifPrintReceipt;
		private KryptonCheckBox bModifPrintKitchen;
		private TableLayoutPanel tableLayoutPanel8;
		private KryptonCheckBox bModifPrintAddCost;
		private EntityDropButton cbArticleModif;
		private DecimalTextBoxKB tbModifQty;
		private KryptonButton btnArticleModifClear;
		private KryptonCheckBox bModifOverrideQty;
		private KryptonCheckBox bModifOverridePrice;
		private CurrencyTextBoxKB tbModifPriceBrutto;
		private TableLayoutPanel tableLayoutPanel5;
		private TableLayoutPanel tableLayoutPanel10;
		private TableLayoutPanel tableLayoutPanel3;
		private TableLayoutPanel tableLayoutPanel11;
		private TableLayoutPanel tableLayoutPanel9;
		private KryptonButton btnModifTempClear;
		private EntityDropButton cbModifTemp;
		private KryptonCheckBox bIsModifTemp;
		private KryptonPage tpageSurcharge;
		private KryptonPanel kryptonPanel1;
		private TableLayoutPanel tableLayoutPanel12;
		private KryptonButton btnSurchargeClear;
		private EntityDropButton cbSurcharge;
		private RadioButton rbScPercentage;
		private RadioButton rbScAmount;
		private Label lScValue;
		private Label lScValueSymbol;
		private DecimalTextBoxKB tbScValue;
		private Label lScMinValue;
		private Label lScMinValueSymbol;
		private DecimalTextBoxKB tbScMinValue;
		private Label lScMaxValue;
		private Label lScMaxValueSymbol;
		private DecimalTextBoxKB tbScMaxValue;
		private TableLayoutPanel tableLayoutPanel15;
		private TableLayoutPanel tableScValue;
		private TableLayoutPanel tableScMinMax;
		private TableLayoutPanel tableLayoutPanel13;
		private TableLayoutPanel tableScMode;
		private KryptonCheckBox bOutOfStock;
		private KryptonLabel kryptonLabel9;
		private KryptonLabel kryptonLabel8;
		private NumericTextBoxKB tbRowSpan;
		private NumericTextBoxKB tbColSpan;
		private TableLayoutPanel tableLayoutPanel14;
		private TableLayoutPanel tableRowColSpan;
		private TableLayoutPanel tableLayoutPanel16;
		private KryptonButton btnPriceLvlClear;
		private EntityDropButton cbPriceLvl;
		private KryptonCheckBox bIsPriceLvl;
		private TableLayoutPanel tableLayoutPanel17;
		private RadioButton rbLinkModeComboPopups;
		private RadioButton rbLinkModeGoTo;
		private RadioButton rbLinkModeEmbed;
		private KryptonLabel kryptonLabel12;
		private EntityDropButton cbDisplayGroup;
		private KryptonCheckBox bDisplayGroup;
		private KryptonPage tpageLabel;
		private KryptonPanel kryptonPanel7;
		private TableLayoutPanel tableLayoutPanel18;
		private KryptonButton btnLabelClear;
		private EntityDropButton cbLabel;

		/// <summary>
		/// menuItemsBulk only matters when it holds more than one entry; it switches the form to a
		/// styles-only bulk mode further down.
		/// </summary>
		public MenuItemForm(GlobalUserControl.FormMode mode, MenuTab menuTab, MenuItems menuItem, List<MenuItems>? menuItemsBulk = null)
		{
			InitializeComponent();
			cbFunctionNr.DataSource = Enum.GetNames(typeof(FnNumbers));
			Mode = mode;
			MenuTab = menuTab;
			MenuItem = menuItem;
			// Replacing null with a fresh entity means no later line needs a null check on
			// MenuItem itself.
			if (MenuItem == null)
			{
				MenuItem = new MenuItems();
			}
			// The title joins the mode and the entry name with a space, for example the mode
			// followed by the button's name.
			Text = string.Format("{0} {1}", Mode, MenuItem.name);
			//MenuItem bContent:
			tpageCategory.Visible = MenuItem.MenuType == Menus.MenuType.ItemsMiddle;
			bActive.Checked = MenuItem.isactive;
			// A linked category outranks the function number, so such an entry always opens the
			// category page, whatever fnnrEnum holds.
			if (MenuItem.linkmenucat != null)
			{
				tabCtrl.SelectedPage = tpageCategory;
				cbCategory.SetEntity(MenuItem.linkmenucat);
				// Embed is tested before combo popups, and GoTo is the fallback when neither flag
				// is set.
				if (MenuItem.IsLinkModeEmbed)
				{
					rbLinkModeEmbed.Checked = true;
				}
				else if (MenuItem.IsLinkModeComboPopups)
				{
					rbLinkModeComboPopups.Checked = true;
				}
				else
				{
					rbLinkModeGoTo.Checked = true;
				}
			}
			else
			{
				// Free-modifier entries get their own page, with print flags and optional price
				// and quantity overrides.
				if (MenuItem.fnnrEnum == FnNumbers.FreeModif_MenuItem_Buy_ID)
				{
					tabCtrl.SelectedPage = tpageItemAsModif;
					bModifPrintKitchen.CheckState = CtrlHelper.BoolN2CheckState(MenuItem.iskitchenprint);
					bModifPrintReceipt.CheckState = CtrlHelper.BoolN2CheckState(MenuItem.isprint);
					bModifPrintAddCost.Checked = MenuItem.isprintaddcost;
					// The override box is also checked when only isaddcost is set;
					// PriceOverrideBrutto is null then, so the box is ticked over an empty price
					// field.
					if (MenuItem.PriceOverrideBrutto != null || MenuItem.isaddcost)
					{
						bModifOverridePrice.Checked = true;
						tbModifPriceBrutto.Decimal = MenuItem.PriceOverrideBrutto;
					}
					if (MenuItem.qty != null)
					{
						bModifOverrideQty.Checked = true;
						tbModifQty.Decimal = MenuItem.qty;
					}
					cbArticleModif.SetEntity(MenuItem.article);
				}
				else
				{
					// && binds tighter than ||, so this branch covers an article entry with
					// Item_Buy_ID, or any new entry on an ItemsMiddle menu even if it has no
					// article yet.
					if (MenuItem.article != null && MenuItem.fnnrEnum == FnNumbers.Item_Buy_ID ||
						GlobalUserControl.IsFormModeNew(Mode) && MenuItem.MenuType == Menus.MenuType.ItemsMiddle)
					{
						tabCtrl.SelectedPage = tpageItem;
						if (MenuItem.PriceOverrideBrutto != null)
						{
							bArticleOverridePrice.Checked = true;
							tbArticlePriceBrutto.Decimal = MenuItem.PriceOverrideBrutto;
						}
						if (MenuItem.qty != null)
						{
							bArticleOverrideQty.Checked = true;
							tbArticleQty.Decimal = MenuItem.qty;
						}
						cbArticle.SetEntity(MenuItem.article);
						// isoutofstock can be null, and comparing it to true turns null into
						// unchecked.
						bOutOfStock.Checked = MenuItem.isoutofstock == true;
						cbPriceLvl.SetEntity(MenuItem.pricelvl);
						// The price-level checkbox is derived from whether a price level is set
						// rather than from a stored flag.
						bIsPriceLvl.Checked = MenuItem.pricelvl != null;
						cbModifTemp.SetEntity(MenuItem.modiftemplate);
						bIsModifTemp.Checked = MenuItem.ismodiftemp;
					}
					else
					{
						if (MenuItem.fnnrEnum == FnNumbers.Label_ID)
						{
							tabCtrl.SelectedPage = tpageLabel;
							cbLabel.SetEntity(MenuItem.article);
						}
						else
						{
							if (MenuItem.fnnrEnum == FnNumbers.Kitchen_Note_ID)
							{
								tabCtrl.SelectedPage = tpageKitchenNote;
								cbKitchenNote.SetEntity(MenuItem.article);
							}
							else
							{
								// Surcharges reuse fnarg1, fnarg2 and fnarg3 as text for the
								// value, minimum and maximum; the mode radio follows which of the
								// two function numbers is stored.
								if (MenuItem.fnnrEnum == FnNumbers.Surcharge_Amount || MenuItem.fnnrEnum == FnNumbers.Surcharge_Percentage)
								{
									tabCtrl.SelectedPage = tpageSurcharge;
									cbSurcharge.SetEntity(MenuItem.article);
									rbScAmount.Checked = MenuItem.fnnrEnum == FnNumbers.Surcharge_Amount;
									rbScPercentage.Checked = MenuItem.fnnrEnum == FnNumbers.Surcharge_Percentage;
									tbScValue.Decimal = MenuItem.fnarg1.TryParseNullAsInvariantDecimal();
									tbScMinValue.Decimal = MenuItem.fnarg2.TryParseNullAsInvariantDecimal();
									tbScMaxValue.Decimal = MenuItem.fnarg3.TryParseNullAsInvariantDecimal();
								}
								else
								{
									//MenuItem bFunction:
									tabCtrl.SelectedPage = tpageFunction;
									// This clears the flag on the entity itself, not on a control,
									// so bOverrideImage and bCustomStyles below come up checked
									// for every function entry.
									MenuItem.useentityimage = false;
								}
							}
						}
					}
				}
			}
			// The raw function fields are filled on every path, so the function page matches the
			// entity whichever page was selected.
			cbFunctionNr.SelectedItem = MenuItem.fnnrEnum.ToString();
			tbFnArg1.Text = MenuItem.fnarg1;
			tbFnArg2.Text = MenuItem.fnarg2;
			tbFnArg3.Text = MenuItem.fnarg3;
			bFnYesNo.Checked = MenuItem.fnyesorno;
			//MenuItem bDisplay:
			tbName.Text = MenuItem.DisplayName;
			// The two checkboxes invert the entity flags: checked means the button's own text or
			// image replaces the linked entity's.
			bOverrideText.Checked = !MenuItem.useentityname;
			// Custom styles start checked if any single style value is set, so a saved style is
			// never hidden behind an unchecked box.
			bCustomStyles.Checked = !MenuItem.useentityimage || !MenuItem.extraname.IsNOE() ||
				MenuItem.backcolor != null || MenuItem.bordercolor != null || MenuItem.borderwidth != null ||
				MenuItem.fontcolor != null || MenuItem.fontsize != null || MenuItem.fontstyle != null ||
				MenuItem.extrafontcolor != null || MenuItem.extrafontsize != null || MenuItem.extrafontstyle != null;
			//pic
			pbImage.Image = MenuItem.ImageBitmap as Image;
			// The Tag carries the image entity next to the bitmap, so the picture box holds both.
			pbImage.Tag = MenuItem.ImageEntity;
			bOverrideImage.Checked = !MenuItem.useentityimage;
			bDisplayGroup.Checked = MenuItem.displaygroup != null;
			cbDisplayGroup.SetEntity(MenuItem.displaygroup);
			//panel custom styles bckgnd
			if (MenuItem.backcolor != null)
			{
				// Colours are stored as ARGB integers; for example -16777216 (0xFF000000) gives
				// opaque black. A null value leaves the designer's colour in place.
				pbBackColor.BackColor = Color.FromArgb((int)MenuItem.backcolor);
			}
			if (MenuItem.bordercolor != null)
			{
				pbBorderColor.BackColor = Color.FromArgb((int)MenuItem.bordercolor);
			}
			// A stored border width of -1 is shown as an empty field rather than as -1.
			tbBorderWidth.Decimal = MenuItem.borderwidth == -1 ? null : MenuItem.borderwidth;
			if (MenuItem.fontcolor != null)
			{
				pbFontColor.BackColor = Color.FromArgb((int)MenuItem.fontcolor);
			}
			// A missing size falls back to the button's initial font size, so this field is never
			// blank when the form opens.
			tbFontSize.Decimal = MenuItem.fontsize ?? (decimal)FastKryptonButton.InitFont.Size;
			var fs = MenuItem.fontstyle == null ? FastKryptonButton.InitFont.Style : (FontStyle)MenuItem.fontstyle;
			// FontStyle is a flag set, and each button tests one bit; for example Bold|Italic
			// (value 3) checks Bold and Italic and leaves Underline off.
			cbtnFontStyleBold.Checked = (fs & FontStyle.Bold) == FontStyle.Bold;
			cbtnFontStyleItalic.Checked = (fs & FontStyle.Italic) == FontStyle.Italic;
			cbtnFontStyleUnderline.Checked = (fs & FontStyle.Underline) == FontStyle.Underline;
			//panel custom styles extra
			tbExtraName.Text = MenuItem.extraname;
			if (MenuItem.extrafontcolor != null)
			{
				pbExtraFontColor.BackColor = Color.FromArgb((int)MenuItem.extrafontcolor);
			}
			// Extra text uses the same fallback and bit split, but with InitExtraFont instead of
			// InitFont.
			tbExtraFontSize.Decimal = MenuItem.extrafontsize ?? (decimal)FastKryptonButton.InitExtraFont.Size;
			var fs_e = MenuItem.extrafontstyle == null ? FastKryptonButton.InitExtraFont.Style : (FontStyle)MenuItem.extrafontstyle;
			cbtnExtraFontStyleBold.Checked = (fs_e & FontStyle.Bold) == FontStyle.Bold;
			cbtnExtraFontStyleItalic.Checked = (fs_e & FontStyle.Italic) == FontStyle.Italic;
			cbtnExtraFontStyleUnderline.Checked = (fs_e & FontStyle.Underline) == FontStyle.Underline;
			//dbo.MenuItems Row/ColSpan
			tableRowColSpan.Visible = DbVars.user.IsSuperUser || DbVars.CurrentLevel > 10;
			tbColSpan.Decimal = MenuItem.colspan;
			tbRowSpan.Decimal = MenuItem.rowspan;
			// With several entries, the per-entry name and content tabs are hidden and custom
			// styles are forced on, so only the shared styling stays editable.
			if (menuItemsBulk.IsNotNOE() && menuItemsBulk.Count > 1)
			{
				gbName.Visible = false;
				tabCtrl.Visible = false;
				bCustomStyles.Checked = true;
			}
			// Called last so it works on controls that are already fully filled.
			ArticleCategoryHasChanged();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				// A failed validation returns without closing, so the user can correct the input
				// with IsSuccess still false.
				if (!ValidateFields())
				{
					return;
				}
				GetFields(MenuItem);
				// Only a new entry saves its font sizes as application defaults; editing an
				// existing entry leaves those defaults alone.
				if (GlobalUserControl.IsFormModeNew(Mode))
				{
					AppSetts.MenuItemDefaultFontSize = MenuItem.fontsize;
					AppSetts.MenuItemDefaultExtraFontSize = MenuItem.extrafontsize;
				}
				IsSuccess = true;
				Close();
			}
			catch (Exception ex)
			{
				// Any exception, from GetFields for example, is passed to the Ex handler, and the
				// form stays open.
				ex.Ex(typeof(MenuItemForm), false, false);
			}
		}
	}
}
