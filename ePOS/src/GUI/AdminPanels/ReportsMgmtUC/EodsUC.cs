/*
 * Shows a read-only grid of EOD records and lets the user drill into the currently selected one.
 * When the panel is activated, the base class's reload template calls TemplateReloadMainlist,
 * which fills the list through Eods.List. The binding source bsMain holds the current row, and
 * each time the current row changes, bsMain_CurrentChanged enables or disables the four action
 * buttons. Those buttons pass the current EOD either as searchEod to a clockins or receipts popup,
 * or as a single EOD filter to a sales report preview. The overridden properties give the base
 * class the grid, binding source, navigation bar and context-menu items that it drives.
 */
namespace ePOS.GUI.AdminPanels.ReportsMgmtUC
{
    using ePOS.GUI.Forms;
    using GUIs.Common;
    using GUIs.Common.Admin;
    using GUIs.Raw;
    using Krypton.Toolkit;
    using NHibernate;
    using NHibernate.Criterion;
    using ReportDb.ReportsUI;
    using StandardDataDb;
    using StandardDataDb.Entities;
    using StandardPure;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Linq;
    using System.Windows.Forms;
    using ePOS.GUI.AdminPanels.ReportsMgmtUC.VS;

    /// <summary>
    /// Panel that lists EOD entries and opens views scoped to one of them; the base VSEodsUC
    /// supplies the shared list behaviour through the overridden properties.
    /// </summary>
    internal class EodsUC : VSEodsUC
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EodsUC"/> class.
        /// </summary>
        public EodsUC() : base()
        {
            // Builds every control and wires the click and CurrentChanged handlers, so it has to
            // run before anything reads the fields below.
            InitializeComponent();

            // Set after InitializeComponent, so this caption replaces any text that
            // ApplyResources(this, "$this") assigned.
            this.Text = "EOD History";
            this.Dock = DockStyle.Fill;
     
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the DGV.
        /// </summary>
        /// <value>The DGV.</value>
        public override FastKryptonDataGridView Dgv => this.dgvMain;

        /// <summary>
        /// Gets the crud hideable panel.
        /// </summary>
        /// <value>The crud hideable panel.</value>
        public override Panel CrudButtons => this.panelButtons;

        /// <summary>
        /// Gets the bs.
        /// </summary>
        /// <value>The bs.</value>
        public override BindingSource Bs => this.bsMain;

        /// <summary>
        /// Gets the navigation up down.
        /// </summary>
        /// <value>The navigation up down.</value>
        public override UpDownNavigation NavigationUpDown => this.pNavigation;

        /// <summary>
        /// Gets the CMS menu.
        /// </summary>
        /// <value>The CMS menu.</value>
        public override ContextMenuStrip CmsMenu => this.cmsMain;

        /// <summary>
        /// Gets the CMS menu item_ select all.
        /// </summary>
        /// <value>The CMS menu item_ select all.</value>
        public override ToolStripMenuItem CmsMenuItem_SelectAll => this.itemSelectAll;

        /// <summary>
        /// Gets the CMS menu item_ select none.
        /// </summary>
        /// <value>The CMS menu item_ select none.</value>
        public override ToolStripMenuItem CmsMenuItem_SelectNone => this.itemUnselectAll;

        /// <summary>
        /// Gets the CMS menu item_ config columns.
        /// </summary>
        /// <value>The CMS menu item_ config columns.</value>
        public override ToolStripMenuItem CmsMenuItem_ConfigColumns => this.itemConfigColumns;

        /// <summary>
        /// Gets the CMS menu item_ export.
        /// </summary>
        /// <value>The CMS menu item_ export.</value>
        public override ToolStripMenuItem CmsMenuItem_Export => this.itemExport;

        /// <summary>
        /// Gets the sec profile app setts name.
        /// </summary>
        /// <value>The sec profile app setts name.</value>
        public override string SecProfileAppSettsName => "secpro_bo_audittrial";

        /// <summary>
        /// Gets a value indicating whether [frozen DGV readonly].
        /// </summary>
        /// <value><c>true</c> if [frozen DGV readonly]; otherwise, <c>false</c>.</value>
        public override bool FrozenDgvReadonly => true;

        #endregion

        #region Methods

        /// <summary>
        /// Activates this instance.
        /// </summary>
        /// <returns>System.Boolean.</returns>
        public override bool Activate()
        {
            // Any exception from the reload is logged and reported as false instead of being
            // thrown to the caller.
            try {
                Reload();
                return true;
            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(EodsUC), false, false);
            }
            return false;
        }

