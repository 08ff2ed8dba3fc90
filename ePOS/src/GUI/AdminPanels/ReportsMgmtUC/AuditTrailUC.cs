/*
 * Lists security log entries (SecLogs) in a read-only grid, filtered by a date filter, optional
 * advanced pickers and fixed filter fields. Each picker keeps its chosen entity in its button's
 * Tag, and TemplateReloadMainlist reads those Tags, the date filter and the fixed fields into a
 * SecLogs.SearchOptions snapshot before handing a SecLogs.List query to the base class's task
 * helper. Activate must run after the fixed fields are set, because it decides whether the search
 * box is shown and then does the first reload. When the bound row changes, the Details and Raw
 * buttons are enabled or disabled. Details opens a nested copy of this control filtered to the
 * selected entry, and Raw shows every field of the entry as text.
 */
using ePOS.GUI.AdminPanels.ReportsMgmtUC.VS;
using ePOS.GUI.AdminPanels.RestaurantMgmtUC;
using ePOS.GUI.AdminPanels.SystemMgmtUC;
using ePOS.GUI.Controls.Report;
using GUIs;
using GUIs.Common.Admin;
using GUIs.Common.Popup;
using GUIs.Raw;
using Krypton.Toolkit;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.ReportsMgmtUC {
	/// <summary>
	/// Audit trail list of SecLogs. The public search fields are fixed filters set by the creator
	/// before activation, and they apply on top of the date and advanced filters.
	/// </summary>
	internal class AuditTrailUC : VSAuditTrailUC
	{
		/// <summary>
		/// Any non-null fixed filter hides the search box when the control is activated.
		/// </summary>
		public Sessions searchSession;
		/// <summary>
		/// Takes priority over the date filter's clockin: the reload uses the date filter's clockin
		/// only while this field is null.
		/// </summary>
		public Clockins searchClockin;
		/// <summary>
		/// Session, cashup and receipt go into the search options exactly as set, and nothing on
		/// the search panel can replace them.
		/// </summary>
		public Cashups searchCashup;
		public Receipts searchReceipt;
		/// <summary>
		/// btnShowDetails_Click sets this to the row that is current in the outer instance before
		/// the nested instance is activated.
		/// </summary>
		public SecLogs searchParentSecLog;

		/// <summary>
		/// InitializeComponent has to run first because it creates every control used below; no
		/// data is loaded here, only in Activate.
		/// </summary>
		public AuditTrailUC()
		{
			InitializeComponent();

			//set the basic control
			Text = "Audit Trail History";
			// Fill docking lets the control fill either the admin panel or the popup host used for
			// child entries.
			Dock = DockStyle.Fill;
		}



		//=====================================================================
		#region Public Properties...

		public override FastKryptonDataGridView Dgv { get { return dgvMain; } }
		/// <summary>
		/// Hand this control's designer-made grid, binding source and navigation bar to the base
		/// class through its overrides.
		/// </summary>
		public override BindingSource Bs { get { return bsMain; } }
		public override UpDownNavigation NavigationUpDown { get { return pNavigation; } }

		/// <summary>
		/// The context menu and its four items are exposed to the base class in the same way as the
		/// grid.
		/// </summary>
		public override ContextMenuStrip CmsMenu { get { return cmsMain; } }
		public override ToolStripMenuItem CmsMenuItem_SelectAll { get { return itemSelectAll; } }
		public override ToolStripMenuItem CmsMenuItem_SelectNone { get { return itemUnselectAll; } }
		public override ToolStripMenuItem CmsMenuItem_ConfigColumns { get { return itemConfigColumns; } }
		public override ToolStripMenuItem CmsMenuItem_Export { get { return itemExport; } }

		/// <summary>
		/// Grid is read-only; audit entries are only viewed here.
		/// </summary>
		public override bool FrozenDgvReadonly {  get { return true; } }

		/// <summary>
		/// Key for this screen's security profile setting; changing it detaches the screen from
		/// existing settings.
		/// </summary>
		public override string SecProfileAppSettsName {  get { return "secpro_bo_audittrial"; } }



		#endregion //Public Properties...




		//=====================================================================
		#region Public Methodes...

		public override bool Activate()
		{
			// If the setup or the first reload throws, the exception is traced and false is
			// returned instead of the exception spreading to the caller.
			try
			{
				//hide the search box if a fixed filter is given
				if (searchSession != null || searchClockin != null || searchCashup != null || searchReceipt != null || searchParentSecLog != null)
				{
					// For ordinary WinForms controls, Enabled reads false while a parent is
					// disabled. The reload's filterDates.Enabled check can then yield no date
					// range, while the advanced pickers are still read whenever the checkbox is
					// checked.
					gbSearch.Enabled = false;
					gbSearch.Visible = false;
				}

				//reload the entities
				this.Reload();
				
				//[ReturnCode]
				return true;
			}
			catch (Exception Ex)
			{
				//return the exception
				TraceHelper.Ex(Ex, typeof(AuditTrailUC));
				
				//[ReturnCode]
				return false;
			}
		}

		/// <summary>
		/// Reload always re-reads the filter controls, so the current state of the search box is
		/// used.
		/// </summary>
		public override bool Reload()
		{
			// overwriteFilterConditions is passed as true so that the filter controls are read
			// again on every reload.
			return this.TemplateBeginReloadEnd(true);
		}


		#endregion //Public Methodes...




		//=====================================================================
		#region Private Methodes...

		protected override bool TemplateReloadMainlist(bool forceReload)
		{
			//just validate dates if we need it
			if(!filterDates.ValidateFields())
				return false;

			//compose the filter options
			var valuesFilterDate = filterDates.Enabled ? filterDates.GetValues().FirstOrDefaultNullSafe() : null;
			// Date and end-of-day bounds are null when the date filter is disabled, so
			// SecLogs.List gets no date range. Register, table, user and manager are applied only
			// while advanced search is checked; a value chosen and then hidden by unchecking is
			// kept in the Tag but ignored.
			var searchOpt = new SecLogs.SearchOptions()
			{
				//set the dates
				fromEod = valuesFilterDate?.FromEod,
				toEod = valuesFilterDate?.ToEod,
				fromCreated = valuesFilterDate?.FromDate,
				toCreated = valuesFilterDate?.ToDate,
				cr = bAdvancedSearch.Checked ? cbCR.Tag as CashRegisters : null,
				desk = bAdvancedSearch.Checked ? cbDesk.Tag as Desks : null,
				user = bAdvancedSearch.Checked ? cbUser.Tag as Users : null,
				exeuser = bAdvancedSearch.Checked ? cbUserMgr.Tag as Users : null,

				//set the session or clockin if needed
				session = searchSession,
				clockin = searchClockin ?? valuesFilterDate?.Clockin,
				cashup = searchCashup,
				receipt = searchReceipt,
				parentSecLog = searchParentSecLog,

				fns = ebFn.GetTagEntities<SecLogs>()?.Select(l=>l.fnnrEnum).ToList()
			};

			// The query runs inside the template's task helper, so searchOpt is built here on the
			// UI thread first. The lambda only reads that snapshot and never touches controls.
			this.TaskRunTemplateReloadMainlist(forceReload, () =>
			{
				//get the audit logs
				return SecLogs.List(null, searchOpt, 30);
			});

			//[ReturnCode]
			return true;
		}



		#endregion //Private Methodes...




		//=====================================================================
		#region Events...

		private void btnSearch_Click(object sender, EventArgs e)
		{
			// Reload's boolean result is not checked here; the catch handles only exceptions.
			try
			{
				Reload();
			}
			catch (Exception Ex)
			{
				//return the exception
				TraceHelper.Ex(Ex, typeof(AuditTrailUC));
			}
		}

		/// <summary>
		/// Clears the filters but does not reload, so the grid keeps its rows until Search or
		/// another reload runs.
		/// </summary>
		private void btnReset_Click(object sender, EventArgs e)
		{
			// Each handler catches and traces its own exceptions, so a UI event never takes the
			// screen down.
			try
			{
				//reset date filter
				filterDates.ClearValue();

				//reset other entities
				btnCR_Clear_Click(null, null);
				// The clear handlers are called with null sender and args, which none of them
				// reads.
				btnDesk_Clear_Click(null, null);
				btnUser_Clear_Click(null, null);
				btnUserMgr_Clear_Click(null, null);
				// Clears the function entries picked in ebFn_Click; otherwise the reload would
				// keep passing them as the fns list.
				ebFn.ClearEntity();
			}
			catch (Exception Ex)
			{
				//return the exception
				TraceHelper.Ex(Ex, typeof(AuditTrailUC));
			}
		}

		/// <summary>
		/// Only visibility follows the checkbox, and the picked values stay in their Tags while the
		/// panel is hidden.
		/// </summary>
		private void bAdvancedSearch_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				//set the dyn filters visibility
				pAdvancedSearch.Visible = bAdvancedSearch.Checked;
			}
			catch (Exception Ex)
			{
				//return the exception
				TraceHelper.Ex(Ex, typeof(AuditTrailUC));
			}
		}

		/// <summary>
		/// Opens the register list preselected with the current Tag. If the popup result is not a
		/// CashRegisters, the ?? keeps the previous Tag, so this handler cannot clear a choice;
		/// only btnCR_Clear_Click can.
		/// </summary>
		private void cbCR_Click(object sender, EventArgs e)
		{
			try
			{
				//get the current
				CashRegisters currentCR = (EntityPopup<CashRegisters>.Popup(null, new CRsUC(), cbCR.Tag) as CashRegisters) ?? (cbCR.Tag as CashRegisters);
				// The button shows the register number; a null register sets Text to null.
				cbCR.Text = currentCR?.nr.ToString();
				// Tag holds the entity itself, and TemplateReloadMainlist reads it back with an
				// as-cast into the cr option.
				cbCR.Tag = currentCR;
			}
			catch (Exception Ex)
			{
				//return the exception
				TraceHelper.Ex(Ex, typeof(AuditTrailUC));
			}
		}

		/// <summary>
		/// Both the shown text and the Tag are reset, because the reload reads only the Tag and a
		/// leftover Tag would keep filtering.
		/// </summary>
		private void btnCR_Clear_Click(object sender, EventArgs e)
		{
			try
			{
				cbCR.Text = null;
				cbCR.Tag = null;
			}
			catch (Exception Ex)
			{
				//return the exception
				TraceHelper.Ex(Ex, typeof(AuditTrailUC));
			}
		}

		/// <summary>
		/// Same pattern as cbCR_Click: a non-Users popup result keeps the earlier choice, and the
		/// Tag ends up as the user option.
		/// </summary>
		private void cbUser_Click(object sender, EventArgs e)
		{
			try
			{
				//get the current
				Users currentUser = (EntityPopup<Users>.Popup(null, new UsersUC(), cbUser.Tag) as Users) ?? (cbUser.Tag as Users);
				// Users are shown by name.
				cbUser.Text = currentUser?.name;
				cbUser.Tag = currentUser;
			}
			catch (Exception Ex)
			{
				//return the exception
				TraceHelper.Ex(Ex, typeof(AuditTrailUC));
			}
		}

		private void btnUser_Clear_Click(object sender, EventArgs e)
		{
			try
			{
				cbUser.Text = null;
				cbUser.Tag = null;
			}
			catch (Exception Ex)
			{
				//return the exception
				TraceHelper.Ex(Ex, typeof(AuditTrailUC));
			}
		}

		/// <summary>
		/// Uses the same user list as cbUser_Click, but this choice goes into the search options as
		/// exeuser, not user.
		/// </summary>
		private void cbUserMgr_Click(object sender, EventArgs e)
		{
			try
			{
				//get the current
				Users currentUser = (EntityPopup<Users>.Popup(null, new UsersUC(), cbUserMgr.Tag) as Users) ?? (cbUserMgr.Tag as Users);
				cbUserMgr.Text = currentUser?.name;
				cbUserMgr.Tag = currentUser;
			}
			catch (Exception Ex)
			{
				//return the exception
				TraceHelper.Ex(Ex, typeof(AuditTrailUC));
			}
		}

		/// <summary>
		/// The designer code wires this handler to the button named cbUserMgr_Clear.
		/// </summary>
		private void btnUserMgr_Clear_Click(object sender, EventArgs e)
		{
			try
			{
				cbUserMgr.Text = null;
				cbUserMgr.Tag = null;
			}
			catch (Exception Ex)
			{
				//return the exception
				TraceHelper.Ex(Ex, typeof(AuditTrailUC));
			}
		}

		/// <summary>
		/// Same pattern as the register picker, using the desk list; the Tag becomes the desk
		/// option and the button shows the desk name.
		/// </summary>
		private void cbDesk_Click(object sender, EventArgs e)
		{
			try
			{
				//get the current
				Desks currentDesk = (EntityPopup<Desks>.Popup(null, new DesksUC(), cbDesk.Tag) as Desks) ?? (cbDesk.Tag as Desks);
				cbDesk.Text = currentDesk?.name;
				cbDesk.Tag = currentDesk;
			}
			catch (Exception Ex)
			{
				//return the exception
				TraceHelper.Ex(Ex, typeof(AuditTrailUC));
			}
		}

		private void btnDesk_Clear_Click(object sender, EventArgs e)
		{
			try
			{
				cbDesk.Text = null;
				cbDesk.Tag = null;
			}
			catch (Exception Ex)
			{
				//return the exception
				TraceHelper.Ex(Ex, typeof(AuditTrailUC));
			}
		}

		/// <summary>
		/// Unlike the other pickers, the popup result is an RR whose tag carries the picked SecLogs
		/// list. A result that is not ok leaves the current selection unchanged.
		/// </summary>
		private void ebFn_Click(object sender, EventArgs e)
		{
			try
			{
				//get the current
				RR rr = EntityPopup<SecLogs>.Popup(null, new SecLogsUC(), ebFn.Tag, false, false, true, true) as RR;

				//save the new tag, if needs
				if (rr.IsNotOk())
					return;
				// If the tag is not an IList<SecLogs>, the as-cast passes null to SetEntities.
				ebFn.SetEntities(RRHelper.GetTag(rr) as IList<SecLogs>);
			}
			catch (Exception Ex)
			{
				//return the exception
				TraceHelper.Ex(Ex, typeof(AuditTrailUC));
			}
		}

		/// <summary>
		/// Click events do not fire while the button is disabled, and bsMain_CurrentChanged enables
		/// it only for rows that have children.
		/// </summary>
		private void btnShowDetails_Click(object sender, EventArgs e)
		{
			try
			{
				// Opens a nested instance of this same control, with the selected entry as the
				// fixed parent filter. Because a fixed filter is set, that instance hides its own
				// search box in Activate and lists only the children.
				EntityPopup<SecLogs>.Popup(null, new AuditTrailUC() { searchParentSecLog=this.GetBsCurrent() }, null, false, false, true, false, false, false, false, null, false, "&CLOSE");
			}
			catch (Exception Ex)
			{
				//return the exception
				TraceHelper.Ex(Ex, typeof(AuditTrailUC));
			}
		}

		private void btnShowRaw_Click(object sender, EventArgs e)
		{
			try
			{
				// The button may still be clicked with an empty list, so a missing current entry
				// is ignored instead of building the text.
				var cur = GetBsCurrent();
				if (cur == null)
					return;

				// JoinNotNOE drops null or empty parts, so the heading becomes just the function
				// name when there is no comment. The " " separators in the body are non-empty,
				// which keeps the blank lines between groups.
				var head = StrHelper.JoinNotNOE(", ", cur.FunctionName, cur.comment);
				// Each label is joined to its value before JoinNotNOE runs, so a null value still
				// leaves a non-empty line such as "Comment: ". Only the heading can actually drop
				// parts.
				var body = StrHelper.JoinNotNOE("\r\n", 
					string.Format("Created: {0:G}", cur.createdLocal), 
					"Function: " + cur.FunctionName, 
					"Type: " + cur.TypeDisplay, 
					string.Format("Childs Qty: {0}", cur.ChildsQty), 
					" ",
					"Part A: " + cur.FunctionInfoA, 
					"Part B: " + cur.FunctionInfoB, 
					"Part T: " + cur.FunctionInfoT, 
					" ",
					"Allowed By: " + cur.ExeUserName,
					"Comment: " + cur.comment,
					" ",
					string.Format("EOD #{0}", cur.EodNr), 
					string.Format("POS #{0}", cur.CRNR), 
					"Item: " + cur.ArticleName, 
					"Order #" + cur.ReceiptNumber, 
					"Order Table: " + cur.ReceiptDeskAndSeatName, 
					"Order Item: " + cur.RItemArticleName, 
					"Order Payment: " + cur.RPaymentPaymentName, 
					"User: " + cur.UserName,
					" ",
					"A value str: " + cur.avaluestr,
					string.Format("A value int: {0}", cur.avalueint),
					string.Format("A value dec: {0}", cur.avaluedec),
					"A value dec format: " + cur.avaluedecformat,
					string.Format("A value date: {0:G}", cur.avaluedateLocal),
					string.Format("A value id: {0}", cur.avalueid),
					string.Format("A value id type: {0}", cur.avalueidtypeEnum),
					" ",
					"B value str: " + cur.bvaluestr,
					string.Format("B value int: {0}", cur.bvalueint),
					string.Format("B value dec: {0}", cur.bvaluedec),
					"B value dec format: " + cur.bvaluedecformat,
					string.Format("B value date: {0:G}", cur.bvaluedateLocal),
					string.Format("B value id: {0}", cur.bvalueid),
					string.Format("B value id type: {0}", cur.bvalueidtypeEnum),
					" ",
					string.Format("T value str: {0}", cur.tvaluestr),
					string.Format("T value int: {0}", cur.tvalueint),
					string.Format("T value dec: {0}", cur.tvaluedec),
					string.Format("T value dec format: {0}", cur.tvaluedecformat),
					string.Format("T value date: {0:G}", cur.tvaluedateLocal),
					string.Format("T value id: {0}", cur.tvalueid),
					string.Format("T value id type: {0}", cur.tvalueidtypeEnum),
					" ",
					string.Format("Id: {0}", cur.id),
					string.Format("Idx: {0}", cur.idx),
					string.Format("Parent Id: {0}", cur.ParentId),
					string.Format("Parent Idx: {0}", cur.ParentIdx),
					string.Format("Modified: {0:G}", cur.modifiedLocal)
					);

				ExPopup.ShowPopup(head, body);
			}
			catch (Exception Ex)
			{
				//return the exception
				TraceHelper.Ex(Ex, typeof(AuditTrailUC));
			}
		}

		/// <summary>
		/// BindingSource raises this when the current row changes, including after a reload
		/// replaces the list, so the buttons follow whatever row is then current.
		/// </summary>
		private void bsMain_CurrentChanged(object sender, EventArgs e)
		{
			try
			{
				var cur = GetBsCurrent();
				// Details is enabled only when the entry has children, since the nested list would
				// otherwise be empty. Raw needs only a current row.
				btnShowDetails.Enabled = cur != null && cur.ChildsQty > 0;
				btnShowRaw.Enabled = cur!=null;
			}
			catch (Exception Ex)
			{
				//return the exception
				TraceHelper.Ex(Ex, typeof(AuditTrailUC));
			}
		}


		#endregion //Events...




		//=====================================================================
		#region Component Designer generated code

		private System.ComponentModel.IContainer components;
		private Krypton.Toolkit.KryptonButton btnSearch;
		/// <summary>
		/// Typed to SecLogs in the designer code, which is why GetBsCurrent results are read as
		/// SecLogs entries throughout.
		/// </summary>
		internal System.Windows.Forms.BindingSource bsMain;
		internal GUIs.Raw.FastKryptonDataGridView dgvMain;
		private GUIs.Common.Admin.UpDownNavigation pNavigation;
		private GUIs.Raw.EntityDropButton cbUser;
		private GUIs.Raw.EntityDropButton cbCR;
		private Krypton.Toolkit.KryptonButton btnReset;
		/// <summary>
		/// Holds both the simple panel (dates, search, reset) and the advanced panel, so hiding it
		/// in Activate hides every filter control together.
		/// </summary>
		internal Krypton.Toolkit.KryptonGroupBox gbSearch;
		private Krypton.Toolkit.KryptonPanel kryptonPanel1;
		private Krypton.Toolkit.KryptonLabel kryptonLabel5;
		private Krypton.Toolkit.KryptonLabel kryptonLabel4;
		private Krypton.Toolkit.KryptonButton btnUser_Clear;
		private Krypton.Toolkit.KryptonButton btnCR_Clear;
		private Krypton.Toolkit.KryptonPanel pSimpleSearch;
		private ePOS.GUI.Controls.Report.FilterCalendarsCustom filterDates;
		private Krypton.Toolkit.KryptonCheckBox bAdvancedSearch;
		private Krypton.Toolkit.KryptonPanel pAdvancedSearch;
		private GUIs.Raw.EntityDropButton cbDesk;
		private Krypton.Toolkit.KryptonLabel kryptonLabel6;
		private Krypton.Toolkit.KryptonButton btnDesk_Clear;
		private GUIs.Raw.EntityDropButton cbUserMgr;
		private Krypton.Toolkit.KryptonLabel kryptonLabel1;
		/// <summary>
		/// Despite the cb prefix, this is the clear button for the executing-user picker.
		/// </summary>
		private Krypton.Toolkit.KryptonButton cbUserMgr_Clear;
		private Krypton.Toolkit.KryptonLabel kryptonLabel2;
		/// <summary>
		/// entityClearButton1 is linked to ebFn in the designer code as its clear button, so it has
		/// no handler in this file.
		/// </summary>
		private GUIs.Raw.EntityDropButton ebFn;
		private GUIs.Raw.EntityClearButton entityClearButton1;
		private System.Windows.Forms.ContextMenuStrip cmsMain;
		private System.Windows.Forms.ToolStripMenuItem itemSelectAll;
		private System.Windows.Forms.ToolStripMenuItem itemUnselectAll;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem itemExport;
		private System.Windows.Forms.ToolStripMenuItem itemConfigColumns;
		private Krypton.Toolkit.KryptonPanel panelButtons;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private Krypton.Toolkit.KryptonButton btnShowDetails;
		private System.Windows.Forms.DataGridViewTextBoxColumn TypeDisplay;
		private System.Windows.Forms.DataGridViewTextBoxColumn functionNameDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn created;
		private System.Windows.Forms.DataGridViewTextBoxColumn CashRegisterNr;
		private System.Windows.Forms.DataGridViewTextBoxColumn UserName;
		private System.Windows.Forms.DataGridViewTextBoxColumn ExeUserName;
		private System.Windows.Forms.DataGridViewTextBoxColumn EodNr;
		private System.Windows.Forms.DataGridViewTextBoxColumn ReceiptNr;
		private System.Windows.Forms.DataGridViewTextBoxColumn ReceiptDeskAndSeatName;
		private System.Windows.Forms.DataGridViewTextBoxColumn RItemArticleName;
		private System.Windows.Forms.DataGridViewTextBoxColumn RPaymentPaymentName;
		private System.Windows.Forms.DataGridViewTextBoxColumn FunctionInfo;
		private System.Windows.Forms.DataGridViewTextBoxColumn FunctionInfoB;
		private System.Windows.Forms.DataGridViewTextBoxColumn FunctionInfoT;
		private System.Windows.Forms.DataGridViewTextBoxColumn comment;
		private System.Windows.Forms.DataGridViewTextBoxColumn ChildsQty;
		private System.Windows.Forms.DataGridViewTextBoxColumn idx;
		private System.Windows.Forms.DataGridViewTextBoxColumn ParentIdx;
		private System.Windows.Forms.DataGridViewTextBoxColumn ParentId;
		private System.Windows.Forms.DataGridViewTextBoxColumn col_id;
		private Krypton.Toolkit.KryptonButton btnShowRaw;

		/// <summary>
		/// The components container owns bsMain and cmsMain because both were constructed with it.
		/// The base Dispose then handles the child controls.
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
		/// Text and layout come from the resource file. Grid columns bind to SecLogs properties by
		/// DataPropertyName, and because AutoGenerateColumns is off, a property appears in the grid
		/// only if one of these columns names it.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuditTrailUC));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			this.gbSearch = new Krypton.Toolkit.KryptonGroupBox();
			this.pAdvancedSearch = new Krypton.Toolkit.KryptonPanel();
			this.entityClearButton1 = new GUIs.Raw.EntityClearButton();
			this.ebFn = new GUIs.Raw.EntityDropButton();
			this.kryptonLabel2 = new Krypton.Toolkit.KryptonLabel();
			this.cbUserMgr = new GUIs.Raw.EntityDropButton();
			this.kryptonLabel1 = new Krypton.Toolkit.KryptonLabel();
			this.cbUserMgr_Clear = new Krypton.Toolkit.KryptonButton();
			this.cbDesk = new GUIs.Raw.EntityDropButton();
			this.kryptonLabel6 = new Krypton.Toolkit.KryptonLabel();
			this.btnDesk_Clear = new Krypton.Toolkit.KryptonButton();
			this.cbCR = new GUIs.Raw.EntityDropButton();
			this.cbUser = new GUIs.Raw.EntityDropButton();
			this.kryptonLabel5 = new Krypton.Toolkit.KryptonLabel();
			this.btnCR_Clear = new Krypton.Toolkit.KryptonButton();
			this.kryptonLabel4 = new Krypton.Toolkit.KryptonLabel();
			this.btnUser_Clear = new Krypton.Toolkit.KryptonButton();
			this.pSimpleSearch = new Krypton.Toolkit.KryptonPanel();
			this.filterDates = new ePOS.GUI.Controls.Report.FilterCalendarsCustom();
			this.bAdvancedSearch = new Krypton.Toolkit.KryptonCheckBox();
			this.btnSearch = new Krypton.Toolkit.KryptonButton();
			this.btnReset = new Krypton.Toolkit.KryptonButton();
			this.bsMain = new System.Windows.Forms.BindingSource(this.components);
			this.dgvMain = new GUIs.Raw.FastKryptonDataGridView();
			this.TypeDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.functionNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.created = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.CashRegisterNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.UserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ExeUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.EodNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ReceiptNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ReceiptDeskAndSeatName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.RItemArticleName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.RPaymentPaymentName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.FunctionInfo = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.FunctionInfoB = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.FunctionInfoT = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.comment = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ChildsQty = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.idx = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ParentIdx = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ParentId = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.col_id = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cmsMain = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.itemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.itemUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.itemExport = new System.Windows.Forms.ToolStripMenuItem();
			this.itemConfigColumns = new System.Windows.Forms.ToolStripMenuItem();
			this.pNavigation = new GUIs.Common.Admin.UpDownNavigation();
			this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
			this.panelButtons = new Krypton.Toolkit.KryptonPanel();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.btnShowDetails = new Krypton.Toolkit.KryptonButton();
			this.btnShowRaw = new Krypton.Toolkit.KryptonButton();
			((System.ComponentModel.ISupportInitialize)(this.gbSearch)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbSearch.Panel)).BeginInit();
			this.gbSearch.Panel.SuspendLayout();
			this.gbSearch.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pAdvancedSearch)).BeginInit();
			this.pAdvancedSearch.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pSimpleSearch)).BeginInit();
			this.pSimpleSearch.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.bsMain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgvMain)).BeginInit();
			this.cmsMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
			this.kryptonPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
			this.panelButtons.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSearch
			// 
			resources.ApplyResources(this.gbSearch, "gbSearch");
			this.gbSearch.Name = "gbSearch";
			// 
			// gbSearch.Panel
			// 
			this.gbSearch.Panel.Controls.Add(this.pAdvancedSearch);
			this.gbSearch.Panel.Controls.Add(this.pSimpleSearch);
			this.gbSearch.Values.Heading = resources.GetString("gbSearch.Values.Heading");
			// 
			// pAdvancedSearch
			// 
			this.pAdvancedSearch.Controls.Add(this.entityClearButton1);
			this.pAdvancedSearch.Controls.Add(this.ebFn);
			this.pAdvancedSearch.Controls.Add(this.kryptonLabel2);
			this.pAdvancedSearch.Controls.Add(this.cbUserMgr);
			this.pAdvancedSearch.Controls.Add(this.kryptonLabel1);
			this.pAdvancedSearch.Controls.Add(this.cbUserMgr_Clear);
			this.pAdvancedSearch.Controls.Add(this.cbDesk);
			this.pAdvancedSearch.Controls.Add(this.kryptonLabel6);
			this.pAdvancedSearch.Controls.Add(this.btnDesk_Clear);
			this.pAdvancedSearch.Controls.Add(this.cbCR);
			this.pAdvancedSearch.Controls.Add(this.cbUser);
			this.pAdvancedSearch.Controls.Add(this.kryptonLabel5);
			this.pAdvancedSearch.Controls.Add(this.btnCR_Clear);
			this.pAdvancedSearch.Controls.Add(this.kryptonLabel4);
			this.pAdvancedSearch.Controls.Add(this.btnUser_Clear);
			resources.ApplyResources(this.pAdvancedSearch, "pAdvancedSearch");
			this.pAdvancedSearch.Name = "pAdvancedSearch";
			// 
			// entityClearButton1
			// 
			this.entityClearButton1.EntityDropButton = this.ebFn;
			resources.ApplyResources(this.entityClearButton1, "entityClearButton1");
			this.entityClearButton1.Name = "entityClearButton1";
			this.entityClearButton1.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
			this.entityClearButton1.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
			this.entityClearButton1.Values.Text = resources.GetString("entityClearButton1.Values.Text");
			// 
			// ebFn
			// 
			resources.ApplyResources(this.ebFn, "ebFn");
			this.ebFn.Name = "ebFn";
			this.ebFn.TagRawBaseEntity = null;
			this.ebFn.Values.Text = resources.GetString("ebFn.Values.Text");
			this.ebFn.Click += new System.EventHandler(this.ebFn_Click);
			// 
			// kryptonLabel2
			// 
			resources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
			this.kryptonLabel2.Name = "kryptonLabel2";
			this.kryptonLabel2.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
			this.kryptonLabel2.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
			this.kryptonLabel2.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
			this.kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
			// 
			// cbUserMgr
			// 
			resources.ApplyResources(this.cbUserMgr, "cbUserMgr");
			this.cbUserMgr.Name = "cbUserMgr";
			this.cbUserMgr.TagRawBaseEntity = null;
			this.cbUserMgr.Values.Text = resources.GetString("cbUserMgr.Values.Text");
			this.cbUserMgr.Click += new System.EventHandler(this.cbUserMgr_Click);
			// 
			// kryptonLabel1
			// 
			resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
			this.kryptonLabel1.Name = "kryptonLabel1";
			this.kryptonLabel1.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
			this.kryptonLabel1.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
			this.kryptonLabel1.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
			this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
			// 
			// cbUserMgr_Clear
			// 
			resources.ApplyResources(this.cbUserMgr_Clear, "cbUserMgr_Clear");
			this.cbUserMgr_Clear.Name = "cbUserMgr_Clear";
			this.cbUserMgr_Clear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
			this.cbUserMgr_Clear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.cbUserMgr_Clear.Values.Text = resources.GetString("cbUserMgr_Clear.Values.Text");
			this.cbUserMgr_Clear.Click += new System.EventHandler(this.btnUserMgr_Clear_Click);
			// 
			// cbDesk
			// 
			resources.ApplyResources(this.cbDesk, "cbDesk");
			this.cbDesk.Name = "cbDesk";
			this.cbDesk.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.cbDesk.TagRawBaseEntity = null;
			this.cbDesk.Values.Text = resources.GetString("cbDesk.Values.Text");
			this.cbDesk.Click += new System.EventHandler(this.cbDesk_Click);
			// 
			// kryptonLabel6
			// 
			resources.ApplyResources(this.kryptonLabel6, "kryptonLabel6");
			this.kryptonLabel6.Name = "kryptonLabel6";
			this.kryptonLabel6.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
			this.kryptonLabel6.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
			this.kryptonLabel6.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
			this.kryptonLabel6.Values.Text = resources.GetString("kryptonLabel6.Values.Text");
			// 
			// btnDesk_Clear
			// 
			resources.ApplyResources(this.btnDesk_Clear, "btnDesk_Clear");
			this.btnDesk_Clear.Name = "btnDesk_Clear";
			this.btnDesk_Clear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
			this.btnDesk_Clear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.btnDesk_Clear.Values.Text = resources.GetString("btnDesk_Clear.Values.Text");
			this.btnDesk_Clear.Click += new System.EventHandler(this.btnDesk_Clear_Click);
			// 
			// cbCR
			// 
			resources.ApplyResources(this.cbCR, "cbCR");
			this.cbCR.Name = "cbCR";
			this.cbCR.TagRawBaseEntity = null;
			this.cbCR.Values.Text = resources.GetString("cbCR.Values.Text");
			this.cbCR.Click += new System.EventHandler(this.cbCR_Click);
			// 
			// cbUser
			// 
			resources.ApplyResources(this.cbUser, "cbUser");
			this.cbUser.Name = "cbUser";
			this.cbUser.TagRawBaseEntity = null;
			this.cbUser.Values.Text = resources.GetString("cbUser.Values.Text");
			this.cbUser.Click += new System.EventHandler(this.cbUser_Click);
			// 
			// kryptonLabel5
			// 
			resources.ApplyResources(this.kryptonLabel5, "kryptonLabel5");
			this.kryptonLabel5.Name = "kryptonLabel5";
			this.kryptonLabel5.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
			this.kryptonLabel5.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
			this.kryptonLabel5.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
			this.kryptonLabel5.Values.Text = resources.GetString("kryptonLabel5.Values.Text");
			// 
			// btnCR_Clear
			// 
			resources.ApplyResources(this.btnCR_Clear, "btnCR_Clear");
			this.btnCR_Clear.Name = "btnCR_Clear";
			this.btnCR_Clear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
			this.btnCR_Clear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.btnCR_Clear.Values.Text = resources.GetString("btnCR_Clear.Values.Text");
			this.btnCR_Clear.Click += new System.EventHandler(this.btnCR_Clear_Click);
			// 
			// kryptonLabel4
			// 
			resources.ApplyResources(this.kryptonLabel4, "kryptonLabel4");
			this.kryptonLabel4.Name = "kryptonLabel4";
			this.kryptonLabel4.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
			this.kryptonLabel4.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
			this.kryptonLabel4.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
			this.kryptonLabel4.Values.Text = resources.GetString("kryptonLabel4.Values.Text");
			// 
			// btnUser_Clear
			// 
			resources.ApplyResources(this.btnUser_Clear, "btnUser_Clear");
			this.btnUser_Clear.Name = "btnUser_Clear";
			this.btnUser_Clear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
			this.btnUser_Clear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.btnUser_Clear.Values.Text = resources.GetString("btnUser_Clear.Values.Text");
			this.btnUser_Clear.Click += new System.EventHandler(this.btnUser_Clear_Click);
			// 
			// pSimpleSearch
			// 
			resources.ApplyResources(this.pSimpleSearch, "pSimpleSearch");
			this.pSimpleSearch.Controls.Add(this.filterDates);
			this.pSimpleSearch.Controls.Add(this.bAdvancedSearch);
			this.pSimpleSearch.Controls.Add(this.btnSearch);
			this.pSimpleSearch.Controls.Add(this.btnReset);
			this.pSimpleSearch.Name = "pSimpleSearch";
			// 
			// filterDates
			// 
			this.filterDates.AllowClockin = true;
			this.filterDates.AllowDate = true;
			this.filterDates.AllowEOD = true;
			resources.ApplyResources(this.filterDates, "filterDates");
			this.filterDates.BackColor = System.Drawing.Color.Transparent;
			this.filterDates.Name = "filterDates";
			this.filterDates.SharableFilter = true;
			// 
			// bAdvancedSearch
			// 
			resources.ApplyResources(this.bAdvancedSearch, "bAdvancedSearch");
			this.bAdvancedSearch.Name = "bAdvancedSearch";
			this.bAdvancedSearch.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
			this.bAdvancedSearch.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.bAdvancedSearch.StateCommon.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
			this.bAdvancedSearch.Values.Text = resources.GetString("bAdvancedSearch.Values.Text");
			this.bAdvancedSearch.CheckedChanged += new System.EventHandler(this.bAdvancedSearch_CheckedChanged);
			// 
			// btnSearch
			// 
			resources.ApplyResources(this.btnSearch, "btnSearch");
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Green;
			this.btnSearch.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold);
			this.btnSearch.Values.Text = resources.GetString("btnSearch.Values.Text");
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// btnReset
			// 
			resources.ApplyResources(this.btnReset, "btnReset");
			this.btnReset.Name = "btnReset";
			this.btnReset.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
			this.btnReset.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold);
			this.btnReset.Values.Text = resources.GetString("btnReset.Values.Text");
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// bsMain
			// 
			this.bsMain.DataSource = typeof(StandardDataDb.Entities.SecLogs);
			this.bsMain.CurrentChanged += new System.EventHandler(this.bsMain_CurrentChanged);
			// 
			// dgvMain
			// 
			this.dgvMain.AllowUserToAddRows = false;
			this.dgvMain.AllowUserToOrderColumns = true;
			this.dgvMain.AutoGenerateColumns = false;
			this.dgvMain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.TypeDisplay,
			this.functionNameDataGridViewTextBoxColumn,
			this.created,
			this.CashRegisterNr,
			this.UserName,
			this.ExeUserName,
			this.EodNr,
			this.ReceiptNr,
			this.ReceiptDeskAndSeatName,
			this.RItemArticleName,
			this.RPaymentPaymentName,
			this.FunctionInfo,
			this.FunctionInfoB,
			this.FunctionInfoT,
			this.comment,
			this.ChildsQty,
			this.idx,
			this.ParentIdx,
			this.ParentId,
			this.col_id});
			this.dgvMain.ContextMenuStrip = this.cmsMain;
			this.dgvMain.DataSource = this.bsMain;
			resources.ApplyResources(this.dgvMain, "dgvMain");
			this.dgvMain.EnableSelectionColumn = false;
			this.dgvMain.Name = "dgvMain";
			this.dgvMain.ReadOnly = true;
			this.dgvMain.RowHeadersVisible = false;
			this.dgvMain.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			// 
			// TypeDisplay
			// 
			this.TypeDisplay.DataPropertyName = "TypeDisplay";
			resources.ApplyResources(this.TypeDisplay, "TypeDisplay");
			this.TypeDisplay.Name = "TypeDisplay";
			this.TypeDisplay.ReadOnly = true;
			// 
			// functionNameDataGridViewTextBoxColumn
			// 
			this.functionNameDataGridViewTextBoxColumn.DataPropertyName = "FunctionName";
			resources.ApplyResources(this.functionNameDataGridViewTextBoxColumn, "functionNameDataGridViewTextBoxColumn");
			this.functionNameDataGridViewTextBoxColumn.Name = "functionNameDataGridViewTextBoxColumn";
			this.functionNameDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// created
			// 
			this.created.DataPropertyName = "createdLocal";
			dataGridViewCellStyle1.Format = "G";
			dataGridViewCellStyle1.NullValue = null;
			this.created.DefaultCellStyle = dataGridViewCellStyle1;
			resources.ApplyResources(this.created, "created");
			this.created.Name = "created";
			this.created.ReadOnly = true;
			// 
			// CashRegisterNr
			// 
			this.CashRegisterNr.DataPropertyName = "CRNR";
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.CashRegisterNr.DefaultCellStyle = dataGridViewCellStyle2;
			resources.ApplyResources(this.CashRegisterNr, "CashRegisterNr");
			this.CashRegisterNr.Name = "CashRegisterNr";
			this.CashRegisterNr.ReadOnly = true;
			// 
			// UserName
			// 
			this.UserName.DataPropertyName = "UserName";
			resources.ApplyResources(this.UserName, "UserName");
			this.UserName.Name = "UserName";
			this.UserName.ReadOnly = true;
			// 
			// ExeUserName
			// 
			this.ExeUserName.DataPropertyName = "ExeUserName";
			resources.ApplyResources(this.ExeUserName, "ExeUserName");
			this.ExeUserName.Name = "ExeUserName";
			this.ExeUserName.ReadOnly = true;
			// 
			// EodNr
			// 
			this.EodNr.DataPropertyName = "EodNr";
			resources.ApplyResources(this.EodNr, "EodNr");
			this.EodNr.Name = "EodNr";
			this.EodNr.ReadOnly = true;
			// 
			// ReceiptNr
			// 
			this.ReceiptNr.DataPropertyName = "ReceiptNumber";
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.ReceiptNr.DefaultCellStyle = dataGridViewCellStyle3;
			resources.ApplyResources(this.ReceiptNr, "ReceiptNr");
			this.ReceiptNr.Name = "ReceiptNr";
			this.ReceiptNr.ReadOnly = true;
			// 
			// ReceiptDeskAndSeatName
			// 
			this.ReceiptDeskAndSeatName.DataPropertyName = "ReceiptDeskAndSeatName";
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.ReceiptDeskAndSeatName.DefaultCellStyle = dataGridViewCellStyle4;
			resources.ApplyResources(this.ReceiptDeskAndSeatName, "ReceiptDeskAndSeatName");
			this.ReceiptDeskAndSeatName.Name = "ReceiptDeskAndSeatName";
			this.ReceiptDeskAndSeatName.ReadOnly = true;
			// 
			// RItemArticleName
			// 
			this.RItemArticleName.DataPropertyName = "RItemArticleName";
			resources.ApplyResources(this.RItemArticleName, "RItemArticleName");
			this.RItemArticleName.Name = "RItemArticleName";
			this.RItemArticleName.ReadOnly = true;
			// 
			// RPaymentPaymentName
			// 
			this.RPaymentPaymentName.DataPropertyName = "RPaymentPaymentName";
			resources.ApplyResources(this.RPaymentPaymentName, "RPaymentPaymentName");
			this.RPaymentPaymentName.Name = "RPaymentPaymentName";
			this.RPaymentPaymentName.ReadOnly = true;
			// 
			// FunctionInfo
			// 
			this.FunctionInfo.DataPropertyName = "FunctionInfoA";
			resources.ApplyResources(this.FunctionInfo, "FunctionInfo");
			this.FunctionInfo.Name = "FunctionInfo";
			this.FunctionInfo.ReadOnly = true;
			// 
			// FunctionInfoB
			// 
			this.FunctionInfoB.DataPropertyName = "FunctionInfoB";
			resources.ApplyResources(this.FunctionInfoB, "FunctionInfoB");
			this.FunctionInfoB.Name = "FunctionInfoB";
			this.FunctionInfoB.ReadOnly = true;
			// 
			// FunctionInfoT
			// 
			this.FunctionInfoT.DataPropertyName = "FunctionInfoT";
			resources.ApplyResources(this.FunctionInfoT, "FunctionInfoT");
			this.FunctionInfoT.Name = "FunctionInfoT";
			this.FunctionInfoT.ReadOnly = true;
			// 
			// comment
			// 
			this.comment.DataPropertyName = "comment";
			resources.ApplyResources(this.comment, "comment");
			this.comment.Name = "comment";
			this.comment.ReadOnly = true;
			// 
			// ChildsQty
			// 
			this.ChildsQty.DataPropertyName = "ChildsQty";
			resources.ApplyResources(this.ChildsQty, "ChildsQty");
			this.ChildsQty.Name = "ChildsQty";
			this.ChildsQty.ReadOnly = true;
			// 
			// idx
			// 
			this.idx.DataPropertyName = "idx";
			resources.ApplyResources(this.idx, "idx");
			this.idx.Name = "idx";
			this.idx.ReadOnly = true;
			// 
			// ParentIdx
			// 
			this.ParentIdx.DataPropertyName = "ParentIdx";
			resources.ApplyResources(this.ParentIdx, "ParentIdx");
			this.ParentIdx.Name = "ParentIdx";
			this.ParentIdx.ReadOnly = true;
			// 
			// ParentId
			// 
			this.ParentId.DataPropertyName = "ParentId";
			resources.ApplyResources(this.ParentId, "ParentId");
			this.ParentId.Name = "ParentId";
			this.ParentId.ReadOnly = true;
			// 
			// col_id
			// 
			this.col_id.DataPropertyName = "id";
			resources.ApplyResources(this.col_id, "col_id");
			this.col_id.Name = "col_id";
			this.col_id.ReadOnly = true;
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
			// pNavigation
			// 
			this.pNavigation.BindingSource = this.bsMain;
			resources.ApplyResources(this.pNavigation, "pNavigation");
			this.pNavigation.Name = "pNavigation";
			this.pNavigation.RefreshButtonVisible = true;
			// 
			// kryptonPanel1
			// 
			this.kryptonPanel1.Controls.Add(this.dgvMain);
			this.kryptonPanel1.Controls.Add(this.pNavigation);
			this.kryptonPanel1.Controls.Add(this.panelButtons);
			this.kryptonPanel1.Controls.Add(this.gbSearch);
			resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
			this.kryptonPanel1.Name = "kryptonPanel1";
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.tableLayoutPanel1);
			resources.ApplyResources(this.panelButtons, "panelButtons");
			this.panelButtons.Name = "panelButtons";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.btnShowRaw, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.btnShowDetails, 0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// btnShowDetails
			// 
			resources.ApplyResources(this.btnShowDetails, "btnShowDetails");
			this.btnShowDetails.Name = "btnShowDetails";
			this.btnShowDetails.StateCommon.Content.Image.ImageH = Krypton.Toolkit.PaletteRelativeAlign.Near;
			this.btnShowDetails.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
			this.btnShowDetails.StateCommon.Content.LongText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
			this.btnShowDetails.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
			this.btnShowDetails.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
			this.btnShowDetails.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
			this.btnShowDetails.Values.ExtraText = resources.GetString("btnShowDetails.Values.ExtraText");
			this.btnShowDetails.Values.Text = resources.GetString("btnShowDetails.Values.Text");
			this.btnShowDetails.Click += new System.EventHandler(this.btnShowDetails_Click);
			// 
			// btnShowRaw
			// 
			resources.ApplyResources(this.btnShowRaw, "btnShowRaw");
			this.btnShowRaw.Name = "btnShowRaw";
			this.btnShowRaw.StateCommon.Content.Image.ImageH = Krypton.Toolkit.PaletteRelativeAlign.Near;
			this.btnShowRaw.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
			this.btnShowRaw.StateCommon.Content.LongText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
			this.btnShowRaw.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
			this.btnShowRaw.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
			this.btnShowRaw.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
			this.btnShowRaw.Values.ExtraText = resources.GetString("kryptonButton1.Values.ExtraText");
			this.btnShowRaw.Values.Text = resources.GetString("kryptonButton1.Values.Text");
			this.btnShowRaw.Click += new System.EventHandler(this.btnShowRaw_Click);
			// 
			// AuditTrailUC
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.kryptonPanel1);
			this.Name = "AuditTrailUC";
			((System.ComponentModel.ISupportInitialize)(this.gbSearch.Panel)).EndInit();
			this.gbSearch.Panel.ResumeLayout(false);
			this.gbSearch.Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gbSearch)).EndInit();
			this.gbSearch.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pAdvancedSearch)).EndInit();
			this.pAdvancedSearch.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pSimpleSearch)).EndInit();
			this.pSimpleSearch.ResumeLayout(false);
			this.pSimpleSearch.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.bsMain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgvMain)).EndInit();
			this.cmsMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
			this.kryptonPanel1.ResumeLayout(false);
			this.kryptonPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
			this.panelButtons.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion //Component Designer generated code
	}
}
