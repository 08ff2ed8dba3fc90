/*
 * A read-only, full-row-select Krypton grid that lists entities of one type, each row's Tag
 * holding its entity. CurrentEnts is the shared list of highlighted entities: SelectRowByObject
 * adds to it and moves the current cell to the matching row, and HighlightNone empties it and
 * resets every row's background. The Move methods scroll or jump within the rows and trace any
 * exception instead of rethrowing it. Derived classes tune behaviour by overriding the virtual
 * hooks for the modification time, selectability and how duplicates in CurrentEnts are detected.
 */
namespace GUIs.Common.Order
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Linq;
  using System.Windows.Forms;

  using GUIs.Manager;

  using Krypton.Toolkit;

  using StandardDataDb.Entities;

  using StandardPure;

  using StandardUtilities;

  public partial class
    EntityBasketDataGridView<TEntity> : KryptonDataGridView
    where TEntity : BaseEntity<TEntity>
  {
    #region Fields

    private static readonly Color EvenColor = Color.White;
    private static readonly Color OddColor = Color.WhiteSmoke;
    private static readonly Color HighlightColor = Color.Yellow;
    /// <summary>
    /// Taken from GuiVars.CurrentMainPanel in the constructor; it stays null in designer mode or
    /// when no main panel exists, so users must check for null.
    /// </summary>
    protected MainUserControl OwnerMainPanel;

    /// <summary>
    /// Entities currently highlighted in the grid; SelectRowByObject appends to it and
    /// HighlightNone clears it.
    /// </summary>
    public BindingList<TEntity> CurrentEnts;

    public UpdateRowCells UpdateRowFields;

    private DateTime LastModified = DateTime.MinValue;

    #endregion

    #region Constructors and Destructors

    public EntityBasketDataGridView()
    {
      // Starts as an empty list, so CurrentEnts is not null when the methods below first run.
      this.CurrentEnts = new BindingList<TEntity>();
      this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      this.ReadOnly = true;
      if (!GUIsHelper.IsDesignerMode && GuiVars.CurrentMainPanel != null)
      {
        this.OwnerMainPanel = GuiVars.CurrentMainPanel;
      }
    }

    #endregion

    #region Delegates

    /// <summary>
    /// Hook signature for filling a row's cells from an entity: it receives the grid, the row and
    /// the entity, and returns a row.
    /// </summary>
    public delegate DataGridViewRow UpdateRowCells(KryptonDataGridView dgv, DataGridViewRow row, TEntity ent);

    #endregion

    #region Properties

    /// <summary>
    /// The default reads the entity's modified field; override when another timestamp applies.
    /// </summary>
    protected virtual DateTime GetEntityModified(TEntity ent)
    {
      return ent.modified;
    }

    /// <summary>
    /// if the referenced document has another instance, than the Search finds the other document
    /// </summary>
    protected virtual bool IsSearchEntityByReference => true;

    /// <summary>
    /// SelectRowByObject ignores any entity for which this returns false; the default accepts every
    /// entity.
    /// </summary>
    protected virtual bool IsSelectableEntity(TEntity ent)
    {
      return true;
    }

    #endregion

    #region Public Methods and Operators

    public void MoveUp()
    {
      try
      {
        // Scrolls the view by one row without changing the current cell; when the top row is
        // already shown (index 0) it does nothing.
        int selectedrowindex = this.FirstDisplayedScrollingRowIndex;
        if (selectedrowindex > 0)
        {
          this.FirstDisplayedScrollingRowIndex = selectedrowindex - 1;
        }
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(EntityBasketDataGridView<TEntity>), false);
      }
    }

    public void MoveUpEnd()
    {
      try
      {
        if (this.Rows.Count > 0)
        {
          // Unlike MoveUp, this moves the current cell, and with it the selection, to the first
          // column of the first row.
          this.CurrentCell = this.Rows[0].Cells[0];
        }
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(EntityBasketDataGridView<TEntity>), false);
      }
    }

    public void MoveDown()
    {
      try
      {
        int selectedrowindex = this.FirstDisplayedScrollingRowIndex;
        // Stops once the first displayed row is the last row; for example, with 5 rows, index 4 is
        // not moved further.
        if (selectedrowindex < this.Rows.Count - 1)
        {
          this.FirstDisplayedScrollingRowIndex = selectedrowindex + 1;
        }
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(EntityBasketDataGridView<TEntity>), false);
      }
    }

    public void MoveDownEnd()
    {
      try
      {
        if (this.Rows.Count > 0)
        {
          this.CurrentCell = this.Rows[this.Rows.Count - 1].Cells[0];
        }
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(EntityBasketDataGridView<TEntity>), false);
      }
    }

    public void HighlightNone()
    {
      // The old notification state is restored only if it was on; if the caller had already
      // suspended events, they stay suspended and no reset is raised.
      bool restoreRaiseEvents = true;
      try
      {
        restoreRaiseEvents = this.CurrentEnts.RaiseListChangedEvents;
        // Suspended so that clearing raises no per-item notifications; ResetBindings in the
        // finally block sends a single reset instead.
        this.CurrentEnts.RaiseListChangedEvents = false;
        this.CurrentEnts.Clear();
        foreach (DataGridViewRow row in this.Rows)
        {
          // Each row's background is reset through SetRowBgColor once the list is empty.
          this.SetRowBgColor(row);
        }
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(EntityBasketDataGridView<TEntity>), false);
      }
      finally
      {
        if (restoreRaiseEvents)
        {
          this.CurrentEnts.RaiseListChangedEvents = true;
          this.CurrentEnts.ResetBindings();
        }
      }
    }

    #endregion

    #region Methods

    protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
    {
      // The click is handled before the base call, which raises the CellDoubleClick event, so
      // handling finishes before subscribers are notified.
      this.HandleOnCellClick();
      base.OnCellDoubleClick(e);
    }

    protected override void OnCellClick(DataGridViewCellEventArgs e)
    {
      // Same order as the double-click: handling first, then the base call that raises CellClick.
      this.HandleOnCellClick();
      base.OnCellClick(e);
    }

    /// <summary>
    /// Looks for the selected object in the datagridview and make teh row selected
    /// </summary>
    /// <param name="selectObject">selected object to look for in the datagridview</param>
    private void SelectRowByObject(TEntity selectObject)
    {
      try
      {
        // Null or non-selectable entities leave both the list and the current cell unchanged.
        if (selectObject == null || !this.IsSelectableEntity(selectObject))
        {
          return;
        }

        for (int i = 0; i < this.Rows.Count; i++)
        {
          DataGridViewRow row = this.Rows[i];
          // Rows are matched by reference to the object in Tag, and only the first match is used.
          if (row.Tag == selectObject)
          {
            // Duplicate check: by Contains when IsSearchEntityByReference is true, otherwise by
            // id, so a different instance with the same id is not added twice.
            if (this.IsSearchEntityByReference ? !this.CurrentEnts.Contains(selectObject) : !this.CurrentEnts.Any(e => e.id == selectObject.id))
            {
              this.CurrentEnts.Add(selectObject);
            }

            // Moving the current cell to the first column selects the whole row because of
            // FullRowSelect.
            this.CurrentCell = row.Cells[0];
            break;
          }
        }
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(EntityBasketDataGridView<TEntity>), false);
      }
    }

    #endregion
  }
}
