/*
 * Back-office panel of coloured buttons, each of which builds a new settings popup and hands it,
 * with the clicked button, to SettingsForm.ShowPopup. The static helpers share one table layout.
 * Row 0 holds captions. Each later row is one receipt line: a text box in column 0, align and
 * style combos in columns 1 and 2, bold, italic and underline checkboxes in columns 3 to 5, and
 * optional visible and red checkboxes in columns 6 and 7. SaveHeadersFooters turns those rows into
 * a ReceiptHeaderLine list stored as XML under a setting key, and LoadHeadersFooters reads the
 * cached XML back into the rows. AddRemoveHeaderFooter appends or drops the last row, and Load
 * uses it to rebuild the table. Activate and Reload differ only in the forceReload flag they pass
 * on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ePOS.GUI.Controls.Settings;
using ePOS.Properties;
using GUIs;
using GUIs.Common.All;
using GUIs.Keyboard;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.EntitiesExt;
using StandardPure;
using StandardUtilities;

namespace ePOS.GUI.AdminPanels.SettingsMgmtUC
{
    /// <summary>
    /// Back-office panel of buttons that each open one settings popup. The static helpers edit
    /// receipt header and footer lines held in a TableLayoutPanel.
    /// </summary>
    internal class StoreSettingsUC : VS.VSStoreSettingsUC
    {
        public StoreSettingsUC()
        {
            InitializeComponent();

            // Text is set after InitializeComponent, so this title replaces any title the designer
            // resources applied to the control.
            Text = "Store Settings";
        }

        /// <summary>
        /// Key of the security-profile setting that governs access to this panel.
        /// </summary>
        public override string SecProfileAppSettsName => "secpro_bo_storesettings";

        /// <summary>
        /// The first showing uses cached settings (forceReload false). Reload forces a full
        /// refresh.
        /// </summary>
        public override bool Activate()
        {
            return TemplateBeginReloadEnd(false);
        }

        public override bool Reload()
        {
            return TemplateBeginReloadEnd(true);
        }

        /// <summary>
        /// When forced, no version id is passed to the cache reload. Otherwise the last remote
        /// version id is refreshed first and handed in, so the cache reloads only what changed.
        /// </summary>
        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // The cache reload runs before the base call, so anything the base reload reads
            // through AppSetts already sees the refreshed values.
            AppSetts.ReloadCache(null, forceReload ? null : AppSetts.RefreshLastRemoteVid(null), true);
            return base.TemplateReloadMainlist(forceReload);
        }

        /// <summary>
        /// Returns true as soon as any line's text contains the {CN} token. Row 0 is the caption
        /// row and is skipped. Rows without a TextBox in column 0 are ignored. An empty table
        /// returns false.
        /// </summary>
        public static bool ValidateHeaders(TableLayoutPanel tableCtrl)
        {
            for (var indRow = 1; indRow < tableCtrl.RowCount; indRow++)
            {
                // The as cast yields null for an empty cell or a control of another type, and such
                // rows are then passed over.
                var textBox = tableCtrl.GetControlFromPosition(0, indRow) as TextBox;
                // Contains here is ordinal and case-sensitive, so a lower-case {cn} does not count
                // as the token.
                if (textBox != null && !textBox.Text.IsNOE() && textBox.Text.Contains("{CN}"))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Writes each line row as a ReceiptHeaderLine, serialises the list to XML and stores it
        /// under appsettName. Row order becomes list order. Any exception is logged and swallowed,
        /// so the setting is then left unchanged.
        /// </summary>
        public static void SaveHeadersFooters(DbScope dbScope, string appsettName, TableLayoutPanel tableCtrl, bool takeTagAsText)
        {
            try
            {
                // List order follows row order. For example, rows 1 to 3 become entries 0 to 2,
                // and Load maps them back the same way.
                var list = new List<ReceiptHeaderLine>();

                // Start at row 1 because row 0 holds the column captions, not a line.
                for (var indRow = 1; indRow < tableCtrl.RowCount; indRow++)
                {
                    // Columns are read by fixed position, the same positions AddRemoveHeaderFooter
                    // fills and LoadHeadersFooters reads, so the three methods must change
                    // together.
                    var textBox = tableCtrl.GetControlFromPosition(0, indRow) as TextBox;
                    var align = tableCtrl.GetControlFromPosition(1, indRow) as ComboBox;
                    var style = tableCtrl.GetControlFromPosition(2, indRow) as ComboBox;
                    var bold = tableCtrl.GetControlFromPosition(3, indRow) as CheckBox;
                    var italic = tableCtrl.GetControlFromPosition(4, indRow) as CheckBox;
                    var underline = tableCtrl.GetControlFromPosition(5, indRow) as CheckBox;

                    // The visible and red columns are optional. A table with 6 columns saves every
                    // line as visible and not red.
                    var visible = tableCtrl.ColumnCount >= 7 ? tableCtrl.GetControlFromPosition(6, indRow) as CheckBox : null;
                    var red = tableCtrl.ColumnCount >= 8 ? tableCtrl.GetControlFromPosition(7, indRow) as CheckBox : null;

                    // A row missing any of the six required controls is skipped rather than saved
                    // as blank.
                    if (textBox != null && align != null && style != null && bold != null && italic != null && underline != null)
                    {
                        // In tag mode the Tag, not the typed text, becomes the stored text,
                        // because Load in tag mode matches rows by that Tag. A row whose TextBox
                        // has no Tag throws at ToString and the whole save is abandoned in the
                        // catch. SelectedIndex is stored as is, so an unselected combo saves -1.
                        list.Add(new ReceiptHeaderLine
                        {
                            text = takeTagAsText ? textBox.Tag.ToString() : textBox.Text,
                            align = align.SelectedIndex,
                            style = style.SelectedIndex,
                            bold = bold.Checked,
                            italic = italic.Checked,
                            underline = underline.Checked,
                            visible = visible == null || visible.Checked,
                            red = red != null && red.Checked
                        });
                    }
                }

                // All lines go into one XML string written by a single SetStr call, so the setting
                // holds either the full new list or the previous value.
                var val = XmlHelper.SerializeToXml(list);
                AppSetts.SetStr(dbScope, appsettName, val);
            }
            catch (Exception exc)
            {
                exc.Ex(typeof(StoreSettingsUC));
            }
        }

        /// <summary>
        /// Fills the table from the stored XML. With the flag false, the rows are rebuilt to match
        /// the stored list. With it true, the existing rows are kept and each one is matched by the
        /// text in its TextBox Tag. Layout is suspended for the whole rebuild and always resumed in
        /// finally, even when an exception is logged.
        /// </summary>
        public static void LoadHeadersFooters(string appsettName, TableLayoutPanel tableCtrl, bool takeTagAsText_noRowsClear)
        {
            try
            {
                // Suspension is the first step in the try, so the ResumeLayout in finally pairs
                // with it on every exit path.
                tableCtrl.SuspendLayout(true);

                // The value comes from the settings cache rather than a fresh read, so it reflects
                // the last cache reload, such as the one in TemplateReloadMainlist.
                var val = AppSetts.GetCachedStr(appsettName);
                // The rest of the method treats a null list as no stored lines. In rebuild mode
                // that leaves only the caption row, and in tag mode every row falls back to
                // defaults.
                var list = XmlHelper.DeserializeFromXml<List<ReceiptHeaderLine>>(val);

                // ToDictionary throws on two lines with the same text. The exception is caught
                // below, so then no row is filled. A null list leaves dicHeader null.
                var dicHeader = takeTagAsText_noRowsClear ? list?.ToDictionary(x => x.text, x => x) : null;

                if (!takeTagAsText_noRowsClear)
                {
                    #region clear table

                    // The caption controls in row 0 are detached first so that
                    // ControlsClearAndDispose does not dispose them. They are put back at row 0
                    // once the table has been emptied.
                    var widgetReference = new Control[tableCtrl.ColumnCount];

                    for (var indCol = 0; indCol < tableCtrl.ColumnCount; indCol++)
                    {
                        var control = tableCtrl.GetControlFromPosition(indCol, 0);
                        if (control != null)
                        {
                            widgetReference[indCol] = control;
                            tableCtrl.Controls.Remove(control);
                        }
                    }

                    GUIs.CtrlHelper.ControlsClearAndDispose(tableCtrl);

                    tableCtrl.RowStyles.Clear();
                    // RowCount is set to 0 and then to 1 so that exactly one row with one AutoSize
                    // style remains, leaving RowStyles in step with the rows.
                    tableCtrl.RowCount = 0;

                    tableCtrl.RowCount = 1;
                    tableCtrl.RowStyles.Add(new RowStyle(SizeType.AutoSize));

                    for (var indCol = 0; indCol < tableCtrl.ColumnCount; indCol++)
                    {
                        var control = widgetReference[indCol];
                        if (control != null)
                        {
                            tableCtrl.Controls.Add(control, indCol, 0);
                        }
                    }

                    #endregion

                    // One empty row is added per stored line. For example, 3 stored lines give
                    // RowCount 4, with rows 1 to 3 holding lines 0 to 2.
                    if (list != null)
                    {
                        for (var i = 0; i < list.Count; i++)
                        {
                            // Rows added here carry only the first six columns. The visible and
                            // red checkboxes are therefore not created and stay null in the fill
                            // loop below.
                            AddRemoveHeaderFooter(tableCtrl, true);
                        }
                    }
                }

                // Both modes share this fill loop. Rows missing any of the six core controls are
                // left untouched, which matches how Save skips them.
                for (var indRow = 1; indRow < tableCtrl.RowCount; indRow++)
                {
                    var textBox = tableCtrl.GetControlFromPosition(0, indRow) as TextBox;
                    var align = tableCtrl.GetControlFromPosition(1, indRow) as ComboBox;
                    var style = tableCtrl.GetControlFromPosition(2, indRow) as ComboBox;
                    var bold = tableCtrl.GetControlFromPosition(3, indRow) as CheckBox;
                    var italic = tableCtrl.GetControlFromPosition(4, indRow) as CheckBox;
                    var underline = tableCtrl.GetControlFromPosition(5, indRow) as CheckBox;

                    var visible = tableCtrl.ColumnCount >= 7 ? tableCtrl.GetControlFromPosition(6, indRow) as CheckBox : null;
                    var red = tableCtrl.ColumnCount >= 8 ? tableCtrl.GetControlFromPosition(7, indRow) as CheckBox : null;

                    if (textBox != null && align != null && style != null && bold != null && italic != null && underline != null)
                    {
                        // In tag mode the TextBox text is never written, so each row keeps its own
                        // text and only its formatting is loaded from the stored list.
                        if (takeTagAsText_noRowsClear)
                        {
                            // A row whose key has no stored entry gets rhl null and so falls back
                            // to align 0, style 0 and every box unchecked.
                            var rhl = ReceiptHeaderLine.Get(textBox.Tag.ToString(), dicHeader);

                            // Setting SelectedIndex outside the combo's item range throws. The
                            // catch then logs the error and the remaining rows stay unfilled,
                            // although layout still resumes.
                            align.SelectedIndex = rhl?.align ?? 0;
                            style.SelectedIndex = rhl?.style ?? 0;
                            bold.Checked = rhl != null && rhl.bold;
                            italic.Checked = rhl != null && rhl.italic;
                            underline.Checked = rhl != null && rhl.underline;
                            if (visible != null)
                                visible.Checked = rhl != null && rhl.visible;
                            if (red != null)
                                red.Checked = rhl != null && rhl.red;
                        }
                        else
                        {
                            // Row indRow maps to list entry indRow - 1. Rows beyond the list, or
                            // every row when nothing is stored, are reset to empty text and
                            // defaults.
                            var rhl = (list != null && indRow - 1 < list.Count) ? list[indRow - 1] : null;

                            // A null rhl sets Text to null, which a TextBox shows as an empty
                            // string.
                            textBox.Text = rhl?.text;
                            align.SelectedIndex = rhl?.align ?? 0;
                            style.SelectedIndex = rhl?.style ?? 0;
                            bold.Checked = rhl != null && rhl.bold;
                            italic.Checked = rhl != null && rhl.italic;
                            underline.Checked = rhl != null && rhl.underline;
                            // A missing entry unchecks visible here, while Save treats an absent
                            // visible column as visible. A row that has the column but no stored
                            // line therefore loads as hidden.
                            if (visible != null)
                                visible.Checked = rhl != null && rhl.visible;
                            if (red != null)
                                red.Checked = rhl != null && rhl.red;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                exc.Ex(typeof(StoreSettingsUC));
            }
            finally
            {
                tableCtrl.ResumeLayout(true, true);
            }
        }

        /// <summary>
        /// Adds one blank line row at the bottom or removes the last row. Only the six core columns
        /// are created. Exceptions are logged and swallowed.
        /// </summary>
        public static void AddRemoveHeaderFooter(TableLayoutPanel tableCtrl, bool isAddLine)
        {
            try
            {
                // True appends a blank row at the bottom. False drops the last row, whatever it
                // holds.
                if (isAddLine)
                {
                    // The post-increment returns the old count, which is the new row's index. For
                    // example, RowCount 3 puts the new row at index 2 and makes the count 4.
                    var indRow = tableCtrl.RowCount++;
                    // One RowStyle is added per row, because the removal branch drops the style at
                    // the same index.
                    tableCtrl.RowStyles.Add(new RowStyle(SizeType.AutoSize));

                    // Save and Load find these cells through as TextBox and as ComboBox casts, so
                    // a cell type not derived from those would make the whole row be skipped. No
                    // Tag is set, so rows built here suit the modes that read Text rather than
                    // Tag.
                    var txt = new TextBoxKB
                    {
                        Font = new Font("Lucida Console", 8.25f),
                        Anchor = AnchorStyles.Left | AnchorStyles.Right
                    };

                    var align = new ComboBoxKB
                    {
                        Font = new Font("Segoe UI", 8.25f),
                        Anchor = AnchorStyles.Left | AnchorStyles.Right,
                        DropDownStyle = ComboBoxStyle.DropDownList,
                    };
                    align.SetEnums<LAlign>();
                    // Both combos start at their first enum entry, matching the index 0 that Load
                    // uses for a missing line.
                    align.SelectedValue = 0;

                    var style = new ComboBoxKB
                    {
                        Font = new Font("Segoe UI", 8.25f),
                        Anchor = AnchorStyles.Left | AnchorStyles.Right,
                        DropDownStyle = ComboBoxStyle.DropDownList,
                    };
                    style.SetEnums<LFontSize>();
                    style.SelectedValue = 0;

                    // Anchor None centres each checkbox in its TableLayoutPanel cell, and AutoSize
                    // keeps the cell no wider than the box.
                    var bold = new CheckBox
                    {
                        Font = new Font("Segoe UI", 8.25f),
                        Anchor = AnchorStyles.None,
                        AutoSize = true
                    };
                    var italic = new CheckBox
                    {
                        Font = new Font("Segoe UI", 8.25f),
                        Anchor = AnchorStyles.None,
                        AutoSize = true
                    };
                    var underline = new CheckBox
                    {
                        Font = new Font("Segoe UI", 8.25f),
                        Anchor = AnchorStyles.None,
                        AutoSize = true
                    };

                    // Controls go into row indRow, the index captured before RowCount was raised.
                    // Only columns 0 to 5 are filled, which leaves 6 and 7 empty on wider tables.
                    tableCtrl.Controls.Add(txt, 0, indRow);
                    tableCtrl.Controls.Add(align, 1, indRow);
                    tableCtrl.Controls.Add(style, 2, indRow);
                    tableCtrl.Controls.Add(bold, 3, indRow);
                    tableCtrl.Controls.Add(italic, 4, indRow);
                    tableCtrl.Controls.Add(underline, 5, indRow);
                }
                else
                {
                    // Removal always takes the last row. Its controls are disposed before its
                    // style and the row count are dropped.
                    var indRow = tableCtrl.RowCount - 1;

                    // Keep at least one line row before calling removal. With RowCount 1, indRow
                    // is 0 and the caption row itself is disposed. With RowCount 0, indRow is -1,
                    // RowStyles.RemoveAt throws, and the catch logs it.
                    for (var indCol = 0; indCol < tableCtrl.ColumnCount; indCol++)
                    {
                        var control = tableCtrl.GetControlFromPosition(indCol, indRow);
                        if (control != null)
                        {
                            tableCtrl.ControlsRemoveAndDispose(control);
                        }
                    }
                    // RemoveAt uses the row index, so RowStyles must hold exactly one style per
                    // row. The add branch and Load's reset both keep it that way.
                    tableCtrl.RowStyles.RemoveAt(indRow);
                    tableCtrl.RowCount--;
                }
            }
            catch (Exception exc)
            {
                exc.Ex(typeof(StoreSettingsUC));
            }
        }

        /// <summary>
        /// Each handler builds a new popup instance on every click and passes the clicked button as
        /// sender to ShowPopup, so no popup state carries over between clicks.
        /// </summary>
        private void btnGuestCheckOptions_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new Sett_GuestCheckOptions(), sender);

        /// <summary>
        /// Guest check and sales receipt share the same header, middle and footer editors. Only the
        /// setting key passed in tells them apart, so the keys must match what the printing code
        /// reads.
        /// </summary>
        private void btnGuestCheckHeader_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new Sett_SalesReceiptHeader("guestcheck_header"), sender);

        /// <summary>
        /// The middle editor receives the guest check totals key. It is the same editor class the
        /// sales receipt uses with its own key.
        /// </summary>
        private void btnGuestCheckMiddle_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new Sett_SalesReceiptMiddle("guestcheck_totals"), sender);

        private void btnGuestCheckFooter_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new Sett_SalesReceiptFooter("guestcheck_footer"), sender);


        private void btnSalesReceiptOptions_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new Sett_SalesReceiptOptions(), sender);

        /// <summary>
        /// The sales receipt uses the same three editor classes as the guest check. Only the
        /// salesreceipt_ keys differ.
        /// </summary>
        private void btnSalesReceiptHeader_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new Sett_SalesReceiptHeader("salesreceipt_header"), sender);

        private void btnSalesReceiptMiddle_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new Sett_SalesReceiptMiddle("salesreceipt_totals"), sender);

        private void btnSalesReceiptFooter_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new Sett_SalesReceiptFooter("salesreceipt_footer"), sender);


        private void btnKitchenSlipOptions_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new Sett_KitchenSlipOptions(), sender);

        /// <summary>
        /// The kitchen slip header and footer editors take no key, unlike the receipt editors
        /// above, so their settings are chosen inside those classes.
        /// </summary>
        private void btnKitchenSlipHeader_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new Sett_KitchenSlipHeader(), sender);

        private void btnKitchenSlipMiddle_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new SupportMgmtUC.Sett_KitchenSlipMiddle(), sender);

        private void btnKitchenSlipFooter_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new Sett_KitchenSlipFooter(), sender);


        /// <summary>
        /// This popup is opened from one button and covers options for all receipts, separate from
        /// the per-receipt option popups above and below.
        /// </summary>
        private void btnAllReceiptOptions_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new Sett_AllSlipOptions(), sender);


        /// <summary>
        /// From here the handlers open the general store settings popups, each with no argument.
        /// </summary>
        private void btnEod_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new SupportMgmtUC.Sett_Eod(), sender);

        private void btnDrawerCashup_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new SupportMgmtUC.Sett_Cashup(), sender);

        private void btnRestaurantScreen_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new SupportMgmtUC.Sett_RestaurantScreen(), sender);

        private void btnOrderScreen_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new SupportMgmtUC.Sett_OrderScreen(), sender);

        private void btnSettlementScreen_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new SupportMgmtUC.Sett_SettlementScreen(), sender);

        private void btnBackOfficeScreen_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new SupportMgmtUC.Sett_BackOfficeScreen(), sender);

        private void btnCommission_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new SupportMgmtUC.Sett_Commission(), sender);

        private void btnAuditTrail_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new SupportMgmtUC.Sett_AuditTrail(), sender);

        private void btnSecondaryDisplay_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new SupportMgmtUC.Sett_SecondaryDisplay(), sender);

        private void btnLineDisplay_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new SupportMgmtUC.Sett_LineDisplay(), sender);

        private void btnKeyboard_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new SupportMgmtUC.Sett_Keyboard(), sender);


        private void btnCustomBarcode_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new SupportMgmtUC.Sett_CustomBarcode(), sender);

        private void btnOrderStateOptions_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new SupportMgmtUC.Sett_OrderStateOptions(), sender);

        /// <summary>
        /// The three web and payment popups are built from classes in this class's own imports
        /// rather than through SupportMgmtUC.
        /// </summary>
        private void btnUberEatsMenu_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new Sett_UberEats_Menu(), sender);

        private void btnGloriaFoodMenu_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new Sett_GloriaFood_Menu(), sender);

        private void btnSnapScan_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new Sett_SnapScan_Payments(), sender);


        /// <summary>
        /// This handler opens the other-slips popup, which the designer places after the kitchen
        /// slip group.
        /// </summary>
        private void btnOtherSlipOptions_Click(object sender, EventArgs e) => SettingsForm.ShowPopup(new Sett_OtherSlipOptions(), sender);

        #region InitializeComponent
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The ErrorProvider was created with this container, so disposing components disposes
            // it. The buttons and panels go through the base call, which disposes child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Every button goes into one flow panel in the order added. Flow breaks follow the
        /// all-receipts, guest check footer, sales receipt footer and kitchen slip footer buttons,
        /// so each receipt group starts its own row. functionButton5 gets no Click handler here and
        /// is configured through FunctionNumber and CheckPermission instead. btnOtherSlipOptions
        /// reads its texts from resource keys under another name.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StoreSettingsUC));
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            this.flowLayoutPanel1 = new GUIs.Raw.FixFlowLayoutPanel();
            this.btnEod = new GUIs.Raw.FastKryptonButton();
            this.btnDrawerCashup = new GUIs.Raw.FastKryptonButton();
            this.btnRestaurantScreen = new GUIs.Raw.FastKryptonButton();
            this.btnOrderScreen = new GUIs.Raw.FastKryptonButton();
            this.btnSettlementScreen = new GUIs.Raw.FastKryptonButton();
            this.btnBackOfficeScreen = new GUIs.Raw.FastKryptonButton();
            this.btnAuditTrail = new GUIs.Raw.FastKryptonButton();
            this.btnCommission = new GUIs.Raw.FastKryptonButton();
            this.functionButton5 = new GUIs.Common.All.FunctionButton();
            this.btnOrderStateOptions = new GUIs.Raw.FastKryptonButton();
            this.btnUberEatsMenu = new GUIs.Raw.FastKryptonButton();
            this.btnGloriaFoodMenu = new GUIs.Raw.FastKryptonButton();
            this.btnSnapScan = new GUIs.Raw.FastKryptonButton();
            this.btnCustomBarcode = new GUIs.Raw.FastKryptonButton();
            this.btnLineDisplay = new GUIs.Raw.FastKryptonButton();
            this.btnSecondaryDisplay = new GUIs.Raw.FastKryptonButton();
            this.btnKeyboard = new GUIs.Raw.FastKryptonButton();
            this.btnAllReceiptOptions = new GUIs.Raw.FastKryptonButton();
            this.btnGuestCheckOptions = new GUIs.Raw.FastKryptonButton();
            this.btnGuestCheckHeader = new GUIs.Raw.FastKryptonButton();
            this.btnGuestCheckMiddle = new GUIs.Raw.FastKryptonButton();
            this.btnGuestCheckFooter = new GUIs.Raw.FastKryptonButton();
            this.btnSalesReceiptOptions = new GUIs.Raw.FastKryptonButton();
            this.btnSalesReceiptHeader = new GUIs.Raw.FastKryptonButton();
            this.btnSalesReceiptMiddle = new GUIs.Raw.FastKryptonButton();
            this.btnSalesReceiptFooter = new GUIs.Raw.FastKryptonButton();
            this.btnKitchenSlipOptions = new GUIs.Raw.FastKryptonButton();
            this.btnKitchenSlipHeader = new GUIs.Raw.FastKryptonButton();
            this.btnKitchenSlipMiddle = new GUIs.Raw.FastKryptonButton();
            this.btnKitchenSlipFooter = new GUIs.Raw.FastKryptonButton();
            this.btnOtherSlipOptions = new GUIs.Raw.FastKryptonButton();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();

            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;

            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.flowLayoutPanel1);
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";

            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.btnEod);
            this.flowLayoutPanel1.Controls.Add(this.btnDrawerCashup);
            this.flowLayoutPanel1.Controls.Add(this.btnRestaurantScreen);
            this.flowLayoutPanel1.Controls.Add(this.btnOrderScreen);
            this.flowLayoutPanel1.Controls.Add(this.btnSettlementScreen);
            this.flowLayoutPanel1.Controls.Add(this.btnBackOfficeScreen);
            this.flowLayoutPanel1.Controls.Add(this.btnAuditTrail);
            this.flowLayoutPanel1.Controls.Add(this.btnCommission);
            this.flowLayoutPanel1.Controls.Add(this.functionButton5);
            this.flowLayoutPanel1.Controls.Add(this.btnOrderStateOptions);
            this.flowLayoutPanel1.Controls.Add(this.btnUberEatsMenu);
            this.flowLayoutPanel1.Controls.Add(this.btnGloriaFoodMenu);
            this.flowLayoutPanel1.Controls.Add(this.btnSnapScan);
            this.flowLayoutPanel1.Controls.Add(this.btnCustomBarcode);
            this.flowLayoutPanel1.Controls.Add(this.btnLineDisplay);
            this.flowLayoutPanel1.Controls.Add(this.btnSecondaryDisplay);
            this.flowLayoutPanel1.Controls.Add(this.btnKeyboard);
            this.flowLayoutPanel1.Controls.Add(this.btnAllReceiptOptions);
            this.flowLayoutPanel1.Controls.Add(this.btnGuestCheckOptions);
            this.flowLayoutPanel1.Controls.Add(this.btnGuestCheckHeader);
            this.flowLayoutPanel1.Controls.Add(this.btnGuestCheckMiddle);
            this.flowLayoutPanel1.Controls.Add(this.btnGuestCheckFooter);
            this.flowLayoutPanel1.Controls.Add(this.btnSalesReceiptOptions);
            this.flowLayoutPanel1.Controls.Add(this.btnSalesReceiptHeader);
            this.flowLayoutPanel1.Controls.Add(this.btnSalesReceiptMiddle);
            this.flowLayoutPanel1.Controls.Add(this.btnSalesReceiptFooter);
            this.flowLayoutPanel1.Controls.Add(this.btnKitchenSlipOptions);
            this.flowLayoutPanel1.Controls.Add(this.btnKitchenSlipHeader);
            this.flowLayoutPanel1.Controls.Add(this.btnKitchenSlipMiddle);
            this.flowLayoutPanel1.Controls.Add(this.btnKitchenSlipFooter);
            this.flowLayoutPanel1.Controls.Add(this.btnOtherSlipOptions);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";

            // 
            // btnEod
            // 
            this.btnEod.BgColor = System.Drawing.Color.DarkBlue;
            this.btnEod.EditMode = false;
            resources.ApplyResources(this.btnEod, "btnEod");
            this.btnEod.Name = "btnEod";
            this.btnEod.OriginalBackImage = null;
            this.btnEod.OriginalExtraText = "";
            this.btnEod.OriginalImage = global::ePOS.Properties.Resources.right_white32;
            this.btnEod.OriginalText = "End Of Day";
            this.btnEod.OverrideDefault.Back.Color1 = System.Drawing.Color.DarkBlue;
            this.btnEod.OverrideDefault.Back.Color2 = System.Drawing.Color.DarkBlue;
            this.btnEod.ReloadTextAndImageOnSizeChanged = true;
            this.btnEod.StateCommon.Back.Color1 = System.Drawing.Color.DarkBlue;
            this.btnEod.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnEod.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnEod.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnEod.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnEod.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnEod.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnEod.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnEod.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnEod.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnEod.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(125)))));
            this.btnEod.TextWrapping = true;
            this.btnEod.Values.Image = global::ePOS.Properties.Resources.right_white32;
            this.btnEod.Values.Text = resources.GetString("btnEod.Values.Text");
            this.btnEod.Click += new System.EventHandler(this.btnEod_Click);

            // 
            // btnDrawerCashup
            // 
            this.btnDrawerCashup.BgColor = System.Drawing.Color.DarkOrchid;
            this.btnDrawerCashup.EditMode = false;
            resources.ApplyResources(this.btnDrawerCashup, "btnDrawerCashup");
            this.btnDrawerCashup.Name = "btnDrawerCashup";
            this.btnDrawerCashup.OriginalBackImage = null;
            this.btnDrawerCashup.OriginalExtraText = "";
            this.btnDrawerCashup.OriginalImage = global::ePOS.Properties.Resources.currencies_white32;
            this.btnDrawerCashup.OriginalText = "Drawer Cashup";
            this.btnDrawerCashup.OverrideDefault.Back.Color1 = System.Drawing.Color.DarkOrchid;
            this.btnDrawerCashup.OverrideDefault.Back.Color2 = System.Drawing.Color.DarkOrchid;
            this.btnDrawerCashup.ReloadTextAndImageOnSizeChanged = true;
            this.btnDrawerCashup.StateCommon.Back.Color1 = System.Drawing.Color.DarkOrchid;
            this.btnDrawerCashup.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnDrawerCashup.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnDrawerCashup.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnDrawerCashup.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnDrawerCashup.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnDrawerCashup.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnDrawerCashup.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnDrawerCashup.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnDrawerCashup.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnDrawerCashup.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(45)))), ((int)(((byte)(183)))));
            this.btnDrawerCashup.TextWrapping = true;
            this.btnDrawerCashup.Values.Image = global::ePOS.Properties.Resources.currencies_white32;
            this.btnDrawerCashup.Values.Text = resources.GetString("btnDrawerCashup.Values.Text");
            this.btnDrawerCashup.Click += new System.EventHandler(this.btnDrawerCashup_Click);

            // 
            // btnRestaurantScreen
            // 
            this.btnRestaurantScreen.BgColor = System.Drawing.Color.Chocolate;
            this.btnRestaurantScreen.EditMode = false;
            resources.ApplyResources(this.btnRestaurantScreen, "btnRestaurantScreen");
            this.btnRestaurantScreen.Name = "btnRestaurantScreen";
            this.btnRestaurantScreen.OriginalBackImage = null;
            this.btnRestaurantScreen.OriginalExtraText = "Screen";
            this.btnRestaurantScreen.OriginalImage = global::ePOS.Properties.Resources.modifiers_white32;
            this.btnRestaurantScreen.OriginalText = "Restaurant";
            this.btnRestaurantScreen.OverrideDefault.Back.Color1 = System.Drawing.Color.Chocolate;
            this.btnRestaurantScreen.OverrideDefault.Back.Color2 = System.Drawing.Color.Chocolate;
            this.btnRestaurantScreen.ReloadTextAndImageOnSizeChanged = true;
            this.btnRestaurantScreen.StateCommon.Back.Color1 = System.Drawing.Color.Chocolate;
            this.btnRestaurantScreen.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnRestaurantScreen.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnRestaurantScreen.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnRestaurantScreen.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnRestaurantScreen.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnRestaurantScreen.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnRestaurantScreen.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnRestaurantScreen.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnRestaurantScreen.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnRestaurantScreen.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(94)))), ((int)(((byte)(27)))));
            this.btnRestaurantScreen.TextWrapping = true;
            this.btnRestaurantScreen.Values.ExtraText = resources.GetString("btnRestaurantScreen.Values.ExtraText");
            this.btnRestaurantScreen.Values.Image = global::ePOS.Properties.Resources.modifiers_white32;
            this.btnRestaurantScreen.Values.Text = resources.GetString("btnRestaurantScreen.Values.Text");
            this.btnRestaurantScreen.Click += new System.EventHandler(this.btnRestaurantScreen_Click);

            // 
            // btnOrderScreen
            // 
            this.btnOrderScreen.BgColor = System.Drawing.Color.Blue;
            this.btnOrderScreen.EditMode = false;
            resources.ApplyResources(this.btnOrderScreen, "btnOrderScreen");
            this.btnOrderScreen.Name = "btnOrderScreen";
            this.btnOrderScreen.OriginalBackImage = null;
            this.btnOrderScreen.OriginalExtraText = "Screen";
            this.btnOrderScreen.OriginalImage = global::ePOS.Properties.Resources.basket_white32;
            this.btnOrderScreen.OriginalText = "Order";
            this.btnOrderScreen.OverrideDefault.Back.Color1 = System.Drawing.Color.Blue;
            this.btnOrderScreen.OverrideDefault.Back.Color2 = System.Drawing.Color.Blue;
            this.btnOrderScreen.ReloadTextAndImageOnSizeChanged = true;
            this.btnOrderScreen.StateCommon.Back.Color1 = System.Drawing.Color.Blue;
            this.btnOrderScreen.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnOrderScreen.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnOrderScreen.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnOrderScreen.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnOrderScreen.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnOrderScreen.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnOrderScreen.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnOrderScreen.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnOrderScreen.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnOrderScreen.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(229)))));
            this.btnOrderScreen.TextWrapping = true;
            this.btnOrderScreen.Values.ExtraText = resources.GetString("btnOrderScreen.Values.ExtraText");
            this.btnOrderScreen.Values.Image = global::ePOS.Properties.Resources.basket_white32;
            this.btnOrderScreen.Values.Text = resources.GetString("btnOrderScreen.Values.Text");
            this.btnOrderScreen.Click += new System.EventHandler(this.btnOrderScreen_Click);

            // 
            // btnSettlementScreen
            // 
            this.btnSettlementScreen.BgColor = System.Drawing.Color.DarkGreen;
            this.btnSettlementScreen.EditMode = false;
            resources.ApplyResources(this.btnSettlementScreen, "btnSettlementScreen");
            this.btnSettlementScreen.Name = "btnSettlementScreen";
            this.btnSettlementScreen.OriginalBackImage = null;
            this.btnSettlementScreen.OriginalExtraText = "Screen";
            this.btnSettlementScreen.OriginalImage = global::ePOS.Properties.Resources.currencies_white32;
            this.btnSettlementScreen.OriginalText = "Settlement";
            this.btnSettlementScreen.OverrideDefault.Back.Color1 = System.Drawing.Color.DarkGreen;
            this.btnSettlementScreen.OverrideDefault.Back.Color2 = System.Drawing.Color.DarkGreen;
            this.btnSettlementScreen.ReloadTextAndImageOnSizeChanged = true;
            this.btnSettlementScreen.StateCommon.Back.Color1 = System.Drawing.Color.DarkGreen;
            this.btnSettlementScreen.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnSettlementScreen.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnSettlementScreen.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnSettlementScreen.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnSettlementScreen.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnSettlementScreen.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnSettlementScreen.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnSettlementScreen.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnSettlementScreen.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnSettlementScreen.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(90)))), ((int)(((byte)(0)))));
            this.btnSettlementScreen.TextWrapping = true;
            this.btnSettlementScreen.Values.ExtraText = resources.GetString("btnSettlementScreen.Values.ExtraText");
            this.btnSettlementScreen.Values.Image = global::ePOS.Properties.Resources.currencies_white32;
            this.btnSettlementScreen.Values.Text = resources.GetString("btnSettlementScreen.Values.Text");
            this.btnSettlementScreen.Click += new System.EventHandler(this.btnSettlementScreen_Click);

            // 
            // btnBackOfficeScreen
            // 
            this.btnBackOfficeScreen.BgColor = System.Drawing.Color.DarkRed;
            this.btnBackOfficeScreen.EditMode = false;
            resources.ApplyResources(this.btnBackOfficeScreen, "btnBackOfficeScreen");
            this.btnBackOfficeScreen.Name = "btnBackOfficeScreen";
            this.btnBackOfficeScreen.OriginalBackImage = null;
            this.btnBackOfficeScreen.OriginalExtraText = "Screen";
            this.btnBackOfficeScreen.OriginalImage = global::ePOS.Properties.Resources.user_white32;
            this.btnBackOfficeScreen.OriginalText = "Back Office";
            this.btnBackOfficeScreen.OverrideDefault.Back.Color1 = System.Drawing.Color.DarkRed;
            this.btnBackOfficeScreen.OverrideDefault.Back.Color2 = System.Drawing.Color.DarkRed;
            this.btnBackOfficeScreen.ReloadTextAndImageOnSizeChanged = true;
            this.btnBackOfficeScreen.StateCommon.Back.Color1 = System.Drawing.Color.DarkRed;
            this.btnBackOfficeScreen.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnBackOfficeScreen.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnBackOfficeScreen.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnBackOfficeScreen.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnBackOfficeScreen.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnBackOfficeScreen.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnBackOfficeScreen.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnBackOfficeScreen.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnBackOfficeScreen.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnBackOfficeScreen.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnBackOfficeScreen.TextWrapping = true;
            this.btnBackOfficeScreen.Values.ExtraText = resources.GetString("btnBackOfficeScreen.Values.ExtraText");
            this.btnBackOfficeScreen.Values.Image = global::ePOS.Properties.Resources.user_white32;
            this.btnBackOfficeScreen.Values.Text = resources.GetString("btnBackOfficeScreen.Values.Text");
            this.btnBackOfficeScreen.Click += new System.EventHandler(this.btnBackOfficeScreen_Click);

            // 
            // btnAuditTrail
            // 
            this.btnAuditTrail.BgColor = System.Drawing.Color.Crimson;
            this.btnAuditTrail.EditMode = false;
            resources.ApplyResources(this.btnAuditTrail, "btnAuditTrail");
            this.btnAuditTrail.Name = "btnAuditTrail";
            this.btnAuditTrail.OriginalBackImage = null;
            this.btnAuditTrail.OriginalExtraText = "";
            this.btnAuditTrail.OriginalImage = global::ePOS.Properties.Resources.camera_white32;
            this.btnAuditTrail.OriginalText = "Audit Trail";
            this.btnAuditTrail.OverrideDefault.Back.Color1 = System.Drawing.Color.Crimson;
            this.btnAuditTrail.OverrideDefault.Back.Color2 = System.Drawing.Color.Crimson;
            this.btnAuditTrail.ReloadTextAndImageOnSizeChanged = true;
            this.btnAuditTrail.StateCommon.Back.Color1 = System.Drawing.Color.Crimson;
            this.btnAuditTrail.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnAuditTrail.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnAuditTrail.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnAuditTrail.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnAuditTrail.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnAuditTrail.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnAuditTrail.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnAuditTrail.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnAuditTrail.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnAuditTrail.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(18)))), ((int)(((byte)(54)))));
            this.btnAuditTrail.TextWrapping = true;
            this.btnAuditTrail.Values.Image = global::ePOS.Properties.Resources.camera_white32;
            this.btnAuditTrail.Values.Text = resources.GetString("btnAuditTrail.Values.Text");
            this.btnAuditTrail.Click += new System.EventHandler(this.btnAuditTrail_Click);

            // 
            // btnCommission
            // 
            this.btnCommission.BgColor = System.Drawing.Color.DarkGoldenrod;
            this.btnCommission.EditMode = false;
            resources.ApplyResources(this.btnCommission, "btnCommission");
            this.btnCommission.Name = "btnCommission";
            this.btnCommission.OriginalBackImage = null;
            this.btnCommission.OriginalExtraText = "";
            this.btnCommission.OriginalImage = global::ePOS.Properties.Resources.paidout_white32;
            this.btnCommission.OriginalText = "Commission";
            this.btnCommission.OverrideDefault.Back.Color1 = System.Drawing.Color.DarkGoldenrod;
            this.btnCommission.OverrideDefault.Back.Color2 = System.Drawing.Color.DarkGoldenrod;
            this.btnCommission.ReloadTextAndImageOnSizeChanged = true;
            this.btnCommission.StateCommon.Back.Color1 = System.Drawing.Color.DarkGoldenrod;
            this.btnCommission.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnCommission.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnCommission.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnCommission.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnCommission.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnCommission.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnCommission.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnCommission.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnCommission.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnCommission.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(120)))), ((int)(((byte)(9)))));
            this.btnCommission.TextWrapping = true;
            this.btnCommission.Values.Image = global::ePOS.Properties.Resources.paidout_white32;
            this.btnCommission.Values.Text = resources.GetString("btnCommission.Values.Text");
            this.btnCommission.Click += new System.EventHandler(this.btnCommission_Click);

            // 
            // functionButton5
            // 
            this.functionButton5.BgColor = System.Drawing.Color.Olive;
            this.functionButton5.CheckPermission = true;
            this.functionButton5.CheckPermissionAsFn = null;
            this.functionButton5.EditMode = false;
            this.functionButton5.FunctionArg1 = null;
            this.functionButton5.FunctionArg2 = null;
            this.functionButton5.FunctionArg3 = null;
            this.functionButton5.FunctionNumber = StandardUtilities.FnNumbers.GoTo_Admin_OrderStates;
            this.functionButton5.FunctionYesOrNo = false;
            this.functionButton5.ImageName = null;
            resources.ApplyResources(this.functionButton5, "functionButton5");
            this.functionButton5.LastArticleIsStock = false;
            this.functionButton5.LastArticlePrice = null;
            this.functionButton5.LastArticleQty = null;
            this.functionButton5.LastPriceLevel = null;
            this.functionButton5.Name = "functionButton5";
            this.functionButton5.OpenQty = null;
            this.functionButton5.OriginalBackImage = null;
            this.functionButton5.OriginalExtraText = "Ready, Collected, ...";
            this.functionButton5.OriginalImage = global::ePOS.Properties.Resources.check_white32;
            this.functionButton5.OriginalText = "Order States";
            this.functionButton5.OverrideDefault.Back.Color1 = System.Drawing.Color.Olive;
            this.functionButton5.OverrideDefault.Back.Color2 = System.Drawing.Color.Olive;
            this.functionButton5.ReloadTextAndImageOnSizeChanged = true;
            this.functionButton5.StateCommon.Back.Color1 = System.Drawing.Color.Olive;
            this.functionButton5.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.functionButton5.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.functionButton5.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.functionButton5.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.functionButton5.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.functionButton5.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.functionButton5.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.functionButton5.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.functionButton5.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.functionButton5.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(115)))), ((int)(((byte)(115)))), ((int)(((byte)(0)))));
            this.functionButton5.TabStop = false;
            this.functionButton5.TextWrapping = true;
            this.functionButton5.UseMnemonic = false;
            this.functionButton5.UseSmartMouseDown = false;
            this.functionButton5.Values.ExtraText = resources.GetString("functionButton5.Values.ExtraText");
            this.functionButton5.Values.Image = global::ePOS.Properties.Resources.check_white32;
            this.functionButton5.Values.Text = resources.GetString("functionButton5.Values.Text");

            // 
            // btnOrderStateOptions
            // 
            this.btnOrderStateOptions.BgColor = System.Drawing.Color.Olive;
            this.btnOrderStateOptions.EditMode = false;
            resources.ApplyResources(this.btnOrderStateOptions, "btnOrderStateOptions");
            this.btnOrderStateOptions.Name = "btnOrderStateOptions";
            this.btnOrderStateOptions.OriginalBackImage = null;
            this.btnOrderStateOptions.OriginalExtraText = "Options";
            this.btnOrderStateOptions.OriginalImage = global::ePOS.Properties.Resources.check_white32;
            this.btnOrderStateOptions.OriginalText = "ODS";
            this.btnOrderStateOptions.OverrideDefault.Back.Color1 = System.Drawing.Color.Olive;
            this.btnOrderStateOptions.OverrideDefault.Back.Color2 = System.Drawing.Color.Olive;
            this.btnOrderStateOptions.ReloadTextAndImageOnSizeChanged = true;
            this.btnOrderStateOptions.StateCommon.Back.Color1 = System.Drawing.Color.Olive;
            this.btnOrderStateOptions.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnOrderStateOptions.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnOrderStateOptions.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnOrderStateOptions.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnOrderStateOptions.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnOrderStateOptions.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnOrderStateOptions.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnOrderStateOptions.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnOrderStateOptions.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnOrderStateOptions.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(115)))), ((int)(((byte)(115)))), ((int)(((byte)(0)))));
            this.btnOrderStateOptions.TextWrapping = true;
            this.btnOrderStateOptions.Values.ExtraText = resources.GetString("btnOrderStateOptions.Values.ExtraText");
            this.btnOrderStateOptions.Values.Image = global::ePOS.Properties.Resources.check_white32;
            this.btnOrderStateOptions.Values.Text = resources.GetString("btnOrderStateOptions.Values.Text");
            this.btnOrderStateOptions.Click += new System.EventHandler(this.btnOrderStateOptions_Click);

            // 
            // btnUberEatsMenu
            // 
            this.btnUberEatsMenu.BgColor = System.Drawing.Color.DarkSlateBlue;
            this.btnUberEatsMenu.EditMode = false;
            resources.ApplyResources(this.btnUberEatsMenu, "btnUberEatsMenu");
            this.btnUberEatsMenu.Name = "btnUberEatsMenu";
            this.btnUberEatsMenu.OriginalBackImage = null;
            this.btnUberEatsMenu.OriginalExtraText = "Web";
            this.btnUberEatsMenu.OriginalImage = global::ePOS.Properties.Resources.modifiers_white32;
            this.btnUberEatsMenu.OriginalText = "Uber Eats Menu";
            this.btnUberEatsMenu.OverrideDefault.Back.Color1 = System.Drawing.Color.DarkSlateBlue;
            this.btnUberEatsMenu.OverrideDefault.Back.Color2 = System.Drawing.Color.DarkSlateBlue;
            this.btnUberEatsMenu.ReloadTextAndImageOnSizeChanged = true;
            this.btnUberEatsMenu.StateCommon.Back.Color1 = System.Drawing.Color.DarkSlateBlue;
            this.btnUberEatsMenu.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnUberEatsMenu.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnUberEatsMenu.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnUberEatsMenu.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnUberEatsMenu.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnUberEatsMenu.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnUberEatsMenu.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnUberEatsMenu.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnUberEatsMenu.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnUberEatsMenu.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(54)))), ((int)(((byte)(125)))));
            this.btnUberEatsMenu.TextWrapping = true;
            this.btnUberEatsMenu.Values.ExtraText = resources.GetString("btnUberEatsMenu.Values.ExtraText");
            this.btnUberEatsMenu.Values.Image = global::ePOS.Properties.Resources.modifiers_white32;
            this.btnUberEatsMenu.Values.Text = resources.GetString("btnUberEatsMenu.Values.Text");
            this.btnUberEatsMenu.Click += new System.EventHandler(this.btnUberEatsMenu_Click);

            // 
            // btnGloriaFoodMenu
            // 
            this.btnGloriaFoodMenu.BgColor = System.Drawing.Color.Chocolate;
            this.btnGloriaFoodMenu.EditMode = false;
            resources.ApplyResources(this.btnGloriaFoodMenu, "btnGloriaFoodMenu");
            this.btnGloriaFoodMenu.Name = "btnGloriaFoodMenu";
            this.btnGloriaFoodMenu.OriginalBackImage = null;
            this.btnGloriaFoodMenu.OriginalExtraText = "Web";
            this.btnGloriaFoodMenu.OriginalImage = global::ePOS.Properties.Resources.modifiers_white32;
            this.btnGloriaFoodMenu.OriginalText = "Gloria Food Menu";
            this.btnGloriaFoodMenu.OverrideDefault.Back.Color1 = System.Drawing.Color.Chocolate;
            this.btnGloriaFoodMenu.OverrideDefault.Back.Color2 = System.Drawing.Color.Chocolate;
            this.btnGloriaFoodMenu.ReloadTextAndImageOnSizeChanged = true;
            this.btnGloriaFoodMenu.StateCommon.Back.Color1 = System.Drawing.Color.Chocolate;
            this.btnGloriaFoodMenu.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnGloriaFoodMenu.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnGloriaFoodMenu.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnGloriaFoodMenu.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnGloriaFoodMenu.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnGloriaFoodMenu.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnGloriaFoodMenu.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnGloriaFoodMenu.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnGloriaFoodMenu.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnGloriaFoodMenu.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(94)))), ((int)(((byte)(27)))));
            this.btnGloriaFoodMenu.TextWrapping = true;
            this.btnGloriaFoodMenu.Values.ExtraText = resources.GetString("btnGloriaFoodMenu.Values.ExtraText");
            this.btnGloriaFoodMenu.Values.Image = global::ePOS.Properties.Resources.modifiers_white32;
            this.btnGloriaFoodMenu.Values.Text = resources.GetString("btnGloriaFoodMenu.Values.Text");
            this.btnGloriaFoodMenu.Click += new System.EventHandler(this.btnGloriaFoodMenu_Click);

            // 
            // btnSnapScan
            // 
            this.btnSnapScan.BgColor = System.Drawing.Color.MediumBlue;
            this.btnSnapScan.EditMode = false;
            resources.ApplyResources(this.btnSnapScan, "btnSnapScan");
            this.btnSnapScan.Name = "btnSnapScan";
            this.btnSnapScan.OriginalBackImage = null;
            this.btnSnapScan.OriginalExtraText = "Payment";
            this.btnSnapScan.OriginalImage = global::ePOS.Properties.Resources.basket_white32;
            this.btnSnapScan.OriginalText = "SnapScan";
            this.btnSnapScan.OverrideDefault.Back.Color1 = System.Drawing.Color.MediumBlue;
            this.btnSnapScan.OverrideDefault.Back.Color2 = System.Drawing.Color.MediumBlue;
            this.btnSnapScan.ReloadTextAndImageOnSizeChanged = true;
            this.btnSnapScan.StateCommon.Back.Color1 = System.Drawing.Color.MediumBlue;
            this.btnSnapScan.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnSnapScan.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnSnapScan.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnSnapScan.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnSnapScan.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnSnapScan.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnSnapScan.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnSnapScan.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnSnapScan.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnSnapScan.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(184)))));
            this.btnSnapScan.TextWrapping = true;
            this.btnSnapScan.Values.ExtraText = resources.GetString("btnSnapScan.Values.ExtraText");
            this.btnSnapScan.Values.Image = global::ePOS.Properties.Resources.basket_white32;
            this.btnSnapScan.Values.Text = resources.GetString("btnSnapScan.Values.Text");
            this.btnSnapScan.Click += new System.EventHandler(this.btnSnapScan_Click);
           
            // 
            // btnCustomBarcode
            // 
            this.btnCustomBarcode.BgColor = System.Drawing.Color.DarkCyan;
            this.btnCustomBarcode.EditMode = false;
            resources.ApplyResources(this.btnCustomBarcode, "btnCustomBarcode");
            this.btnCustomBarcode.Name = "btnCustomBarcode";
            this.btnCustomBarcode.OriginalBackImage = null;
            this.btnCustomBarcode.OriginalExtraText = "";
            this.btnCustomBarcode.OriginalImage = global::ePOS.Properties.Resources.basket_white32;
            this.btnCustomBarcode.OriginalText = "Custom Barcode Formats";
            this.btnCustomBarcode.OverrideDefault.Back.Color1 = System.Drawing.Color.DarkCyan;
            this.btnCustomBarcode.OverrideDefault.Back.Color2 = System.Drawing.Color.DarkCyan;
            this.btnCustomBarcode.ReloadTextAndImageOnSizeChanged = true;
            this.btnCustomBarcode.StateCommon.Back.Color1 = System.Drawing.Color.DarkCyan;
            this.btnCustomBarcode.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnCustomBarcode.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnCustomBarcode.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnCustomBarcode.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnCustomBarcode.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnCustomBarcode.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnCustomBarcode.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnCustomBarcode.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnCustomBarcode.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnCustomBarcode.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(125)))), ((int)(((byte)(125)))));
            this.btnCustomBarcode.TextWrapping = true;
            this.btnCustomBarcode.Values.Image = global::ePOS.Properties.Resources.basket_white32;
            this.btnCustomBarcode.Values.Text = resources.GetString("btnCustomBarcode.Values.Text");
            this.btnCustomBarcode.Click += new System.EventHandler(this.btnCustomBarcode_Click);

            // 
            // btnLineDisplay
            // 
            this.btnLineDisplay.BgColor = System.Drawing.Color.Teal;
            this.btnLineDisplay.EditMode = false;
            resources.ApplyResources(this.btnLineDisplay, "btnLineDisplay");
            this.btnLineDisplay.Name = "btnLineDisplay";
            this.btnLineDisplay.OriginalBackImage = null;
            this.btnLineDisplay.OriginalExtraText = "";
            this.btnLineDisplay.OriginalImage = global::ePOS.Properties.Resources.collapse_white32;
            this.btnLineDisplay.OriginalText = "Line Display";
            this.btnLineDisplay.OverrideDefault.Back.Color1 = System.Drawing.Color.Teal;
            this.btnLineDisplay.OverrideDefault.Back.Color2 = System.Drawing.Color.Teal;
            this.btnLineDisplay.ReloadTextAndImageOnSizeChanged = true;
            this.btnLineDisplay.StateCommon.Back.Color1 = System.Drawing.Color.Teal;
            this.btnLineDisplay.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnLineDisplay.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnLineDisplay.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnLineDisplay.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnLineDisplay.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnLineDisplay.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnLineDisplay.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnLineDisplay.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnLineDisplay.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnLineDisplay.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(115)))), ((int)(((byte)(115)))));
            this.btnLineDisplay.TextWrapping = true;
            this.btnLineDisplay.Values.Image = global::ePOS.Properties.Resources.collapse_white32;
            this.btnLineDisplay.Values.Text = resources.GetString("btnLineDisplay.Values.Text");
            this.btnLineDisplay.Click += new System.EventHandler(this.btnLineDisplay_Click);

            // 
            // btnSecondaryDisplay
            // 
            this.btnSecondaryDisplay.BgColor = System.Drawing.Color.SeaGreen;
            this.btnSecondaryDisplay.EditMode = false;
            resources.ApplyResources(this.btnSecondaryDisplay, "btnSecondaryDisplay");
            this.btnSecondaryDisplay.Name = "btnSecondaryDisplay";
            this.btnSecondaryDisplay.OriginalBackImage = null;
            this.btnSecondaryDisplay.OriginalExtraText = "";
            this.btnSecondaryDisplay.OriginalImage = global::ePOS.Properties.Resources.modifiers_white32;
            this.btnSecondaryDisplay.OriginalText = "Secondary Display";
            this.btnSecondaryDisplay.OverrideDefault.Back.Color1 = System.Drawing.Color.SeaGreen;
            this.btnSecondaryDisplay.OverrideDefault.Back.Color2 = System.Drawing.Color.SeaGreen;
            this.btnSecondaryDisplay.ReloadTextAndImageOnSizeChanged = true;
            this.btnSecondaryDisplay.StateCommon.Back.Color1 = System.Drawing.Color.SeaGreen;
            this.btnSecondaryDisplay.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnSecondaryDisplay.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnSecondaryDisplay.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnSecondaryDisplay.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnSecondaryDisplay.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnSecondaryDisplay.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnSecondaryDisplay.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnSecondaryDisplay.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnSecondaryDisplay.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnSecondaryDisplay.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(125)))), ((int)(((byte)(78)))));
            this.btnSecondaryDisplay.TextWrapping = true;
            this.btnSecondaryDisplay.Values.Image = global::ePOS.Properties.Resources.modifiers_white32;
            this.btnSecondaryDisplay.Values.Text = resources.GetString("btnSecondaryDisplay.Values.Text");
            this.btnSecondaryDisplay.Click += new System.EventHandler(this.btnSecondaryDisplay_Click);

            // 
            // btnKeyboard
            // 
            this.btnKeyboard.BgColor = System.Drawing.Color.SteelBlue;
            this.btnKeyboard.EditMode = false;
            resources.ApplyResources(this.btnKeyboard, "btnKeyboard");
            this.btnKeyboard.Name = "btnKeyboard";
            this.btnKeyboard.OriginalBackImage = null;
            this.btnKeyboard.OriginalExtraText = "";
            this.btnKeyboard.OriginalImage = global::ePOS.Properties.Resources.keyboard_white32;
            this.btnKeyboard.OriginalText = "Keyboard";
            this.btnKeyboard.OverrideDefault.Back.Color1 = System.Drawing.Color.SteelBlue;
            this.btnKeyboard.OverrideDefault.Back.Color2 = System.Drawing.Color.SteelBlue;
            this.btnKeyboard.ReloadTextAndImageOnSizeChanged = true;
            this.btnKeyboard.StateCommon.Back.Color1 = System.Drawing.Color.SteelBlue;
            this.btnKeyboard.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnKeyboard.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnKeyboard.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnKeyboard.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnKeyboard.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnKeyboard.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnKeyboard.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnKeyboard.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnKeyboard.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnKeyboard.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(117)))), ((int)(((byte)(162)))));
            this.btnKeyboard.TextWrapping = true;
            this.btnKeyboard.Values.Image = global::ePOS.Properties.Resources.keyboard_white32;
            this.btnKeyboard.Values.Text = resources.GetString("btnKeyboard.Values.Text");
            this.btnKeyboard.Click += new System.EventHandler(this.btnKeyboard_Click);

            // 
            // btnAllReceiptOptions
            // 
            this.btnAllReceiptOptions.BgColor = System.Drawing.Color.MediumVioletRed;
            this.btnAllReceiptOptions.EditMode = false;
            this.flowLayoutPanel1.SetFlowBreak(this.btnAllReceiptOptions, true);
            resources.ApplyResources(this.btnAllReceiptOptions, "btnAllReceiptOptions");
            this.btnAllReceiptOptions.Name = "btnAllReceiptOptions";
            this.btnAllReceiptOptions.OriginalBackImage = null;
            this.btnAllReceiptOptions.OriginalExtraText = "Options";
            this.btnAllReceiptOptions.OriginalImage = global::ePOS.Properties.Resources.gears_white32;
            this.btnAllReceiptOptions.OriginalText = "All Receipts";
            this.btnAllReceiptOptions.OverrideDefault.Back.Color1 = System.Drawing.Color.MediumVioletRed;
            this.btnAllReceiptOptions.OverrideDefault.Back.Color2 = System.Drawing.Color.MediumVioletRed;
            this.btnAllReceiptOptions.ReloadTextAndImageOnSizeChanged = true;
            this.btnAllReceiptOptions.StateCommon.Back.Color1 = System.Drawing.Color.MediumVioletRed;
            this.btnAllReceiptOptions.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnAllReceiptOptions.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnAllReceiptOptions.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnAllReceiptOptions.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnAllReceiptOptions.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnAllReceiptOptions.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnAllReceiptOptions.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnAllReceiptOptions.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnAllReceiptOptions.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnAllReceiptOptions.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(179)))), ((int)(((byte)(18)))), ((int)(((byte)(119)))));
            this.btnAllReceiptOptions.TextWrapping = true;
            this.btnAllReceiptOptions.Values.ExtraText = resources.GetString("btnAllReceiptOptions.Values.ExtraText");
            this.btnAllReceiptOptions.Values.Image = global::ePOS.Properties.Resources.gears_white32;
            this.btnAllReceiptOptions.Values.Text = resources.GetString("btnAllReceiptOptions.Values.Text");
            this.btnAllReceiptOptions.Click += new System.EventHandler(this.btnAllReceiptOptions_Click);

            // 
            // btnGuestCheckOptions
            // 
            this.btnGuestCheckOptions.BgColor = System.Drawing.Color.Blue;
            this.btnGuestCheckOptions.EditMode = false;
            resources.ApplyResources(this.btnGuestCheckOptions, "btnGuestCheckOptions");
            this.btnGuestCheckOptions.Name = "btnGuestCheckOptions";
            this.btnGuestCheckOptions.OriginalBackImage = null;
            this.btnGuestCheckOptions.OriginalExtraText = "Options";
            this.btnGuestCheckOptions.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnGuestCheckOptions.OriginalImage")));
            this.btnGuestCheckOptions.OriginalText = "Guest Check";
            this.btnGuestCheckOptions.OverrideDefault.Back.Color1 = System.Drawing.Color.Blue;
            this.btnGuestCheckOptions.OverrideDefault.Back.Color2 = System.Drawing.Color.Blue;
            this.btnGuestCheckOptions.ReloadTextAndImageOnSizeChanged = true;
            this.btnGuestCheckOptions.StateCommon.Back.Color1 = System.Drawing.Color.Blue;
            this.btnGuestCheckOptions.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnGuestCheckOptions.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnGuestCheckOptions.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnGuestCheckOptions.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnGuestCheckOptions.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnGuestCheckOptions.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnGuestCheckOptions.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnGuestCheckOptions.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnGuestCheckOptions.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnGuestCheckOptions.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(229)))));
            this.btnGuestCheckOptions.TextWrapping = true;
            this.btnGuestCheckOptions.Values.ExtraText = resources.GetString("btnGuestCheckOptions.Values.ExtraText");
            this.btnGuestCheckOptions.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnGuestCheckOptions.Values.Image")));
            this.btnGuestCheckOptions.Values.Text = resources.GetString("btnGuestCheckOptions.Values.Text");
            this.btnGuestCheckOptions.Click += new System.EventHandler(this.btnGuestCheckOptions_Click);

            // 
            // btnGuestCheckHeader
            // 
            this.btnGuestCheckHeader.BgColor = System.Drawing.Color.Blue;
            this.btnGuestCheckHeader.EditMode = false;
            resources.ApplyResources(this.btnGuestCheckHeader, "btnGuestCheckHeader");
            this.btnGuestCheckHeader.Name = "btnGuestCheckHeader";
            this.btnGuestCheckHeader.OriginalBackImage = null;
            this.btnGuestCheckHeader.OriginalExtraText = "Header";
            this.btnGuestCheckHeader.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnGuestCheckHeader.OriginalImage")));
            this.btnGuestCheckHeader.OriginalText = "Guest Check";
            this.btnGuestCheckHeader.OverrideDefault.Back.Color1 = System.Drawing.Color.Blue;
            this.btnGuestCheckHeader.OverrideDefault.Back.Color2 = System.Drawing.Color.Blue;
            this.btnGuestCheckHeader.ReloadTextAndImageOnSizeChanged = true;
            this.btnGuestCheckHeader.StateCommon.Back.Color1 = System.Drawing.Color.Blue;
            this.btnGuestCheckHeader.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnGuestCheckHeader.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnGuestCheckHeader.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnGuestCheckHeader.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnGuestCheckHeader.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnGuestCheckHeader.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnGuestCheckHeader.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnGuestCheckHeader.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnGuestCheckHeader.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnGuestCheckHeader.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(229)))));
            this.btnGuestCheckHeader.TextWrapping = true;
            this.btnGuestCheckHeader.Values.ExtraText = resources.GetString("btnGuestCheckHeader.Values.ExtraText");
            this.btnGuestCheckHeader.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnGuestCheckHeader.Values.Image")));
            this.btnGuestCheckHeader.Values.Text = resources.GetString("btnGuestCheckHeader.Values.Text");
            this.btnGuestCheckHeader.Click += new System.EventHandler(this.btnGuestCheckHeader_Click);

            // 
            // btnGuestCheckMiddle
            // 
            this.btnGuestCheckMiddle.BgColor = System.Drawing.Color.Blue;
            this.btnGuestCheckMiddle.EditMode = false;
            resources.ApplyResources(this.btnGuestCheckMiddle, "btnGuestCheckMiddle");
            this.btnGuestCheckMiddle.Name = "btnGuestCheckMiddle";
            this.btnGuestCheckMiddle.OriginalBackImage = null;
            this.btnGuestCheckMiddle.OriginalExtraText = "Middle";
            this.btnGuestCheckMiddle.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnGuestCheckMiddle.OriginalImage")));
            this.btnGuestCheckMiddle.OriginalText = "Guest Check";
            this.btnGuestCheckMiddle.OverrideDefault.Back.Color1 = System.Drawing.Color.Blue;
            this.btnGuestCheckMiddle.OverrideDefault.Back.Color2 = System.Drawing.Color.Blue;
            this.btnGuestCheckMiddle.ReloadTextAndImageOnSizeChanged = true;
            this.btnGuestCheckMiddle.StateCommon.Back.Color1 = System.Drawing.Color.Blue;
            this.btnGuestCheckMiddle.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnGuestCheckMiddle.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnGuestCheckMiddle.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnGuestCheckMiddle.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnGuestCheckMiddle.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnGuestCheckMiddle.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnGuestCheckMiddle.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnGuestCheckMiddle.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnGuestCheckMiddle.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnGuestCheckMiddle.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(229)))));
            this.btnGuestCheckMiddle.TextWrapping = true;
            this.btnGuestCheckMiddle.Values.ExtraText = resources.GetString("btnGuestCheckMiddle.Values.ExtraText");
            this.btnGuestCheckMiddle.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnGuestCheckMiddle.Values.Image")));
            this.btnGuestCheckMiddle.Values.Text = resources.GetString("btnGuestCheckMiddle.Values.Text");
            this.btnGuestCheckMiddle.Click += new System.EventHandler(this.btnGuestCheckMiddle_Click);

            // 
            // btnGuestCheckFooter
            // 
            this.btnGuestCheckFooter.BgColor = System.Drawing.Color.Blue;
            this.btnGuestCheckFooter.EditMode = false;
            this.flowLayoutPanel1.SetFlowBreak(this.btnGuestCheckFooter, true);
            resources.ApplyResources(this.btnGuestCheckFooter, "btnGuestCheckFooter");
            this.btnGuestCheckFooter.Name = "btnGuestCheckFooter";
            this.btnGuestCheckFooter.OriginalBackImage = null;
            this.btnGuestCheckFooter.OriginalExtraText = "Footer";
            this.btnGuestCheckFooter.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnGuestCheckFooter.OriginalImage")));
            this.btnGuestCheckFooter.OriginalText = "Guest Check";
            this.btnGuestCheckFooter.OverrideDefault.Back.Color1 = System.Drawing.Color.Blue;
            this.btnGuestCheckFooter.OverrideDefault.Back.Color2 = System.Drawing.Color.Blue;
            this.btnGuestCheckFooter.ReloadTextAndImageOnSizeChanged = true;
            this.btnGuestCheckFooter.StateCommon.Back.Color1 = System.Drawing.Color.Blue;
            this.btnGuestCheckFooter.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnGuestCheckFooter.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnGuestCheckFooter.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnGuestCheckFooter.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnGuestCheckFooter.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnGuestCheckFooter.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnGuestCheckFooter.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnGuestCheckFooter.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnGuestCheckFooter.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnGuestCheckFooter.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(229)))));
            this.btnGuestCheckFooter.TextWrapping = true;
            this.btnGuestCheckFooter.Values.ExtraText = resources.GetString("btnGuestCheckFooter.Values.ExtraText");
            this.btnGuestCheckFooter.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnGuestCheckFooter.Values.Image")));
            this.btnGuestCheckFooter.Values.Text = resources.GetString("btnGuestCheckFooter.Values.Text");
            this.btnGuestCheckFooter.Click += new System.EventHandler(this.btnGuestCheckFooter_Click);

            // 
            // btnSalesReceiptOptions
            // 
            this.btnSalesReceiptOptions.BgColor = System.Drawing.Color.Green;
            this.btnSalesReceiptOptions.EditMode = false;
            resources.ApplyResources(this.btnSalesReceiptOptions, "btnSalesReceiptOptions");
            this.btnSalesReceiptOptions.Name = "btnSalesReceiptOptions";
            this.btnSalesReceiptOptions.OriginalBackImage = null;
            this.btnSalesReceiptOptions.OriginalExtraText = "Options";
            this.btnSalesReceiptOptions.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnSalesReceiptOptions.OriginalImage")));
            this.btnSalesReceiptOptions.OriginalText = "Sales Receipt";
            this.btnSalesReceiptOptions.OverrideDefault.Back.Color1 = System.Drawing.Color.Green;
            this.btnSalesReceiptOptions.OverrideDefault.Back.Color2 = System.Drawing.Color.Green;
            this.btnSalesReceiptOptions.ReloadTextAndImageOnSizeChanged = true;
            this.btnSalesReceiptOptions.StateCommon.Back.Color1 = System.Drawing.Color.Green;
            this.btnSalesReceiptOptions.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnSalesReceiptOptions.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnSalesReceiptOptions.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnSalesReceiptOptions.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnSalesReceiptOptions.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnSalesReceiptOptions.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnSalesReceiptOptions.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnSalesReceiptOptions.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnSalesReceiptOptions.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnSalesReceiptOptions.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(115)))), ((int)(((byte)(0)))));
            this.btnSalesReceiptOptions.TextWrapping = true;
            this.btnSalesReceiptOptions.Values.ExtraText = resources.GetString("btnSalesReceiptOptions.Values.ExtraText");
            this.btnSalesReceiptOptions.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnSalesReceiptOptions.Values.Image")));
            this.btnSalesReceiptOptions.Values.Text = resources.GetString("btnSalesReceiptOptions.Values.Text");
            this.btnSalesReceiptOptions.Click += new System.EventHandler(this.btnSalesReceiptOptions_Click);

            // 
            // btnSalesReceiptHeader
            // 
            this.btnSalesReceiptHeader.BgColor = System.Drawing.Color.Green;
            this.btnSalesReceiptHeader.EditMode = false;
            resources.ApplyResources(this.btnSalesReceiptHeader, "btnSalesReceiptHeader");
            this.btnSalesReceiptHeader.Name = "btnSalesReceiptHeader";
            this.btnSalesReceiptHeader.OriginalBackImage = null;
            this.btnSalesReceiptHeader.OriginalExtraText = "Header";
            this.btnSalesReceiptHeader.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnSalesReceiptHeader.OriginalImage")));
            this.btnSalesReceiptHeader.OriginalText = "Sales Receipt";
            this.btnSalesReceiptHeader.OverrideDefault.Back.Color1 = System.Drawing.Color.Green;
            this.btnSalesReceiptHeader.OverrideDefault.Back.Color2 = System.Drawing.Color.Green;
            this.btnSalesReceiptHeader.ReloadTextAndImageOnSizeChanged = true;
            this.btnSalesReceiptHeader.StateCommon.Back.Color1 = System.Drawing.Color.Green;
            this.btnSalesReceiptHeader.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnSalesReceiptHeader.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnSalesReceiptHeader.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnSalesReceiptHeader.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnSalesReceiptHeader.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnSalesReceiptHeader.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnSalesReceiptHeader.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnSalesReceiptHeader.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnSalesReceiptHeader.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnSalesReceiptHeader.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(115)))), ((int)(((byte)(0)))));
            this.btnSalesReceiptHeader.TextWrapping = true;
            this.btnSalesReceiptHeader.Values.ExtraText = resources.GetString("btnSalesReceiptHeader.Values.ExtraText");
            this.btnSalesReceiptHeader.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnSalesReceiptHeader.Values.Image")));
            this.btnSalesReceiptHeader.Values.Text = resources.GetString("btnSalesReceiptHeader.Values.Text");
            this.btnSalesReceiptHeader.Click += new System.EventHandler(this.btnSalesReceiptHeader_Click);

            // 
            // btnSalesReceiptMiddle
            // 
            this.btnSalesReceiptMiddle.BgColor = System.Drawing.Color.Green;
            this.btnSalesReceiptMiddle.EditMode = false;
            resources.ApplyResources(this.btnSalesReceiptMiddle, "btnSalesReceiptMiddle");
            this.btnSalesReceiptMiddle.Name = "btnSalesReceiptMiddle";
            this.btnSalesReceiptMiddle.OriginalBackImage = null;
            this.btnSalesReceiptMiddle.OriginalExtraText = "Middle";
            this.btnSalesReceiptMiddle.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnSalesReceiptMiddle.OriginalImage")));
            this.btnSalesReceiptMiddle.OriginalText = "Sales Receipt";
            this.btnSalesReceiptMiddle.OverrideDefault.Back.Color1 = System.Drawing.Color.Green;
            this.btnSalesReceiptMiddle.OverrideDefault.Back.Color2 = System.Drawing.Color.Green;
            this.btnSalesReceiptMiddle.ReloadTextAndImageOnSizeChanged = true;
            this.btnSalesReceiptMiddle.StateCommon.Back.Color1 = System.Drawing.Color.Green;
            this.btnSalesReceiptMiddle.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnSalesReceiptMiddle.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnSalesReceiptMiddle.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnSalesReceiptMiddle.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnSalesReceiptMiddle.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnSalesReceiptMiddle.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnSalesReceiptMiddle.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnSalesReceiptMiddle.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnSalesReceiptMiddle.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnSalesReceiptMiddle.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(115)))), ((int)(((byte)(0)))));
            this.btnSalesReceiptMiddle.TextWrapping = true;
            this.btnSalesReceiptMiddle.Values.ExtraText = resources.GetString("btnSalesReceiptMiddle.Values.ExtraText");
            this.btnSalesReceiptMiddle.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnSalesReceiptMiddle.Values.Image")));
            this.btnSalesReceiptMiddle.Values.Text = resources.GetString("btnSalesReceiptMiddle.Values.Text");
            this.btnSalesReceiptMiddle.Click += new System.EventHandler(this.btnSalesReceiptMiddle_Click);

            // 
            // btnSalesReceiptFooter
            // 
            this.btnSalesReceiptFooter.BgColor = System.Drawing.Color.Green;
            this.btnSalesReceiptFooter.EditMode = false;
            this.flowLayoutPanel1.SetFlowBreak(this.btnSalesReceiptFooter, true);
            resources.ApplyResources(this.btnSalesReceiptFooter, "btnSalesReceiptFooter");
            this.btnSalesReceiptFooter.Name = "btnSalesReceiptFooter";
            this.btnSalesReceiptFooter.OriginalBackImage = null;
            this.btnSalesReceiptFooter.OriginalExtraText = "Footer";
            this.btnSalesReceiptFooter.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnSalesReceiptFooter.OriginalImage")));
            this.btnSalesReceiptFooter.OriginalText = "Sales Receipt";
            this.btnSalesReceiptFooter.OverrideDefault.Back.Color1 = System.Drawing.Color.Green;
            this.btnSalesReceiptFooter.OverrideDefault.Back.Color2 = System.Drawing.Color.Green;
            this.btnSalesReceiptFooter.ReloadTextAndImageOnSizeChanged = true;
            this.btnSalesReceiptFooter.StateCommon.Back.Color1 = System.Drawing.Color.Green;
            this.btnSalesReceiptFooter.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnSalesReceiptFooter.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnSalesReceiptFooter.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnSalesReceiptFooter.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnSalesReceiptFooter.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnSalesReceiptFooter.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnSalesReceiptFooter.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnSalesReceiptFooter.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnSalesReceiptFooter.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnSalesReceiptFooter.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(115)))), ((int)(((byte)(0)))));
            this.btnSalesReceiptFooter.TextWrapping = true;
            this.btnSalesReceiptFooter.Values.ExtraText = resources.GetString("btnSalesReceiptFooter.Values.ExtraText");
            this.btnSalesReceiptFooter.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnSalesReceiptFooter.Values.Image")));
            this.btnSalesReceiptFooter.Values.Text = resources.GetString("btnSalesReceiptFooter.Values.Text");
            this.btnSalesReceiptFooter.Click += new System.EventHandler(this.btnSalesReceiptFooter_Click);

            // 
            // btnKitchenSlipOptions
            // 
            this.btnKitchenSlipOptions.BgColor = System.Drawing.Color.BlueViolet;
            this.btnKitchenSlipOptions.EditMode = false;
            resources.ApplyResources(this.btnKitchenSlipOptions, "btnKitchenSlipOptions");
            this.btnKitchenSlipOptions.Name = "btnKitchenSlipOptions";
            this.btnKitchenSlipOptions.OriginalBackImage = null;
            this.btnKitchenSlipOptions.OriginalExtraText = "Options";
            this.btnKitchenSlipOptions.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnKitchenSlipOptions.OriginalImage")));
            this.btnKitchenSlipOptions.OriginalText = "Kitchen Slip";
            this.btnKitchenSlipOptions.OverrideDefault.Back.Color1 = System.Drawing.Color.BlueViolet;
            this.btnKitchenSlipOptions.OverrideDefault.Back.Color2 = System.Drawing.Color.BlueViolet;
            this.btnKitchenSlipOptions.ReloadTextAndImageOnSizeChanged = true;
            this.btnKitchenSlipOptions.StateCommon.Back.Color1 = System.Drawing.Color.BlueViolet;
            this.btnKitchenSlipOptions.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnKitchenSlipOptions.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnKitchenSlipOptions.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnKitchenSlipOptions.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnKitchenSlipOptions.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnKitchenSlipOptions.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnKitchenSlipOptions.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnKitchenSlipOptions.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnKitchenSlipOptions.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnKitchenSlipOptions.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(124)))), ((int)(((byte)(38)))), ((int)(((byte)(203)))));
            this.btnKitchenSlipOptions.TextWrapping = true;
            this.btnKitchenSlipOptions.Values.ExtraText = resources.GetString("btnKitchenSlipOptions.Values.ExtraText");
            this.btnKitchenSlipOptions.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnKitchenSlipOptions.Values.Image")));
            this.btnKitchenSlipOptions.Values.Text = resources.GetString("btnKitchenSlipOptions.Values.Text");
            this.btnKitchenSlipOptions.Click += new System.EventHandler(this.btnKitchenSlipOptions_Click);

            // 
            // btnKitchenSlipHeader
            // 
            this.btnKitchenSlipHeader.BgColor = System.Drawing.Color.BlueViolet;
            this.btnKitchenSlipHeader.EditMode = false;
            resources.ApplyResources(this.btnKitchenSlipHeader, "btnKitchenSlipHeader");
            this.btnKitchenSlipHeader.Name = "btnKitchenSlipHeader";
            this.btnKitchenSlipHeader.OriginalBackImage = null;
            this.btnKitchenSlipHeader.OriginalExtraText = "Header";
            this.btnKitchenSlipHeader.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnKitchenSlipHeader.OriginalImage")));
            this.btnKitchenSlipHeader.OriginalText = "Kitchen Slip";
            this.btnKitchenSlipHeader.OverrideDefault.Back.Color1 = System.Drawing.Color.BlueViolet;
            this.btnKitchenSlipHeader.OverrideDefault.Back.Color2 = System.Drawing.Color.BlueViolet;
            this.btnKitchenSlipHeader.ReloadTextAndImageOnSizeChanged = true;
            this.btnKitchenSlipHeader.StateCommon.Back.Color1 = System.Drawing.Color.BlueViolet;
            this.btnKitchenSlipHeader.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnKitchenSlipHeader.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnKitchenSlipHeader.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnKitchenSlipHeader.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnKitchenSlipHeader.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnKitchenSlipHeader.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnKitchenSlipHeader.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnKitchenSlipHeader.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnKitchenSlipHeader.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnKitchenSlipHeader.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(124)))), ((int)(((byte)(38)))), ((int)(((byte)(203)))));
            this.btnKitchenSlipHeader.TextWrapping = true;
            this.btnKitchenSlipHeader.Values.ExtraText = resources.GetString("btnKitchenSlipHeader.Values.ExtraText");
            this.btnKitchenSlipHeader.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnKitchenSlipHeader.Values.Image")));
            this.btnKitchenSlipHeader.Values.Text = resources.GetString("btnKitchenSlipHeader.Values.Text");
            this.btnKitchenSlipHeader.Click += new System.EventHandler(this.btnKitchenSlipHeader_Click);

            // 
            // btnKitchenSlipMiddle
            // 
            this.btnKitchenSlipMiddle.BgColor = System.Drawing.Color.BlueViolet;
            this.btnKitchenSlipMiddle.EditMode = false;
            resources.ApplyResources(this.btnKitchenSlipMiddle, "btnKitchenSlipMiddle");
            this.btnKitchenSlipMiddle.Name = "btnKitchenSlipMiddle";
            this.btnKitchenSlipMiddle.OriginalBackImage = null;
            this.btnKitchenSlipMiddle.OriginalExtraText = "Middle";
            this.btnKitchenSlipMiddle.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnKitchenSlipMiddle.OriginalImage")));
            this.btnKitchenSlipMiddle.OriginalText = "Kitchen Slip";
            this.btnKitchenSlipMiddle.OverrideDefault.Back.Color1 = System.Drawing.Color.BlueViolet;
            this.btnKitchenSlipMiddle.OverrideDefault.Back.Color2 = System.Drawing.Color.BlueViolet;
            this.btnKitchenSlipMiddle.ReloadTextAndImageOnSizeChanged = true;
            this.btnKitchenSlipMiddle.StateCommon.Back.Color1 = System.Drawing.Color.BlueViolet;
            this.btnKitchenSlipMiddle.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnKitchenSlipMiddle.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnKitchenSlipMiddle.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnKitchenSlipMiddle.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnKitchenSlipMiddle.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnKitchenSlipMiddle.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnKitchenSlipMiddle.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnKitchenSlipMiddle.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnKitchenSlipMiddle.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnKitchenSlipMiddle.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(124)))), ((int)(((byte)(38)))), ((int)(((byte)(203)))));
            this.btnKitchenSlipMiddle.TextWrapping = true;
            this.btnKitchenSlipMiddle.Values.ExtraText = resources.GetString("btnKitchenSlipMiddle.Values.ExtraText");
            this.btnKitchenSlipMiddle.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnKitchenSlipMiddle.Values.Image")));
            this.btnKitchenSlipMiddle.Values.Text = resources.GetString("btnKitchenSlipMiddle.Values.Text");
            this.btnKitchenSlipMiddle.Click += new System.EventHandler(this.btnKitchenSlipMiddle_Click);

            // 
            // btnKitchenSlipFooter
            // 
            this.btnKitchenSlipFooter.BgColor = System.Drawing.Color.BlueViolet;
            this.btnKitchenSlipFooter.EditMode = false;
            this.flowLayoutPanel1.SetFlowBreak(this.btnKitchenSlipFooter, true);
            resources.ApplyResources(this.btnKitchenSlipFooter, "btnKitchenSlipFooter");
            this.btnKitchenSlipFooter.Name = "btnKitchenSlipFooter";
            this.btnKitchenSlipFooter.OriginalBackImage = null;
            this.btnKitchenSlipFooter.OriginalExtraText = "Footer";
            this.btnKitchenSlipFooter.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnKitchenSlipFooter.OriginalImage")));
            this.btnKitchenSlipFooter.OriginalText = "Kitchen Slip";
            this.btnKitchenSlipFooter.OverrideDefault.Back.Color1 = System.Drawing.Color.BlueViolet;
            this.btnKitchenSlipFooter.OverrideDefault.Back.Color2 = System.Drawing.Color.BlueViolet;
            this.btnKitchenSlipFooter.ReloadTextAndImageOnSizeChanged = true;
            this.btnKitchenSlipFooter.StateCommon.Back.Color1 = System.Drawing.Color.BlueViolet;
            this.btnKitchenSlipFooter.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnKitchenSlipFooter.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnKitchenSlipFooter.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnKitchenSlipFooter.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnKitchenSlipFooter.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnKitchenSlipFooter.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnKitchenSlipFooter.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnKitchenSlipFooter.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnKitchenSlipFooter.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnKitchenSlipFooter.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(124)))), ((int)(((byte)(38)))), ((int)(((byte)(203)))));
            this.btnKitchenSlipFooter.TextWrapping = true;
            this.btnKitchenSlipFooter.Values.ExtraText = resources.GetString("btnKitchenSlipFooter.Values.ExtraText");
            this.btnKitchenSlipFooter.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnKitchenSlipFooter.Values.Image")));
            this.btnKitchenSlipFooter.Values.Text = resources.GetString("btnKitchenSlipFooter.Values.Text");
            this.btnKitchenSlipFooter.Click += new System.EventHandler(this.btnKitchenSlipFooter_Click);

            // 
            // btnOtherSlipOptions
            // 
            this.btnOtherSlipOptions.BgColor = System.Drawing.Color.DarkMagenta;
            this.btnOtherSlipOptions.EditMode = false;
            resources.ApplyResources(this.btnOtherSlipOptions, "btnOtherSlipOptions");
            this.btnOtherSlipOptions.Name = "btnOtherSlipOptions";
            this.btnOtherSlipOptions.OriginalBackImage = null;
            this.btnOtherSlipOptions.OriginalExtraText = "Options";
            this.btnOtherSlipOptions.OriginalImage = global::ePOS.Properties.Resources.shapes_white32;
            this.btnOtherSlipOptions.OriginalText = "Other Slips";
            this.btnOtherSlipOptions.OverrideDefault.Back.Color1 = System.Drawing.Color.DarkMagenta;
            this.btnOtherSlipOptions.OverrideDefault.Back.Color2 = System.Drawing.Color.DarkMagenta;
            this.btnOtherSlipOptions.ReloadTextAndImageOnSizeChanged = true;
            this.btnOtherSlipOptions.StateCommon.Back.Color1 = System.Drawing.Color.DarkMagenta;
            this.btnOtherSlipOptions.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnOtherSlipOptions.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnOtherSlipOptions.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnOtherSlipOptions.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnOtherSlipOptions.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnOtherSlipOptions.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnOtherSlipOptions.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnOtherSlipOptions.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnOtherSlipOptions.StateDisabled.Back.Color2 = System.Drawing.Color.Gray;
            this.btnOtherSlipOptions.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(0)))), ((int)(((byte)(125)))));
            this.btnOtherSlipOptions.TextWrapping = true;
            this.btnOtherSlipOptions.Values.ExtraText = resources.GetString("fastKryptonButton1.Values.ExtraText");
            this.btnOtherSlipOptions.Values.Image = global::ePOS.Properties.Resources.shapes_white32;
            this.btnOtherSlipOptions.Values.Text = resources.GetString("fastKryptonButton1.Values.Text");
            this.btnOtherSlipOptions.Click += new System.EventHandler(this.btnOtherSlipOptions_Click);

            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "StoreSettingsUC";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
        /// <summary>
        /// Bound to this control as its container in InitializeComponent and disposed through
        /// components.
        /// </summary>
        private ErrorProvider errorProvider;
        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private GUIs.Raw.FixFlowLayoutPanel flowLayoutPanel1;
        /// <summary>
        /// The guest check, sales receipt and kitchen slip groups each have four buttons: options,
        /// header, middle and footer.
        /// </summary>
        private GUIs.Raw.FastKryptonButton btnGuestCheckOptions;
        private GUIs.Raw.FastKryptonButton btnGuestCheckHeader;

        private GUIs.Raw.FastKryptonButton btnGuestCheckMiddle;

        private GUIs.Raw.FastKryptonButton btnGuestCheckFooter;
        private GUIs.Raw.FastKryptonButton btnSalesReceiptOptions;
        private GUIs.Raw.FastKryptonButton btnSalesReceiptHeader;

        private GUIs.Raw.FastKryptonButton btnSalesReceiptMiddle;

        private GUIs.Raw.FastKryptonButton btnSalesReceiptFooter;
        private GUIs.Raw.FastKryptonButton btnKitchenSlipOptions;
        private GUIs.Raw.FastKryptonButton btnKitchenSlipHeader;

        private GUIs.Raw.FastKryptonButton btnKitchenSlipMiddle;

        private GUIs.Raw.FastKryptonButton btnKitchenSlipFooter;
        /// <summary>
        /// The general store settings buttons are listed first in the flow panel, ahead of the
        /// receipt groups.
        /// </summary>
        private GUIs.Raw.FastKryptonButton btnEod;
        private GUIs.Raw.FastKryptonButton btnDrawerCashup;
        private GUIs.Raw.FastKryptonButton btnRestaurantScreen;
        private GUIs.Raw.FastKryptonButton btnOrderScreen;
        private GUIs.Raw.FastKryptonButton btnSettlementScreen;
        private GUIs.Raw.FastKryptonButton btnBackOfficeScreen;
        private GUIs.Raw.FastKryptonButton btnSecondaryDisplay;
        private GUIs.Raw.FastKryptonButton btnKeyboard;
        private GUIs.Raw.FastKryptonButton btnCustomBarcode;
        private GUIs.Raw.FastKryptonButton btnOrderStateOptions;
        private GUIs.Raw.FastKryptonButton btnGloriaFoodMenu;
        private GUIs.Raw.FastKryptonButton btnUberEatsMenu;
        private GUIs.Raw.FastKryptonButton btnSnapScan;
        private GUIs.Raw.FastKryptonButton btnAllReceiptOptions;
        private GUIs.Raw.FastKryptonButton btnAuditTrail;
        private GUIs.Raw.FastKryptonButton btnCommission;
        private GUIs.Raw.FastKryptonButton btnLineDisplay;
        /// <summary>
        /// The only button in this class with no Click handler here. Its behaviour is configured by
        /// the FunctionNumber, argument and permission properties set in InitializeComponent.
        /// </summary>
        private FunctionButton functionButton5;
        /// <summary>
        /// Its text resources are read under the fastKryptonButton1 keys, not under its own name,
        /// so those resource entries must keep that name.
        /// </summary>
        private GUIs.Raw.FastKryptonButton btnOtherSlipOptions;
    }
}
