/*
 * Edits layouts of placed controls such as tables, walls and panels, with one design surface per
 * tab and each layout read from and written back to a FlexPanels database record as UTF-8 XML
 * bytes. On load, every record is written to a temporary XML file and opened through the shared
 * host surface manager, which also holds the toolbox, property grid, component dropdown and output
 * window as services. Shortcut keys and buttons whose captions name an action reach the active
 * surface's menu command service, while the property grid's selection feeds the component dropdown
 * and a quick-settings panel that links buttons to records or flips walls. The name, description
 * and active fields write straight into the selected tab's record. Save and close first checks
 * each floor for tables sharing a desk id, then flushes each designer to XML, stores it, and
 * disposes the loaders and the manager, so the form must close right after.
 */
namespace ePOS.GUI.AdminPanels.ButtonsMgmtUC
{
    using GUIs;
    using GUIs.Common.All;
    using GUIs.Common.Restaurant;
    using GUIs.Keyboard;
    using GUIs.Raw;
    using GUIs.Raw.Host;
    using GUIs.Raw.Loader;
    using GUIs.Raw.Toolbox;
    using GUIs.Raw.ToolWindows;
    using Krypton.Toolkit;
    using Properties;
    using StandardDataDb;
    using StandardDataDb.Entities;
    using StandardPure;
    using StandardUtilities;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.ComponentModel.Design.Serialization;
    using System.Drawing;
    using System.Drawing.Design;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Each tab page holds one HostControl as its first child and the FlexPanels record it edits;
    /// most handlers find their target through CurrentDocumentsHostControl, so the selected tab
    /// decides what every command acts on.
    /// </summary>
    class FloorDesignerForm : Form
    {
        /// <summary>
        /// Created once in CustomInitialize and shared by all tabs; it builds new hosts from a type
        /// or a file path and holds the services registered there. It stays null if toolbox
        /// initialization throws first, and both UploadFloors(true) and Dispose release it.
        /// </summary>
        private HostSurfaceManager _hostSurfaceManager;

        /// <summary>
        /// Only gridProperty_SelectedObjectsChanged sets it and only
        /// cbProperty_SelectedIndexChanged reads it, because refilling the dropdown and setting its
        /// text there raise the combo's change event, which would otherwise push a selection back
        /// into the designer.
        /// </summary>
        private bool _bSuppressEvents;      // used to prevent update events when not wanted.

        /// <summary>
        /// Container for the non-visual components built in InitializeComponent, here the mode
        /// check set; Dispose releases it.
        /// </summary>
        private IContainer components;
        public StatusBar StatusBar;
        private SplitContainer splitContainerMain;
        private SplitContainer splitContainerBigRight;
        private SplitContainer splitContainerRight;
        /// <summary>
        /// AddTabForNewHost, ImportXML and DownloadFloors add pages to it, always as
        /// FlexPanelTabPage with the designer host as the only child; UploadFloors and
        /// ValidateControls cast every page to FlexPanelTabPage.
        /// </summary>
        private TabControl tabPanels;
        /// <summary>
        /// Registered as a host service; its SelectedObjectsChanged event drives the dropdown and
        /// quick panel, and BrowsableAttributes limits which properties it lists.
        /// </summary>
        private PropertyGrid gridProperty;
        private SplitContainer splitContainerMiddle;
        private OutputWindow outputWindow;
        private SolutionExplorer solutionExplorer;
        private KryptonGroupBox gbOutput;
        private KryptonGroupBox kryptonGroupBox2;
        private KryptonGroupBox kryptonGroupBox3;
        private Toolbox toolbox;
        /// <summary>
        /// Holds one "(Type) name" string per component of the current surface, built by
        /// TranslateComponentToName; picking one selects that component in the designer.
        /// </summary>
        private ComboBox cbProperty;
        private KryptonPanel kryptonPanel1;
        private KryptonHeaderGroup headerQuick;
        /// <summary>
        /// Its Tag keeps the object last shown in the quick panel; ReloadQuickSettings sets it and
        /// btnQuickSet_Click reads it.
        /// </summary>
        private KryptonButton btnQuickSet;
        private KryptonPanel kryptonPanel2;
        private KryptonWrapLabel lQuickText;
        private KryptonPanel kryptonPanel5;
        private FlowLayoutPanel flowLayoutPanel2;
        private KryptonButton btnRedoSmall;
        private KryptonButton btnUndoSmall;
        private KryptonSeparator kryptonSeparator2;
        private KryptonButton btnBringToFrontSmall;
        private KryptonButton btnSendToBackSmall;
        private KryptonButton btnDeleteSmall;
        private KryptonButton btnCutSmall;
        private KryptonButton btnCopySmall;
        private KryptonButton kryptonButton4;
        private KryptonPanel kryptonPanel6;
        private FlowLayoutPanel flowLayoutPanel3;
        private FlowLayoutPanel flowLayoutPanel1;
        private KryptonGroupBox kryptonGroupBox1;
        private KryptonLabel kryptonLabel1;
        private KryptonLabel kryptonLabel2;
        private KryptonPanel kryptonPanel7;
        private FlowLayoutPanel flowLayoutPanel4;
        private KryptonLabel kryptonLabel3;
        private KryptonButton btnNewUserControl;
        private KryptonButton btnRemovePanel;
        private KryptonSeparator kryptonSeparator11;
        private KryptonCheckButton btnSimpleMode;
        private KryptonCheckButton btnExpertMode;
        /// <summary>
        /// Groups the simple and expert buttons so that one is checked at a time; only
        /// btnSimpleMode has a handler, so choosing expert mode takes effect when simple mode
        /// becomes unchecked.
        /// </summary>
        private KryptonCheckSet modeCheckSet;
        private KryptonSeparator kryptonSeparator1;
        private KryptonButton btnExport;
        private KryptonButton btnImport;
        private KryptonSeparator kryptonSeparator4;
        private KryptonCheckButton btnOutputShow;
        private FlowLayoutPanel flowLayoutPanel5;
        private KryptonLabel kryptonLabel4;
        /// <summary>
        /// The palette buttons (table, wall, panel, bush, label, picture box, the three tile
        /// panels, grid) all share ControlDrag_MouseDown, which tells them apart by reference.
        /// </summary>
        private KryptonButton rbtnTable;
        private KryptonButton rbtnWall;
        private KryptonButton rbtnPanel;
        private KryptonButton rbtnBush;

        /// <summary>
        /// The name, description and active fields mirror the selected tab's record, and their
        /// change handlers write edits straight into it.
        /// </summary>
        private KryptonTextBoxKB tbDescr;
        private KryptonLabel kryptonLabel6;
        private KryptonTextBoxKB tbName;
        private KryptonLabel kryptonLabel5;
        private KryptonCheckBox bActive;
        private KryptonButton rbtnLabel;
        private KryptonButton rbtnPictureBox;
        private KryptonButton rbtnTilesPanel;
        private KryptonButton rbtnGrid;
        private KryptonButton kryptonButton1;
        private KryptonButton kryptonButton2;
        private KryptonButton kryptonButton3;
        private KryptonButton kryptonButton5;
        private KryptonSeparator kryptonSeparator3;
        private KryptonSeparator kryptonSeparator5;
        private KryptonSeparator kryptonSeparator6;
        private KryptonSeparator kryptonSeparator7;
        private KryptonButton rbtnTilesPanelB;
        private KryptonButton rbtnTilesPanelC;
        private KryptonCheckButton btnPropertiesShow;
        private KryptonButton btnSaveAndClose;
        private TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// InitializeComponent must run first because CustomInitialize registers controls that it
        /// creates as services.
        /// </summary>
        public FloorDesignerForm()
        {
            InitializeComponent();
            CustomInitialize();

            // InitializeComponent marks btnSimpleMode as checked before attaching its
            // CheckedChanged handler, so the handler never ran for the initial state; this line
            // applies the same "Simple" filter to match.
            gridProperty.BrowsableAttributes = new AttributeCollection(new CategoryAttribute("Simple"));
        }

        /// <summary>
        /// The toolbox is registered as IToolboxService, and each other control is registered under
        /// its own concrete type. If any step throws, the error is only logged, and later calls
        /// that use the manager fail into their own catch blocks.
        /// </summary>
        private void CustomInitialize()
        {
            try
            {
                toolbox.InitializeToolbox();

                _hostSurfaceManager = new HostSurfaceManager();

                _hostSurfaceManager.AddService(typeof(IToolboxService), toolbox);
                _hostSurfaceManager.AddService(typeof(SolutionExplorer), solutionExplorer);
                _hostSurfaceManager.AddService(typeof(OutputWindow), outputWindow);
                _hostSurfaceManager.AddService(typeof(PropertyGrid), gridProperty);
                _hostSurfaceManager.AddService(typeof(ComboBox), cbProperty);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
            }
        }

        /// <summary>
        /// Load handler: the floors are read from the database once, when the form is first shown,
        /// and not in the constructor.
        /// </summary>
        private void MainShell_Load(object sender, EventArgs e)
        {
            try
            {
                DownloadFloors();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
            }
        }

