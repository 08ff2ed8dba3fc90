/*
 * Maps a table of per-report print options to and from AppSetts records. Subclasses supply a
 * TableLayoutPanel and header labels through the virtual properties. Each option row has a name
 * Label, whose Tag holds the setting's base name, and checkboxes under the A4, receipt and
 * receipt-detail header columns. SetReportSettings wires the checkbox events, stores the report
 * and ticks boxes from stored settings. GetReportSettings later reads the boxes back into settings
 * tied to that stored report, and the receipt box in each row enables or disables that row's
 * detail box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using StandardDataDb.Entities;
using StandardPure;

namespace ePOS.GUI.AdminPanels.ReportsMgmtUC
{
    internal class ROptions_UserControl : UserControl
    {
        /// <summary>
        /// Set by SetReportSettings and attached to every setting that GetReportSettings builds, so
        /// that call must come first.
        /// </summary>
        protected Reports? Report;

        /// <summary>
        /// Stays null unless a subclass overrides it, and every method checks for null before using
        /// it.
        /// </summary>
        protected virtual TableLayoutPanel TableOptions { get; }
        protected virtual Label LabelA4Format { get; }
        protected virtual Label LabelReceiptFormat { get; }
        protected virtual Label LabelReceiptFormatDetails { get; }
        /// <summary>
        /// Marks the first option row; its column is also where GetReportSettings looks for the
        /// name labels.
        /// </summary>
        protected virtual Label LabelFirstSett { get; }
        /// <summary>
        /// Marks the last option row; rows from the first marker to this one, inclusive, are
        /// scanned.
        /// </summary>
        protected virtual Label LabelLastSett { get; }

        public bool HasVisibleControls()
        {
            // Only direct children of the table are checked, so a visible child hidden inside a
            // nested container does not count.
            if (this.TableOptions != null && this.TableOptions.HasChildren)
                return this.TableOptions.Controls.OfType<Control>().Any(c => c.Visible);
            return false;
        }

        public virtual void SetReportSettings(Reports report, ISet<AppSetts> reportSetts)
        {
            // Runs before the boxes are ticked, so each Checked change below raises CheckedChanged
            // and sets the matching detail box's Enabled state.
            this.InitEvents();
            this.Report = report;
            if (reportSetts == null) return;
            // Without the table or all three header labels there are no columns to map into, so
            // nothing is loaded.
            if (this.TableOptions == null || this.LabelA4Format == null || this.LabelReceiptFormat == null || this.LabelReceiptFormatDetails == null) return;

            int colFor_A4 = this.TableOptions.GetPositionFromControl(this.LabelA4Format).Column;
            int colFor_Receipt = this.TableOptions.GetPositionFromControl(this.LabelReceiptFormat).Column;
            int colFor_Receipt_Detail = this.TableOptions.GetPositionFromControl(this.LabelReceiptFormatDetails).Column;

            foreach (AppSetts appSett in reportSetts)
            {
                string name = appSett.name;
                // The "_detail" suffix is tested first and removed before the format suffix check.
                // For example, "x_receipt_format_detail" becomes a receipt setting that targets
                // the detail column.
                bool isDetail = name.EndsWith("_detail");
                if (isDetail) name = StrHelper.TrimEnd(name, "_detail");

                bool is_A4_setting = name.EndsWith("_a4_format");
                bool is_Receipt_setting = name.EndsWith("_receipt_format");
                // Names with neither suffix, and settings whose valuebool is null, leave the boxes
                // unchanged.
                if ((is_A4_setting || is_Receipt_setting) && appSett.valuebool.HasValue)
                {
                    string cleanSettName = is_A4_setting ? StrHelper.TrimEnd(name, "_a4_format") : StrHelper.TrimEnd(name, "_receipt_format");
                    // The first Label with a matching Tag is used, and it can sit on any row of
                    // the table, not only between the first and last markers.
                    Label? cRow = this.TableOptions.Controls.OfType<Label>().FirstOrDefault(c => c.Tag != null && c.Tag.ToString() == cleanSettName);
                    if (cRow != null)
                    {
                        TableLayoutPanelCellPosition pos = this.TableOptions.GetPositionFromControl(cRow);
                        // A4 settings always go to the A4 column, even when the name ended in
                        // "_detail".
                        int? col = is_A4_setting ? colFor_A4 : isDetail ? colFor_Receipt_Detail : colFor_Receipt;

                        var control = this.TableOptions.GetControlFromPosition(col.Value, pos.Row);
                        var ckbxSett = control as CheckBox;
                        // If the cell is empty or holds something other than a CheckBox, the
                        // setting is skipped.
                        if (ckbxSett != null)
                        {
                            ckbxSett.Checked = appSett.valuebool.Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty list when the layout properties are missing and null when an exception
        /// is thrown. Settings are tied to the stored Report field.
        /// </summary>
        public virtual IList<AppSetts>? GetReportSettings(Reports report)
        {
            try
            {
                List<AppSetts> ret = new List<AppSetts>();
                if (this.TableOptions == null || this.LabelA4Format == null || this.LabelReceiptFormat == null || this.LabelReceiptFormatDetails == null) return ret;
                if (this.LabelFirstSett == null || this.LabelLastSett == null) return ret;

                int colFor_A4 = this.TableOptions.GetPositionFromControl(this.LabelA4Format).Column;
                int colFor_Receipt = this.TableOptions.GetPositionFromControl(this.LabelReceiptFormat).Column;
                int colFor_Receipt_Detail = this.TableOptions.GetPositionFromControl(this.LabelReceiptFormatDetails).Column;

                TableLayoutPanelCellPosition posFirst = this.TableOptions.GetPositionFromControl(this.LabelFirstSett);
                TableLayoutPanelCellPosition posLast = this.TableOptions.GetPositionFromControl(this.LabelLastSett);

                for (int row = posFirst.Row; row <= posLast.Row; row++)
                {
                    // Rows with no Label, or a Label without a Tag, in the name column are
                    // skipped.
                    var cName = this.TableOptions.GetControlFromPosition(posFirst.Column, row) as Label;
                    if (cName != null && cName.Tag != null)
                    {
                        string? name = cName.Tag.ToString();

                        var cFor_A4 = this.TableOptions.GetControlFromPosition(colFor_A4, row) as CheckBox;
                        if (cFor_A4 != null)
                        {
                            // The name is the Tag plus a format suffix, the reverse of the parsing
                            // in SetReportSettings. A row whose receipt and detail boxes both
                            // exist yields both "_receipt_format" and "_receipt_format_detail".
                            var appSett = new AppSetts(name + "_a4_format", this.Report)
                            {
                                valuebool = cFor_A4.Checked
                            };
                            ret.Add(appSett);
                        }

                        var cFor_Receipt = this.TableOptions.GetControlFromPosition(colFor_Receipt, row) as CheckBox;
                        if (cFor_Receipt != null)
                        {
                            var appSett = new AppSetts(name + "_receipt_format", this.Report)
                            {
                                valuebool = cFor_Receipt.Checked
                            };
                            ret.Add(appSett);
                        }

                        var cFor_Receipt_Detail = this.TableOptions.GetControlFromPosition(colFor_Receipt_Detail, row) as CheckBox;
                        if (cFor_Receipt_Detail != null)
                        {
                            var appSett = new AppSetts(name + "_receipt_format_detail", this.Report)
                            {
                                valuebool = cFor_Receipt_Detail.Checked
                            };
                            ret.Add(appSett);
                        }
                    }
                }
                return ret;
            }
            catch (Exception ex)
            {
                // The exception is logged and null is returned, so callers must tell this apart
                // from an empty list.
                TraceHelper.Ex(ex, typeof(ROptions_UserControl), false, false);
                return null;
            }
        }

        private void InitEvents()
        {
            try
            {
                // Only the receipt and detail columns are wired, so the A4 header label is not
                // needed here.
                if (this.TableOptions == null || this.LabelReceiptFormat == null || this.LabelReceiptFormatDetails == null) return;
                if (this.LabelFirstSett == null || this.LabelLastSett == null) return;
                int colFor_Receipt = this.TableOptions.GetPositionFromControl(this.LabelReceiptFormat).Column;
                int colFor_Receipt_Detail = this.TableOptions.GetPositionFromControl(this.LabelReceiptFormatDetails).Column;

                TableLayoutPanelCellPosition posFirst = this.TableOptions.GetPositionFromControl(this.LabelFirstSett);
                TableLayoutPanelCellPosition posLast = this.TableOptions.GetPositionFromControl(this.LabelLastSett);

                for (int row = posFirst.Row; row <= posLast.Row; row++)
                {
                    var cFor_Receipt = this.TableOptions.GetControlFromPosition(colFor_Receipt, row) as CheckBox;
                    if (cFor_Receipt != null)
                    {
                        cFor_Receipt.CheckedChanged += Format_CheckedChanged;
                    }

                    var cFor_Receipt_Detail = this.TableOptions.GetControlFromPosition(colFor_Receipt_Detail, row) as CheckBox;
                    if (cFor_Receipt_Detail != null)
                    {
                        // Detail boxes also raise the handler, but it acts only for the receipt
                        // column, so their changes alter nothing.
                        cFor_Receipt_Detail.CheckedChanged += Format_CheckedChanged;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(ROptions_UserControl), false, false);
            }
        }

        private void Format_CheckedChanged(object? sender, EventArgs e)
        {
            try
            {
                if (!(this.TableOptions is TableLayoutPanel tb)) return;
                if (this.LabelReceiptFormat == null || this.LabelReceiptFormatDetails == null) return;
                var ckBoxFormat = sender as CheckBox;
                if (ckBoxFormat == null) return;

                var posFormat = tb.GetPositionFromControl(ckBoxFormat);
                // GetPositionFromControl gives -1 for a control that is not in the table, so a box
                // outside the grid is ignored.
                if (posFormat.Column < 0 || posFormat.Row < 0) return;

                int colFor_Receipt = tb.GetPositionFromControl(this.LabelReceiptFormat).Column;
                int colFor_Receipt_Detail = tb.GetPositionFromControl(this.LabelReceiptFormatDetails).Column;

                if (posFormat.Column == colFor_Receipt)
                {
                    var cFor_ReceiptDetail = tb.GetControlFromPosition(colFor_Receipt_Detail, posFormat.Row) as CheckBox;
                    if (cFor_ReceiptDetail != null)
                    {
                        // The detail box stays usable only while its row's receipt box is checked.
                        // Its own Checked value is kept, so GetReportSettings still reads it when
                        // it is disabled.
                        cFor_ReceiptDetail.Enabled = ckBoxFormat.Checked;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(ROptions_UserControl), false, false);
            }
        }
    }
}
