/*
 * Lists clock-in records in a read-only grid bound to bsMain and lets the user filter, inspect and
 * edit them. A caller may preset searchEod or searchClockinType before Activate, which reads them
 * to lock or hide the matching filter controls and then calls Reload. Reload goes through the base
 * class template, which calls TemplateReloadMainlist to turn the filter controls into
 * SearchOptions and hand a Clockins.List query to the template. Changing the current row in bsMain
 * turns the four action buttons on or off. Those buttons open reports, receipts or an edit form
 * for the current row, and the report and receipt buttons only act on clock in/out records.
 */
#region

using ePOS.GUI.AdminPanels.ReportsMgmtUC.VS;
using ePOS.GUI.AdminPanels.SystemMgmtUC;
using ePOS.GUI.Controls.Report;
using ePOS.GUI.Forms;
using GUIs;
using GUIs.Common.Admin;
using GUIs.Keyboard;
using GUIs.Raw;
using ReportDb.ReportsUI;
using StandardDataDb.Entities;
using static StandardDataDb.Entities.Clockins;
using StandardPure;
using StandardUtilities;
using System;
using System.Linq;
using System.Windows.Forms;

#endregion

namespace ePOS.GUI.AdminPanels.ReportsMgmtUC
{
    /// <summary>
    ///     User Control that displays a list of clockins with search options.
    ///     It is possible to preselect the user to filter the list.
    /// </summary>
    internal partial class ClockinsUC : VSClockinsUC
    {
        /// <summary>
        ///     This is a user control that displays a list of Clockins.
        /// </summary>
        /// <param name="showEditButton"> Enables the edit button. </param>
        public ClockinsUC(bool showEditButton = true)
        {
            // InitializeComponent creates btnEditTime, so the showEditButton settings must come
            // after it. Only Visible stays as set here, because bsMain_CurrentChanged later
            // rewrites btnEditTime.Enabled on every row change.
            InitializeComponent();
            Text = "Clock In/Out History";
            Dock = DockStyle.Fill;
            btnEditTime.Enabled = showEditButton;
            btnEditTime.Visible = showEditButton;
        }

        //Tag Variables
        /// <summary>
        /// EOD Filter, displays list filtered by the selected EOD.
        /// </summary>
        public Eods searchEod = null;

        /// <summary>
        /// Clockin Type Filter, displays list filtered by the selected ClockinType.
        /// </summary>
        public ClockinType? searchClockinType = null;

        #region Provided

        /// <summary>
        /// Displays the List View
        /// </summary>
        public override FastKryptonDataGridView Dgv => dgvMain;
        /// <summary>
        /// Displays the buttons for selecting and resetting the List View
        /// </summary>
        public override Panel CrudButtons => panelButtons;
        /// <summary>
        /// Manages navigation down form the List View
        /// </summary>
        public override BindingSource Bs => bsMain;
        /// <summary>
        /// Main list Up/Down/Refresh Buttons
        /// </summary>
        public override UpDownNavigation NavigationUpDown => pNavigation;
        /// <summary>
        /// Context Menu for Main list
        /// </summary>
        public override ContextMenuStrip CmsMenu => cmsMain;
        /// <summary>
        /// Menu item for selecting all items in the Main list
        /// </summary>
        public override ToolStripMenuItem CmsMenuItem_SelectAll => itemSelectAll;
        /// <summary>
        /// Menu item for deselecting all items in the Main list
        /// </summary>
        public override ToolStripMenuItem CmsMenuItem_SelectNone => itemUnselectAll;
        /// <summary>
        /// Menu item for configuring columns in the Main list
        /// </summary>
        public override ToolStripMenuItem CmsMenuItem_ConfigColumns => itemConfigColumns;
        /// <summary>
        /// Menu item for Exporting the Main list
        /// </summary>
        public override ToolStripMenuItem CmsMenuItem_Export => itemExport;

        /// <summary>
        /// Stores the users security permissions for this user control.
        /// </summary>
        public override string SecProfileAppSettsName => "secpro_bo_audittrial";
        /// <summary>
        /// Enables or Disables the DataGridView.
        /// </summary>
        public override bool FrozenDgvReadonly => true;

