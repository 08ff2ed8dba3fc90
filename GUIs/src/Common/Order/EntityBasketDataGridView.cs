namespace GUIs.Common.Order
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Linq;
  using System.Windows.Forms;

  using StandardPure;

  using StandardUtilities;

  /// <summary>
  /// The row side of the basket grid: filling rows from a list of entities and keeping the
  /// highlighted entities (CurrentEnts) coloured.
  /// </summary>
  public partial class EntityBasketDataGridView<TEntity>
  {
    #region Public Methods and Operators

    /// <summary>
    /// Highlights every selectable row.
    /// </summary>
    public void HighlightAll()
    {
      try
      {
        this.CurrentEnts.RaiseListChangedEvents = false;
        this.CurrentEnts.Clear();
        foreach (DataGridViewRow row in this.Rows)
        {
          if (row.Tag is TEntity ent && this.IsSelectableEntity(ent))
          {
            this.CurrentEnts.Add(ent);
          }
        }
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(EntityBasketDataGridView<TEntity>), false);
      }
      finally
      {
        this.CurrentEnts.RaiseListChangedEvents = true;
        this.CurrentEnts.ResetBindings();
        this.SetRowsBgColor();
      }
    }

    /// <summary>
    /// Clears the highlight and highlights only the first selectable row.
    /// </summary>
    public void SelectFirstRow()
    {
      this.HighlightNone();
      foreach (DataGridViewRow row in this.Rows)
      {
        if (row.Tag is TEntity ent && this.IsSelectableEntity(ent))
        {
          this.SelectRowByObject(ent);
          this.SetRowBgColor(row);
          return;
        }
      }
    }

    /// <summary>
    /// Back colour of a row: HighlightColor when its entity is highlighted, else the stripe of
    /// its index (EvenColor, OddColor).
    /// </summary>
    public void SetRowBgColor(DataGridViewRow row)
    {
      var color = row.Tag is TEntity ent && this.CurrentEnts.Contains(ent)
                    ? HighlightColor
                    : (row.Index % 2 == 0 ? EvenColor : OddColor);
      row.DefaultCellStyle.BackColor = color;
      row.DefaultCellStyle.SelectionBackColor = color;
      // The selected row keeps its colours, so only the highlight marks rows.
      var foreColor = !row.DefaultCellStyle.ForeColor.IsEmpty ? row.DefaultCellStyle.ForeColor
                        : (!this.DefaultCellStyle.ForeColor.IsEmpty ? this.DefaultCellStyle.ForeColor : SystemColors.ControlText);
      row.DefaultCellStyle.SelectionForeColor = foreColor;
    }

    #endregion

    #region Methods

    /// <summary>
    /// A tap on a row toggles its entity in the highlight; rows of entities that cannot be
    /// selected are left alone.
    /// </summary>
    protected void HandleOnCellClick()
    {
      try
      {
        var row = this.CurrentRow;
        if (row == null || !(row.Tag is TEntity ent) || !this.IsSelectableEntity(ent))
        {
          return;
        }

        if (this.CurrentEnts.Contains(ent))
        {
          this.CurrentEnts.Remove(ent);
        }
        else
        {
          this.CurrentEnts.Add(ent);
        }

        this.SetRowBgColor(row);
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(EntityBasketDataGridView<TEntity>), false);
      }
    }

    /// <summary>
    /// Shows the entities, one row each, in the given order, with the owner object (e.g. the
    /// receipt) in Tag. Rows are rebuilt when forceClearRows; otherwise existing rows are reused
    /// and their cells refilled only when the list or an entity changed since the last reload.
    /// Highlighted entities no longer listed drop out of the highlight, and selectObject, when
    /// listed and selectable, is highlighted and made current.
    /// </summary>
    protected bool ReloadBasket(object owner, IList<TEntity> ents, TEntity selectObject, bool forceClearRows)
    {
      try
      {
        this.Tag = owner;
        ents = ents ?? new List<TEntity>();
        var lastModified = ents.Count == 0 ? DateTime.MinValue : ents.Max(this.GetEntityModified);
        bool unchanged = !forceClearRows && this.Rows.Count == ents.Count && lastModified == this.LastModified
                         && ents.Select((e, i) => this.Rows[i].Tag == e).All(same => same);
        this.LastModified = lastModified;

        if (forceClearRows)
        {
          this.Rows.Clear();
        }

        if (!unchanged)
        {
          for (int i = 0; i < ents.Count; i++)
          {
            DataGridViewRow row;
            if (i < this.Rows.Count)
            {
              row = this.Rows[i];
            }
            else
            {
              row = this.Rows[this.Rows.Add()];
            }

            row.Tag = ents[i];
            if (this.UpdateRowFields != null)
            {
              this.UpdateRowFields(this, row, ents[i]);
            }
          }

          while (this.Rows.Count > ents.Count)
          {
            this.Rows.RemoveAt(this.Rows.Count - 1);
          }
        }

        this.CurrentEnts.RaiseListChangedEvents = false;
        foreach (var ent in this.CurrentEnts.Where(e => !ents.Contains(e)).ToList())
        {
          this.CurrentEnts.Remove(ent);
        }

        this.CurrentEnts.RaiseListChangedEvents = true;
        this.CurrentEnts.ResetBindings();
        this.SelectRowByObject(selectObject);
        this.SetRowsBgColor();
        return true;
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(EntityBasketDataGridView<TEntity>), false);
        return false;
      }
    }

    private void SetRowsBgColor()
    {
      foreach (DataGridViewRow row in this.Rows)
      {
        this.SetRowBgColor(row);
      }
    }

    #endregion
  }
}
