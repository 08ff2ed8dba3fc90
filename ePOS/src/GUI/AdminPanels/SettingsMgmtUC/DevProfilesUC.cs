/*
 * An admin grid for listing, adding and editing device profiles. All instances share one static
 * list and a version stamp. Activate and Reload pass a force flag to the base template, and the
 * TemplateReloadMainlist override refills the shared list from storage only when that flag is set
 * or the stored version differs from the stamp. PerformAdd and PerformEdit open a modal
 * DevProfileForm and return the saved entity, or null on cancel or error. The abstract-looking
 * properties hand the designer-built controls to the base class.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Krypton.Toolkit;

using StandardDataDb.Entities;

using GUIs;
using GUIs.Raw;
using GUIs.Common;
using GUIs.Common.Admin;

using StandardUtilities;
using StandardPure;

#nullable disable

namespace ePOS.GUI.AdminPanels.SettingsMgmtUC
{
	using VS;



	internal class DevProfilesUC : VSDevProfilesUC
	{
		/// <summary>
		/// Static, so every instance of this control shares one cached list and one version stamp;
		/// a reload in one instance is seen by all.
		/// </summary>
		private static ObservableRangeCollection<DevProfiles> GlobalMainlist = new ObservableRangeCollection<DevProfiles>();
		/// <summary>
		/// Starts as the initial stamp, so the first reload always fills the list from storage.
		/// </summary>
		private static CacheVid GlobalMainlistVid = new CacheVid(-65535L, Guid.Empty);



		private IContainer components;
		private KryptonPanel kryptonPanel1;
		private KryptonButton btnNew;
		private KryptonButton btnEdit;
		private KryptonButton btnDelete;
		internal BindingSource bsMain;
		internal FastKryptonDataGridView dgvMain;
		private UpDownNavigation pNavigation;
		internal KryptonPanel panelButtons;
		private ContextMenuStrip cmsMain;
		private ToolStripMenuItem itemSelectAll;
		private ToolStripMenuItem itemUnselectAll;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem itemExport;
		private ToolStripMenuItem itemConfigColumns;
		private KryptonButton btnDown;
		private KryptonButton btnUp;
		private DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn descrDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn id;
		private DataGridViewTextBoxColumn displayweight;



		/// <summary>
		/// Fill docking lets the control take the whole host panel; the title is fixed here rather
		/// than in resources.
		/// </summary>
		public DevProfilesUC()
		{
			InitializeComponent();
			Text = "Device Profiles";
			Dock = DockStyle.Fill;
		}



		/// <summary>
		/// Each override returns a field created in InitializeComponent, so these are null until
		/// the constructor has run it.
		/// </summary>
		public override FastKryptonDataGridView Dgv => dgvMain;
		public override BindingSource Bs => bsMain;
		public override Panel CrudButtons => panelButtons;
		public override UpDownNavigation NavigationUpDown => pNavigation;
		public override ContextMenuStrip CmsMenu => cmsMain;
		public override ToolStripMenuItem CmsMenuItem_SelectAll => itemSelectAll;
		public override ToolStripMenuItem CmsMenuItem_SelectNone => itemUnselectAll;
		public override ToolStripMenuItem CmsMenuItem_ConfigColumns => itemConfigColumns;
		public override ToolStripMenuItem CmsMenuItem_Export => itemExport;
		public override Control DeleteButton => btnDelete;
		public override Control AddButton => btnNew;
		public override Control EditButton => btnEdit;
		public override Control MoveUpButton => btnUp;
		public override Control MoveDownButton => btnDown;
		public override string SecProfileAppSettsName => "secpro_bo_storesettings";



		/// <summary>
		/// Activation reuses the cache when nothing changed; Reload forces a fresh read.
		/// </summary>
		public override bool Activate() => TemplateBeginReloadEnd(false);
		public override bool Reload() => TemplateBeginReloadEnd(true);



		/// <summary>
		/// Assigning a new value replaces the static list itself, so every other instance switches
		/// to the new collection too.
		/// </summary>
		public override ObservableRangeCollection<DevProfiles> mainlist
		{
			get => GlobalMainlist;
			set => GlobalMainlist = value;
		}



		/// <summary>
		/// Reloads the shared list only when a reload is forced, the cached version is still the
		/// initial one or belongs to another database, or the stored version has changed; otherwise
		/// the cached rows are reused. The base step always runs afterwards.
		/// </summary>
		protected override bool TemplateReloadMainlist(bool forceReload)
		{
			// The current stored version is read before the comparison, so the stamp saved below
			// matches the rows that were loaded.
			var currVid = DevProfiles.RefreshLastRemoteVid(null);
			if
			(
				forceReload ||
				GlobalMainlistVid.IsInitVidOrNotEqDbId(currVid) ||
				GlobalMainlistVid.NotEq(currVid)
			)
			{
				// Replaces the contents of the same collection rather than assigning a new one, so
				// existing bindings to mainlist stay attached.
				mainlist.ResetRange(DevProfiles.List(null));
				// Recorded only after the list is refilled, so if List() throws, the old stamp
				// stays and the next call tries again.
				GlobalMainlistVid.Update(currVid);
			}
			return base.TemplateReloadMainlist(forceReload);
		}



		//:::::::::::::::::
		//:: ADMIN OPERS ::
		//:::::::::::::::::



		public override DevProfiles PerformAdd()
		{
			try
			{
				DevProfileForm frmChild = new DevProfileForm(GlobalUserControl.FormMode.NEW, null, this);
				GUIs.GUIsHelper.ShowDialogFormMainAndDispose(frmChild, this);
				// A cancelled or failed dialog returns null, which is also what any exception
				// gives.
				return frmChild.IsSuccess ? frmChild.DevProfile : null;
			}
			catch (Exception exc)
			{
				TraceHelper.Ex(exc, typeof(DevProfilesUC));
				return null;
			}
		}
		/// <summary>
		/// Works like PerformAdd but opens the form in EDIT mode on the given entity. Any failure
		/// is traced and turned into null, the same result as a cancelled dialog.
		/// </summary>
		public override DevProfiles PerformEdit(DevProfiles ent)
		{
			try
			{
				DevProfileForm frmChild = new DevProfileForm(GlobalUserControl.FormMode.EDIT, ent, this);
				GUIs.GUIsHelper.ShowDialogFormMainAndDispose(frmChild, this);
				return frmChild.IsSuccess ? frmChild.DevProfile : null;
			}
			catch (Exception exc)
			{
				TraceHelper.Ex(exc, typeof(DevProfilesUC));
				return null;
			}
		}



		/// <summary>
		/// bsMain and cmsMain were created with the components container, so disposing it also
		/// frees them.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}



		/// <summary>
		/// The four columns bind to DevProfiles properties through their DataPropertyName strings,
		/// which must match those property names exactly. AutoGenerateColumns is false, so no other
		/// properties appear in the grid. The id column is read-only, and users cannot add rows
		/// directly in the grid.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			DataGridViewCellStyle nameCellStyle = new DataGridViewCellStyle();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(DevProfilesUC));
			bsMain = new BindingSource(components);
			kryptonPanel1 = new KryptonPanel();
			dgvMain = new FastKryptonDataGridView();
			cmsMain = new ContextMenuStrip(components);
			itemSelectAll = new ToolStripMenuItem();
			itemUnselectAll = new ToolStripMenuItem();
			toolStripSeparator2 = new ToolStripSeparator();
			itemExport = new ToolStripMenuItem();
			itemConfigColumns = new ToolStripMenuItem();
			pNavigation = new UpDownNavigation();
			panelButtons = new KryptonPanel();
			btnDown = new KryptonButton();
			btnUp = new KryptonButton();
			btnNew = new KryptonButton();
			btnEdit = new KryptonButton();
			btnDelete = new KryptonButton();
			nameDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
			descrDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
			id = new DataGridViewTextBoxColumn();
			displayweight = new DataGridViewTextBoxColumn();
			((ISupportInitialize)bsMain).BeginInit();
			((ISupportInitialize)kryptonPanel1).BeginInit();
			kryptonPanel1.SuspendLayout();
			((ISupportInitialize)dgvMain).BeginInit();
			cmsMain.SuspendLayout();
			((ISupportInitialize)panelButtons).BeginInit();
			panelButtons.SuspendLayout();
			SuspendLayout();
			//
			// bsMain
			//
			bsMain.AllowNew = true;
			bsMain.DataSource = typeof(DevProfiles);
			//
			// kryptonPanel1
			//
			kryptonPanel1.Controls.Add(dgvMain);
			kryptonPanel1.Controls.Add(pNavigation);
			kryptonPanel1.Controls.Add(panelButtons);
			resources.ApplyResources(kryptonPanel1, "kryptonPanel1");
			kryptonPanel1.Name = "kryptonPanel1";
			//
			// dgvMain
			//
			dgvMain.AllowUserToAddRows = false;
			dgvMain.AllowUserToOrderColumns = true;
			dgvMain.AutoGenerateColumns = false;
			dgvMain.Columns.AddRange(new DataGridViewColumn[]
			{
				nameDataGridViewTextBoxColumn,
				descrDataGridViewTextBoxColumn,
				id,
				displayweight
			});
			dgvMain.ContextMenuStrip = cmsMain;
			dgvMain.DataSource = bsMain;
			resources.ApplyResources(dgvMain, "dgvMain");
			dgvMain.EnableSelectionColumn = false;
			dgvMain.Name = "dgvMain";
			dgvMain.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			//
			// cmsMain
			//
			resources.ApplyResources(cmsMain, "cmsMain");
			cmsMain.Items.AddRange(new ToolStripItem[]
			{
				itemSelectAll,
				itemUnselectAll,
				toolStripSeparator2,
				itemExport,
				itemConfigColumns
			});
			cmsMain.Name = "cmsArticles";
			cmsMain.ShowImageMargin = false;
			//
			// itemSelectAll
			//
			itemSelectAll.Name = "itemSelectAll";
			resources.ApplyResources(itemSelectAll, "itemSelectAll");
			//
			// itemUnselectAll
			//
			itemUnselectAll.Name = "itemUnselectAll";
			resources.ApplyResources(itemUnselectAll, "itemUnselectAll");
			//
			// toolStripSeparator2
			//
			toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(toolStripSeparator2, "toolStripSeparator2");
			//
			// itemExport
			//
			itemExport.Name = "itemExport";
			resources.ApplyResources(itemExport, "itemExport");
			//
			// itemConfigColumns
			//
			itemConfigColumns.Name = "itemConfigColumns";
			resources.ApplyResources(itemConfigColumns, "itemConfigColumns");
			//
			// pNavigation
			//
			pNavigation.BindingSource = bsMain;
			resources.ApplyResources(pNavigation, "pNavigation");
			pNavigation.Name = "pNavigation";
			pNavigation.RefreshButtonVisible = true;
			//
			// panelButtons
			//
			panelButtons.Controls.Add(btnDown);
			panelButtons.Controls.Add(btnUp);
			panelButtons.Controls.Add(btnNew);
			panelButtons.Controls.Add(btnEdit);
			panelButtons.Controls.Add(btnDelete);
			resources.ApplyResources(panelButtons, "panelButtons");
			panelButtons.Name = "panelButtons";
			//
			// btnDown
			//
			resources.ApplyResources(btnDown, "btnDown");
			btnDown.Name = "btnDown";
			btnDown.StateCommon.Content.ShortText.Color1 = Color.Blue;
			btnDown.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, FontStyle.Bold);
			btnDown.StateCommon.Content.ShortText.MultiLineH = PaletteRelativeAlign.Center;
			btnDown.StateDisabled.Content.ShortText.Color1 = Color.Gray;
			btnDown.Values.Image = ePOS.Properties.Resources.down_alt;
			btnDown.Values.Text = resources.GetString("btnDown.Values.Text");
			//
			// btnUp
			//
			resources.ApplyResources(btnUp, "btnUp");
			btnUp.Name = "btnUp";
			btnUp.StateCommon.Content.ShortText.Color1 = Color.Blue;
			btnUp.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, FontStyle.Bold);
			btnUp.StateCommon.Content.ShortText.MultiLineH = PaletteRelativeAlign.Center;
			btnUp.StateDisabled.Content.ShortText.Color1 = Color.Gray;
			btnUp.Values.Image = ePOS.Properties.Resources.up_alt;
			btnUp.Values.Text = resources.GetString("btnUp.Values.Text");
			//
			// btnNew
			//
			resources.ApplyResources(btnNew, "btnNew");
			btnNew.Name = "btnNew";
			btnNew.StateCommon.Content.ShortText.Color1 = Color.Green;
			btnNew.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
			btnNew.StateDisabled.Content.ShortText.Color1 = Color.Gray;
			btnNew.Values.Text = resources.GetString("btnNew.Values.Text");
			//
			// btnEdit
			//
			resources.ApplyResources(btnEdit, "btnEdit");
			btnEdit.Name = "btnEdit";
			btnEdit.StateCommon.Content.ShortText.Color1 = Color.Blue;
			btnEdit.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
			btnEdit.StateDisabled.Content.ShortText.Color1 = Color.Gray;
			btnEdit.Values.Text = resources.GetString("btnEdit.Values.Text");
			//
			// btnDelete
			//
			resources.ApplyResources(btnDelete, "btnDelete");
			btnDelete.Name = "btnDelete";
			btnDelete.StateCommon.Content.ShortText.Color1 = Color.Red;
			btnDelete.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
			btnDelete.StateDisabled.Content.ShortText.Color1 = Color.Gray;
			btnDelete.Values.Text = resources.GetString("btnDelete.Values.Text");
			//
			// nameDataGridViewTextBoxColumn
			//
			nameDataGridViewTextBoxColumn.DataPropertyName = "name";
			nameCellStyle.Font = new System.Drawing.Font("Verdana", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 238);
			nameDataGridViewTextBoxColumn.DefaultCellStyle = nameCellStyle;
			nameDataGridViewTextBoxColumn.FillWeight = 50F;
			resources.ApplyResources(nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
			nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
			//
			// descrDataGridViewTextBoxColumn
			//
			descrDataGridViewTextBoxColumn.DataPropertyName = "descr";
			descrDataGridViewTextBoxColumn.FillWeight = 200F;
			resources.ApplyResources(descrDataGridViewTextBoxColumn, "descrDataGridViewTextBoxColumn");
			descrDataGridViewTextBoxColumn.Name = "descrDataGridViewTextBoxColumn";
			//
			// id
			//
			id.DataPropertyName = "id";
			resources.ApplyResources(id, "id");
			id.Name = "id";
			id.ReadOnly = true;
			//
			// displayweight
			//
			displayweight.DataPropertyName = "displayweight";
			resources.ApplyResources(displayweight, "displayweight");
			displayweight.Name = "displayweight";
			//
			// DevProfilesUC
			//
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(kryptonPanel1);
			Name = "DevProfilesUC";
			((ISupportInitialize)bsMain).EndInit();
			((ISupportInitialize)kryptonPanel1).EndInit();
			kryptonPanel1.ResumeLayout(false);
			((ISupportInitialize)dgvMain).EndInit();
			cmsMain.ResumeLayout(false);
			((ISupportInitialize)panelButtons).EndInit();
			panelButtons.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