        /// <summary>
        /// Prepares the clockin list.
        /// </summary>
        /// <returns></returns>
        public override bool Activate()
        {
            // Any exception is logged and turned into a false result, so the caller sees a failed
            // activation rather than an exception.
            try
            {
                //Set Search Combo
                CtrlHelper.SetEnums<ClockinType>(cbType);

                //If EOD Filter set, adjust UI
                if (searchEod != null)
                {
                    // searchEod takes precedence over the date filter's EOD range in
                    // TemplateReloadMainlist, so the search group is hidden. Disabling it also
                    // makes filterDates.Enabled read false, because WinForms reports a child as
                    // disabled when its parent is.
                    gbSearch.Enabled = false;
                    gbSearch.Visible = false;
                }

                //If ClockinType Filter set, adjust UI
                if (searchClockinType != null)
                {
                    // The combo was filled from the ClockinType enum just above, so the preset is
                    // selected by its integer value.
                    cbType.SelectedValue = (int)searchClockinType;
                    bType.Checked = true;
                    bType.Enabled = false;
                    // Setting bType.Checked fires bType_CheckedChanged, which re-enables cbType,
                    // so cbType must be disabled after the check box is set.
                    cbType.Enabled = false;
                }

                //Finally, reload data:
                Reload();
                // Returns true no matter what Reload returned.
                return true;
            }
            catch (Exception x)
            {
                TraceHelper.Ex(x, typeof(ClockinsUC));
                return false;
            }
        }

        /// <summary>
        /// Reloads the clockins list.
        /// </summary>
        /// <returns></returns>
        public override bool Reload() => TemplateBeginReloadEnd(true);

        #endregion


        #region Reload Templates

        /// <summary>
        /// Returns false without starting any query when the date fields fail validation.
        /// </summary>
        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // Collect filter parameters from UI
            if (!filterDates.ValidateFields())
            {
                return false;
            }

            // Takes only the first value from the date filter, or null when it has none. A
            // disabled filter, including one inside the disabled search group, contributes no date
            // or EOD range.
            var dateFilterValue = filterDates.Enabled 
                ? filterDates.GetValues().FirstOrDefaultNullSafe() 
                : null;

            // A preset EOD is used as both ends of the range. For example, with searchEod set to
            // EOD 12 and a date filter of EOD 10 to 15, both fromEod and toEod become 12. The type
            // filter applies only when it is preset, or when bType is checked and a value is
            // selected. The user filter applies only while advanced search is checked, even if
            // cbUser still holds a user.
            var searchOpt = new SearchOptions
            {
                fromEod = searchEod ?? dateFilterValue?.FromEod,
                toEod = searchEod ?? dateFilterValue?.ToEod,
                fromStarted = dateFilterValue?.FromDate,
                toStarted = dateFilterValue?.ToDate,
                type = searchClockinType ?? ((bType.Checked && cbType.SelectedValue != null) 
                    ? (ClockinType)cbType.SelectedValue 
                    : (ClockinType?)null),
                user = bAdvancedSearch.Checked ? cbUser.Tag as Users : null
            };

            // Define query
            TaskRunTemplateReloadMainlist(
                forceReload,
                () => Clockins.List(null, searchOpt)
            );
            // The options are captured by the lambda at this point, so filter changes made
            // afterwards do not affect this query.
            return true;
        }

        #endregion

        #region Events Handlers