        /// <summary>
        /// Reloads this instance.
        /// </summary>
        /// <returns>System.Boolean.</returns>
        public override bool Reload()
        {
            // Delegates to the base class's reload template, passing true; the list itself is
            // produced by the TemplateReloadMainlist override below.
            return TemplateBeginReloadEnd(true);
        }

        /// <summary>
        /// Templates the reload mainlist.
        /// </summary>
        /// <param name="forceReload">if set to <c>true</c> [force reload].</param>
        /// <returns>System.Boolean.</returns>
        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // The query goes to the helper as a lambda, so it runs when the helper invokes it and
            // not here. The result is always true, whatever the query later does.
            TaskRunTemplateReloadMainlist(forceReload, () => Eods.List(null, Eods.EodType.EOD, false, "*"), null, null);
            return true;
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// Handles the Click event of the btnShowClockins control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnShowClockins_Click(object sender, EventArgs e)
        {
            try {
                // GetBsCurrent returns null when no row is current, for example on an empty list.
                // In that case the click does nothing.
                Eods searchingCashIn = this.GetBsCurrent();
                if (searchingCashIn == null)
                    return;

                // The selected EOD is handed over through searchEod on the embedded ClockinsUC.
                // This call differs from the receipts popup in one boolean flag and in the true
                // passed to the ClockinsUC constructor.
                EntityPopup<Clockins>.Popup(
                    null,
                    new ClockinsUC(true) { searchEod = searchingCashIn },
                    null, false, false, true, false, false, true, false, null, false,
                    "&CLOSE", true, false);
            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(EodsUC), false, false);
            }
        }
       
        /// <summary>
        /// Handles the Click event of the btnShowReceipts control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnShowReceipts_Click(object sender, EventArgs e)
        {
            try {
                // Same guard as the clockins button: there is no popup without a current row.
                Eods selectedEod = this.GetBsCurrent();
                if (selectedEod == null)
                    return;

                // The receipts view gets the EOD through searchEod; "&CLOSE" is the button
                // caption, with the ampersand marking its access key.
                EntityPopup<Receipts>.Popup(
                    null,
                    new ReceiptsUC() { searchEod = selectedEod },
                    null, false, false, true, false, false, false, false, null, false,
                    "&CLOSE", true, false);
            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(EodsUC), false, false);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnPrintSalesSummaryReport control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnPrintSalesSummaryReport_Click(object sender, EventArgs e)
        {
            try {
                // The handler re-checks for a current row even though CurrentChanged already
                // disables this button when there is none.
                Eods selectedEod = this.GetBsCurrent();
                if (selectedEod == null)
                    return;

                // Runs a Sales_Summary report whose only filter is the selected EOD; for nr 42 the
                // subtitle reads "for EOD #42". CreateRunAt returns a sequence, so only its first
                // element, or null if it is empty, reaches the preview.
                var report = BaseReportUI.CreateRunAt(null, true, false, false,
                    Reports.ReportType.Sales_Summary, "Sales Summary", string.Format("for EOD #{0}", selectedEod.nr), false,
                    new ReportFilters[] {
                        new ReportFilters(ReportFilters.ReportFilterType.EOD, new ReportFilters.ReportFilterValues[] {
                            new ReportFilters.ReportFilterValues(ReportFilters.ReportFilterType.EOD, selectedEod, (Eods)null)
                        })
                    }).FirstOrDefault();
                // Shows whatever the previous step produced, passing it on unchanged.
                ReportPreviewForm.Popup(report, false, false, true);

            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(ClockinsUC), false, false);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnPrintSalesDetailReport control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnPrintSalesDetailReport_Click(object sender, EventArgs e)
        {
            try {
                var selectedEod = GetBsCurrent();
                if (selectedEod == null)
                    return;

                // Unlike the summary, this builds a new Reports object whose title already
                // includes the number, for example "Sales Detail for EOD #42". It is passed
                // through CreateCustomReportUI together with the same single-EOD filter shape. The
                // (Eods)null cast selects the Eods-typed overload for the second filter value.
                var report = BaseReportUIHelper.CreateCustomReportUI(
                    new Reports(Reports.ReportType.Sales_Detail, string.Format("Sales Detail for EOD #{0}", selectedEod.nr)), true, false,
                    new ReportFilters[] {
                        new ReportFilters(ReportFilters.ReportFilterType.EOD, new ReportFilters.ReportFilterValues[] {
                            new ReportFilters.ReportFilterValues(ReportFilters.ReportFilterType.EOD, selectedEod, (Eods)null)
                        })
                    });
                ReportPreviewForm.Popup(report, false, false, true);

            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(ClockinsUC), false, false);
            }
        }

        /// <summary>
        /// Handles the CurrentChanged event of the bsMain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void bsMain_CurrentChanged(object sender, EventArgs e)
        {
            try {
                // The result is true exactly when a row is current; an empty list or a cleared
                // selection disables all four buttons together.
                var res = GetBsCurrent() != null;

                this.btnPrintSalesSummaryReport.Enabled = res;
                this.btnPrintSalesDetailReport.Enabled = res;
                this.btnShowReceipts.Enabled = res;
                this.btnShowClockins.Enabled = res;

            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(ClockinsUC), false, false);
            }
        }

        #endregion

        #region Designer

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is null until InitializeComponent creates it, hence the check before
            // disposing.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EodsUC));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvMain = new GUIs.Raw.FastKryptonDataGridView();
            this.nrDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.startedLocalDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.endedLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Duration = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CreatedUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClosedUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.receiptnr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmsMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.itemUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.itemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.itemConfigColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.bsMain = new System.Windows.Forms.BindingSource(this.components);
            this.pNavigation = new GUIs.Common.Admin.UpDownNavigation();
            this.panelButtons = new Krypton.Toolkit.KryptonPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnPrintSalesDetailReport = new Krypton.Toolkit.KryptonButton();
            this.btnShowClockins = new Krypton.Toolkit.KryptonButton();
            this.btnPrintSalesSummaryReport = new Krypton.Toolkit.KryptonButton();
            this.btnShowReceipts = new Krypton.Toolkit.KryptonButton();
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).BeginInit();
            this.cmsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvMain
            // 
            this.dgvMain.AllowUserToAddRows = false;
            this.dgvMain.AllowUserToOrderColumns = true;
            this.dgvMain.AutoGenerateColumns = false;
            this.dgvMain.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvMain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nrDataGridViewTextBoxColumn,
            this.startedLocalDataGridViewTextBoxColumn,
            this.endedLocal,
            this.Duration,
            this.CreatedUserName,
            this.ClosedUserName,
            this.receiptnr,
            this.id});
            this.dgvMain.ContextMenuStrip = this.cmsMain;
            this.dgvMain.DataSource = this.bsMain;
            resources.ApplyResources(this.dgvMain, "dgvMain");
            this.dgvMain.EnableSelectionColumn = false;
            this.dgvMain.Name = "dgvMain";
            this.dgvMain.ReadOnly = true;
            this.dgvMain.RowHeadersVisible = false;
            this.dgvMain.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // nrDataGridViewTextBoxColumn
            // 
            this.nrDataGridViewTextBoxColumn.DataPropertyName = "nr";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.nrDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(this.nrDataGridViewTextBoxColumn, "nrDataGridViewTextBoxColumn");
            this.nrDataGridViewTextBoxColumn.Name = "nrDataGridViewTextBoxColumn";
            this.nrDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // startedLocalDataGridViewTextBoxColumn
            // 
            this.startedLocalDataGridViewTextBoxColumn.DataPropertyName = "startedLocal";
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.startedLocalDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle8;
            resources.ApplyResources(this.startedLocalDataGridViewTextBoxColumn, "startedLocalDataGridViewTextBoxColumn");
            this.startedLocalDataGridViewTextBoxColumn.Name = "startedLocalDataGridViewTextBoxColumn";
            this.startedLocalDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // endedLocal
            // 
            this.endedLocal.DataPropertyName = "endedLocal";
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.endedLocal.DefaultCellStyle = dataGridViewCellStyle9;
            resources.ApplyResources(this.endedLocal, "endedLocal");
            this.endedLocal.Name = "endedLocal";
            this.endedLocal.ReadOnly = true;
            // 
            // Duration
            // 
            this.Duration.DataPropertyName = "DurationHmmDisplay";
            resources.ApplyResources(this.Duration, "Duration");
            this.Duration.Name = "Duration";
            this.Duration.ReadOnly = true;
            // 
            // CreatedUserName
            // 
            this.CreatedUserName.DataPropertyName = "CreatedUserName";
            resources.ApplyResources(this.CreatedUserName, "CreatedUserName");
            this.CreatedUserName.Name = "CreatedUserName";
            this.CreatedUserName.ReadOnly = true;
            // 
            // ClosedUserName
            // 
            this.ClosedUserName.DataPropertyName = "ClosedUserName";
            resources.ApplyResources(this.ClosedUserName, "ClosedUserName");
            this.ClosedUserName.Name = "ClosedUserName";
            this.ClosedUserName.ReadOnly = true;
            // 
            // receiptnr
            // 
            this.receiptnr.DataPropertyName = "finalizednr";
            resources.ApplyResources(this.receiptnr, "receiptnr");
            this.receiptnr.Name = "receiptnr";
            this.receiptnr.ReadOnly = true;
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            resources.ApplyResources(this.id, "id");
            this.id.Name = "id";
            this.id.ReadOnly = true;
            // 
            // cmsMain
            // 
            resources.ApplyResources(this.cmsMain, "cmsMain");
            this.cmsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemSelectAll,
            this.itemUnselectAll,
            this.toolStripSeparator2,
            this.itemExport,
            this.itemConfigColumns});
            this.cmsMain.Name = "cmsArticles";
            this.cmsMain.ShowImageMargin = false;
            // 
            // itemSelectAll
            // 
            this.itemSelectAll.Name = "itemSelectAll";
            resources.ApplyResources(this.itemSelectAll, "itemSelectAll");
            // 
            // itemUnselectAll
            // 
            this.itemUnselectAll.Name = "itemUnselectAll";
            resources.ApplyResources(this.itemUnselectAll, "itemUnselectAll");
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // itemExport
            // 
            this.itemExport.Name = "itemExport";
            resources.ApplyResources(this.itemExport, "itemExport");
            // 
            // itemConfigColumns
            // 
            this.itemConfigColumns.Name = "itemConfigColumns";
            resources.ApplyResources(this.itemConfigColumns, "itemConfigColumns");
            // 
            // bsMain
            // 
            this.bsMain.DataSource = typeof(StandardDataDb.Entities.Eods);
            this.bsMain.CurrentChanged += new System.EventHandler(this.bsMain_CurrentChanged);
            // 
            // pNavigation
            // 
            this.pNavigation.BindingSource = this.bsMain;
            resources.ApplyResources(this.pNavigation, "pNavigation");
            this.pNavigation.Name = "pNavigation";
            this.pNavigation.RefreshButtonVisible = true;
            // 
            // panelButtons
            // 
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Controls.Add(this.tableLayoutPanel1);
            this.panelButtons.Name = "panelButtons";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.Controls.Add(this.btnPrintSalesDetailReport, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnShowClockins, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnPrintSalesSummaryReport, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnShowReceipts, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // btnPrintSalesDetailReport
            // 
            resources.ApplyResources(this.btnPrintSalesDetailReport, "btnPrintSalesDetailReport");
            this.btnPrintSalesDetailReport.Name = "btnPrintSalesDetailReport";
            this.btnPrintSalesDetailReport.StateCommon.Content.Image.ImageH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnPrintSalesDetailReport.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnPrintSalesDetailReport.StateCommon.Content.LongText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnPrintSalesDetailReport.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnPrintSalesDetailReport.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnPrintSalesDetailReport.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnPrintSalesDetailReport.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnPrintSalesDetailReport.Values.ExtraText = resources.GetString("btnPrintSalesDetailReport.Values.ExtraText");
            this.btnPrintSalesDetailReport.Values.Text = resources.GetString("btnPrintSalesDetailReport.Values.Text");
            this.btnPrintSalesDetailReport.Click += new System.EventHandler(this.btnPrintSalesDetailReport_Click);
            // 
            // btnShowClockins
            // 
            resources.ApplyResources(this.btnShowClockins, "btnShowClockins");
            this.btnShowClockins.Name = "btnShowClockins";
            this.btnShowClockins.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnShowClockins.StateCommon.Content.LongText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnShowClockins.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnShowClockins.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnShowClockins.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnShowClockins.Values.ExtraText = resources.GetString("btnShowClockins.Values.ExtraText");
            this.btnShowClockins.Values.Text = resources.GetString("btnShowClockins.Values.Text");
            this.btnShowClockins.Click += new System.EventHandler(this.btnShowClockins_Click);
            // 
            // btnPrintSalesSummaryReport
            // 
            resources.ApplyResources(this.btnPrintSalesSummaryReport, "btnPrintSalesSummaryReport");
            this.btnPrintSalesSummaryReport.Name = "btnPrintSalesSummaryReport";
            this.btnPrintSalesSummaryReport.StateCommon.Content.Image.ImageH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnPrintSalesSummaryReport.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnPrintSalesSummaryReport.StateCommon.Content.LongText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnPrintSalesSummaryReport.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnPrintSalesSummaryReport.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnPrintSalesSummaryReport.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnPrintSalesSummaryReport.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnPrintSalesSummaryReport.Values.ExtraText = resources.GetString("btnPrintSalesSummaryReport.Values.ExtraText");
            this.btnPrintSalesSummaryReport.Values.Text = resources.GetString("btnPrintSalesSummaryReport.Values.Text");
            this.btnPrintSalesSummaryReport.Click += new System.EventHandler(this.btnPrintSalesSummaryReport_Click);
            // 
            // btnShowReceipts
            // 
            resources.ApplyResources(this.btnShowReceipts, "btnShowReceipts");
            this.btnShowReceipts.Name = "btnShowReceipts";
            this.btnShowReceipts.StateCommon.Content.Image.ImageH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnShowReceipts.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnShowReceipts.StateCommon.Content.LongText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnShowReceipts.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnShowReceipts.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnShowReceipts.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnShowReceipts.Values.ExtraText = resources.GetString("btnShowReceipts.Values.ExtraText");
            this.btnShowReceipts.Values.Text = resources.GetString("btnShowReceipts.Values.Text");
            this.btnShowReceipts.Click += new System.EventHandler(this.btnShowReceipts_Click);
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.dgvMain);
            this.kryptonPanel1.Controls.Add(this.pNavigation);
            this.kryptonPanel1.Controls.Add(this.panelButtons);
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            // 
            // EodsUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "EodsUC";
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).EndInit();
            this.cmsMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Typed to Eods in InitializeComponent, which lets the grid columns bind by property name.
        /// Its CurrentChanged event drives the button enabling.
        /// </summary>
        internal System.Windows.Forms.BindingSource bsMain;
        /// <summary>
        /// Read-only, full-row-select grid with user-added rows turned off and columns set up by
        /// hand rather than generated automatically.
        /// </summary>
        internal FastKryptonDataGridView dgvMain;
        /// <summary>
        /// Navigation bar bound to bsMain, with its refresh button shown.
        /// </summary>
        private UpDownNavigation pNavigation;
        private KryptonPanel panelButtons;
        private KryptonButton btnShowClockins;
        private ContextMenuStrip cmsMain;
        private ToolStripMenuItem itemSelectAll;
        private ToolStripMenuItem itemUnselectAll;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem itemExport;
        private ToolStripMenuItem itemConfigColumns;
        private KryptonPanel kryptonPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private KryptonButton btnPrintSalesDetailReport;
        private KryptonButton btnPrintSalesSummaryReport;
        private KryptonButton btnShowReceipts;
        private DataGridViewTextBoxColumn nrDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn startedLocalDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn endedLocal;
        /// <summary>
        /// Binds to DurationHmmDisplay rather than to a property named Duration.
        /// </summary>
        private DataGridViewTextBoxColumn Duration;
        private DataGridViewTextBoxColumn CreatedUserName;
        private DataGridViewTextBoxColumn ClosedUserName;
        /// <summary>
        /// Despite its name, this column binds to finalizednr.
        /// </summary>
        private DataGridViewTextBoxColumn receiptnr;
        /// <summary>
        /// Shows the EOD's id property, read-only like the other columns.
        /// </summary>
        private DataGridViewTextBoxColumn id;
        #endregion
    }
}
