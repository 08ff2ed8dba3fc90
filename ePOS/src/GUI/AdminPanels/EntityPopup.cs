/*
 * Shows an entity list control inside a dialog so the user can pick one entity, check several, or
 * choose none, and hands the result back to the caller. Popup builds the form, whose constructor
 * configures the supplied control, hooks its grid and binding source, and activates it; OnLoad
 * then closes the form at once if activation failed. Grid events keep the OK and Cancel captions
 * and the check-all label in step with the current row or checked count, and the first non-empty
 * list load applies the preselection. Button handlers set IsSuccess, ResultEntity and
 * IsNoneButtonPressed and close the form, and Popup reads those fields after disposing it to
 * decide what to return.
 */
using Krypton.Toolkit;
using StandardDataDb.Entities;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using StandardPure;

namespace ePOS.GUI.AdminPanels
{
  [Obfuscation(Feature = "renaming", ApplyToMembers = false)]
  [Obfuscation(Feature = "properties renaming")]
  internal partial class EntityPopup<T> : Form where T : BaseEntity<T>
  {
    /// <summary>
    /// Composite format for the OK caption: {0} receives the current entity's GetNameInit text or,
    /// with the selection column, the checked count, so two checked rows give "&amp;SELECT CHECKED:
    /// 2"; the leading &amp; marks the mnemonic letter.
    /// </summary>
    private readonly string ButtonOkTextFormat = "&SELECT: {0}";
    /// <summary>
    /// Has no {0} placeholder, so string.Format leaves it unchanged; a caller-supplied cancel text
    /// may include one to show the same value as the OK caption.
    /// </summary>
    private readonly string ButtonCancelTextFormat = "&CANCEL";
    /// <summary>
    /// These result fields are plain fields that stay readable after the form is disposed, which
    /// Popup relies on.
    /// </summary>
    public bool IsSuccess;
    public T ResultEntity;
    public bool IsNoneButtonPressed;
    private readonly EntityUserControl<T> ucContent;
    private readonly bool ActivationFailure;
    /// <summary>
    /// Either a single T to position the grid on or an IEnumerable&lt;T&gt; to check; any other
    /// value is ignored when the list loads.
    /// </summary>
    private readonly object SelectObj;
    private IContainer components;
    private KryptonPanel panelButtons;
    private KryptonPanel panelContent;
    private PictureBox pbConfig;
    private KryptonButton btnOk;
    private KryptonButton btnCancel;
    private TableLayoutPanel tableLayoutPanel1;
    private KryptonButton btnNone;
    private KryptonButton btnCheckAll;

