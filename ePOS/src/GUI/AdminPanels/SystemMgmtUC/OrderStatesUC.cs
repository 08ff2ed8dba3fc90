/*
 * Lists order states in an admin grid whose buttons, context menu and navigation bar are handed to
 * the base screen through the overriding properties. Rows live in a static list and version stamp
 * shared by every instance, and TemplateReloadMainlist refetches the list only when forced or when
 * the stamp is out of date, then lets the base step run. PerformAdd and PerformEdit open the order
 * state dialog and return the dialog's entity on success or null otherwise. The colour column has
 * no bound property, so CellFormatting paints it from each row's stored ARGB value.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using StandardUtilities;
using StandardPure;
using StandardDataDb;
using StandardDataDb.Entities;
using DataDb;
using GUIs;
using GUIs.Raw;
using GUIs.Common;
using GUIs.Common.Admin;
using ePOS.GUI;
using ePOS.GUI.MainPanels;
using ePOS.GUI.AdminPanels.SystemMgmtUC.VS;


namespace ePOS.GUI.AdminPanels.SystemMgmtUC
{
     internal class OrderStatesUC : VSOrderStatesUC
     {
          /// <summary>
          /// Static so the loaded rows survive this control being disposed and recreated. The list
          /// is swapped in place with ResetRange rather than replaced, so bindings to it stay
          /// attached.
          /// </summary>
          private static ObservableRangeCollection<OrderStates> GlobalMainlist = new ObservableRangeCollection<OrderStates>();
          /// <summary>
          /// Starts at a sentinel version with an empty Guid so that the first reload check always
          /// treats the cache as uninitialised.
          /// </summary>
          private static CacheVid GlobalMainlistVid = new CacheVid(-65535L, default(Guid));
          #region Gui Abstracts Method Implementations Begin

          public override FastKryptonDataGridView Dgv { get { return dgvMain; } }

          public override BindingSource Bs { get { return bsMain; } }

          public override Panel CrudButtons { get { return panelButtons; } }

          /// <summary>
          /// pNavigation is bound to bsMain in InitializeComponent and has its refresh button
          /// shown.
          /// </summary>
          public override GUIs.Common.Admin.UpDownNavigation NavigationUpDown { get { return pNavigation; } }

          /// <summary>
          /// cmsMain is attached to the grid as its ContextMenuStrip; its select-all, select-none,
          /// export and column items are exposed to the base by the next four properties.
          /// </summary>
          public override System.Windows.Forms.ContextMenuStrip CmsMenu { get { return this.cmsMain; } }

          public override System.Windows.Forms.ToolStripMenuItem CmsMenuItem_SelectAll { get { return this.itemSelectAll; } }

          public override System.Windows.Forms.ToolStripMenuItem CmsMenuItem_SelectNone { get { return this.itemUnselectAll; } }
          
          public override System.Windows.Forms.ToolStripMenuItem CmsMenuItem_ConfigColumns { get { return this.itemConfigColumns; } }

          public override System.Windows.Forms.ToolStripMenuItem CmsMenuItem_Export { get { return this.itemExport; } }

          /// <summary>
          /// These five buttons, including the two move buttons, sit in panelButtons, which
          /// CrudButtons also returns.
          /// </summary>
          public override Control DeleteButton { get { return btnDelete; } }

          public override Control AddButton { get { return btnNew; } }

          public override Control EditButton { get { return btnEdit; } }

          public override Control MoveUpButton { get { return btnUp; } }

          public override Control MoveDownButton { get { return btnDown; } }

          /// <summary>
          /// Security profile setting name used by the base class for this screen.
          /// </summary>
          public override string SecProfileAppSettsName { get { return "secpro_bo_storesettings"; } }

          #endregion

          #region Public Constructor Begin

          public OrderStatesUC()
          {
               InitializeComponent();
               base.Text = "Order States";
               base.Dock = DockStyle.Fill;
          }
          #endregion
          #region Public Methods Begin

          public override bool Activate() { return TemplateBeginReloadEnd(false); }

          public override bool Reload() { return TemplateBeginReloadEnd(true); }

          /// <summary>
          /// Both accessors go to the static field, so assigning here changes the list seen by
          /// every instance of the screen, not just this one.
          /// </summary>
          public override ObservableRangeCollection<OrderStates> mainlist { get { return GlobalMainlist; } set { GlobalMainlist = value; } }

          protected override bool TemplateReloadMainlist(bool forceReload)
          {
               // Reads the latest version stamp for OrderStates with a null argument; the static
               // stamp is compared against it below.
               CacheVid rowGuidVid = BaseEntity<OrderStates>.RefreshLastRemoteVid(null);

               // Static cache: every instance of this screen shares one list and one version
               // stamp. The list is refetched when forced, when the stamp is still at its initial
               // value or belongs to another database, or when the remote version has moved.
               // Otherwise the cached rows are reused without a query.
               if (forceReload || GlobalMainlistVid.IsInitVidOrNotEqDbId(rowGuidVid) || GlobalMainlistVid.NotEq(rowGuidVid))
               {
                    // Example: on the first Activate forceReload is false, but the stamp is still
                    // the sentinel, so all columns are fetched and the stamp takes rowGuidVid; a
                    // second Activate with an unchanged remote stamp skips the query; Reload
                    // passes true and refetches whatever the stamps say.
                    mainlist.ResetRange(OrderStates.List(null, false, new string[] { "*" }));
                    // Record the version only after the list has been replaced, so a failed fetch
                    // leaves the old stamp and the next activation tries again.
                    GlobalMainlistVid.Update(rowGuidVid);
               }

               // Runs on every path, whether or not the list was refetched, so the base step
               // always sees the static list.
               return base.TemplateReloadMainlist(forceReload);
          }

          #endregion
          #region GUI Launch methods Begin

          /// <summary>
          /// Opens the dialog in NEW mode and returns the created state only when the dialog
          /// reports success. A cancel or an exception returns null.
          /// </summary>
          public override OrderStates PerformAdd()
          {
               try
               {
                    // No entity is passed in NEW mode; the form's IsSuccess and OrderState are
                    // read after ShowDialogFormMainAndDispose returns.
                    OrderStateForm frmAdd = new OrderStateForm(GlobalUserControl.FormMode.NEW, null, this);
                    GUIsHelper.ShowDialogFormMainAndDispose(frmAdd, this);
                    return frmAdd.IsSuccess ? frmAdd.OrderState : null;
               }
               catch (Exception ex)
               {
                    // The failure is logged and reported as null, which a caller cannot tell apart
                    // from a cancel.
                    TraceHelper.Ex(ex, typeof(OrderStatesUC));
                    return null;
               }
          }

          /// <summary>
          /// Same as PerformAdd, but in EDIT mode on the given row. Null means nothing changed.
          /// </summary>
          public override OrderStates PerformEdit(OrderStates ent)
          {
               try
               {
                    // The row to edit goes to the form with EDIT mode, and the result is read from
                    // the form the same way as in PerformAdd.
                    OrderStateForm frmEdit = new OrderStateForm(GlobalUserControl.FormMode.EDIT, ent, this);
                    GUIsHelper.ShowDialogFormMainAndDispose(frmEdit, this);
                    return frmEdit.IsSuccess ? frmEdit.OrderState : null;
               }
               catch (Exception ex)
               {
                    TraceHelper.Ex(ex, typeof(OrderStatesUC));
                    return null;
               }
          }
          #endregion
          #region Extended Gui Events Method Implementations Begin

          private void dgvMain_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
          {
               try
               {
                    // Only the colour column is handled; every other cell keeps the formatting the
                    // grid gives it.
                    if (e.ColumnIndex == colBgcolor.Index)
                    {
                         // Rows are taken through the binding source, and a null result means no
                         // entity at that row index, so the cell is left unformatted.
                         OrderStates o = this.GetBsByIndex(e.RowIndex);
                         if (o == null) { return; }
                         // The colour column has no bound property. Each cell is painted from the
                         // row's stored ARGB value, or white when none is set. SelectionBackColor
                         // is set as well, so a selected row still shows its own colour instead of
                         // the grid highlight.
                         System.Drawing.Color c = o.backcolor != null ? System.Drawing.Color.FromArgb(o.backcolor.Value) : System.Drawing.Color.White;
                         // Example: a backcolor of -16776961, which is 0xFF0000FF, gives alpha 255
                         // and pure blue.
                         e.CellStyle.BackColor = c;
                         e.CellStyle.SelectionBackColor = c;
                    }
               }
               catch (Exception ex)
               {
                    // A formatting failure is logged and the cell is drawn with the style it had.
                    TraceHelper.Ex(ex, typeof(OrderStatesUC));
               }
          }
          #endregion

          #region Component Designer generated code

          private System.ComponentModel.IContainer components;
          private System.Windows.Forms.BindingSource bsMain;
          private Krypton.Toolkit.KryptonPanel kryptonPanel1;
          private Krypton.Toolkit.KryptonPanel panelButtons;
          private Krypton.Toolkit.KryptonButton btnNew;
          private Krypton.Toolkit.KryptonButton btnEdit;
          private Krypton.Toolkit.KryptonButton btnDelete;
          internal GUIs.Raw.FastKryptonDataGridView dgvMain;
          private GUIs.Common.Admin.UpDownNavigation pNavigation;
          private Krypton.Toolkit.KryptonButton btnDown;
          private Krypton.Toolkit.KryptonButton btnUp;
          private System.Windows.Forms.ContextMenuStrip cmsMain;
          private System.Windows.Forms.ToolStripMenuItem itemSelectAll;
          private System.Windows.Forms.ToolStripMenuItem itemUnselectAll;
          private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
          private System.Windows.Forms.ToolStripMenuItem itemExport;
          private System.Windows.Forms.ToolStripMenuItem itemConfigColumns;
          /// <summary>
          /// Nine columns in all; every one but colBgcolor binds by DataPropertyName, which is why
          /// the colour is filled in CellFormatting.
          /// </summary>
          private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
          private System.Windows.Forms.DataGridViewTextBoxColumn colBgcolor;
          private System.Windows.Forms.DataGridViewTextBoxColumn name_eatin;
          private System.Windows.Forms.DataGridViewTextBoxColumn name_takeaway;
          private System.Windows.Forms.DataGridViewTextBoxColumn name_delivery;
          private System.Windows.Forms.DataGridViewTextBoxColumn valueint;
          private System.Windows.Forms.DataGridViewTextBoxColumn secProfileNameDataGridViewTextBoxColumn;
          private System.Windows.Forms.DataGridViewCheckBoxColumn isactiveDataGridViewCheckBoxColumn;
          private System.Windows.Forms.DataGridViewTextBoxColumn id;

          /// <summary>
          /// The designer container owns bsMain and cmsMain and is disposed first; the base call
          /// then releases the control and its children.
          /// </summary>
          protected override void Dispose(bool disposing)
          {
               if (disposing && (components != null))
               {
                    components.Dispose();
               }
               base.Dispose(disposing);
          }

          /// <summary>
          /// Unlike the licence screen, the name, name_eatin, name_takeaway, name_delivery,
          /// valueint and isactive columns are not marked read-only, while colBgcolor,
          /// SecProfileName and id are. The name column is frozen, so it stays in view on
          /// horizontal scrolling, and CellFormatting is wired to dgvMain_CellFormatting here.
          /// </summary>
          private void InitializeComponent()
          {
               this.components = new System.ComponentModel.Container();
               System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
               System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrderStatesUC));
               this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
               this.dgvMain = new GUIs.Raw.FastKryptonDataGridView();
               this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
               this.colBgcolor = new System.Windows.Forms.DataGridViewTextBoxColumn();
               this.name_eatin = new System.Windows.Forms.DataGridViewTextBoxColumn();
               this.name_takeaway = new System.Windows.Forms.DataGridViewTextBoxColumn();
               this.name_delivery = new System.Windows.Forms.DataGridViewTextBoxColumn();
               this.valueint = new System.Windows.Forms.DataGridViewTextBoxColumn();
               this.secProfileNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
               this.isactiveDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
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
               this.btnDown = new Krypton.Toolkit.KryptonButton();
               this.btnUp = new Krypton.Toolkit.KryptonButton();
               this.btnNew = new Krypton.Toolkit.KryptonButton();
               this.btnEdit = new Krypton.Toolkit.KryptonButton();
               this.btnDelete = new Krypton.Toolkit.KryptonButton();
               ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
               this.kryptonPanel1.SuspendLayout();
               ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).BeginInit();
               this.cmsMain.SuspendLayout();
               ((System.ComponentModel.ISupportInitialize)(this.bsMain)).BeginInit();
               ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
               this.panelButtons.SuspendLayout();
               this.SuspendLayout();
               // 
               // kryptonPanel1
               // 
               this.kryptonPanel1.Controls.Add(this.dgvMain);
               this.kryptonPanel1.Controls.Add(this.pNavigation);
               this.kryptonPanel1.Controls.Add(this.panelButtons);
               resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
               this.kryptonPanel1.Name = "kryptonPanel1";
               // 
               // dgvMain
               // 
               this.dgvMain.AllowUserToAddRows = false;
               this.dgvMain.AllowUserToOrderColumns = true;
               this.dgvMain.AutoGenerateColumns = false;
               this.dgvMain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                    this.nameDataGridViewTextBoxColumn,
                    this.colBgcolor,
                    this.name_eatin,
                    this.name_takeaway,
                    this.name_delivery,
                    this.valueint,
                    this.secProfileNameDataGridViewTextBoxColumn,
                    this.isactiveDataGridViewCheckBoxColumn,
                    this.id});
               this.dgvMain.ContextMenuStrip = this.cmsMain;
               this.dgvMain.DataSource = this.bsMain;
               resources.ApplyResources(this.dgvMain, "dgvMain");
               this.dgvMain.EnableSelectionColumn = false;
               this.dgvMain.Name = "dgvMain";
               this.dgvMain.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
               this.dgvMain.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvMain_CellFormatting);
               // 
               // nameDataGridViewTextBoxColumn
               // 
               this.nameDataGridViewTextBoxColumn.DataPropertyName = "name";
               dataGridViewCellStyle1.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
               this.nameDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
               this.nameDataGridViewTextBoxColumn.Frozen = true;
               resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
               this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
               // 
               // colBgcolor
               // 
               resources.ApplyResources(this.colBgcolor, "colBgcolor");
               this.colBgcolor.Name = "colBgcolor";
               this.colBgcolor.ReadOnly = true;
               // 
               // name_eatin
               // 
               this.name_eatin.DataPropertyName = "name_eatin";
               resources.ApplyResources(this.name_eatin, "name_eatin");
               this.name_eatin.Name = "name_eatin";
               // 
               // name_takeaway
               // 
               this.name_takeaway.DataPropertyName = "name_takeaway";
               resources.ApplyResources(this.name_takeaway, "name_takeaway");
               this.name_takeaway.Name = "name_takeaway";
               // 
               // name_delivery
               // 
               this.name_delivery.DataPropertyName = "name_delivery";
               resources.ApplyResources(this.name_delivery, "name_delivery");
               this.name_delivery.Name = "name_delivery";
               // 
               // valueint
               // 
               this.valueint.DataPropertyName = "valueint";
               resources.ApplyResources(this.valueint, "valueint");
               this.valueint.Name = "valueint";
               // 
               // secProfileNameDataGridViewTextBoxColumn
               // 
               this.secProfileNameDataGridViewTextBoxColumn.DataPropertyName = "SecProfileName";
               resources.ApplyResources(this.secProfileNameDataGridViewTextBoxColumn, "secProfileNameDataGridViewTextBoxColumn");
               this.secProfileNameDataGridViewTextBoxColumn.Name = "secProfileNameDataGridViewTextBoxColumn";
               this.secProfileNameDataGridViewTextBoxColumn.ReadOnly = true;
               // 
               // isactiveDataGridViewCheckBoxColumn
               // 
               this.isactiveDataGridViewCheckBoxColumn.DataPropertyName = "isactive";
               resources.ApplyResources(this.isactiveDataGridViewCheckBoxColumn, "isactiveDataGridViewCheckBoxColumn");
               this.isactiveDataGridViewCheckBoxColumn.Name = "isactiveDataGridViewCheckBoxColumn";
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
               this.bsMain.DataSource = typeof(StandardDataDb.Entities.OrderStates);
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
               this.panelButtons.Controls.Add(this.btnDown);
               this.panelButtons.Controls.Add(this.btnUp);
               this.panelButtons.Controls.Add(this.btnNew);
               this.panelButtons.Controls.Add(this.btnEdit);
               this.panelButtons.Controls.Add(this.btnDelete);
               resources.ApplyResources(this.panelButtons, "panelButtons");
               this.panelButtons.Name = "panelButtons";
               // 
               // btnDown
               // 
               resources.ApplyResources(this.btnDown, "btnDown");
               this.btnDown.Name = "btnDown";
               this.btnDown.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
               this.btnDown.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
               this.btnDown.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
               this.btnDown.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
               this.btnDown.Values.Image = ePOS.Properties.Resources.down_alt;
               this.btnDown.Values.Text = resources.GetString("btnDown.Values.Text");
               // 
               // btnUp
               // 
               resources.ApplyResources(this.btnUp, "btnUp");
               this.btnUp.Name = "btnUp";
               this.btnUp.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
               this.btnUp.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
               this.btnUp.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
               this.btnUp.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
               this.btnUp.Values.Image = ePOS.Properties.Resources.up_alt;
               this.btnUp.Values.Text = resources.GetString("btnUp.Values.Text");
               // 
               // btnNew
               // 
               resources.ApplyResources(this.btnNew, "btnNew");
               this.btnNew.Name = "btnNew";
               this.btnNew.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Green;
               this.btnNew.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
               this.btnNew.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
               this.btnNew.Values.Text = resources.GetString("btnNew.Values.Text");
               // 
               // btnEdit
               // 
               resources.ApplyResources(this.btnEdit, "btnEdit");
               this.btnEdit.Name = "btnEdit";
               this.btnEdit.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
               this.btnEdit.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
               this.btnEdit.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
               this.btnEdit.Values.Text = resources.GetString("btnEdit.Values.Text");
               // 
               // btnDelete
               // 
               resources.ApplyResources(this.btnDelete, "btnDelete");
               this.btnDelete.Name = "btnDelete";
               this.btnDelete.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
               this.btnDelete.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
               this.btnDelete.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
               this.btnDelete.Values.Text = resources.GetString("btnDelete.Values.Text");
               // 
               // OrderStatesUC
               // 
               resources.ApplyResources(this, "$this");
               this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
               this.Controls.Add(this.kryptonPanel1);
               this.Name = "OrderStatesUC";
               ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
               this.kryptonPanel1.ResumeLayout(false);
               ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).EndInit();
               this.cmsMain.ResumeLayout(false);
               ((System.ComponentModel.ISupportInitialize)(this.bsMain)).EndInit();
               ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
               this.panelButtons.ResumeLayout(false);
               this.ResumeLayout(false);
          }

          #endregion
     }
}