        /// <summary>
        /// Validation runs with messages enabled, so each duplicate table group is shown before the
        /// user is asked; answering Yes saves the floors even with duplicates. Any exception is
        /// only logged and leaves the form open.
        /// </summary>
        private void btnSaveAndClose_Click(object sender, EventArgs e)
        {
            try
            {
                //save and exit
                if (!ValidateControls(true))
                    if (MessageBox.Show("Do you want to close anyway?", "?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        return;

                // Saving passes true so loaders and the host surface manager are disposed; Close
                // must follow because the designers are unusable afterwards.
                UploadFloors(true);
                Close();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
            }
        }

        #region File Manipulations

        /// <summary>
        /// Returns the designer host of the selected tab, or null when there are no tabs, nothing
        /// is selected, the page is empty or its first child is not a HostControl; PerformAction
        /// and the grid handler check for null before acting.
        /// </summary>
        private HostControl CurrentDocumentsHostControl
        {
            get
            {
                try
                {
                    if (tabPanels.TabPages.Count > 0 && tabPanels.SelectedIndex >= 0)
                    {
                        TabPage tp = tabPanels.TabPages[tabPanels.SelectedIndex];
                        // Relies on every floor page holding its host as the first and only child,
                        // which the three tab-creating methods arrange.
                        return tp.HasChildren ? tp.Controls[0] as HostControl : null;
                    }

                    return null;
                }
                catch (Exception ex)
                {
                    TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
                    return null;
                }
            }
        }

        private LoaderType CurrentActiveDocumentLoaderType
        {
            get
            {
                try
                {
                    // With no selection the result defaults to UserControl; a page whose Tag is
                    // null or not a LoaderType makes the cast throw, and the catch also answers
                    // UserControl.
                    return tabPanels.SelectedIndex == -1 ? LoaderType.UserControl : (LoaderType) tabPanels.TabPages[tabPanels.SelectedIndex].Tag;
                }
                catch (Exception ex)
                {
                    TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
                    return LoaderType.UserControl;
                }
            }
        }

        /// <summary>
        /// Called by NewUserControl. Beyond the tab setup that ImportXML and DownloadFloors repeat,
        /// it makes the new surface the manager's active one and adds a node for it to the solution
        /// explorer.
        /// </summary>
        private void AddTabForNewHost(string tabText, HostControl hc)
        {
            try
            {
                //point toolbox at the new designerhost
                toolbox.DesignerHost = hc.DesignerHost;
                // New and imported floors start with a fresh FlexPanels record with an empty id,
                // so their first save inserts rather than updates.
                FlexPanelTabPage tab = new FlexPanelTabPage(tabText, new FlexPanels(null, true));
                hc.Parent = tab;
                hc.Dock = DockStyle.Fill;
                tabPanels.TabPages.Add(tab);
                // Selecting the last page makes the new floor the target of
                // CurrentDocumentsHostControl; when the index actually changes, this also raises
                // tabPanels_SelectedIndexChanged, which loads the new record's fields.
                tabPanels.SelectedIndex = tabPanels.TabPages.Count - 1;
                _hostSurfaceManager.ActiveDesignSurface = hc.HostSurface;
                // The explorer sits in a panel that InitializeComponent collapses, so this node is
                // not visible unless that panel is expanded.
                solutionExplorer.AddFileNode(tabText);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
            }
        }

        /// <summary>
        /// A blank floor is hosted from the EmptyUserControl type with the user-control loader;
        /// unlike most handlers, failures go to the output window rather than the trace log.
        /// </summary>
        private void NewUserControl()
        {
            try
            {
                //create a new host in memory
                HostControl newHost = _hostSurfaceManager.GetNewHost(typeof(EmptyUserControl), LoaderType.UserControl);
                //add to the tabs
                AddTabForNewHost("New", newHost);
            }
            catch (Exception ex)
            {
                outputWindow.AddText(ex.ToString(), true);
            }
        }

        /// <summary>
        /// Acts on the selected tab only, and only after a Yes/No/Cancel question.
        /// </summary>
        private void RemoveUserControl()
        {
            try
            {
                // With no selected tab, nothing is asked or removed.
                if (tabPanels.SelectedIndex == -1)
                    return;

                // Only an explicit Yes removes the floor; No and Cancel both leave it in place.
                if (MessageBox.Show("Do you want to remove: " + tabPanels.SelectedTab.Text + "?", "Remove", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;

                if (tabPanels.SelectedTab is FlexPanelTabPage s)
                {
                    // Only floors that already have a database id are deleted there; a tab created
                    // in this session and never saved is just removed from the form.
                    if (s.FlexPanel.id != Guid.Empty)
                        // remove from DB also
                        s.FlexPanel.Delete(null, false);
                }

                // The database delete runs before the page is removed, so if it throws, the catch
                // is reached and the tab stays in the form.
                tabPanels.TabPages.RemoveAt(tabPanels.SelectedIndex);
                outputWindow.AddText("Removed panel.\n", false);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
            }
        }

        /// <summary>
        /// Loads a layout from a user-chosen XML file into a new tab with a fresh, unsaved record.
        /// Unlike AddTabForNewHost, it does not change the manager's active surface or add a
        /// solution explorer node.
        /// </summary>
        private void ImportXML()
        {
            try
            {
                string file = null;
                OpenFileDialog selectXml = new OpenFileDialog
                {
                    DefaultExt = "xml",
                    Filter = "Xml Files|*.xml"
                };
                if (selectXml.ShowDialog() == DialogResult.OK)
                {
                    file = selectXml.FileName;
                }

                // A cancelled dialog leaves file null and nothing is opened.
                if (file == null)
                    return;
                //create a new host in memory
                HostControl newHost = _hostSurfaceManager.GetNewHost(file);
                //point toolbox at the new designerhost
                toolbox.DesignerHost = newHost.DesignerHost;
                // The caption stays "New", not the file name, until the name box is edited.
                FlexPanelTabPage tab = new FlexPanelTabPage("New", new FlexPanels(null, true));
                newHost.Parent = tab;
                newHost.Dock = DockStyle.Fill;
                tabPanels.TabPages.Add(tab);
                tabPanels.SelectedIndex = tabPanels.TabPages.Count - 1;
                outputWindow.AddText("Opened new panel.\n", false);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
            }
        }

        /// <summary>
        /// The form picks no file and writes nothing itself; exporting is the loader's Save, called
        /// with true, for the selected floor.
        /// </summary>
        private void ExportXML()
        {
            try
            {
                // Export only works for user-control designers; for any other loader type it
                // silently does nothing.
                if (CurrentActiveDocumentLoaderType != LoaderType.UserControl)
                    return;

                ((BasicHostLoader) CurrentDocumentsHostControl.HostSurface.Loader).Save(true);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
            }
        }

        /// <summary>
        /// Rebuilds every tab from the database. A floor that fails to decode or load is reported
        /// and skipped, and the remaining floors still open.
        /// </summary>
        private void DownloadFloors()
        {
            try
            {
                // Both the form and the tab control stop laying out while pages are added, so each
                // new page does not trigger its own relayout.
                this.SuspendLayout();
                tabPanels.SuspendLayout();

                // Existing tabs are disposed before reloading so designers from a previous
                // download do not stay alive next to the new ones.
                CtrlHelper.TabPagesClearAndDispose(tabPanels);

                // Stays 0 when the list call returns null, so the closing message then reports 0
                // items.
                int counter = 0;
                var flexPanelsList = FlexPanels.List(null, null, false);
                // The tabs were already cleared, so a null list leaves the form with no floors.
                if (flexPanelsList != null)
                {
                    // Counts every listed record, including any that fail below, so the final
                    // message is not a count of the tabs opened.
                    counter = flexPanelsList.Count;
                    // Each floor's stored bytes are written to a temporary XML file because the
                    // host surface manager loads designers from a file path. A millisecond-stamped
                    // directory keeps separate loads apart, and the floor id in the file name
                    // keeps floors apart within one load.
                    string tempDir = FileDirHelper.CreateMilisecondsTempDir("POS");
                    foreach (FlexPanels fp in flexPanelsList)
                    {
                        try
                        {
                            // A floor with no stored data becomes an empty string, and the loader
                            // is given an empty file.
                            var str = Encoding.UTF8.GetString(fp.ctrldata ?? new byte[] { });

                            // For a record whose id is some Guid g, the file is "flexpanel_g.xml"
                            // inside tempDir, with the Guid in its default hyphenated form.
                            var path = Path.Combine(tempDir, "flexpanel_" + fp.id + ".xml");
                            // File.WriteAllText without an encoding writes UTF-8, which matches
                            // the UTF-8 decode above and the encode in UploadFloors.
                            File.WriteAllText(path, str);

                            //create a new host in memory
                            HostControl newHost = _hostSurfaceManager.GetNewHost(path);
                            //point toolbox at the new designerhost
                            toolbox.DesignerHost = newHost.DesignerHost;
                            // The page keeps the very record that was listed, so later edits and
                            // saves act on this record and its id.
                            FlexPanelTabPage tab = new FlexPanelTabPage(fp.name, fp);
                            newHost.Parent = tab;
                            newHost.Dock = DockStyle.Fill;
                            // Pages are added without selecting them or changing the manager's
                            // active surface, and the toolbox ends up pointed at the last floor
                            // that loaded.
                            tabPanels.TabPages.Add(tab);
                        }
                        catch (Exception ex)
                        {
                            TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
                            // Failures also go to the output window, which stays collapsed unless
                            // its toggle button is checked.
                            outputWindow.AddText(string.Format("Decoding error: {0}\n", ex.ToString()), true);
                        }
                    }
                }

                // Called by hand so the name, description and active fields show the first floor;
                // adding tabs programmatically is not relied on to raise the event.
                tabPanels_SelectedIndexChanged(this, null);

                outputWindow.AddText(string.Format("Download completed ({0} items)\n", counter), false);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
            }
            finally
            {
                // Layout is resumed in finally so the form does not stay suspended if loading
                // throws.
                tabPanels.ResumeLayout();
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Walks all tab pages in order and writes each designer's current layout into its record.
        /// Only btnSaveAndClose_Click passes true for disposeDesigner, and the form closes right
        /// after.
        /// </summary>
        private void UploadFloors(bool disposeDesigner)
        {
            try
            {
                // The foreach casts every page to FlexPanelTabPage, so a page of any other type
                // throws, ends the whole upload in the catch and leaves later floors unsaved.
                foreach (FlexPanelTabPage page in tabPanels.TabPages)
                {
                    // Only pages tagged as user-control designers with a hosted child are saved;
                    // every FlexPanelTabPage sets that tag in its constructor, so in practice any
                    // page whose designer was attached is included.
                    if (page.Tag != null && (LoaderType) page.Tag == LoaderType.UserControl && page.HasChildren)
                    {
                        var ctrl = page.Controls[0] as HostControl;
                        // A loader that is not a BasicHostLoader gives null here, and the next
                        // call then throws into the outer catch, which stops the upload at this
                        // floor.
                        BasicHostLoader designerLoader = ctrl.HostSurface.Loader as BasicHostLoader;
                        // The loader is marked modified before Flush so the flush regenerates the
                        // layout XML even when nothing was edited since loading; otherwise GetCode
                        // could return stale or empty text.
                        designerLoader.SetModified();
                        ctrl.HostSurface.Loader.Flush();

                        //save flexpanel to DB
                        FlexPanels flexPanel = page.FlexPanel;

                        // An empty result skips the database write entirely, so a floor whose
                        // designer produced no code keeps its previous stored layout and its
                        // designer is not disposed here.
                        var str = designerLoader.GetCode();
                        if (!string.IsNullOrEmpty(str))
                        {
                            // The UTF-8 bytes mirror the UTF-8 decode in DownloadFloors, so a
                            // layout keeps its text across a save and a reload.
                            flexPanel.ctrldata = Encoding.UTF8.GetBytes(str);
                            // A failed save only shows a message and the loop carries on with the
                            // next floor; the tab text is synced to the saved name only when the
                            // save succeeded.
                            var rr = flexPanel.SaveOrUpdate(null, false);
                            if (rr.IsNotOk())
                                MessageBox.Show(string.Format("Error: unable to save '{0}' in database\n\n{1}", page.Text, rr.ToString()), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            else
                                page.Text = flexPanel.name;

                            // With disposeDesigner the loader is released right after its own
                            // save, so this page cannot be flushed again; callers that keep
                            // editing must pass false.
                            if (disposeDesigner)
                                designerLoader.Dispose();
                        }
                    }
                }

                // The count reports all tab pages, including ones skipped above, not only the
                // floors actually written.
                outputWindow.AddText(string.Format("Upload completed ({0} items)\n", tabPanels.TabPages.Count), false);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
                // Besides the log entry, the user sees the exception message; floors written
                // before the failure are not undone here.
                MessageBox.Show(string.Format("Error: unable to save floors\n\n{0}", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Disposing the manager in finally means every designer surface is torn down even
                // if an earlier floor threw, which is why this path is used only just before
                // closing the form.
                if (disposeDesigner && _hostSurfaceManager != null)
                    _hostSurfaceManager.Dispose();
            }
        }

        /// <summary>
        /// Returns false when any floor holds two or more TableCtrl controls with the same DeskId,
        /// or when validation throws, and true otherwise, including when there are no tabs. With
        /// showErrors false, nothing is shown and only the result matters.
        /// </summary>
        private bool ValidateControls(bool showErrors)
        {
            try
            {
                foreach (FlexPanelTabPage page in tabPanels.TabPages)
                {
                    if (page.HasChildren)
                    {
                        // Duplicate detection groups every TableCtrl on the floor by DeskId; two
                        // or more controls sharing one desk id count as a duplicate. Tables on
                        // different floors are checked separately and never compared with each
                        // other.
                        var ctrlList = CtrlHelper.GetAll(page.Controls[0], typeof(TableCtrl));
                        // CtrlHelper.GetAll collects TableCtrl controls starting from the floor's
                        // host; a null result skips the floor.
                        if (ctrlList != null)
                        {
                            var tablesDuplicates = false;
                            // For example, controls table1, table2 and table5 sharing one DeskId
                            // form a single group of three, and the message lists "table1, table2,
                            // table5" after the first control's text and the floor's caption.
                            foreach (var t in ctrlList.OfType<TableCtrl>().GroupBy(t => t.DeskId).Where(x => x.Count() > 1))
                            {
                                tablesDuplicates = true;

                                if (showErrors)
                                {
                                    StringBuilder sb = new StringBuilder();
                                    // The first control of the group supplies the table text; the
                                    // following aggregate lists every control name followed by ",
                                    // ".
                                    sb.AppendFormat("Multiple controls attached to table '{0}' on floor '{1}':\n\n", t.First().Text, page.Text);
                                    t.Aggregate(sb, (a, b) => a.AppendFormat("{0}, ", b.Name));
                                    // Drops the trailing ", " left by the aggregate; the group
                                    // always has at least two members here, so the builder is long
                                    // enough.
                                    sb.Remove(sb.Length - 2, 2);
                                    MessageBox.Show(sb.ToString(), "Duplicates", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                            }

                            // All duplicate groups of this floor are reported before returning
                            // false, but later floors are not checked once one floor fails.
                            if (tablesDuplicates)
                                return false;
                        }
                    }
                }

                // Reached only when no floor had duplicates.
                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
                // Any exception during validation is treated as invalid, so the save-and-close
                // path then asks the user whether to close anyway.
                return false;
            }
        }

        /// <summary>
        /// KeyPreview is set in InitializeComponent, so the form sees these keys before the focused
        /// control. Delete, copy, cut, paste, undo, redo and select-all go through PerformAction
        /// with isKey true and are ignored unless a designer host has focus; Ctrl+N and Ctrl+W call
        /// NewUserControl and RemoveUserControl directly and work whatever has focus.
        /// </summary>
        private void MakeUpForm_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Delete matches whether or not Ctrl is held, and e.Handled is never set, so the
                // focused control still receives every key as well.
                if (e.KeyCode == Keys.Delete)
                    PerformAction("DELETE", true);
                else
                {
                    if (e.Control)
                    {
                        switch (e.KeyCode)
                        {
                            case Keys.C: //COPY
                                PerformAction("COPY", true);
                                break;
                            case Keys.X: //CUT
                                PerformAction("CUT", true);
                                break;
                            case Keys.V: //PASTE
                                PerformAction("PASTE", true);
                                break;
                            case Keys.N: //NEW
                                NewUserControl();
                                break;
                            case Keys.Z: //UNDO
                                PerformAction("UNDO", true);
                                break;
                            case Keys.Y: //REDO
                                PerformAction("REDO", true);
                                break;
                            case Keys.A: //SELECTALL
                                PerformAction("SELECT ALL", true);
                                break;
                            case Keys.W: //REMOVE
                                RemoveUserControl();
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
            }
        }

        #endregion File Manipulations

        #region Misc events

        /// <summary>
        /// Shared by the toolbar buttons: the caption loaded from the form's resources is the
        /// action name, so changing a caption in resources changes or disables its action. Clicks
        /// pass isKey false and skip the focus check.
        /// </summary>
        private void ButtonAction_Click(object sender, EventArgs e)
        {
            try
            {
                // A sender with an empty caption does nothing.
                if (sender is Control ctrl && !string.IsNullOrEmpty(ctrl.Text))
                    PerformAction(ctrl.Text, false);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
            }
        }

        /// <summary>
        /// Maps an action name to a designer command on the selected surface; callers pass either a
        /// button caption or a fixed name, and only keyboard calls are subject to the focus check.
        /// </summary>
        private void PerformAction(string text, bool isKey)
        {
            try
            {
                if (CurrentDocumentsHostControl == null)
                    return;
                if (string.IsNullOrEmpty(text))
                    return;

                // Button captions may hold mnemonic ampersands and any case, so the text is
                // normalized before matching, e.g. "&Undo " becomes "UNDO". Captions that match no
                // case are ignored.
                text = text.Replace("&", "").Trim().ToUpper();
                if (isKey)
                {
                    // dont let these keys work if the active control is not the designer host
                    if (splitContainerMiddle.ActiveControl == null || !(splitContainerMiddle.ActiveControl is HostControl))
                        return;
                }

                // Every command except undo and redo is run through the surface's menu command
                // service, with GlobalInvoke taking the standard command's CommandID.
                if (CurrentDocumentsHostControl.HostSurface.GetService(typeof(IMenuCommandService)) is IMenuCommandService iMenu)
                {
                    // Several names share a case: for example, "LEFT" and "ALIGN LEFT" both align
                    // left, while "CENTER" and "MIDDLE" align horizontal and vertical centers.
                    switch (text)
                    {
                        case "CUT":
                            iMenu.GlobalInvoke(StandardCommands.Cut);
                            break;

                        case "COPY":
                            iMenu.GlobalInvoke(StandardCommands.Copy);
                            break;

                        case "PASTE":
                            iMenu.GlobalInvoke(StandardCommands.Paste);
                            break;

                        case "DELETE":
                            iMenu.GlobalInvoke(StandardCommands.Delete);
                            break;

                        case "SELECT ALL":
                            iMenu.GlobalInvoke(StandardCommands.SelectAll);
                            break;

                        // Undo and redo go through the host surface, not the menu command service,
                        // but still run only when the surface provides that service.
                        case "UNDO":
                            CurrentDocumentsHostControl.HostSurface.Undo();
                            break;

                        case "REDO":
                            CurrentDocumentsHostControl.HostSurface.Redo();
                            break;

                        case "LEFT":
                        case "ALIGN LEFT":
                            iMenu.GlobalInvoke(StandardCommands.AlignLeft);
                            break;

                        case "CENTER":
                            iMenu.GlobalInvoke(StandardCommands.AlignHorizontalCenters);
                            break;

                        case "RIGHT":
                        case "ALIGN RIGHT":
                            iMenu.GlobalInvoke(StandardCommands.AlignRight);
                            break;

                        case "TOP":
                        case "ALIGN TOP":
                            iMenu.GlobalInvoke(StandardCommands.AlignTop);
                            break;

                        case "MIDDLE":
                            iMenu.GlobalInvoke(StandardCommands.AlignVerticalCenters);
                            break;

                        case "BOTTOM":
                        case "ALIGN BOTTOM":
                            iMenu.GlobalInvoke(StandardCommands.AlignBottom);
                            break;

                        case "TAB ORDER":
                            iMenu.GlobalInvoke(StandardCommands.TabOrder);
                            break;

                        case "FRONT":
                        case "BRING FRONT":
                            iMenu.GlobalInvoke(StandardCommands.BringToFront);
                            break;

                        case "BEHIND":
                        case "SEND BACK":
                            iMenu.GlobalInvoke(StandardCommands.SendToBack);
                            break;
                    }
                }
            }
            catch
            {
                // The catch ignores the exception itself and writes only the action name to the
                // output window, normalized if that step had been reached.
                outputWindow.AddText("Error in performing the action: " + text + "\n", true);
            }
        }

        #endregion Misc events

        #region Property Grids and Dropdowns

        /// <summary>
        /// Rebuilds the quick panel and the component dropdown after the property grid's selection
        /// changes; btnQuickSet_Click also calls it to refresh both after a change.
        /// </summary>
        private void gridProperty_SelectedObjectsChanged(object sender, EventArgs e)
        {
            try
            {
                // Set before rebuilding the dropdown so the combo's SelectedIndexChanged does not
                // push a selection back into the designer; the finally block always clears it.
                _bSuppressEvents = true;

                //Update the dropdown when you select objects in gridProperty manually on designer (not using cbProerty dropdown)

                if (CurrentDocumentsHostControl == null)
                    return;
                // Only the presence of the designer event service is checked; the service itself
                // is not used afterwards.
                if ((CurrentDocumentsHostControl.HostSurface.GetService(typeof(IDesignerEventService))) is not IDesignerEventService)
                    return;
                // The host is used only inside the inner try below, so if it is null, the
                // component loop throws into that catch and the method returns.
                IDesignerHost host = CurrentDocumentsHostControl.DesignerHost as IDesignerHost;

                // When nothing is selected, the method returns before the quick panel is touched,
                // so the panel keeps showing the previous object.
                var selected = gridProperty.SelectedObject;
                if (selected == null)
                    return;

                var selectedName = string.Empty;
                // The root form is identified by Name, other controls by their site name; controls
                // without a site make the lookup throw and end the update in the outer catch.
                if (selected is Form form2)
                    selectedName = form2.Name;
                else if (selected is Control control)
                    selectedName = control.Site.Name;

                // Components without a name also return here, again leaving the quick panel and
                // dropdown as they were.
                if (string.IsNullOrEmpty(selectedName))
                    return;

                //update quick settings
                ReloadQuickSettings(selected);


                var selectedAddDropdown = new List<object>();
                string defItem = string.Empty;

                // list all of the controls on the surface
                try
                {
                    // Any component failing during enumeration abandons the update and leaves the
                    // previous dropdown contents.
                    foreach (Component c in host.Container.Components)
                    {
                        // A component without a name yields an empty string, which is still added,
                        // so the dropdown can hold blank entries.
                        var addToDropDown = TranslateComponentToName(c);

                        selectedAddDropdown.Add(addToDropDown);
                        // When no site name matches, defItem stays empty.
                        if (selectedName == c.Site.Name)
                            defItem = addToDropDown;
                    }
                }
                catch (Exception)
                {
                    // This inner catch returns without logging, unlike the outer one.
                    return;
                }

                // set the values on the drop down. the currently selected control will appear first in the list and also selected
                cbProperty.Items.Clear();
                // The list holds plain strings rather than components, so the current entry is
                // then picked by matching its text.
                cbProperty.Items.AddRange(selectedAddDropdown.ToArray());
                // Selecting by text relies on the same format TranslateComponentToName produced
                // for the list.
                cbProperty.Text = defItem;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
            }
            finally
            {
                // Cleared even on the early returns, since they all pass through this finally.
                _bSuppressEvents = false;
            }
        }

        /// <summary>
        /// Builds the text shared by the grid handler and the combo handler; both must use this
        /// method, because the combo finds components by comparing these strings.
        /// </summary>
        private string TranslateComponentToName(Component comp)
        {
            //split off namespace, keep only type name for controls.

            try
            {
                // Strips the namespace to keep the short type name, e.g. a site "table1" of type
                // GUIs.Common.Restaurant.TableCtrl gives "(TableCtrl) table1". Unsited or unnamed
                // components give an empty string.
                string type = comp.GetType().ToString();
                if (string.IsNullOrEmpty(type))
                    return string.Empty;

                if (string.IsNullOrEmpty(comp.Site.Name))
                    return string.Empty;

                // LastIndexOf gives -1 for a type name with no dot, so Substring(0) keeps it
                // whole; a nested type such as "A.B+C" keeps "B+C".
                type = type.Substring(type.LastIndexOf(".") + 1);

                return string.Format("({0}) {1}", type, comp.Site.Name);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
                return string.Empty;
            }
        }

        /// <summary>
        /// Turns a dropdown pick into a designer selection; picks raised while the grid handler
        /// rebuilds the list are skipped through _bSuppressEvents.
        /// </summary>
        private void cbProperty_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                //the user is trying to use the PropertyGrid to select an object to work with in the Winforms designer...
                if (_bSuppressEvents)
                    return;

                //this code is called when we select a control from the dropdown, and set the selected component in the currently active designer.

                if ((CurrentDocumentsHostControl.HostSurface.GetService(typeof(IDesignerEventService))) is not IDesignerEventService)
                    return;
                IDesignerHost host = CurrentDocumentsHostControl.DesignerHost as IDesignerHost;

                ISelectionService selService = host.GetService(typeof(ISelectionService)) as ISelectionService;
                if (selService == null)
                    return;

                // Matching is by display text, so two components with the same type and site name
                // resolve to the first one found.
                var selected = cbProperty.SelectedItem.ToString();
                // A null SelectedItem makes ToString throw, which the catch logs; an empty entry
                // returns here without changing the selection.
                if (string.IsNullOrEmpty(selected))
                    return;

                // set the selection to the item that was selected in the dropdown
                foreach (Component c in host.Container.Components)
                {
                    string name = TranslateComponentToName(c);

                    // Only the first matching component is selected; the loop stops there.
                    if (selected == name)
                    {
                        Component[] selectIt = {c};
                        // Passes that one matched component to the selection service.
                        selService.SetSelectedComponents(selectIt);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
            }
        }

        /// <summary>
        /// Maps the pressed palette button to a control type. A double-click adds the control at
        /// once through the root designer's IToolboxUser.ToolPicked, while a single press starts a
        /// drag carrying the serialized toolbox item.
        /// </summary>
        private void ControlDrag_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                Type t = null;
                // Buttons not listed here produce no control and the handler returns.
                if (sender == rbtnTable)
                    t = typeof(TableCtrl);
                else if (sender == rbtnWall)
                    t = typeof(WallCtrl);
                else if (sender == rbtnBush)
                    t = typeof(BushPicture);
                else if (sender == rbtnPanel)
                    t = typeof(EmptyPanel);
                else if (sender == rbtnTilesPanel)
                    t = typeof(TilesPanel);
                else if (sender == rbtnTilesPanelB)
                    t = typeof(TilesPanelB);
                else if (sender == rbtnTilesPanelC)
                    t = typeof(TilesPanelC);
                else if (sender == rbtnLabel)
                    t = typeof(EmptyLabel);
                else if (sender == rbtnPictureBox)
                    t = typeof(EmptyPictureBox);
                else if (sender == rbtnGrid)
                    t = typeof(EmptyGrid);
                else
                    return;

                //if double clicked, add it to designer
                if (e.Clicks == 2)
                {
                    // A double-click arrives as two MouseDown events, so the first press, with
                    // Clicks 1, has already run the drag branch before this one adds the control.
                    var host = CurrentDocumentsHostControl.DesignerHost;
                    // A var pattern always matches, even on null, so this line only names the root
                    // component.
                    if (host.RootComponent is var c)
                    {
                        //get the root comp
                        //inject the added control to the current designer
                        if (host.GetDesigner(c) is IToolboxUser tb)
                            tb.ToolPicked(new ToolboxItem(t));
                    }
                }
                else if (e.Clicks < 2)
                {
                    //if single clicked, drag and drop.
                    ToolboxItem ti = new ToolboxItem(t);

                    //try to create a serialized toolbox item/object from the type
                    if (toolbox.SerializeToolboxItem(ti) is DataObject o)
                        try
                        {
                            //allows the control to be dragged to the designer
                            DoDragDrop(o, DragDropEffects.Copy);
                        }
                        catch (Exception ex2)
                        {
                            // A failed drag is logged here and never reaches the outer handler.
                            TraceHelper.Ex(ex2, typeof(FloorDesignerForm), false, false);
                        }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
            }
        }

        /// <summary>
        /// Shows the quick panel for three function numbers and for walls, first storing the object
        /// in btnQuickSet.Tag so that the button acts on it; the function numbers here must stay in
        /// step with btnQuickSet_Click.
        /// </summary>
        private void ReloadQuickSettings(object ctrl)
        {
            try
            {
                bool show = false;

                // The label is cleared first, so a record that cannot be found leaves it empty
                // instead of showing the previous selection's name.
                lQuickText.Text = string.Empty;
                // The selected object is kept in the button's Tag so the quick-set button later
                // acts on exactly this object, even if the grid selection changes meanwhile.
                btnQuickSet.Tag = ctrl;
                // Only IFunctionButton controls and walls fill the panel, and a control that is
                // both is treated as a function button.
                if (ctrl is IFunctionButton fbutton)
                {
                    if ((int)fbutton.FunctionNumber == 501) // Article
                    {
                        show = true;
                        headerQuick.ValuesPrimary.Heading = "ARTICLE:";
                        btnQuickSet.Text = "SET ARTICLE";
                        // The function argument holds the linked record's id as text; a missing or
                        // non-Guid value leaves the label empty.
                        if (Guid.TryParse(fbutton.FunctionArg1, out var _g))
                        {
                            var a = BaseEntity<Articles>.Get(null, _g, "@");
                            // A valid Guid that finds no record also leaves the label empty.
                            lQuickText.Text = a != null ? a.name : string.Empty;
                        }
                    }
                    else if ((int)fbutton.FunctionNumber == 90011) // Login
                    {
                        show = true;
                        headerQuick.ValuesPrimary.Heading = "USER:";
                        btnQuickSet.Text = "SET USER";
                        if (Guid.TryParse(fbutton.FunctionArg1, out var _g1))
                        {
                            var u = BaseEntity<Users>.Get(null, _g1);
                            lQuickText.Text = u != null ? u.name : string.Empty;
                        }
                    }
                    else if ((int)fbutton.FunctionNumber == 15000) // Table
                    {
                        show = true;
                        headerQuick.ValuesPrimary.Heading = "TABLE:";
                        btnQuickSet.Text = "SET TABLE";
                        if (Guid.TryParse(fbutton.FunctionArg1, out var _g2))
                        {
                            var d = BaseEntity<Desks>.Get(null, _g2);
                            lQuickText.Text = d != null ? d.name : string.Empty;
                        }
                    }
                }
                else if (ctrl is WallCtrl)
                {
                    show = true;
                    headerQuick.ValuesPrimary.Heading = "WALL:";
                    btnQuickSet.Text = "SWITCH H/V WALL";
                    lQuickText.Text = "";
                }

                // The panel is shown only for the function numbers handled above and for walls;
                // any other selection hides it.
                headerQuick.Visible = show;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
                // On any error the panel is hidden, even if its heading was already changed.
                headerQuick.Visible = false;
            }
        }

        /// <summary>
        /// Applies the quick action to the object that ReloadQuickSettings saved in the Tag: for
        /// the three function numbers, a record picker opens on the current id; for a wall, its
        /// size is swapped.
        /// </summary>
        private void btnQuickSet_Click(object sender, EventArgs e)
        {
            try
            {
                // There is nothing to act on until a selection has been shown in the panel.
                if (btnQuickSet.Tag == null)
                    return;

                if (btnQuickSet.Tag is IFunctionButton fbutton)
                {
                    if ((int)fbutton.FunctionNumber == 501) // Article
                    {
                        var a = EntityPopup<Articles>.Popup(null, new ArticlesMgmtUC.ArticlesUC(), fbutton.FunctionArg1, false, true, true, false, true, false, false, null, true, null, true, false) as Articles;
                        // A cancelled picker gives null and leaves FunctionArg1 unchanged, and the
                        // panel is refreshed either way.
                        if (a != null)
                        {
                            // The chosen record's id is stored back as text, the format the quick
                            // panel parses when it reloads.
                            fbutton.FunctionArg1 = a.id.ToString();
                            (fbutton as FunctionButton)?.SetFields(a, null, null);
                        }

                        // Re-raised by hand so the quick panel and dropdown show the newly linked
                        // record.
                        gridProperty_SelectedObjectsChanged(sender, e);
                    }
                    else if ((int)fbutton.FunctionNumber == 90011) // Login
                    {
                        var u = EntityPopup<Users>.Popup(null, new SystemMgmtUC.UsersUC(), fbutton.FunctionArg1, false, true, true, false, true, false, false, null, true, null, true, false) as Users;
                        if (u != null)
                        {
                            // Only a control of the concrete FunctionButton type also gets
                            // SetFields with the picked record; other IFunctionButton
                            // implementations receive just the id.
                            fbutton.FunctionArg1 = u.id.ToString();
                            (fbutton as FunctionButton)?.SetFields(u, null, null);
                        }

                        gridProperty_SelectedObjectsChanged(sender, e);
                    }
                    else if ((int)fbutton.FunctionNumber == 15000) // Table
                    {
                        var d = EntityPopup<Desks>.Popup(null, new RestaurantMgmtUC.DesksUC(), fbutton.FunctionArg1, false, true, true, false, true, false, false, null, true, null, true, false) as Desks;
                        if (d != null)
                        {
                            // Tables follow the same pattern: the desk id is stored as text for
                            // later reloads.
                            fbutton.FunctionArg1 = d.id.ToString();
                            (fbutton as FunctionButton)?.SetFields(d, null, null);
                        }

                        gridProperty_SelectedObjectsChanged(sender, e);
                    }
                }
                else if (btnQuickSet.Tag is WallCtrl wall)
                {
                    // Swapping width and height turns a horizontal wall into a vertical one and
                    // back, e.g. 200x10 becomes 10x200.
                    var tt = wall.Height;
                    wall.Height = wall.Width;
                    wall.Width = tt;

                    // Refreshes the quick panel and dropdown for the same wall.
                    gridProperty_SelectedObjectsChanged(sender, e);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
            }
        }

        /// <summary>
        /// Loads the selected tab's record into the three fields; DownloadFloors also calls it
        /// directly once loading ends.
        /// </summary>
        private void tabPanels_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Tabs are always FlexPanelTabPage in practice; the pattern check just guards
                // against no selection.
                if (!(tabPanels.SelectedTab is FlexPanelTabPage t))
                    return;

                // Setting the fields raises their own change handlers, which write the same values
                // back into this record and caption, so nothing changes.
                tbName.Text = t.FlexPanel.name;
                tbDescr.Text = t.FlexPanel.descr;
                bActive.Checked = t.FlexPanel.isactive;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
            }
        }

        private void tbName_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // When no FlexPanelTabPage is selected, the edit is dropped.
                if (!(tabPanels.SelectedTab is FlexPanelTabPage t))
                    return;

                // Name edits write straight into the floor record and the tab caption; nothing
                // reaches the database until the next save.
                t.FlexPanel.name = tbName.Text;
                // The caption follows every keystroke, and UploadFloors also resets it to the
                // record name after a successful save.
                t.Text = tbName.Text;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
            }
        }

        private void tbDescr_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!(tabPanels.SelectedTab is FlexPanelTabPage t))
                    return;

                // Stored on the record only, and written with the layout on the next upload.
                t.FlexPanel.descr = tbDescr.Text;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
            }
        }

        private void bActive_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (!(tabPanels.SelectedTab is FlexPanelTabPage t))
                    return;

                // Like the other two fields, the flag reaches the database only on the next
                // UploadFloors.
                t.FlexPanel.isactive = bActive.Checked;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
            }
        }

        #endregion Property Grids and Dropdowns

        #region Misc GUI and Buttons and CheckButon Events

        /// <summary>
        /// Because expert mode has no handler, clearing simple mode is what makes all properties
        /// show.
        /// </summary>
        private void btnSimpleMode_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Simple mode limits the property grid to properties in the "Simple" category;
                // null shows all browsable properties.
                if (btnSimpleMode.Checked)
                    gridProperty.BrowsableAttributes = new AttributeCollection(new CategoryAttribute("Simple"));
                else
                    gridProperty.BrowsableAttributes = null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
            }
        }

        private void btnOutputShow_Click(object sender, EventArgs e)
        {
            try
            {
                // The output panel starts collapsed with its button unchecked; this handler is
                // attached to CheckedChanged, not Click.
                splitContainerMiddle.Panel2Collapsed = !btnOutputShow.Checked;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
            }
        }

        private void btnPropertiesShow_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Starts checked and visible; unchecking collapses the right-hand side holding the
                // grid, the dropdown and the quick panel.
                splitContainerBigRight.Panel2Collapsed = !btnPropertiesShow.Checked;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorDesignerForm), false, false);
            }
        }

        /// <summary>
        /// These click handlers only forward to the shared methods; Ctrl+N and Ctrl+W reach the
        /// same new and remove methods from the keyboard.
        /// </summary>
        private void rbtnNewUserControl_Click(object sender, EventArgs e)
        {
            NewUserControl();
        }

        private void rbtnRemovePanel_Click(object sender, EventArgs e)
        {
            RemoveUserControl();
        }

        private void rbtnExport_Click(object sender, EventArgs e)
        {
            ExportXML();
        }

        private void rbtnImport_Click(object sender, EventArgs e)
        {
            ImportXML();
        }

        #endregion Misc GUI and Buttons Events

        #region DesktopHelpers

        /// <summary>
        /// The manager and the components container are released only when disposing is true, that
        /// is, on an explicit Dispose and not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The host surface manager is disposed here too, covering forms closed without saving.
            if (disposing && _hostSurfaceManager != null)
                _hostSurfaceManager.Dispose();
            // components is the container created first in InitializeComponent and given to the
            // mode check set.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout, with sizes, positions and most captions taken from the form's
        /// resources through ApplyResources. It sets KeyPreview, attaches every handler, and starts
        /// with the toolbox panel, solution explorer and output panel collapsed and with the
        /// simple-mode and properties buttons checked.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var appResources = new System.ComponentModel.ComponentResourceManager(typeof(FloorDesignerForm));
            splitContainerMain = new System.Windows.Forms.SplitContainer();
            kryptonGroupBox3 = new Krypton.Toolkit.KryptonGroupBox();
            toolbox = new GUIs.Raw.Toolbox.Toolbox();
            splitContainerBigRight = new System.Windows.Forms.SplitContainer();
            splitContainerMiddle = new System.Windows.Forms.SplitContainer();
            tabPanels = new System.Windows.Forms.TabControl();
            gbOutput = new Krypton.Toolkit.KryptonGroupBox();
            outputWindow = new GUIs.Raw.ToolWindows.OutputWindow();
            splitContainerRight = new System.Windows.Forms.SplitContainer();
            solutionExplorer = new GUIs.Raw.ToolWindows.SolutionExplorer();
            kryptonGroupBox2 = new Krypton.Toolkit.KryptonGroupBox();
            gridProperty = new System.Windows.Forms.PropertyGrid();
            headerQuick = new Krypton.Toolkit.KryptonHeaderGroup();
            lQuickText = new Krypton.Toolkit.KryptonWrapLabel();
            kryptonPanel2 = new Krypton.Toolkit.KryptonPanel();
            btnQuickSet = new Krypton.Toolkit.KryptonButton();
            cbProperty = new System.Windows.Forms.ComboBox();
            kryptonGroupBox1 = new Krypton.Toolkit.KryptonGroupBox();
            StatusBar = new System.Windows.Forms.StatusBar();
            kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            kryptonPanel5 = new Krypton.Toolkit.KryptonPanel();
            flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
            kryptonLabel4 = new Krypton.Toolkit.KryptonLabel();
            rbtnTable = new Krypton.Toolkit.KryptonButton();
            rbtnWall = new Krypton.Toolkit.KryptonButton();
            rbtnPanel = new Krypton.Toolkit.KryptonButton();
            rbtnBush = new Krypton.Toolkit.KryptonButton();
            rbtnLabel = new Krypton.Toolkit.KryptonButton();
            rbtnPictureBox = new Krypton.Toolkit.KryptonButton();
            kryptonSeparator7 = new Krypton.Toolkit.KryptonSeparator();
            rbtnTilesPanel = new Krypton.Toolkit.KryptonButton();
            rbtnTilesPanelB = new Krypton.Toolkit.KryptonButton();
            rbtnTilesPanelC = new Krypton.Toolkit.KryptonButton();
            kryptonSeparator6 = new Krypton.Toolkit.KryptonSeparator();
            rbtnGrid = new Krypton.Toolkit.KryptonButton();
            flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            kryptonLabel1 = new Krypton.Toolkit.KryptonLabel();
            btnUndoSmall = new Krypton.Toolkit.KryptonButton();
            btnRedoSmall = new Krypton.Toolkit.KryptonButton();
            kryptonSeparator2 = new Krypton.Toolkit.KryptonSeparator();
            btnBringToFrontSmall = new Krypton.Toolkit.KryptonButton();
            btnSendToBackSmall = new Krypton.Toolkit.KryptonButton();
            kryptonSeparator5 = new Krypton.Toolkit.KryptonSeparator();
            kryptonButton1 = new Krypton.Toolkit.KryptonButton();
            kryptonButton2 = new Krypton.Toolkit.KryptonButton();
            kryptonButton3 = new Krypton.Toolkit.KryptonButton();
            kryptonButton5 = new Krypton.Toolkit.KryptonButton();
            kryptonSeparator3 = new Krypton.Toolkit.KryptonSeparator();
            btnCutSmall = new Krypton.Toolkit.KryptonButton();
            btnCopySmall = new Krypton.Toolkit.KryptonButton();
            kryptonButton4 = new Krypton.Toolkit.KryptonButton();
            btnDeleteSmall = new Krypton.Toolkit.KryptonButton();
            kryptonPanel6 = new Krypton.Toolkit.KryptonPanel();
            flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            kryptonLabel2 = new Krypton.Toolkit.KryptonLabel();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            bActive = new Krypton.Toolkit.KryptonCheckBox();
            tbDescr = new GUIs.Keyboard.KryptonTextBoxKB();
            kryptonLabel5 = new Krypton.Toolkit.KryptonLabel();
            kryptonLabel6 = new Krypton.Toolkit.KryptonLabel();
            tbName = new GUIs.Keyboard.KryptonTextBoxKB();
            btnSaveAndClose = new Krypton.Toolkit.KryptonButton();
            kryptonSeparator1 = new Krypton.Toolkit.KryptonSeparator();
            btnExport = new Krypton.Toolkit.KryptonButton();
            btnImport = new Krypton.Toolkit.KryptonButton();
            flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            kryptonPanel7 = new Krypton.Toolkit.KryptonPanel();
            flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            kryptonLabel3 = new Krypton.Toolkit.KryptonLabel();
            btnNewUserControl = new Krypton.Toolkit.KryptonButton();
            btnRemovePanel = new Krypton.Toolkit.KryptonButton();
            kryptonSeparator11 = new Krypton.Toolkit.KryptonSeparator();
            btnSimpleMode = new Krypton.Toolkit.KryptonCheckButton();
            btnExpertMode = new Krypton.Toolkit.KryptonCheckButton();
            kryptonSeparator4 = new Krypton.Toolkit.KryptonSeparator();
            btnPropertiesShow = new Krypton.Toolkit.KryptonCheckButton();
            btnOutputShow = new Krypton.Toolkit.KryptonCheckButton();
            modeCheckSet = new Krypton.Toolkit.KryptonCheckSet(components);
            ((System.ComponentModel.ISupportInitialize)(splitContainerMain)).BeginInit();
            splitContainerMain.Panel1.SuspendLayout();
            splitContainerMain.Panel2.SuspendLayout();
            splitContainerMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(kryptonGroupBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonGroupBox3.Panel)).BeginInit();
            kryptonGroupBox3.Panel.SuspendLayout();
            kryptonGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(splitContainerBigRight)).BeginInit();
            splitContainerBigRight.Panel1.SuspendLayout();
            splitContainerBigRight.Panel2.SuspendLayout();
            splitContainerBigRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(splitContainerMiddle)).BeginInit();
            splitContainerMiddle.Panel1.SuspendLayout();
            splitContainerMiddle.Panel2.SuspendLayout();
            splitContainerMiddle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(gbOutput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gbOutput.Panel)).BeginInit();
            gbOutput.Panel.SuspendLayout();
            gbOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(splitContainerRight)).BeginInit();
            splitContainerRight.Panel1.SuspendLayout();
            splitContainerRight.Panel2.SuspendLayout();
            splitContainerRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(kryptonGroupBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonGroupBox2.Panel)).BeginInit();
            kryptonGroupBox2.Panel.SuspendLayout();
            kryptonGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(headerQuick)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(headerQuick.Panel)).BeginInit();
            headerQuick.Panel.SuspendLayout();
            headerQuick.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(kryptonPanel2)).BeginInit();
            kryptonPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(kryptonGroupBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonGroupBox1.Panel)).BeginInit();
            kryptonGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(kryptonPanel1)).BeginInit();
            kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(kryptonPanel5)).BeginInit();
            kryptonPanel5.SuspendLayout();
            flowLayoutPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(kryptonSeparator7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonSeparator6)).BeginInit();
            flowLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(kryptonSeparator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonSeparator5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonSeparator3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonPanel6)).BeginInit();
            kryptonPanel6.SuspendLayout();
            flowLayoutPanel3.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(kryptonSeparator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonPanel7)).BeginInit();
            kryptonPanel7.SuspendLayout();
            flowLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(kryptonSeparator11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonSeparator4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(modeCheckSet)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerMain
            // 
            appResources.ApplyResources(this.splitContainerMain, "splitContainerMain");
            this.splitContainerMain.BackColor = System.Drawing.Color.Transparent;
            this.splitContainerMain.Name = "splitContainerMain";
            // 
            // splitContainerMain.Panel1
            // 
            this.splitContainerMain.Panel1.Controls.Add(this.kryptonGroupBox3);
            this.splitContainerMain.Panel1Collapsed = true;
            // 
            // splitContainerMain.Panel2
            // 
            this.splitContainerMain.Panel2.Controls.Add(this.splitContainerBigRight);
            // 
            // kryptonGroupBox3
            // 
            appResources.ApplyResources(this.kryptonGroupBox3, "kryptonGroupBox3");
            this.kryptonGroupBox3.CaptionOverlap = 0D;
            this.kryptonGroupBox3.Name = "kryptonGroupBox3";
            // 
            // kryptonGroupBox3.Panel
            // 
            this.kryptonGroupBox3.Panel.Controls.Add(this.toolbox);
            this.kryptonGroupBox3.StateCommon.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.kryptonGroupBox3.StateCommon.Back.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.kryptonGroupBox3.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kryptonGroupBox3.Values.Heading = appResources.GetString("kryptonGroupBox3.Values.Heading");
            // 
            // toolbox
            // 
            appResources.ApplyResources(this.toolbox, "toolbox");
            this.toolbox.DesignerHost = null;
            this.toolbox.Name = "toolbox";
            this.toolbox.SelectedCategory = null;
            // 
            // splitContainerBigRight
            // 
            appResources.ApplyResources(this.splitContainerBigRight, "splitContainerBigRight");
            this.splitContainerBigRight.Name = "splitContainerBigRight";
            // 
            // splitContainerBigRight.Panel1
            // 
            this.splitContainerBigRight.Panel1.Controls.Add(this.splitContainerMiddle);
            // 
            // splitContainerBigRight.Panel2
            // 
            this.splitContainerBigRight.Panel2.Controls.Add(this.splitContainerRight);
            // 
            // splitContainerMiddle
            // 
            appResources.ApplyResources(this.splitContainerMiddle, "splitContainerMiddle");
            this.splitContainerMiddle.Name = "splitContainerMiddle";
            // 
            // splitContainerMiddle.Panel1
            // 
            this.splitContainerMiddle.Panel1.Controls.Add(this.tabPanels);
            // 
            // splitContainerMiddle.Panel2
            // 
            this.splitContainerMiddle.Panel2.Controls.Add(this.gbOutput);
            this.splitContainerMiddle.Panel2Collapsed = true;
            // 
            // tabPanels
            // 
            appResources.ApplyResources(this.tabPanels, "tabPanels");
            this.tabPanels.Multiline = true;
            this.tabPanels.Name = "tabPanels";
            this.tabPanels.SelectedIndex = 0;
            this.tabPanels.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabPanels.SelectedIndexChanged += new System.EventHandler(this.tabPanels_SelectedIndexChanged);
            // 
            // gbOutput
            // 
            appResources.ApplyResources(this.gbOutput, "gbOutput");
            this.gbOutput.CaptionOverlap = 0D;
            this.gbOutput.Name = "gbOutput";
            // 
            // gbOutput.Panel
            // 
            this.gbOutput.Panel.Controls.Add(this.outputWindow);
            this.gbOutput.StateCommon.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.gbOutput.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gbOutput.Values.Heading = appResources.GetString("gbOutput.Values.Heading");
            // 
            // outputWindow
            // 
            appResources.ApplyResources(this.outputWindow, "outputWindow");
            this.outputWindow.Name = "outputWindow";
            // 
            // splitContainerRight
            // 
            appResources.ApplyResources(this.splitContainerRight, "splitContainerRight");
            this.splitContainerRight.Name = "splitContainerRight";
            // 
            // splitContainerRight.Panel1
            // 
            this.splitContainerRight.Panel1.Controls.Add(this.solutionExplorer);
            this.splitContainerRight.Panel1Collapsed = true;
            // 
            // splitContainerRight.Panel2
            // 
            this.splitContainerRight.Panel2.Controls.Add(this.kryptonGroupBox2);
            // 
            // solutionExplorer
            // 
            appResources.ApplyResources(this.solutionExplorer, "solutionExplorer");
            this.solutionExplorer.Name = "solutionExplorer";
            // 
            // kryptonGroupBox2
            // 
            appResources.ApplyResources(this.kryptonGroupBox2, "kryptonGroupBox2");
            this.kryptonGroupBox2.CaptionOverlap = 0D;
            this.kryptonGroupBox2.Name = "kryptonGroupBox2";
            // 
            // kryptonGroupBox2.Panel
            // 
            this.kryptonGroupBox2.Panel.Controls.Add(this.gridProperty);
            this.kryptonGroupBox2.Panel.Controls.Add(this.headerQuick);
            this.kryptonGroupBox2.Panel.Controls.Add(this.cbProperty);
            this.kryptonGroupBox2.StateCommon.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.kryptonGroupBox2.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kryptonGroupBox2.Values.Heading = appResources.GetString("kryptonGroupBox2.Values.Heading");
            // 
            // gridProperty
            // 
            appResources.ApplyResources(this.gridProperty, "gridProperty");
            this.gridProperty.Name = "gridProperty";
            this.gridProperty.SelectedObjectsChanged += new System.EventHandler(this.gridProperty_SelectedObjectsChanged);
            // 
            // headerQuick
            // 
            appResources.ApplyResources(this.headerQuick, "headerQuick");
            this.headerQuick.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
            this.headerQuick.HeaderStylePrimary = Krypton.Toolkit.HeaderStyle.DockActive;
            this.headerQuick.HeaderVisibleSecondary = false;
            this.headerQuick.Name = "headerQuick";
            // 
            // headerQuick.Panel
            // 
            this.headerQuick.Panel.Controls.Add(this.lQuickText);
            this.headerQuick.Panel.Controls.Add(this.kryptonPanel2);
            this.headerQuick.ValuesPrimary.Heading = appResources.GetString("headerQuick.ValuesPrimary.Heading");
            this.headerQuick.ValuesPrimary.Image = global::ePOS.Properties.Resources.ico_info;
            // 
            // lQuickText
            // 
            appResources.ApplyResources(this.lQuickText, "lQuickText");
            this.lQuickText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(57)))), ((int)(((byte)(91)))));
            this.lQuickText.Name = "lQuickText";
            this.lQuickText.StateCommon.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            // 
            // kryptonPanel2
            // 
            this.kryptonPanel2.Controls.Add(this.btnQuickSet);
            appResources.ApplyResources(this.kryptonPanel2, "kryptonPanel2");
            this.kryptonPanel2.Name = "kryptonPanel2";
            this.kryptonPanel2.StateCommon.Color1 = System.Drawing.Color.Transparent;
            // 
            // btnQuickSet
            // 
            appResources.ApplyResources(this.btnQuickSet, "btnQuickSet");
            this.btnQuickSet.Name = "btnQuickSet";
            this.btnQuickSet.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnQuickSet.Values.Text = appResources.GetString("btnQuickSet.Values.Text");
            this.btnQuickSet.Click += new System.EventHandler(this.btnQuickSet_Click);
            // 
            // cbProperty
            // 
            appResources.ApplyResources(this.cbProperty, "cbProperty");
            this.cbProperty.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProperty.FormattingEnabled = true;
            this.cbProperty.Name = "cbProperty";
            this.cbProperty.SelectedIndexChanged += new System.EventHandler(this.cbProperty_SelectedIndexChanged);
            // 
            // kryptonGroupBox1
            // 
            appResources.ApplyResources(this.kryptonGroupBox1, "kryptonGroupBox1");
            this.kryptonGroupBox1.Name = "kryptonGroupBox1";
            // 
            // StatusBar
            // 
            appResources.ApplyResources(this.StatusBar, "StatusBar");
            this.StatusBar.Name = "StatusBar";
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.splitContainerMain);
            appResources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            // 
            // kryptonPanel5
            // 
            appResources.ApplyResources(this.kryptonPanel5, "kryptonPanel5");
            this.kryptonPanel5.Controls.Add(this.flowLayoutPanel5);
            this.kryptonPanel5.Controls.Add(this.flowLayoutPanel2);
            this.kryptonPanel5.Name = "kryptonPanel5";
            // 
            // flowLayoutPanel5
            // 
            appResources.ApplyResources(this.flowLayoutPanel5, "flowLayoutPanel5");
            this.flowLayoutPanel5.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel5.Controls.Add(this.kryptonLabel4);
            this.flowLayoutPanel5.Controls.Add(this.rbtnTable);
            this.flowLayoutPanel5.Controls.Add(this.rbtnWall);
            this.flowLayoutPanel5.Controls.Add(this.rbtnPanel);
            this.flowLayoutPanel5.Controls.Add(this.rbtnBush);
            this.flowLayoutPanel5.Controls.Add(this.rbtnLabel);
            this.flowLayoutPanel5.Controls.Add(this.rbtnPictureBox);
            this.flowLayoutPanel5.Controls.Add(this.kryptonSeparator7);
            this.flowLayoutPanel5.Controls.Add(this.rbtnTilesPanel);
            this.flowLayoutPanel5.Controls.Add(this.rbtnTilesPanelB);
            this.flowLayoutPanel5.Controls.Add(this.rbtnTilesPanelC);
            this.flowLayoutPanel5.Controls.Add(this.kryptonSeparator6);
            this.flowLayoutPanel5.Controls.Add(this.rbtnGrid);
            this.flowLayoutPanel5.Name = "flowLayoutPanel5";
            // 
            // kryptonLabel4
            // 
            appResources.ApplyResources(this.kryptonLabel4, "kryptonLabel4");
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.StateCommon.ShortText.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kryptonLabel4.StateCommon.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.kryptonLabel4.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.kryptonLabel4.Values.Text = appResources.GetString("kryptonLabel4.Values.Text");
            // 
            // rbtnTable
            // 
            appResources.ApplyResources(this.rbtnTable, "rbtnTable");
            this.rbtnTable.Name = "rbtnTable";
            this.rbtnTable.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbtnTable.Values.Image = global::ePOS.Properties.Resources.table32;
            this.rbtnTable.Values.Text = appResources.GetString("rbtnTable.Values.Text");
            this.rbtnTable.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ControlDrag_MouseDown);
            // 
            // rbtnWall
            // 
            appResources.ApplyResources(this.rbtnWall, "rbtnWall");
            this.rbtnWall.Name = "rbtnWall";
            this.rbtnWall.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbtnWall.Values.Image = global::ePOS.Properties.Resources.wall32;
            this.rbtnWall.Values.Text = appResources.GetString("rbtnWall.Values.Text");
            this.rbtnWall.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ControlDrag_MouseDown);
            // 
            // rbtnPanel
            // 
            appResources.ApplyResources(this.rbtnPanel, "rbtnPanel");
            this.rbtnPanel.Name = "rbtnPanel";
            this.rbtnPanel.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbtnPanel.Values.Image = global::ePOS.Properties.Resources.layer_group32;
            this.rbtnPanel.Values.Text = appResources.GetString("rbtnPanel.Values.Text");
            this.rbtnPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ControlDrag_MouseDown);
            // 
            // rbtnBush
            // 
            appResources.ApplyResources(this.rbtnBush, "rbtnBush");
            this.rbtnBush.Name = "rbtnBush";
            this.rbtnBush.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbtnBush.Values.Image = global::ePOS.Properties.Resources.bush32;
            this.rbtnBush.Values.Text = appResources.GetString("rbtnBush.Values.Text");
            this.rbtnBush.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ControlDrag_MouseDown);
            // 
            // rbtnLabel
            // 
            appResources.ApplyResources(this.rbtnLabel, "rbtnLabel");
            this.rbtnLabel.Name = "rbtnLabel";
            this.rbtnLabel.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbtnLabel.Values.Image = global::ePOS.Properties.Resources.text24;
            this.rbtnLabel.Values.Text = appResources.GetString("rbtnLabel.Values.Text");
            this.rbtnLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ControlDrag_MouseDown);
            // 
            // rbtnPictureBox
            // 
            appResources.ApplyResources(this.rbtnPictureBox, "rbtnPictureBox");
            this.rbtnPictureBox.Name = "rbtnPictureBox";
            this.rbtnPictureBox.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbtnPictureBox.Values.Image = global::ePOS.Properties.Resources.picture24;
            this.rbtnPictureBox.Values.Text = appResources.GetString("rbtnPictureBox.Values.Text");
            this.rbtnPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ControlDrag_MouseDown);
            // 
            // kryptonSeparator7
            // 
            appResources.ApplyResources(this.kryptonSeparator7, "kryptonSeparator7");
            this.kryptonSeparator7.Name = "kryptonSeparator7";
            // 
            // rbtnTilesPanel
            // 
            appResources.ApplyResources(this.rbtnTilesPanel, "rbtnTilesPanel");
            this.rbtnTilesPanel.Name = "rbtnTilesPanel";
            this.rbtnTilesPanel.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbtnTilesPanel.Values.Image = global::ePOS.Properties.Resources.tiles32;
            this.rbtnTilesPanel.Values.Text = appResources.GetString("rbtnTilesPanel.Values.Text");
            this.rbtnTilesPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ControlDrag_MouseDown);
            // 
            // rbtnTilesPanelB
            // 
            appResources.ApplyResources(this.rbtnTilesPanelB, "rbtnTilesPanelB");
            this.rbtnTilesPanelB.Name = "rbtnTilesPanelB";
            this.rbtnTilesPanelB.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbtnTilesPanelB.Values.Image = global::ePOS.Properties.Resources.tilesB32;
            this.rbtnTilesPanelB.Values.Text = appResources.GetString("rbtnTilesPanelB.Values.Text");
            this.rbtnTilesPanelB.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ControlDrag_MouseDown);
            // 
            // rbtnTilesPanelC
            // 
            appResources.ApplyResources(this.rbtnTilesPanelC, "rbtnTilesPanelC");
            this.rbtnTilesPanelC.Name = "rbtnTilesPanelC";
            this.rbtnTilesPanelC.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbtnTilesPanelC.Values.Image = global::ePOS.Properties.Resources.tilesC32;
            this.rbtnTilesPanelC.Values.Text = appResources.GetString("rbtnTilesPanelC.Values.Text");
            this.rbtnTilesPanelC.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ControlDrag_MouseDown);
            // 
            // kryptonSeparator6
            // 
            appResources.ApplyResources(this.kryptonSeparator6, "kryptonSeparator6");
            this.kryptonSeparator6.Name = "kryptonSeparator6";
            // 
            // rbtnGrid
            // 
            appResources.ApplyResources(this.rbtnGrid, "rbtnGrid");
            this.rbtnGrid.Name = "rbtnGrid";
            this.rbtnGrid.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbtnGrid.Values.Image = global::ePOS.Properties.Resources.grid16;
            this.rbtnGrid.Values.Text = appResources.GetString("rbtnGrid.Values.Text");
            this.rbtnGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ControlDrag_MouseDown);
            // 
            // flowLayoutPanel2
            // 
            appResources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel2.Controls.Add(this.kryptonLabel1);
            this.flowLayoutPanel2.Controls.Add(this.btnUndoSmall);
            this.flowLayoutPanel2.Controls.Add(this.btnRedoSmall);
            this.flowLayoutPanel2.Controls.Add(this.kryptonSeparator2);
            this.flowLayoutPanel2.Controls.Add(this.btnBringToFrontSmall);
            this.flowLayoutPanel2.Controls.Add(this.btnSendToBackSmall);
            this.flowLayoutPanel2.Controls.Add(this.kryptonSeparator5);
            this.flowLayoutPanel2.Controls.Add(this.kryptonButton1);
            this.flowLayoutPanel2.Controls.Add(this.kryptonButton2);
            this.flowLayoutPanel2.Controls.Add(this.kryptonButton3);
            this.flowLayoutPanel2.Controls.Add(this.kryptonButton5);
            this.flowLayoutPanel2.Controls.Add(this.kryptonSeparator3);
            this.flowLayoutPanel2.Controls.Add(this.btnCutSmall);
            this.flowLayoutPanel2.Controls.Add(this.btnCopySmall);
            this.flowLayoutPanel2.Controls.Add(this.kryptonButton4);
            this.flowLayoutPanel2.Controls.Add(this.btnDeleteSmall);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // kryptonLabel1
            // 
            appResources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.StateCommon.ShortText.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kryptonLabel1.StateCommon.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.kryptonLabel1.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.kryptonLabel1.Values.Text = appResources.GetString("kryptonLabel1.Values.Text");
            // 
            // btnUndoSmall
            // 
            appResources.ApplyResources(this.btnUndoSmall, "btnUndoSmall");
            this.btnUndoSmall.Name = "btnUndoSmall";
            this.btnUndoSmall.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnUndoSmall.Values.Image = global::ePOS.Properties.Resources.undo16;
            this.btnUndoSmall.Values.Text = appResources.GetString("btnUndoSmall.Values.Text");
            this.btnUndoSmall.Click += new System.EventHandler(this.ButtonAction_Click);
            // 
            // btnRedoSmall
            // 
            appResources.ApplyResources(this.btnRedoSmall, "btnRedoSmall");
            this.btnRedoSmall.Name = "btnRedoSmall";
            this.btnRedoSmall.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnRedoSmall.Values.Image = global::ePOS.Properties.Resources.redo16;
            this.btnRedoSmall.Values.Text = appResources.GetString("btnRedoSmall.Values.Text");
            this.btnRedoSmall.Click += new System.EventHandler(this.ButtonAction_Click);
            // 
            // kryptonSeparator2
            // 
            appResources.ApplyResources(this.kryptonSeparator2, "kryptonSeparator2");
            this.kryptonSeparator2.Name = "kryptonSeparator2";
            // 
            // btnBringToFrontSmall
            // 
            appResources.ApplyResources(this.btnBringToFrontSmall, "btnBringToFrontSmall");
            this.btnBringToFrontSmall.Name = "btnBringToFrontSmall";
            this.btnBringToFrontSmall.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnBringToFrontSmall.Values.Image = global::ePOS.Properties.Resources.wrap_square16;
            this.btnBringToFrontSmall.Values.Text = appResources.GetString("btnBringToFrontSmall.Values.Text");
            this.btnBringToFrontSmall.Click += new System.EventHandler(this.ButtonAction_Click);
            // 
            // btnSendToBackSmall
            // 
            appResources.ApplyResources(this.btnSendToBackSmall, "btnSendToBackSmall");
            this.btnSendToBackSmall.Name = "btnSendToBackSmall";
            this.btnSendToBackSmall.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnSendToBackSmall.Values.Image = global::ePOS.Properties.Resources.wrap_behind16;
            this.btnSendToBackSmall.Values.Text = appResources.GetString("btnSendToBackSmall.Values.Text");
            this.btnSendToBackSmall.Click += new System.EventHandler(this.ButtonAction_Click);
            // 
            // kryptonSeparator5
            // 
            appResources.ApplyResources(this.kryptonSeparator5, "kryptonSeparator5");
            this.kryptonSeparator5.Name = "kryptonSeparator5";
            // 
            // kryptonButton1
            // 
            appResources.ApplyResources(this.kryptonButton1, "kryptonButton1");
            this.kryptonButton1.Name = "kryptonButton1";
            this.kryptonButton1.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kryptonButton1.Values.Image = global::ePOS.Properties.Resources.border_left16;
            this.kryptonButton1.Values.Text = appResources.GetString("kryptonButton1.Values.Text");
            this.kryptonButton1.Click += new System.EventHandler(this.ButtonAction_Click);
            // 
            // kryptonButton2
            // 
            appResources.ApplyResources(this.kryptonButton2, "kryptonButton2");
            this.kryptonButton2.Name = "kryptonButton2";
            this.kryptonButton2.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kryptonButton2.Values.Image = global::ePOS.Properties.Resources.border_right16;
            this.kryptonButton2.Values.Text = appResources.GetString("kryptonButton2.Values.Text");
            this.kryptonButton2.Click += new System.EventHandler(this.ButtonAction_Click);
            // 
            // kryptonButton3
            // 
            appResources.ApplyResources(this.kryptonButton3, "kryptonButton3");
            this.kryptonButton3.Name = "kryptonButton3";
            this.kryptonButton3.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kryptonButton3.Values.Image = global::ePOS.Properties.Resources.border_top16;
            this.kryptonButton3.Values.Text = appResources.GetString("kryptonButton3.Values.Text");
            this.kryptonButton3.Click += new System.EventHandler(this.ButtonAction_Click);
            // 
            // kryptonButton5
            // 
            appResources.ApplyResources(this.kryptonButton5, "kryptonButton5");
            this.kryptonButton5.Name = "kryptonButton5";
            this.kryptonButton5.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kryptonButton5.Values.Image = global::ePOS.Properties.Resources.border_bottom16;
            this.kryptonButton5.Values.Text = appResources.GetString("kryptonButton5.Values.Text");
            this.kryptonButton5.Click += new System.EventHandler(this.ButtonAction_Click);
            // 
            // kryptonSeparator3
            // 
            appResources.ApplyResources(this.kryptonSeparator3, "kryptonSeparator3");
            this.kryptonSeparator3.Name = "kryptonSeparator3";
            // 
            // btnCutSmall
            // 
            appResources.ApplyResources(this.btnCutSmall, "btnCutSmall");
            this.btnCutSmall.Name = "btnCutSmall";
            this.btnCutSmall.StateCommon.Border.Color1 = System.Drawing.Color.Blue;
            this.btnCutSmall.StateCommon.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            this.btnCutSmall.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnCutSmall.Values.Image = global::ePOS.Properties.Resources.cut16;
            this.btnCutSmall.Values.Text = appResources.GetString("btnCutSmall.Values.Text");
            this.btnCutSmall.Click += new System.EventHandler(this.ButtonAction_Click);
            // 
            // btnCopySmall
            // 
            appResources.ApplyResources(this.btnCopySmall, "btnCopySmall");
            this.btnCopySmall.Name = "btnCopySmall";
            this.btnCopySmall.StateCommon.Border.Color1 = System.Drawing.Color.Blue;
            this.btnCopySmall.StateCommon.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            this.btnCopySmall.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnCopySmall.Values.Image = global::ePOS.Properties.Resources.copy16;
            this.btnCopySmall.Values.Text = appResources.GetString("btnCopySmall.Values.Text");
            this.btnCopySmall.Click += new System.EventHandler(this.ButtonAction_Click);
            // 
            // kryptonButton4
            // 
            appResources.ApplyResources(this.kryptonButton4, "kryptonButton4");
            this.kryptonButton4.Name = "kryptonButton4";
            this.kryptonButton4.StateCommon.Border.Color1 = System.Drawing.Color.Blue;
            this.kryptonButton4.StateCommon.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            this.kryptonButton4.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kryptonButton4.Values.Image = global::ePOS.Properties.Resources.paste16;
            this.kryptonButton4.Values.Text = appResources.GetString("kryptonButton4.Values.Text");
            this.kryptonButton4.Click += new System.EventHandler(this.ButtonAction_Click);
            // 
            // btnDeleteSmall
            // 
            appResources.ApplyResources(this.btnDeleteSmall, "btnDeleteSmall");
            this.btnDeleteSmall.Name = "btnDeleteSmall";
            this.btnDeleteSmall.StateCommon.Border.Color1 = System.Drawing.Color.Blue;
            this.btnDeleteSmall.StateCommon.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            this.btnDeleteSmall.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnDeleteSmall.Values.Image = global::ePOS.Properties.Resources.delete_16;
            this.btnDeleteSmall.Values.Text = appResources.GetString("btnDeleteSmall.Values.Text");
            this.btnDeleteSmall.Click += new System.EventHandler(this.ButtonAction_Click);
            // 
            // kryptonPanel6
            // 
            appResources.ApplyResources(this.kryptonPanel6, "kryptonPanel6");
            this.kryptonPanel6.Controls.Add(this.flowLayoutPanel3);
            this.kryptonPanel6.Name = "kryptonPanel6";
            // 
            // flowLayoutPanel3
            // 
            appResources.ApplyResources(this.flowLayoutPanel3, "flowLayoutPanel3");
            this.flowLayoutPanel3.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel3.Controls.Add(this.kryptonLabel2);
            this.flowLayoutPanel3.Controls.Add(this.tableLayoutPanel1);
            this.flowLayoutPanel3.Controls.Add(this.btnSaveAndClose);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            // 
            // kryptonLabel2
            // 
            appResources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.StateCommon.ShortText.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kryptonLabel2.StateCommon.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.kryptonLabel2.Values.Text = appResources.GetString("kryptonLabel2.Values.Text");
            // 
            // tableLayoutPanel1
            // 
            appResources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.bActive, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbDescr, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.kryptonLabel5, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.kryptonLabel6, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbName, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // bActive
            // 
            appResources.ApplyResources(this.bActive, "bActive");
            this.bActive.Name = "bActive";
            this.bActive.Values.Text = appResources.GetString("bActive.Values.Text");
            this.bActive.CheckedChanged += new System.EventHandler(this.bActive_CheckedChanged);
            // 
            // tbDescr
            // 
            appResources.ApplyResources(this.tbDescr, "tbDescr");
            this.tbDescr.KeyboardCheckGlobalFirst = true;
            this.tbDescr.KeyboardISACTIVE = true;
            this.tbDescr.KeyboardLocalOn = true;
            this.tbDescr.KeyboardUseNumericOnly = false;
            this.tbDescr.KeyboardUseNumericTextMode = false;
            this.tbDescr.Name = "tbDescr";
            this.tbDescr.OmitAutomaticUppercase = false;
            this.tbDescr.OmitNewLineChars = false;
            this.tbDescr.TextChanged += new System.EventHandler(this.tbDescr_TextChanged);
            // 
            // kryptonLabel5
            // 
            appResources.ApplyResources(this.kryptonLabel5, "kryptonLabel5");
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.Values.Text = appResources.GetString("kryptonLabel5.Values.Text");
            // 
            // kryptonLabel6
            // 
            appResources.ApplyResources(this.kryptonLabel6, "kryptonLabel6");
            this.kryptonLabel6.Name = "kryptonLabel6";
            this.kryptonLabel6.Values.Text = appResources.GetString("kryptonLabel6.Values.Text");
            // 
            // tbName
            // 
            appResources.ApplyResources(this.tbName, "tbName");
            this.tbName.KeyboardCheckGlobalFirst = true;
            this.tbName.KeyboardISACTIVE = true;
            this.tbName.KeyboardLocalOn = true;
            this.tbName.KeyboardUseNumericOnly = false;
            this.tbName.KeyboardUseNumericTextMode = false;
            this.tbName.Name = "tbName";
            this.tbName.OmitAutomaticUppercase = false;
            this.tbName.OmitNewLineChars = false;
            this.tbName.TextChanged += new System.EventHandler(this.tbName_TextChanged);
            // 
            // btnSaveAndClose
            // 
            appResources.ApplyResources(this.btnSaveAndClose, "btnSaveAndClose");
            this.btnSaveAndClose.Name = "btnSaveAndClose";
            this.btnSaveAndClose.StateCommon.Border.Color1 = System.Drawing.Color.Red;
            this.btnSaveAndClose.StateCommon.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            this.btnSaveAndClose.StateCommon.Border.Width = 2;
            this.btnSaveAndClose.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnSaveAndClose.StateCommon.Content.ShortText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnSaveAndClose.Values.Image = global::ePOS.Properties.Resources.save16;
            this.btnSaveAndClose.Values.Text = appResources.GetString("btnSaveAndClose.Values.Text");
            this.btnSaveAndClose.Click += new System.EventHandler(this.btnSaveAndClose_Click);
            // 
            // kryptonSeparator1
            // 
            appResources.ApplyResources(this.kryptonSeparator1, "kryptonSeparator1");
            this.kryptonSeparator1.Name = "kryptonSeparator1";
            // 
            // btnExport
            // 
            appResources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.Name = "btnExport";
            this.btnExport.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnExport.StateCommon.Content.ShortText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnExport.Values.Image = global::ePOS.Properties.Resources.export_y_16;
            this.btnExport.Values.Text = appResources.GetString("btnExport.Values.Text");
            this.btnExport.Click += new System.EventHandler(this.rbtnExport_Click);
            // 
            // btnImport
            // 
            appResources.ApplyResources(this.btnImport, "btnImport");
            this.btnImport.Name = "btnImport";
            this.btnImport.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnImport.StateCommon.Content.ShortText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnImport.Values.Image = global::ePOS.Properties.Resources.import_y_16;
            this.btnImport.Values.Text = appResources.GetString("btnImport.Values.Text");
            this.btnImport.Click += new System.EventHandler(this.rbtnImport_Click);
            // 
            // flowLayoutPanel1
            // 
            appResources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // kryptonPanel7
            // 
            appResources.ApplyResources(this.kryptonPanel7, "kryptonPanel7");
            this.kryptonPanel7.Controls.Add(this.flowLayoutPanel4);
            this.kryptonPanel7.Name = "kryptonPanel7";
            // 
            // flowLayoutPanel4
            // 
            appResources.ApplyResources(this.flowLayoutPanel4, "flowLayoutPanel4");
            this.flowLayoutPanel4.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel4.Controls.Add(this.kryptonLabel3);
            this.flowLayoutPanel4.Controls.Add(this.btnNewUserControl);
            this.flowLayoutPanel4.Controls.Add(this.btnRemovePanel);
            this.flowLayoutPanel4.Controls.Add(this.kryptonSeparator11);
            this.flowLayoutPanel4.Controls.Add(this.btnExport);
            this.flowLayoutPanel4.Controls.Add(this.btnImport);
            this.flowLayoutPanel4.Controls.Add(this.kryptonSeparator1);
            this.flowLayoutPanel4.Controls.Add(this.btnSimpleMode);
            this.flowLayoutPanel4.Controls.Add(this.btnExpertMode);
            this.flowLayoutPanel4.Controls.Add(this.kryptonSeparator4);
            this.flowLayoutPanel4.Controls.Add(this.btnPropertiesShow);
            this.flowLayoutPanel4.Controls.Add(this.btnOutputShow);
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";
            // 
            // kryptonLabel3
            // 
            appResources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.StateCommon.ShortText.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kryptonLabel3.StateCommon.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.kryptonLabel3.Values.Text = appResources.GetString("kryptonLabel3.Values.Text");
            // 
            // btnNewUserControl
            // 
            appResources.ApplyResources(this.btnNewUserControl, "btnNewUserControl");
            this.btnNewUserControl.Name = "btnNewUserControl";
            this.btnNewUserControl.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnNewUserControl.StateCommon.Content.ShortText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnNewUserControl.Values.Image = global::ePOS.Properties.Resources.panel16;
            this.btnNewUserControl.Values.Text = appResources.GetString("btnNewUserControl.Values.Text");
            this.btnNewUserControl.Click += new System.EventHandler(this.rbtnNewUserControl_Click);
            // 
            // btnRemovePanel
            // 
            appResources.ApplyResources(this.btnRemovePanel, "btnRemovePanel");
            this.btnRemovePanel.Name = "btnRemovePanel";
            this.btnRemovePanel.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnRemovePanel.StateCommon.Content.ShortText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnRemovePanel.Values.Image = global::ePOS.Properties.Resources.delete_16;
            this.btnRemovePanel.Values.Text = appResources.GetString("btnRemovePanel.Values.Text");
            this.btnRemovePanel.Click += new System.EventHandler(this.rbtnRemovePanel_Click);
            // 
            // kryptonSeparator11
            // 
            appResources.ApplyResources(this.kryptonSeparator11, "kryptonSeparator11");
            this.kryptonSeparator11.Name = "kryptonSeparator11";
            // 
            // btnSimpleMode
            // 
            appResources.ApplyResources(this.btnSimpleMode, "btnSimpleMode");
            this.btnSimpleMode.Checked = true;
            this.btnSimpleMode.Name = "btnSimpleMode";
            this.btnSimpleMode.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnSimpleMode.StateCommon.Content.ShortText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnSimpleMode.Values.Image = global::ePOS.Properties.Resources.simple16;
            this.btnSimpleMode.Values.Text = appResources.GetString("btnSimpleMode.Values.Text");
            this.btnSimpleMode.CheckedChanged += new System.EventHandler(this.btnSimpleMode_CheckedChanged);
            // 
            // btnExpertMode
            // 
            appResources.ApplyResources(this.btnExpertMode, "btnExpertMode");
            this.btnExpertMode.Name = "btnExpertMode";
            this.btnExpertMode.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnExpertMode.StateCommon.Content.ShortText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnExpertMode.Values.Image = global::ePOS.Properties.Resources.expert16;
            this.btnExpertMode.Values.Text = appResources.GetString("btnExpertMode.Values.Text");
            // 
            // kryptonSeparator4
            // 
            appResources.ApplyResources(this.kryptonSeparator4, "kryptonSeparator4");
            this.kryptonSeparator4.Name = "kryptonSeparator4";
            // 
            // btnPropertiesShow
            // 
            appResources.ApplyResources(this.btnPropertiesShow, "btnPropertiesShow");
            this.btnPropertiesShow.Checked = true;
            this.btnPropertiesShow.Name = "btnPropertiesShow";
            this.btnPropertiesShow.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnPropertiesShow.StateCommon.Content.ShortText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnPropertiesShow.Values.Image = global::ePOS.Properties.Resources.options16;
            this.btnPropertiesShow.Values.Text = appResources.GetString("btnPropertiesShow.Values.Text");
            this.btnPropertiesShow.CheckedChanged += new System.EventHandler(this.btnPropertiesShow_CheckedChanged);
            // 
            // btnOutputShow
            // 
            appResources.ApplyResources(this.btnOutputShow, "btnOutputShow");
            this.btnOutputShow.Name = "btnOutputShow";
            this.btnOutputShow.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnOutputShow.StateCommon.Content.ShortText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnOutputShow.Values.Image = global::ePOS.Properties.Resources.warning_16;
            this.btnOutputShow.Values.Text = appResources.GetString("btnOutputShow.Values.Text");
            this.btnOutputShow.CheckedChanged += new System.EventHandler(this.btnOutputShow_Click);
            // 
            // modeCheckSet
            // 
            this.modeCheckSet.CheckButtons.Add(this.btnSimpleMode);
            this.modeCheckSet.CheckButtons.Add(this.btnExpertMode);
            this.modeCheckSet.CheckedButton = this.btnSimpleMode;
            // 
            // FloorDesignerForm
            // 
            appResources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(188)))), ((int)(((byte)(206)))), ((int)(((byte)(230)))));
            this.Controls.Add(this.kryptonPanel1);
            this.Controls.Add(this.kryptonPanel5);
            this.Controls.Add(this.kryptonPanel6);
            this.Controls.Add(this.kryptonPanel7);
            this.Controls.Add(this.StatusBar);
            this.DoubleBuffered = true;
            this.KeyPreview = true;
            this.Name = "FloorDesignerForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MainShell_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MakeUpForm_KeyDown);
            splitContainerMain.Panel1.ResumeLayout(false);
            splitContainerMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainerMain)).EndInit();
            splitContainerMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(kryptonGroupBox3.Panel)).EndInit();
            kryptonGroupBox3.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(kryptonGroupBox3)).EndInit();
            kryptonGroupBox3.ResumeLayout(false);
            splitContainerBigRight.Panel1.ResumeLayout(false);
            splitContainerBigRight.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainerBigRight)).EndInit();
            splitContainerBigRight.ResumeLayout(false);
            splitContainerMiddle.Panel1.ResumeLayout(false);
            splitContainerMiddle.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainerMiddle)).EndInit();
            splitContainerMiddle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(gbOutput.Panel)).EndInit();
            gbOutput.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(gbOutput)).EndInit();
            gbOutput.ResumeLayout(false);
            splitContainerRight.Panel1.ResumeLayout(false);
            splitContainerRight.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainerRight)).EndInit();
            splitContainerRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(kryptonGroupBox2.Panel)).EndInit();
            kryptonGroupBox2.Panel.ResumeLayout(false);
            kryptonGroupBox2.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(kryptonGroupBox2)).EndInit();
            kryptonGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(headerQuick.Panel)).EndInit();
            headerQuick.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(headerQuick)).EndInit();
            headerQuick.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(kryptonPanel2)).EndInit();
            kryptonPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(kryptonGroupBox1.Panel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonGroupBox1)).EndInit();
            kryptonGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(kryptonPanel1)).EndInit();
            kryptonPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(kryptonPanel5)).EndInit();
            kryptonPanel5.ResumeLayout(false);
            kryptonPanel5.PerformLayout();
            flowLayoutPanel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(kryptonSeparator7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonSeparator6)).EndInit();
            flowLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(kryptonSeparator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonSeparator5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonSeparator3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonPanel6)).EndInit();
            kryptonPanel6.ResumeLayout(false);
            kryptonPanel6.PerformLayout();
            flowLayoutPanel3.ResumeLayout(false);
            flowLayoutPanel3.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(kryptonSeparator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonPanel7)).EndInit();
            kryptonPanel7.ResumeLayout(false);
            kryptonPanel7.PerformLayout();
            flowLayoutPanel4.ResumeLayout(false);
            flowLayoutPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(kryptonSeparator11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(kryptonSeparator4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(modeCheckSet)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        // a TabPage that contains the control designer
        private class FlexPanelTabPage : TabPage
        {
            /// <summary>
            /// The record this floor edits; the name, description and active handlers and
            /// UploadFloors all change this same object.
            /// </summary>
            public FlexPanels FlexPanel;

            public FlexPanelTabPage(string text, FlexPanels flexPanel) : base(text)
            {
                // The loader type tag is what the save and export paths check, so every floor page
                // must be created through this constructor.
                Tag = LoaderType.UserControl;

                // Callers pass either a new record or one listed from the database.
                FlexPanel = flexPanel;
            }
        }

        #endregion DesktopHelpers
    }
}