    public EntityPopup(string title, EntityUserControl<T> uc, object selectObj, bool multipleSelection = false, bool configButtonVisible = true, bool selectionMode = true, bool enableSelectionColumn = false, bool selectPanelVisible = true, bool crudButtonsPanelVisible = false, bool noneButtonVisible = false, string buttonOkText = null, bool buttonOkVisible = true, string buttonCancelText = null, bool buttonCancelVisible = true)
    {
      this.InitializeComponent();
      if (title != null)
        this.Text = title;
      this.ucContent = uc;
      this.SelectObj = selectObj;
      // A caller's OK text wins; otherwise the checked-count wording replaces the default only
      // when the selection column is on.
      if (!string.IsNullOrEmpty(buttonOkText))
        this.ButtonOkTextFormat = buttonOkText;
      else if (enableSelectionColumn)
        this.ButtonOkTextFormat = "&SELECT CHECKED: {0}";
      if (!string.IsNullOrEmpty(buttonCancelText))
        this.ButtonCancelTextFormat = buttonCancelText;
      this.btnOk.Visible = buttonOkVisible;
      this.btnCancel.Visible = buttonCancelVisible;
      this.ucContent.PopupForm = this;
      this.ucContent.Dock = DockStyle.Fill;
      this.panelContent.Controls.Add(this.ucContent);
      this.btnNone.Visible = noneButtonVisible;
      this.btnCheckAll.Visible = enableSelectionColumn;
      if (enableSelectionColumn && this.ucContent.Dgv != null)
        this.ucContent.Dgv.EnableSelectionColumn = true;
      if (this.ucContent.CrudButtons != null)
        this.ucContent.CrudButtons.Visible = crudButtonsPanelVisible;
      this.ucContent.SelectionModeEnabled = selectionMode;
      if (this.ucContent.Dgv != null)
        this.ucContent.Dgv.ContextMenuStrip = null;
      this.ucContent.SelectionModeMultiple = multipleSelection;
      // The config picture appears only when the caller allows it and AppSetts.HasLevelCurrents
      // passes for the content's SecProfileAppSettsName.
      this.pbConfig.Visible = configButtonVisible && AppSetts.HasLevelCurrents(this.ucContent.SecProfileAppSettsName);
      this.panelButtons.Visible = selectPanelVisible;
      if (this.ucContent.Dgv != null)
      {
        // CellValueChanged shares the current-cell handler so ticking a checkbox refreshes the
        // checked count on the OK button.
        this.ucContent.Dgv.CurrentCellChanged += new EventHandler(this.ucContent_Dgv_CurrentCellChanged);
        this.ucContent.Dgv.CellValueChanged += new DataGridViewCellEventHandler(this.ucContent_Dgv_CurrentCellChanged);
        this.ucContent.Dgv.CellDoubleClick += new DataGridViewCellEventHandler(this.ucContent_Dgv_DoubleClick);
        // Outside TouchResolutionNoButtons mode rows get a minimum height: a template of 30
        // becomes 48, while 60 is left as is.
        if (GUIs.Manager.GuiVars.CurrentMainPanel.CtrlMode != FlexPanels.CtrlModes.TouchResolutionNoButtons && this.ucContent.Dgv.RowTemplate.Height < 48)
          this.ucContent.Dgv.RowTemplate.Height = 48;
      }
      if (this.ucContent.Bs != null)
        this.ucContent.Bs.ListChanged += new ListChangedEventHandler(this.ucContent_Bs_ListChanged_OnlyFirstLoad);
      // Activation runs in the constructor; a failure is only recorded here because OnLoad is
      // where the form can close itself.
      // The list loads on a pool thread and comes back through the content's handle, so the handle
      // is made first: a list loaded before ShowDialog made it would be dropped.
      _ = this.ucContent.Handle;
      // Because of the short-circuit ||, Activate is not called when PreActivate returns false.
      this.ActivationFailure = !this.ucContent.PreActivate() || !this.ucContent.Activate();
    }

    protected override void OnLoad(EventArgs e)
    {
      try
      {
        base.OnLoad(e);
        // Closing inside OnLoad ends the dialog before the user can act, leaving IsSuccess false
        // so Popup reports a cancel.
        if (this.ActivationFailure)
        {
          this.IsSuccess = false;
          this.Close();
        }
        else
          this.ucContent.SetFocus();
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof (EntityPopup<>));
      }
    }

