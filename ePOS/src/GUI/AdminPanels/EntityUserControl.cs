using Devices;
using Devices.Type;
using Equin.ApplicationFramework;
using NHibernate.Criterion;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels
{
    internal partial class EntityUserControl<T> : GUIs.Manager.BaseUserControl where T : BaseEntity<T>
    {
        #region Properties

        public virtual ObservableRangeCollection<T> mainlist { get; set; }

        private BindingListView<T> bindlist;

        #region Public Properties

        /// <summary>Row height without image</summary>
        public int RowsHeightWithoutImage;

        /// <summary>Row height when image is displayed in the row (if it's part of the columns)</summary>
        public const int RowsHeightWithImage = 66;

        /// <summary>Popup form hosting this control</summary>
        public EntityPopup<T> PopupForm;

        #endregion Public Properties

        #region Public Properties That Control Some Client Social Functionality

        // if enabled, this control listens to the fingerprint reader captures
        public bool FingerprintEnabled { get; set; } = false;

        // indicates if this control has some kind of select mode
        // if its more than an simple edit form, but you actually select the activated entity
        public bool SelectionModeEnabled { get; set; } = false;

        // if its selection mode, we may also enable multiselection (like in transfers in or out merchandises)
        public bool SelectionModeMultiple { get; set; } = false;

        #endregion Public Properties That Control Some Client Social Functionality

        #endregion Properties

        #region Constructor And Destructor

        public EntityUserControl()
        {
            // we must instantiate mainlist, to follow the logic of base user control
            // otherwise some of the methods like applythemeall will produce exeption
            if (mainlist == null) mainlist = new ObservableRangeCollection<T>();
            // mainlist was just created by this constructor, so this handler is attached to that
            // instance only. A subclass that assigns a new collection to mainlist later does not
            // get this subscription.
            mainlist.CollectionChanged += mainlist_CollectionChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (mainlist != null) mainlist.CollectionChanged -= mainlist_CollectionChanged;
            // This removes the static fingerprint subscription. Without it, the static event would
            // keep calling into a disposed control.
            if (FingerprintEnabled) FingerprintReader.FingerprintCaptured -= FingerprintCaptured;
            base.Dispose(disposing);
        }

        // bindlist cannot update itself when mainlist collectionchanged !!! why i dont know
        // so i made this event handler
        private void mainlist_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                if (bindlist != null) bindlist.Refresh();
                else if (Bs != null)
                {
                    // When no bindlist exists yet but Bs is available, the first collection change
                    // builds the view and binds it. This is the same setup OnLoad and the template
                    // reload do.
                    bindlist = GUIs.BlvHelper.NewOrReload(bindlist, mainlist);
                    Bs.DataSource = bindlist;
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        #endregion Constructor And Destructor

        #region Public Methods

        #region Boolean Checkers

        public virtual bool EnableShowHideDgvColumns { get; set; } = true;

        public virtual bool FrozenDgvReadonly { get { return false; } }

        #endregion Boolean Checkers

        #region Gui External Components

        /// <summary>
        /// Main grid
        /// </summary>
        public virtual GUIs.Raw.FastKryptonDataGridView Dgv { get { return GridLayout?.Dgv; } }

        /// <summary>
        /// Mainlist bindingsource
        /// </summary>
        public virtual BindingSource Bs { get { return GridLayout?.Bs; } }

        /// <summary>
        /// Overall panel holding all crud buttons
        /// </summary>
        public virtual Panel CrudButtons { get { return GridLayout?.CrudButtons; } }

        /// <summary>
        /// Button to delete an entity
        /// </summary>
        public virtual Control DeleteButton { get { return GridLayout?.DeleteButton; } }

        /// <summary>
        /// Edit an entity
        /// </summary>
        public virtual Control EditButton { get { return GridLayout?.EditButton; } }

        /// <summary>
        /// Add an entity
        /// </summary>
        public virtual Control AddButton { get { return GridLayout?.AddButton; } }

        /// <summary>
        /// Duplicate an entity
        /// </summary>
        public virtual Control DuplicateButton { get { return null; } }

        /// <summary>
        /// Move entity up
        /// </summary>
        public virtual Control MoveUpButton { get { return null; } }

        /// <summary>
        /// Move entity down
        /// </summary>
        public virtual Control MoveDownButton { get { return null; } }

        /// <summary>
        /// Export functionality
        /// </summary>
        public virtual Control ExportButton { get { return null; } }

        public virtual GUIs.Common.Admin.UpDownNavigation NavigationUpDown { get { return GridLayout?.Navigation; } }

        public virtual GUIs.Common.Admin.DgvStatusPanel DgvStatus { get; set; } = null;

        public virtual bool DgvStatusAutoCreateIfMissing { get { return true; } }

        /// <summary>
        /// Main cms menu strip for the grid
        /// </summary>
        public virtual ContextMenuStrip CmsMenu { get { return GridLayout?.CmsMenu; } }

        /// <summary>
        /// Grid cms sub menu item - Select All
        /// </summary>
        public virtual ToolStripMenuItem CmsMenuItem_SelectAll { get { return GridLayout?.ItemSelectAll; } }

        /// <summary>
        /// Grid cms sub menu item - Select None
        /// </summary>
        public virtual ToolStripMenuItem CmsMenuItem_SelectNone { get { return GridLayout?.ItemSelectNone; } }

        /// <summary>
        /// Grid cms sub menu item - Column config
        /// </summary>
        public virtual ToolStripMenuItem CmsMenuItem_ConfigColumns { get { return GridLayout?.ItemConfigColumns; } }

        /// <summary>
        /// Grid cms sub menu item - Export
        /// </summary>
        public virtual ToolStripMenuItem CmsMenuItem_Export { get { return GridLayout?.ItemExport; } }

        #endregion Gui External Components

        #region Gui Public Modifiers

        // properties for the inner controls

        public bool DgvAllowUserToDeleteRows { get { return Dgv?.AllowUserToDeleteRows ?? false; } set { if (Dgv != null) Dgv.AllowUserToDeleteRows = value; } }

        public bool DeleteButtonVisible { get { return DeleteButton?.Visible ?? false; } set { if (DeleteButton != null) DeleteButton.Visible = value; } }

        public bool EditButtonVisible { get { return EditButton?.Visible ?? false; } set { if (EditButton != null) EditButton.Visible = value; } }

        public bool AddButtonVisible { get { return AddButton?.Visible ?? false; } set { if (AddButton != null) AddButton.Visible = value; } }

        public bool DuplicateButtonVisible { get { return DuplicateButton?.Visible ?? false; } set { if (DuplicateButton != null) DuplicateButton.Visible = value; } }

        #endregion Gui Public Modifiers

        #region Security

        // override in inheriting class
        public virtual string SecProfileAppSettsName { get { return null; } }

        // override in inheriting class
        public override bool HasAccess => AppSetts.HasLevelCurrents(SecProfileAppSettsName);

        public override bool PreActivate()
        {
            // HasAccess is read once, so the grid, crud panel and menu all follow the same answer
            // even if the access check has side effects or changes state.
            var hasAccess = HasAccess;

            // Set readonly the dgv for this entity object
            if (Dgv != null && !FrozenDgvReadonly) Dgv.ReadOnly = !hasAccess;

            // Disable the crud button panel for this entity object
            if (CrudButtons != null) CrudButtons.Enabled = hasAccess;

            // Disable the dgv cms for this entity object
            if (CmsMenu != null) CmsMenu.Enabled = hasAccess;

            return true;
        }

        #endregion Security

        #region Dgv Bindingsource Manipulation

        public virtual T GetBsCurrent()
        {
            return Bs == null ? null : GUIs.BlvHelper.GetCurrent<T>(Bs);
        }

        public virtual T GetBsByIndex(int index)
        {
            return Bs == null ? null : GUIs.BlvHelper.GetByIndex<T>(Bs, index);
        }

        public virtual T SelectBsById(Guid entityId)
        {
            return GUIs.BlvHelper.SelectById<T>(Bs, entityId);
        }

        #endregion Dgv Bindingsource Manipulation

        #region Mainlist Manipulation

        public int IndexOfByIdInMainlist(T ent)
        {
            try
            {
                if (mainlist != null)
                {
                    for (int t1 = 0; t1 < mainlist.Count; t1++)
                    {
                        // Entities are matched by id, not by reference. A freshly fetched copy of
                        // a record still finds its row in the list.
                        if (mainlist[t1].id == ent.id) return t1;
                    }
                }
                return -1;
            }
            catch (Exception ex) { TraceHelper.Ex(ex); return -1; }
        }

        public int ReplaceByIdInMainlist(T newEntity)
        {
            try
            {
                var foundind = IndexOfByIdInMainlist(newEntity);
                if (foundind == -1) return -1;
                mainlist[foundind] = newEntity;
                return foundind;
            }
            catch (Exception ex) { TraceHelper.Ex(ex); return -1; }
        }

        public bool RemoveByIdInMainlist(T ent)
        {
            try
            {
                var foundind = IndexOfByIdInMainlist(ent);
                if (foundind == -1) return false;
                mainlist.RemoveAt(foundind);
                return true;
            }
            catch (Exception ex) { TraceHelper.Ex(ex); return false; }
        }

        public bool RemoveRangeByIdInMainlist(IList<T> ents)
        {
            try
            {
                if (ents == null) return false;
                var found = new List<T>();
                foreach (var ent in ents)
                {
                    var ind = IndexOfByIdInMainlist(ent);
                    // The list's own instance is collected, not the one passed in, because
                    // RemoveRange needs the objects that are actually stored in mainlist.
                    if (ind != -1) found.Add(mainlist[ind]);
                }
                if (found.Count == 0) return false;
                mainlist.RemoveRange(found);
                return true;
            }
            catch (Exception ex) { TraceHelper.Ex(ex); return false; }
        }

        #endregion Mainlist Manipulation

        #region View Manipulation

        public void ApplyFilter(Predicate<T> includeItem)
        {
            bindlist?.ApplyFilter(includeItem);
        }

        public void RemoveFilter()
        {
            bindlist?.RemoveFilter();
        }

        public void ApplySort(Comparison<T> comparison)
        {
            bindlist?.ApplySort(comparison);
        }

        public void RemoveSort()
        {
            bindlist?.RemoveSort();
        }

        public void RefreshBindlist()
        {
            bindlist?.Refresh();
        }

        #endregion View Manipulation

        #region Check Entities

        public IList<T> GetCheckedEntities()
        {
            var list = mainlist;
            if (list == null) return null;
            return list.Where(r => r.IsGuiSelected).ToList();
        }

        public void SetCheckedEntities(IEnumerable<T> entitiesToCheck)
        {
            try
            {
                if (mainlist == null) return;
                foreach (T ent in mainlist)
                {
                    // A null argument unchecks every entity. Otherwise exactly the entities whose
                    // id appears in the argument are checked.
                    ent.IsGuiSelected = entitiesToCheck != null && entitiesToCheck.Any(e => e.id == ent.id);
                }
                RefreshBindlist();
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        #endregion Check Entities

        #endregion Public Methods

        #region Protected Methods

        protected override void OnLoad(EventArgs e)
        {
            try
            {
                // The status panel takes the grid's dock style and is inserted at the grid's
                // z-order index, so it fills the same area and the two can be swapped by
                // visibility.
                if (DgvStatus == null && DgvStatusAutoCreateIfMissing && Dgv != null && Dgv.Parent != null)
                {
                    DgvStatus = new GUIs.Common.Admin.DgvStatusPanel() { Dock = Dgv.Dock, Visible = false };
                    var dgvind = Dgv.Parent.Controls.IndexOf(Dgv);
                    Dgv.Parent.Controls.Add(DgvStatus);
                    Dgv.Parent.Controls.SetChildIndex(DgvStatus, dgvind);
                }

                // The panel starts hidden with no status text. An error state only comes from a
                // failed async load.
                if (DgvStatus != null) DgvStatus.SetStatus(null, false);

                // Init bindlist and bs if not set
                if (mainlist != null && bindlist == null && Bs != null)
                {
                    bindlist = GUIs.BlvHelper.NewOrReload(bindlist, mainlist);
                    Bs.DataSource = bindlist;
                }

                // Delete
                if (DeleteButton != null) DeleteButton.Click += DeleteButton_Click;

                // Add
                if (AddButton != null) AddButton.Click += AddButton_Click;

                // Duplicate
                if (DuplicateButton != null) DuplicateButton.Click += DuplicateButton_Click;

                // Edit
                if (EditButton != null) EditButton.Click += EditButton_Click;

                // Move Up
                if (MoveUpButton != null) MoveUpButton.Click += MoveUpButton_Click;

                // Move Down
                if (MoveDownButton != null) MoveDownButton.Click += MoveDownButton_Click;

                // Export
                if (ExportButton != null) ExportButton.Click += CmsMenuItem_Export_Click;

                // Up Down Navigation
                if (NavigationUpDown != null)
                {
                    NavigationUpDown.RefreshButtonClicked += Navigation_RefreshButtonClicked;
                    NavigationUpDown.RefreshInfo();
                }

                // figure out Grid context menu item clicked
                if (CmsMenu != null)
                {
                    if (CmsMenuItem_SelectAll != null) CmsMenuItem_SelectAll.Click += CmsMenuItem_SelectAll_Click;
                    if (CmsMenuItem_SelectNone != null) CmsMenuItem_SelectNone.Click += CmsMenuItem_SelectNone_Click;
                    if (CmsMenuItem_ConfigColumns != null) CmsMenuItem_ConfigColumns.Click += CmsMenuItem_ConfigColumns_Click;
                    if (CmsMenuItem_Export != null) CmsMenuItem_Export.Click += CmsMenuItem_Export_Click;
                }

                // figure out Grid events
                if (Dgv != null)
                {
                    Dgv.CellDoubleClick += Dgv_CellDoubleClick;
                    Dgv.CellContentClick += Dgv_CellContentClick;
                    Dgv.CellValidating += Dgv_CellValidating;
                    Dgv.CellEndEdit += Dgv_CellEndEdit;
                    Dgv.DataError += Dgv_DataError;
                    Dgv.UserDeletingRow += Dgv_UserDeletingRow;
                    Dgv.KeyPress += Dgv_KeyPress;
                }

                // if selection mode enabled
                if (SelectionModeEnabled)
                {
                    // selection mode means that the user can only select one of the rows
                    // make it impossible for the user to edit the rows
                    if (Dgv != null) Dgv.ReadOnly = true;
                    // is that we can select multiple rows
                    if (Dgv != null) Dgv.MultiSelect = SelectionModeMultiple;
                }

                // if fingerpint enable, wire the static event, reader gets fingerprint for use
                if (FingerprintEnabled) FingerprintReader.FingerprintCaptured += FingerprintCaptured;

                // base.OnLoad runs after all handlers are wired, so code that reacts to the base
                // load already sees a working grid and buttons. If anything above throws, the
                // catch also skips base.OnLoad.
                base.OnLoad(e);
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        #region Actions

        public virtual void Delete()
        {
            try
            {
                if (Dgv == null || Bs == null || mainlist == null || bindlist == null) return;

                if (Dgv.SelectedRows.Count > 0)
                {
                    if (MessageBox.Show(string.Format("Are you sure you want to delete all selected ({0}) objects?", Dgv.SelectedRows.Count),
                        "DELETE SELECTED", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes) return;

                    var deleted = new List<T>();
                    // The rows are turned into entities and put into a list before anything is
                    // deleted. Removing rows from mainlist would otherwise shift row indexes while
                    // the loop is still running.
                    foreach (var ent in Dgv.SelectedRows.Cast<DataGridViewRow>().Select(row => GUIs.BlvHelper.GetByIndex<T>(Bs, row.Index)).Where(ent => ent != null).ToList())
                    {
                        var rr = ent.ValidateDelete(null);
                        if (rr.IsNotOk())
                            MessageBox.Show("Error: " + rr.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        else
                        {
                            rr = PerformDeleteRaw(ent);
                            if (rr.IsNotOk())
                                MessageBox.Show("Error: cannot delete '" + ent.name + "'\n\n" + rr.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            else
                                deleted.Add(ent);
                        }
                    }
                    // Only the entities that were deleted in the database are removed from
                    // mainlist, and all of them in one range call. Rows that fail validation or
                    // deletion stay in the grid. If nothing was deleted, RemoveRangeByIdInMainlist
                    // returns false and leaves the list as it is.
                    RemoveRangeByIdInMainlist(deleted); // this is here we delete from grid/bindlist/mainlist etc... people, take note!
                    // The After* hooks run whenever the user confirmed the delete, even if every
                    // single delete failed.
                    AfterDelete();
                    AfterAddEditDelete();
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        protected virtual DbRR PerformDeleteRaw(T ent) => ent.Delete();

        protected void DeleteButton_Click(object sender, EventArgs e) { Delete(); }

        /// <summary>
        /// ! needed if no multiple selection (mm template), alternatively override PerformMultipleAdd
        /// </summary>
        public virtual T PerformAdd() => null;

        /// <summary>
        /// The default wraps PerformAdd into a one-item list. When PerformAdd returns null, this
        /// returns null, and AddButton_Click treats that as nothing added.
        /// </summary>
        public virtual IList<T> PerformMultipleAdd()
        {
            var ent = PerformAdd();
            if (ent == null) return null;
            return new List<T>() { ent };
        }

        protected void AddButton_Click(object sender, EventArgs e)
        {
            try
            {
                var newEnts = PerformMultipleAdd();
                if (newEnts != null && newEnts.Count > 0 && mainlist != null && bindlist != null)
                {
                    mainlist.AddRange(newEnts);
                    // Only the last added entity gets selected. With a multiple add, the grid ends
                    // up positioned on that one.
                    SelectBsById(newEnts.Last().id);	// this selects the last new entity added

                    AfterAdd();
                    AfterAddEditDelete();
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        /// <summary>
        /// ! needed for duplicating
        /// </summary>
        public virtual T PerformDuplicate(T ent) => null;

        protected void DuplicateButton_Click(object sender, EventArgs e)
        {
            try
            {
                var ent = GetBsCurrent();
                if (ent == null) return;

                // we must make sure that the entity selected in the gui actually exists in the db
                // entity in the bindlist mainlist could have been deleted
                if (ent.ReGet() == null) return;  // if not found, return, no SaveOrUpdate DB !!! IMPORTANT !!!, otherwise would add a deleted entity

                ent = PerformDuplicate(ent);
                if (ent != null && mainlist != null && bindlist != null) // this is here we add entities
                {
                    mainlist.Add(ent);
                    SelectBsById(ent.id);   // select the new entity so grid is focused on this entity and that its visible to the user

                    AfterAdd();
                    AfterAddEditDelete();
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        /// <summary>
        /// ! needed for editing
        /// </summary>
        public virtual T PerformEdit(T ent) => null;

        internal void EditButton_Click(object sender, EventArgs e)
        {
            try
            {
                var ent = GetBsCurrent();
                if (ent == null) return;

                // we must make sure that the entity selected in the gui actually exists in the db
                // entity in the bindlist mainlist could have been deleted
                var newEntity = ent.ReGet();  // refresh entity from db 
                if (newEntity == null) return;  // if not found, return, no SaveOrUpdate DB !!! IMPORTANT !!!, otherwise would add a deleted entity

                newEntity = PerformEdit(newEntity);
                if (newEntity != null && mainlist != null && bindlist != null) // this is here we modify entities
                {
                    // we already have available a new entity
                    // that is fresh inserted/updated

                    // here's how were gonna do it
                    // first find the one to replace in the mainlist
                    // and then replace it

                    // one thing to take note is that mainlist some how does not offer the 'replace' semantic
                    // so, were find index in the mainlist then replace
                    ReplaceByIdInMainlist(newEntity);  // this is here we modify entities in general

                    // this part selects in the grid
                    SelectBsById(newEntity.id);   // select the new entity so grid is focused on this entity and that its visible to the user

                    AfterEdit();
                    AfterAddEditDelete();
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        #region AfterAddEditDelete

        /// <summary>
        /// After add
        /// </summary>
        protected virtual void AfterAdd() { }

        /// <summary>
        /// After edit
        /// </summary>
        protected virtual void AfterEdit() { }

        /// <summary>
        /// After delete
        /// </summary>
        protected virtual void AfterDelete() { }

        /// <summary>
        /// After add, edit or delete
        /// </summary>
        protected virtual void AfterAddEditDelete() { }

        #endregion AfterAddEditDelete

        #region Misc

        private void Navigation_RefreshButtonClicked(object sender, EventArgs e)
        {
            Reload();
        }

        protected void CmsMenuItem_SelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                Dgv?.SelectAll();
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        protected void CmsMenuItem_SelectNone_Click(object sender, EventArgs e)
        {
            try
            {
                Dgv?.ClearSelection();
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        private void CmsMenuItem_ConfigColumns_Click(object sender, EventArgs e)
        {
            try
            {
                // The user picks the columns (saved under ColumnsConfigSuffix); the screen then
                // applies them through its own ShowHideDgvColumns.
                if (Dgv != null && GUIs.Common.Admin.DgvColumnsForm.ConfigColumns(Dgv, ColumnsConfigSuffix) != null)
                    ShowHideDgvColumns();
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        protected virtual string ColumnsConfigSuffix { get { return BaseEntity<T>.TableName; } }

        protected virtual string ExportConfigSuffix { get { return BaseEntity<T>.ClassName; } }

        protected virtual void CmsMenuItem_Export_Click(object sender, EventArgs e)
        {
            try
            {
                if (Dgv == null) return;
                // Export needs a text column bound to "id". Grids without one cannot export, and
                // the method returns silently.
                var dgvc = Dgv.Columns.OfType<DataGridViewTextBoxColumn>().FirstOrDefault(c => c.DataPropertyName == "id");
                if (dgvc == null) return;

                // default text
                var secName = Text ?? StrHelper.SpaceULcase(BaseEntity<T>.ClassName);

                var edVal = BaseEntity<T>.EntityType;
                // The export is allowed only after this permission check. When it passes with a
                // security log entry, the entity type and section name are recorded on that entry
                // before the dialog opens.
                if (!MainPanels.MainHelper.CheckLevel("secpro_printexport", StrHelper.IsNotNOE(Text) ? $"Print / Export for {secName}" : null, out Users user, out SecLogs secLog,
                    FnNumbers.PrintExport, true, true, true)) return;

                // now log the action -- performing an export or print to pdf action!!
                if (secLog != null)
                {
                    secLog.avalueint = (int)edVal;
                    secLog.avaluestr = secName;
                    secLog.Save(null);
                }

                // The ids of the selected rows are collected here, and cells that do not hold a
                // Guid are skipped.
                var exportj = new List<Guid>();
                {
                    var dgv = Dgv;
                    var rows = dgv.SelectedRows;
                    if (rows.Count > 0)
                    {
                        for (var i = 0; i < rows.Count; i++)
                        {
                            var val = rows[i].Cells[dgvc.Name].Value;
                            if (val is Guid)
                            {
                                var id = (Guid)val;
                                exportj.Add(id);
                            }
                        }
                    }
                }

                var dgvtablesubname = BaseEntity<T>.TableName;

                GUIs.GUIsHelper.ShowDialogFormMainAndDispose(new Forms.ExportEntityForm(Dgv, dgvc, ExportConfigSuffix, dgvtablesubname), this);
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        // this will focus and select row w/ first letter from the keyboard/mouse
        private void Dgv_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (Dgv == null || Bs == null || mainlist == null || bindlist == null) return;

                // if control char, DELETE, SPACE or something, nothin for us
                if (Char.IsControl(e.KeyChar)) return;
                // The match ignores case. Pressing 'a' or 'A' both jump to the first name starting
                // with 'A'.
                char pressedChar = Char.ToUpperInvariant(e.KeyChar);

                // is there a name that starts w/ this char press?
                for (int i = 0; i < Bs.Count; i++)
                {
                    T ent = GUIs.BlvHelper.GetByIndex<T>(Bs, i);
                    // The scan stops at the first row that cannot be read, so no row after it is
                    // checked.
                    if (ent == null) return;
                    if (!String.IsNullOrEmpty(ent.name))
                    {
                        if (Char.ToUpperInvariant(ent.name[0]) == pressedChar)
                        {
                            Bs.Position = i;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        #endregion Misc

        #endregion Actions

        #region DGV Events

        protected virtual void Dgv_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (!Dgv.ReadOnly) EditButton_Click(sender, e);
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        private async void Dgv_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (Dgv == null || Bs == null || mainlist == null || bindlist == null) return;
                if ((e.RowIndex < 0) || (e.ColumnIndex < 0)) return;
                if (!(Dgv.Columns[e.ColumnIndex] is Krypton.Toolkit.KryptonDataGridViewButtonColumn) && !(Dgv.Columns[e.ColumnIndex] is DataGridViewButtonColumn)) return;
                var ent = GUIs.BlvHelper.GetByIndex<T>(Bs, e.RowIndex);
                if (ent == null) return;

                // continue to update only if a button cell handler handled the click
                if (!Dgv_ButtonCellClick(sender, e, ent) && !await Dgv_ButtonCellClickAsync(sender, e, ent)) return;

                // Clicking the button on a read-only cell must not trigger the save path in
                // Dgv_CellEndEdit.
                if (Dgv[e.ColumnIndex, e.RowIndex].ReadOnly) return;    // dont edit readonly columns

                Dgv_CellEndEdit(sender, e);
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        protected virtual bool Dgv_ButtonCellClick(object sender, DataGridViewCellEventArgs e, T ent)
        {
            return false;
        }

        protected virtual async System.Threading.Tasks.Task<bool> Dgv_ButtonCellClickAsync(object sender, DataGridViewCellEventArgs e, T ent)
        {
            return await System.Threading.Tasks.Task.FromResult(false);
        }

        protected virtual void Dgv_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            try
            {
                if (Dgv == null || Bs == null || mainlist == null || bindlist == null || e.RowIndex < 0 || e.ColumnIndex < 0) return;
                var ent = GUIs.BlvHelper.GetByIndex<T>(Bs, e.RowIndex);
                if (ent == null) return;

                if (Dgv[e.ColumnIndex, e.RowIndex].ReadOnly) return;    // dont validate on readonly columns

                // The check uses the formatted text the user typed, before it is written into the
                // entity. On failure, CancelEdit restores the old cell value so the bad value is
                // never saved.
                var rr = ent.ValidateSaveOrUpdate(null, Dgv.Columns[e.ColumnIndex].DataPropertyName, e.FormattedValue);
                if (rr.IsNotOk())
                {
                    MessageBox.Show("Cell validation error: " + rr.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Dgv.CancelEdit();
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        protected virtual void Dgv_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (Dgv == null || Bs == null || mainlist == null || bindlist == null || e.RowIndex < 0 || e.ColumnIndex < 0) return;
                // The selection checkbox column is GUI-only state. Toggling it must not cause a
                // database update.
                if (Dgv.Columns.Contains(GUIs.Raw.FastKryptonDataGridView.IsGuiSelectedColumnName) &&
                    Dgv.Columns[GUIs.Raw.FastKryptonDataGridView.IsGuiSelectedColumnName] != null &&
                    Dgv.Columns[GUIs.Raw.FastKryptonDataGridView.IsGuiSelectedColumnName].Index == e.ColumnIndex) return;

                var ent = GUIs.BlvHelper.GetByIndex<T>(Bs, e.RowIndex);
                if (ent == null) return;

                // Every finished cell edit is saved straight away. When the record no longer
                // exists in the database, it is also dropped from the list so the grid stops
                // showing it.
                var rr = ent.Update();
                if (rr.IsNotOk())
                {
                    if (rr.GetResult() == DbRR.DbResult.ERROR_NOT_FOUND)
                    {
                        MessageBox.Show("'" + ent.name + "' does not exist in database\n\n" + rr.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        RemoveByIdInMainlist(ent);  // kaya ka pinagerror eh, kasi di mo to kini-click remove 
                    }
                    else
                        MessageBox.Show("Error: cannot update '" + ent.name + "'\n\n" + rr.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    AfterEdit();
                    AfterAddEditDelete();
                }
                // The bindlist is refreshed on success and on failure, so sorting and filtering
                // reflect the edited values or the removed row.
                RefreshBindlist();
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        private void Dgv_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // dont trace these dgv errors, it is an unknown issue
            // it has to do w/ some delayed edit dgv column selection
            // i cant find how to replicate it
            // its a choice in the column (just like transtype) that happens twice unknowingly to the user
            // the first choice goes ok, no traces at all
            // the second choice is the one that goes error !!!

            // dont let it propagate
            try { e.Cancel = false; }   // Cancel did it for now, tho dont know actual implications being turned off
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        private void Dgv_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            try
            {
                // The grid's own row removal is always cancelled. Deletion goes through Delete so
                // it gets the confirmation, the validation and the database delete, and it is
                // skipped entirely when the grid is read-only.
                e.Cancel = true;
                if (!Dgv.ReadOnly) Delete();
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        #endregion DGV Events

        #region Fingerpint Events

        protected virtual void FingerprintCaptured(object sender, FingerprintReader.FingerprintEntity_Args e)
        {
            // let the inheriting people manage this event
        }

        #endregion Fingerpint Events

        #region UI Events

        protected override void OnEnabledChanged(EventArgs e)
        {
            if (FingerprintEnabled)
            {
                // The handler is always removed first and then added back only while enabled.
                // Repeated enable changes therefore never stack duplicate subscriptions on the
                // static event.
                FingerprintReader.FingerprintCaptured -= FingerprintCaptured;
                if (Enabled) FingerprintReader.FingerprintCaptured += FingerprintCaptured;
            }
            base.OnEnabledChanged(e);
        }

        #endregion UI Events

        #region Edit Form

        /// <summary>
        /// Save/Update, depends if its new entity or already existing one in the edit form
        /// Override this to invent extra functionality
        /// </summary>
        /// <param name="dbScope">For multiple database transaction</param>
        /// <param name="mode">Edit form mode</param>
        /// <param name="ent">The entity to apply editing on</param>
        public virtual bool ApplyEditForm(DbScope dbScope, GlobalUserControl.FormMode mode, T ent)
        {
            try
            {
                DbRR rr = null;

                if (GlobalUserControl.IsFormModeNew(mode) || GlobalUserControl.IsFormModeDuplicate(mode))
                {
                    rr = ent.Save(dbScope);
                    if (rr.IsNotOk())
                        MessageBox.Show("Error: cannot add '" + ent.name + "'\n\n" + rr.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    rr = ent.Update(dbScope);
                    if (rr.IsNotOk())
                    {
                        if (rr.GetResult() == DbRR.DbResult.ERROR_NOT_FOUND)
                        {
                            MessageBox.Show("'" + ent.name + "' does not exist in database\n\n" + rr.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            RemoveByIdInMainlist(ent);  // kaya ka pinagerror eh, kasi di mo to kini-click remove 
                        }
                        else
                            MessageBox.Show("Error: cannot update '" + ent.name + "'\n\n" + rr.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                // The result is true only when the database save or update succeeded. If the
                // update found no such record, the row has already been removed from the list
                // before false is returned.
                return rr.IsOk();
            }
            catch (Exception ex) { TraceHelper.Ex(ex); return false; }
        }

        #endregion Edit Form

        #region Pop-ups

        // for the select crud on a mm template
        // the button(s) clicked will determine the DialogResult of form
        // overridable because some entities might have more specialized popup, an exmaple is for the selectserial
        public virtual object Popup(string title, object selectObj = null, bool multipleSelection = false, bool configButtonVisible = true, bool selectionMode = true,
            bool enableSelectionColumn = false, bool selectPanelVisible = true, bool crudButtonsPanelVisible = false,
            bool noneButtonVisible = false, string buttonOkText = null, bool buttonOkVisible = true, string buttonCancelText = null, bool buttonCancelVisible = true, bool doNotDisposeUc = false)
        {
            return EntityPopup<T>.Popup(title, this, selectObj, multipleSelection, configButtonVisible, selectionMode,
                enableSelectionColumn, selectPanelVisible, crudButtonsPanelVisible,
                noneButtonVisible, buttonOkText, buttonOkVisible, buttonCancelText, buttonCancelVisible, doNotDisposeUc);
        }

        public virtual object PopupEdit()
        {
            // The popup opens in edit mode: no selection, the crud buttons are shown, the OK
            // button is hidden, and the cancel button reads CLOSE.
            return Popup(null, null, false, false, false, false, true, true, false, null, false, "&CLOSE", true);
        }

        #endregion Pop-ups

        #region Other Templates

        public bool IsTemplateBeginReloadEnd_InProgress = false;

        public bool TemplateBeginReloadEnd(bool forceReload)
        {
            // This works as a simple re-entrancy guard. A second reload requested while one is
            // running returns false and does nothing.
            if (IsTemplateBeginReloadEnd_InProgress) return false;

            IsTemplateBeginReloadEnd_InProgress = true;

            // figure out that cursor
            System.Windows.Forms.Cursor prevCursor = null;
            // The cursor is saved only when it is not already the wait cursor. This stops a nested
            // call from restoring the wait cursor as if it were the previous one.
            if (Cursor != System.Windows.Forms.Cursors.WaitCursor)
            {
                prevCursor = Cursor;
                Cursor = System.Windows.Forms.Cursors.WaitCursor;
            }

            try
            {
                TemplateBegin();

                // The base TemplateReloadMainlist clears the in-progress flag itself. Overrides
                // that load asynchronously leave it set until their task finishes, so this only
                // resets it when the reload reports failure.
                if (!TemplateReloadMainlist(forceReload))
                {
                    IsTemplateBeginReloadEnd_InProgress = false;
                    return false;
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex); IsTemplateBeginReloadEnd_InProgress = false; return false; }
            finally
            {
                // TemplateEnd runs in finally so the layout suspended by TemplateBegin is always
                // resumed, even when the reload throws or returns false.
                TemplateEnd();

                // reset cursor
                if (prevCursor != null) Cursor = prevCursor;
            }
            return true;
        }

        protected void TemplateBegin()
        {
            if (EnableShowHideDgvColumns) ShowHideDgvColumns();

            GUIs.CtrlHelper.SuspendLayout(this, true);
        }

        protected virtual bool TemplateReloadMainlist(bool forceReload)
        {
            TemplateInitBindlistAndBsIfNotSet_SetInProgressToFalse();
            return true;
        }

        private void TemplateInitBindlistAndBsIfNotSet_SetInProgressToFalse()
        {
            try
            {
                // Init bindlist and bs if not set
                if (mainlist != null && bindlist == null && Bs != null)
                {
                    bindlist = GUIs.BlvHelper.NewOrReload(bindlist, mainlist);
                    Bs.DataSource = bindlist;
                }
            }
            finally { IsTemplateBeginReloadEnd_InProgress = false; }
        }

        protected void TemplateEnd()
        {
            GUIs.CtrlHelper.ResumeLayout(this, true);
        }

        protected virtual void TaskRunTemplateReloadMainlist(bool forceReload, Func<IList<T>> taskGetData,
            Func<bool> taskPreValidateGetData = null, Action taskPostGetData = null)
        {
            if (taskPreValidateGetData != null)
            {
                // When pre-validation fails, no task is started. The bindlist and Bs are still
                // bound so the grid has a source, and the in-progress flag is cleared so later
                // reloads are not blocked.
                if (!taskPreValidateGetData())
                {
                    // validation failed, just init bindlist/bs if not set and end the in progress state
                    TemplateInitBindlistAndBsIfNotSet_SetInProgressToFalse();
                    return;
                }
            }

            Enabled = false;

            // The load runs on a pool thread and only the results go back through the UI thread,
            // so no control is touched from the task. Enabled stays false until the finally block
            // in the marshalled delegate runs, and that also covers a reload that throws.
            System.Threading.Tasks.Task.Run(() =>
            {
                IList<T> ents = null;
                try { ents = taskGetData(); }
                catch (Exception ex) { TraceHelper.Ex(ex); }
                // A null result from taskGetData counts as a load error. ResetRange below still
                // gets the null, and the status panel then shows the error and hides the grid
                // instead of an empty list.
                var isEntsError = ents == null;
                try { if (taskPostGetData != null) taskPostGetData(); }
                catch (Exception ex) { TraceHelper.Ex(ex); }

                GUIs.CtrlHelper.SafeBeginInvokeIfRequired(this, new MethodInvoker(() =>
                {
                    try
                    {
                        // The list is replaced in one range call, so CollectionChanged fires for
                        // the whole reset and the bindlist refreshes once, not once per row.
                        mainlist.ResetRange(ents);
                        // This clears IsTemplateBeginReloadEnd_InProgress only after the async
                        // data has arrived. Until then, any further TemplateBeginReloadEnd call
                        // returns false straight away.
                        TemplateInitBindlistAndBsIfNotSet_SetInProgressToFalse();
                        if (DgvStatus != null)
                        {
                            DgvStatus?.SetStatus(isEntsError ? "Unable to load data..." : null, isEntsError);
                            if (Dgv != null)
                            {
                                Dgv.Visible = !isEntsError;
                            }
                        }
                    }
                    finally { Enabled = true; }
                }));
            });
        }

        #endregion Other Templates

        #region Misc

        public override void SetFocus()
        {
            try
            {
                // base.SetFocus() is not called here when there is a dgv, it gives the wrong focus

                // first ensure that the active control is the dgv, found out that needed not be the focus
                if (Dgv != null)
                {
                    // ActiveControl is set as well as calling Focus, so the grid stays the active
                    // child when the control gets focus again later.
                    ActiveControl = Dgv;
                    Dgv.Focus();
                }
                else base.SetFocus();
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        #endregion Misc

        #region Misc Utils

        protected virtual List<GUIs.Common.Admin.DgvColumnsForm.DbDgvColumn> ShowHideDgvColumns()
        {
            if (Dgv == null) return null;
            return GUIs.Common.Admin.DgvColumnsForm.ShowHideColumns(Dgv, ColumnsConfigSuffix);
        }

        public virtual string GetFormTitle(GlobalUserControl.FormMode mode, string entName, bool isActive = true)
        {
            // For example, mode New with name "Item" gives "New Item", and with isActive false it
            // gives "New Item (DISABLED)".
            return StrHelper.JoinNotNOE(" ", string.Format("{0} {1}", mode, entName), !isActive ? "(DISABLED)" : null);
        }

        #endregion Misc Utils

        #region Move Actions

        protected virtual void MoveUpButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (Bs == null || mainlist == null || bindlist == null) return;
                if (Bs.Current == null) return;
                var position = Bs.Position;
                // The first row cannot move up. The check also covers position -1, when no row is
                // current.
                if (position <= 0) return;

                T current = GUIs.BlvHelper.GetCurrent<T>(Bs);
                T prev = GUIs.BlvHelper.GetByIndex<T>(Bs, position - 1);

                // this is to swap the weights
                var temp = current.displayweight;
                current.displayweight = prev.displayweight;
                prev.displayweight = temp;

                // fortunately, its all objects and you only need to save and update to change the order
                current.Update();
                prev.Update();

                // moving currently is too flickerish ! so dont update listorder, just do the mainlist move !!!!

                mainlist.Move(mainlist.IndexOf(current), mainlist.IndexOf(prev));
                SelectBsById(current.id);
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        protected virtual void MoveDownButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (Bs == null || mainlist == null || bindlist == null) return;
                if (Bs.Current == null) return;
                var position = Bs.Position;
                // The last row cannot move down. Bs.Count - 1 is the last index, so for 5 rows
                // position 4 returns here.
                if (position >= Bs.Count - 1) return;
                var current = GUIs.BlvHelper.GetCurrent<T>(Bs);
                var swap = GUIs.BlvHelper.GetByIndex<T>(Bs, position + 1);

                // this is to swap the weights
                var temp = current.displayweight;
                current.displayweight = swap.displayweight;
                swap.displayweight = temp;

                current.Update();
                swap.Update();

                // moving currently is too flickerish ! so dont update listorder, just do the mainlist move !!!!

                var index1 = mainlist.IndexOf(swap);
                var index2 = mainlist.IndexOf(current);
                // Moving current to swap's index puts current after swap. For example, with
                // current at 2 and swap at 3, Move(2, 3) swaps the two rows.
                mainlist.Move(index2, index1);

                SelectBsById(current.id);
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        #endregion Move Actions

        #endregion Protected Methods
    }
}