        //Search Button
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs the query with whatever the filter controls currently hold.
                Reload();
            }
            catch (Exception x)
            {
                TraceHelper.Ex(x, typeof(ClockinsUC));
            }
        }

        //Reset Button
        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears the filters but does not reload, so the list keeps its old rows until
                // Search is pressed. A preset type stays checked, and the advanced-search check
                // box is left as it is.
                filterDates.ClearValue();
                if (searchClockinType == null)
                {
                    bType.Checked = false;
                }
                // The user-clear handler ignores its arguments, so it can be reused here with
                // nulls.
                btnUser_Clear_Click(null, null);
            }
            catch (Exception x)
            {
                TraceHelper.Ex(x, typeof(ClockinsUC));
            }
        }

        private void bAdvancedSearch_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Hiding the panel does not clear the chosen user. While the box is unchecked,
                // TemplateReloadMainlist simply ignores that user.
                pAdvancedSearch.Visible = bAdvancedSearch.Checked;
            }
            catch (Exception x)
            {
                TraceHelper.Ex(x, typeof(ClockinsUC));
            }
        }

        private void btnPrintSalesSummaryReport_Click(object sender, EventArgs e)
        {
            try
            {
                var clockin = GetBsCurrent();
                // The property pattern rejects both a null current row and rows that are not clock
                // in/out records.
                if (clockin is not { IsClockInOutType: true })
                {
                    return;
                }

                // CreateRunAt returns a sequence of reports, and only the first one is previewed.
                // The preview is non-modal and is not disposed by Popup.
                var report = BaseReportUI
                    .CreateRunAt(null, false, true, false,
                        StandardDataDb.Entities.Reports.ReportType.Sales_Summary,
                        "Clock Out Summary", $"for {clockin.UserReportName} (EOD #{clockin.EodNr})",
                        false, new ReportFilters(
                            ReportFilters.ReportFilterType.Clockin_No,
                            new ReportFilters.ReportFilterValues(ReportFilters.ReportFilterType.Clockin_No, clockin)
                            )
                    )
                    .FirstOrDefault();

                ReportPreviewForm.Popup(report, showAsDialog: false, dispose: false);
            }
            catch (Exception x)
            {
                TraceHelper.Ex(x, typeof(ClockinsUC));
            }
        }

        private void btnPrintSalesDetailReport_Click(object sender, EventArgs e)
        {
            try
            {
                var clockin = GetBsCurrent();
                if (clockin is not { IsClockInOutType: true })
                {
                    return;
                }

                // The detail report is built as a custom report filtered on this clockin's number,
                // with the user's report name in its title.
                var report = BaseReportUIHelper.CreateCustomReportUI(
                    new Reports(StandardDataDb.Entities.Reports.ReportType.Sales_Detail,
                        "Sales Detail for " + clockin.UserReportName
                    ),
                    true, false,
                    new ReportFilters(ReportFilters.ReportFilterType.Clockin_No,
                        new ReportFilters.ReportFilterValues(ReportFilters.ReportFilterType.Clockin_No, clockin))
                );

                ReportPreviewForm.Popup(report);
            }
            catch (Exception x)
            {
                TraceHelper.Ex(x, typeof(ClockinsUC));
            }
        }

        private void btnShowReceipts_Click(object sender, EventArgs e)
        {
            try
            {
                var clockin = GetBsCurrent();
                if (clockin is not { IsClockInOutType: true })
                {
                    return;
                }

                // Presetting searchClockin on the receipts control limits it to this clockin, in
                // the same way searchEod limits this control.
                var receiptsUiForParentEod = new ReceiptsUC
                {
                    searchClockin = clockin
                };

                EntityPopup<Receipts>.Popup(null, receiptsUiForParentEod, null,
                    false, false, true, false, false, false, false, null, false, "&CLOSE", true, false);
            }
            catch (Exception x)
            {
                TraceHelper.Ex(x, typeof(ClockinsUC));
            }
        }

        /// <summary>
        /// Keeps the action buttons in step with the current row. An empty list or a non clock
        /// in/out row disables all four.
        /// </summary>
        private void bsMain_CurrentChanged(object sender, EventArgs e)
        {
            try
            {
                var singleSelected = GetBsCurrent();
                if (singleSelected is { IsClockInOutType: true })
                {
                    btnPrintSalesSummaryReport.Enabled = true;
                    btnPrintSalesDetailReport.Enabled = true;
                    btnShowReceipts.Enabled = true;
                    btnEditTime.Enabled = true;
                }
                else
                {
                    btnPrintSalesSummaryReport.Enabled = false;
                    btnPrintSalesDetailReport.Enabled = false;
                    btnShowReceipts.Enabled = false;
                    btnEditTime.Enabled = false;
                }
            }
            catch (Exception x)
            {
                TraceHelper.Ex(x, typeof(ClockinsUC));
            }
        }

        private void cbUser_Click(object sender, EventArgs e)
        {
            try
            {
                // The current user is passed in as the preselection. If the popup returns anything
                // other than a Users entity, the previously chosen user is set again.
                var usr = EntityPopup<Users>
                        .Popup(null, new UsersUC(), cbUser.Tag,
                            false, true, true, false, true, false, false, null, true, null, true, false)
                    as Users ?? cbUser.Tag as Users;

                cbUser.SetEntity(usr);
            }
            catch (Exception x)
            {
                TraceHelper.Ex(x, typeof(ClockinsUC));
            }
        }

        private void btnUser_Clear_Click(object sender, EventArgs e)
        {
            // Ignores sender and e, which is why btnReset_Click can call it with nulls.
            cbUser.ClearEntity();
        }

        private void bType_CheckedChanged(object sender, EventArgs e)
        {
            // The type combo is usable only while its check box is checked.
            cbType.Enabled = bType.Checked;
        }

        private void btnEditTime_Click(object sender, EventArgs e)
        {
            try
            {
                // Only null is checked here. The button itself is disabled by
                // bsMain_CurrentChanged for rows that are not clock in/out records.
                var selectedClockin = GetBsCurrent();
                if (selectedClockin == null)
                {
                    return; // Early exit if no clockin is selected
                }

                // The form edits the object returned by ReGet, not the grid's row instance, so the
                // list changes only after an OK result.
                var clockin = selectedClockin.ReGet(null, new[] { "@" });
                var edit = new ClockinEditForm(clockin);
                edit.ShowDialogFormMainAndDispose(this);

                if (edit.ResultRR.IsOk())
                {
                    // On OK, the edited clockin comes back as the result tag. It replaces the row
                    // with the same id, and that row is then made current.
                    var editClockin = edit.ResultRR.GetTag() as Clockins;
                    if (editClockin != null)
                    {
                        ReplaceByIdInMainlist(editClockin);
                        SelectBsById(editClockin.id);
                    }
                }
            }
            catch (Exception x)
            {
                TraceHelper.Ex(x, typeof(ClockinsUC));
            }
        }

        #endregion
    }
}