    /// <summary>
    /// Returns null when uc is null or an exception is caught; with enableSelectionColumn or
    /// noneButtonVisible the result is an RR, otherwise the selected T or null, so callers must
    /// cast according to the flags they pass.
    /// </summary>
    public static object Popup(string title, EntityUserControl<T> uc, object selectObj = null, bool multipleSelection = false, bool configButtonVisible = true, bool selectionMode = true, bool enableSelectionColumn = false, bool selectPanelVisible = true, bool crudButtonsPanelVisible = false, bool noneButtonVisible = false, string buttonOkText = null, bool buttonOkVisible = true, string buttonCancelText = null, bool buttonCancelVisible = true, bool doNotDisposeUc = false)
    {
      try
      {
        if (uc == null)
          return null;
        EntityPopup<T> contentPopup = new EntityPopup<T>(title, uc, selectObj, multipleSelection, configButtonVisible, selectionMode, enableSelectionColumn, selectPanelVisible, crudButtonsPanelVisible, noneButtonVisible, buttonOkText, buttonOkVisible, buttonCancelText, buttonCancelVisible);
        GUIs.GUIsHelper.ShowDialogFormMain(contentPopup);
        // Disposing the form also disposes its child controls, so a control the caller wants to
        // reuse is detached first.
        if (doNotDisposeUc)
          contentPopup.panelContent.Controls.Remove(uc);
        contentPopup.Dispose();
        if (enableSelectionColumn)
        {
          RR result;
          // A cancelled dialog and a control with no loaded list both give an RR with true as its
          // second argument and no entities.
          if (!contentPopup.IsSuccess || uc.mainlist == null)
          {
            result = new RR(null, true, null, null, null);
          }
          else
          {
            // None yields an empty list, distinct from cancel; otherwise the entities come from
            // the control's checks, not from ResultEntity.
            IList<T> checkedEntities = contentPopup.IsNoneButtonPressed ? new List<T>() : uc.GetCheckedEntities();
            result = new RR(null, false, checkedEntities, null, null);
          }
          return result;
        }
        if (noneButtonVisible)
          return contentPopup.IsSuccess ? new RR(null, false, contentPopup.ResultEntity, null, null) : new RR(null, true, null, null, null);
        T obj;
        // T is constrained to a class type, so default(T) is null and a cancel returns null.
        if (!contentPopup.IsSuccess)
        {
          obj = default (T);
        }
        else
          obj = contentPopup.ResultEntity;
        return obj;
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof (EntityPopup<T>));
        return null;
      }
    }

    /// <summary>
    /// Removing the popup's handlers means a control kept through doNotDisposeUc no longer calls
    /// into the closed form.
    /// </summary>
    private void ContentPopup_FormClosed(object sender, FormClosedEventArgs e)
    {
      try
      {
        if (this.ucContent.Dgv != null)
        {
          this.ucContent.Dgv.CurrentCellChanged -= new EventHandler(this.ucContent_Dgv_CurrentCellChanged);
          this.ucContent.Dgv.CellValueChanged -= new DataGridViewCellEventHandler(this.ucContent_Dgv_CurrentCellChanged);
          this.ucContent.Dgv.CellDoubleClick -= new DataGridViewCellEventHandler(this.ucContent_Dgv_DoubleClick);
        }
        if (this.ucContent.Bs == null)
          return;
        this.ucContent.Bs.ListChanged -= new ListChangedEventHandler(this.ucContent_Bs_ListChanged_OnlyFirstLoad);
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof (EntityPopup<T>));
      }
    }

    private void ucContent_Dgv_CurrentCellChanged(object sender, EventArgs e)
    {
      try
      {
        string text1 = null;
        bool flag = false;
        // With the selection column the caption shows the checked count and OK stays enabled even
        // at zero; otherwise it shows the current entity and OK is enabled only when a row is
        // current.
        if (this.ucContent.Dgv?.EnableSelectionColumn ?? false)
        {
          IList<T> checkedEntities = this.ucContent.GetCheckedEntities();
          text1 = (checkedEntities != null ? checkedEntities.Count : 0).ToString();
          flag = true;
          // Fewer checked than loaded, e.g. 3 of 5, labels the button CHECK ALL; 5 of 5 labels it
          // UNCHECK ALL, matching what btnCheckAll_Click does.
          int num = checkedEntities == null || checkedEntities.Count < this.ucContent.mainlist.Count ? 1 : 0;
          this.btnCheckAll.Text = num != 0 ? "CHECK\nALL" : "UNCHECK\nALL";
        }
        else
        {
          T bsCurrent = this.ucContent.GetBsCurrent();
          text1 = bsCurrent.GetNameInit();
          flag = bsCurrent != null;
        }
        this.btnOk.Text = string.Format(this.ButtonOkTextFormat, text1);
        this.btnOk.Enabled = flag;
        this.btnCancel.Text = string.Format(this.ButtonCancelTextFormat, text1);
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof (EntityPopup<T>));
      }
    }

    private void ucContent_Bs_ListChanged_OnlyFirstLoad(object sender, ListChangedEventArgs e)
    {
      try
      {
        // Only the first load of the list positions the grid on the entity (or checks the entities)
        // handed in as selectObj; the handler then detaches itself.
        if (e.ListChangedType != ListChangedType.Reset || this.ucContent.mainlist.Count == 0)
          return;
        // Detached before selecting, so a Reset raised while selecting does not run this handler
        // again.
        this.ucContent.Bs.ListChanged -= new ListChangedEventHandler(this.ucContent_Bs_ListChanged_OnlyFirstLoad);
        if (this.SelectObj is T selectEnt)
          this.ucContent.SelectBsById(selectEnt.id);
        else if (this.SelectObj is IEnumerable<T> selectEnts)
          this.ucContent.SetCheckedEntities(selectEnts);
        // Refreshes the captions so they reflect the preselection just applied.
        this.ucContent_Dgv_CurrentCellChanged(sender, e);
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof (EntityPopup<T>));
      }
    }

    private void ucContent_Dgv_DoubleClick(object sender, EventArgs e)
    {
      try
      {
        // Double-click selects only in single-pick mode on a read-only grid; once pbConfig shows
        // the CRUD buttons the grid is editable and double-click is left to editing.
        if (this.ucContent.Dgv.EnableSelectionColumn || !this.ucContent.Dgv.ReadOnly)
          return;
        this.btnOK_Click(sender, e);
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof (EntityPopup<T>));
      }
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
      try
      {
        T bsCurrent = this.ucContent.GetBsCurrent();
        // With no current row the click does nothing and the dialog stays open.
        if (bsCurrent == null)
          return;
        // In selection-column mode Popup ignores ResultEntity and reads the checked entities
        // instead.
        this.ResultEntity = bsCurrent;
        this.IsSuccess = true;
        this.Close();
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof (EntityPopup<T>));
      }
    }

    private void btnNone_Click(object sender, EventArgs e)
    {
      try
      {
        // IsSuccess is true so Popup treats None as a completed choice with no entity rather than
        // a cancel.
        this.ResultEntity = default (T);
        this.IsSuccess = true;
        this.IsNoneButtonPressed = true;
        this.Close();
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof (EntityPopup<T>));
      }
    }

    /// <summary>
    /// btnCancel is the form's CancelButton, so pressing Esc also ends up here.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e)
    {
      this.IsSuccess = false;
      this.Close();
    }

    private void pbConfig_Click(object sender, EventArgs e)
    {
      try
      {
        if (this.ucContent.CrudButtons == null)
          return;
        // ReadOnly follows the opposite of the CRUD panel, so showing the CRUD buttons makes rows
        // editable and turns off double-click selection.
        this.ucContent.CrudButtons.Visible = !this.ucContent.CrudButtons.Visible;
        if (this.ucContent.Dgv == null)
          return;
        this.ucContent.Dgv.ReadOnly = !this.ucContent.CrudButtons.Visible;
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof (EntityPopup<T>));
      }
    }

    private void btnCheckAll_Click(object sender, EventArgs e)
    {
      try
      {
        if (this.ucContent.Dgv == null)
          return;
        IList<T> checkedEntities = this.ucContent.GetCheckedEntities();
        // With 3 of 5 checked all five get checked; when all are checked, null is passed and every
        // check is cleared.
        bool flag = checkedEntities == null || checkedEntities.Count < this.ucContent.mainlist.Count;
        this.ucContent.SetCheckedEntities(flag ? (IEnumerable<T>) this.ucContent.mainlist : (IEnumerable<T>) null);
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof (EntityPopup<T>));
      }
    }

    /// <summary>
    /// Child controls, including the content control unless Popup removed it, are disposed by
    /// base.Dispose.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// The buttons share one table row, Cancel, check-all, config picture, None and OK in columns 0
    /// to 4; Enter triggers OK and Esc triggers Cancel through AcceptButton and CancelButton.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new CustomComponentResourceManager(typeof (EntityPopup<>), "EntityPopup");
      this.panelButtons = new KryptonPanel();
      this.tableLayoutPanel1 = new TableLayoutPanel();
      this.btnNone = new KryptonButton();
      this.btnOk = new KryptonButton();
      this.btnCancel = new KryptonButton();
      this.pbConfig = new PictureBox();
      this.btnCheckAll = new KryptonButton();
      this.panelContent = new KryptonPanel();
      ((ISupportInitialize) this.panelButtons).BeginInit();
      this.panelButtons.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      ((ISupportInitialize) this.pbConfig).BeginInit();
      ((ISupportInitialize) this.panelContent).BeginInit();
      this.SuspendLayout();
      this.panelButtons.Controls.Add((Control) this.tableLayoutPanel1);
      resources.ApplyResources((object) this.panelButtons, "panelButtons");
      this.panelButtons.Name = "panelButtons";
      this.tableLayoutPanel1.BackColor = Color.Transparent;
      resources.ApplyResources((object) this.tableLayoutPanel1, "tableLayoutPanel1");
      this.tableLayoutPanel1.Controls.Add((Control) this.btnNone, 3, 0);
      this.tableLayoutPanel1.Controls.Add((Control) this.btnOk, 4, 0);
      this.tableLayoutPanel1.Controls.Add((Control) this.pbConfig, 2, 0);
      this.tableLayoutPanel1.Controls.Add((Control) this.btnCheckAll, 1, 0);
      this.tableLayoutPanel1.Controls.Add((Control) this.btnCancel, 0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      resources.ApplyResources((object) this.btnNone, "btnNone");
      this.btnNone.Name = "btnNone";
      this.btnNone.StateCommon.Content.ShortText.Color1 = Color.DarkGreen;
      this.btnNone.StateCommon.Content.ShortText.Font = new Font("Verdana", 10f, FontStyle.Bold);
      this.btnNone.StateCommon.Content.ShortText.MultiLineH = PaletteRelativeAlign.Center;
      this.btnNone.StateCommon.Content.ShortText.Trim = PaletteTextTrim.EllipsisCharacter;
      this.btnNone.Values.Text = resources.GetString("btnNone.Values.Text");
      this.btnNone.Click += new EventHandler(this.btnNone_Click);
      resources.ApplyResources((object) this.btnOk, "btnOk");
      this.btnOk.Name = "btnOk";
      this.btnOk.StateCommon.Content.ShortText.Color1 = Color.Green;
      this.btnOk.StateCommon.Content.ShortText.Font = new Font("Verdana", 12f, FontStyle.Bold);
      this.btnOk.StateCommon.Content.ShortText.Trim = PaletteTextTrim.EllipsisCharacter;
      this.btnOk.Values.Text = resources.GetString("btnOk.Values.Text");
      this.btnOk.Click += new EventHandler(this.btnOK_Click);
      resources.ApplyResources((object) this.btnCancel, "btnCancel");
      this.btnCancel.DialogResult = DialogResult.Cancel;
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.StateCommon.Content.ShortText.Color1 = Color.Red;
      this.btnCancel.StateCommon.Content.ShortText.Font = new Font("Verdana", 12f, FontStyle.Bold);
      this.btnCancel.Values.Text = resources.GetString("btnCancel.Values.Text");
      this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
      resources.ApplyResources((object) this.pbConfig, "pbConfig");
      this.pbConfig.BackColor = Color.Transparent;
      this.pbConfig.BackgroundImage = (Image) ePOS.Properties.Resources.keyboard_config;
      this.pbConfig.Name = "pbConfig";
      this.pbConfig.TabStop = false;
      this.pbConfig.Click += new EventHandler(this.pbConfig_Click);
      resources.ApplyResources((object) this.btnCheckAll, "btnCheckAll");
      this.btnCheckAll.Name = "btnCheckAll";
      this.btnCheckAll.StateCommon.Content.ShortText.Color1 = Color.Blue;
      this.btnCheckAll.StateCommon.Content.ShortText.Font = new Font("Verdana", 9f, FontStyle.Bold);
      this.btnCheckAll.StateCommon.Content.ShortText.MultiLineH = PaletteRelativeAlign.Center;
      this.btnCheckAll.StateCommon.Content.ShortText.Trim = PaletteTextTrim.EllipsisCharacter;
      this.btnCheckAll.Values.Text = resources.GetString("kryptonButton1.Values.Text");
      this.btnCheckAll.Click += new EventHandler(this.btnCheckAll_Click);
      resources.ApplyResources((object) this.panelContent, "panelContent");
      this.panelContent.Name = "panelContent";
      this.AcceptButton = (IButtonControl) this.btnOk;
      resources.ApplyResources((object) this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = (IButtonControl) this.btnCancel;
      this.Controls.Add((Control) this.panelContent);
      this.Controls.Add((Control) this.panelButtons);
      this.MinimizeBox = false;
      this.Name = "EntityPopup";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.FormClosed += new FormClosedEventHandler(this.ContentPopup_FormClosed);
      ((ISupportInitialize) this.panelButtons).EndInit();
      this.panelButtons.ResumeLayout(false);
      this.tableLayoutPanel1.ResumeLayout(false);
      ((ISupportInitialize) this.pbConfig).EndInit();
      ((ISupportInitialize) this.panelContent).EndInit();
      this.ResumeLayout(false);
    }
  }
}
