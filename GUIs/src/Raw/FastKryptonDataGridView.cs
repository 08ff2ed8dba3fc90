/*
 * Extends the Krypton grid with a grid-wide read-only switch that works column by column, and with
 * an optional checkbox selection column. The ReadOnly setter locks every column except the
 * selection column. When cleared, it restores columns from a snapshot of the columns that were
 * read-only when the setter was first used. EnableSelectionColumn inserts a frozen checkbox column
 * at index 0, bound to IsGuiSelected, and attaches a mouse-up handler that commits the checkbox
 * edit straight away; disabling removes both.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Krypton.Toolkit;
using StandardPure;

namespace GUIs.Raw
{
    public class FastKryptonDataGridView : KryptonDataGridView
    {
        /// <summary>
        /// Column name used to find, add and remove the selection column; the ReadOnly setter skips
        /// the column with this name when locking.
        /// </summary>
        public static String IsGuiSelectedColumnName = "col_IsGuiSelected";
        /// <summary>
        /// Columns that were read-only when ReadOnly was first set; filled once and never rebuilt,
        /// so columns added or changed afterwards are not recorded.
        /// </summary>
        IList<DataGridViewColumn> ReadonlyColumnList = null;
        //-----------------------------------------------------------------------------------
        bool _Readonly = false;
        /// <summary>
        /// Hides the base property: the getter returns only the stored flag, base.ReadOnly is left
        /// as it is, and the setter works through each column's own ReadOnly.
        /// </summary>
        public new bool ReadOnly
        {
            get { return _Readonly; }
            set
            {
                try
                {
                    if (ReadonlyColumnList == null)
                    {
                        ReadonlyColumnList = new List<DataGridViewColumn>();
                        foreach (DataGridViewColumn col in Columns)
                        {
                            if (col.ReadOnly)
                            {
                                ReadonlyColumnList.Add(col);
                            }
                        }
                    }

                    _Readonly = value;
                    // Locking leaves the selection column editable, so rows can still be ticked
                    // while everything else is read-only.
                    if (value)
                    {
                        foreach (DataGridViewColumn col in Columns)
                        {
                            if (col.Name != IsGuiSelectedColumnName)
                            {
                                col.ReadOnly = true;
                            }
                        }
                    }
                    else
                    {
                        // Unlocking sets each column back to its snapshot state, but when
                        // base.ReadOnly is true only snapshot columns are touched. Example: column
                        // A read-only at first, B not; after true then false with base.ReadOnly
                        // false, A is read-only and B editable; with base.ReadOnly true, A is set
                        // read-only again and B stays read-only from the locking pass.
                        foreach (DataGridViewColumn col in Columns)
                        {
                            if (ReadonlyColumnList.Contains(col) || !base.ReadOnly)
                            {
                                col.ReadOnly = ReadonlyColumnList.Contains(col);
                            }
                        }
                    }

                }
                catch (Exception X)
                {
                    // Errors are logged through TraceHelper.Ex instead of reaching the caller.
                    TraceHelper.Ex(X,typeof(FastKryptonDataGridView));
                }
            }
        }
        //-----------------------------------------------------------------------------------
        public FastKryptonDataGridView()
        {
        }
        //-----------------------------------------------------------------------------------
        /// <summary>
        /// Gets or sets a value whether selection column should be visible.
        /// </summary>
        public virtual bool EnableSelectionColumn
        {
            // Presence is checked by column name, not by position.
            get { return Columns.Contains(IsGuiSelectedColumnName); }
            set
            {
                //If you want to do a third state then DataGridViewCheckBoxCell.Value will be byte
                //and you have to set DataGridViewCheckBoxColumn.ThreeState
                if (value)
                {
                    // Returning early when the column exists keeps a second column and a second
                    // CellMouseUp subscription from being added.
                    if (Columns.Contains(IsGuiSelectedColumnName)) return;

                    // Two-state checkbox column bound to the data item's IsGuiSelected property;
                    // Frozen keeps it in view during horizontal scrolling.
                    var chboxCol = new DataGridViewColumn(new DataGridViewCheckBoxCell(false))
                    {
                        Frozen = true,
                        SortMode = DataGridViewColumnSortMode.Automatic,
                        Width = 80,
                        Name = IsGuiSelectedColumnName,
                        HeaderText = "Selected",
                        DataPropertyName = "IsGuiSelected",
                        DefaultCellStyle = new DataGridViewCellStyle() { Alignment = DataGridViewContentAlignment.MiddleCenter }
                    };
                    chboxCol.HeaderCell.Style = new DataGridViewCellStyle()
                    {
                        Alignment = DataGridViewContentAlignment.MiddleCenter,
                        Font = new Font("Verdana", 9, FontStyle.Bold)
                    };

                    // Index 0 is the position that dgv_CellMouseUp and IsGuiSelectedColumnIndex
                    // assume.
                    Columns.Insert(0, chboxCol);
                    CellMouseUp += dgv_CellMouseUp;
                }
                else
                {
                    if (!Columns.Contains(IsGuiSelectedColumnName)) return;

                    Columns.Remove(IsGuiSelectedColumnName);
                    CellMouseUp -= dgv_CellMouseUp;
                }
            }
        }

        /// <summary>
        /// Reacts to mouse-up on column 0 in data rows only; RowIndex -1 is the header row, so
        /// header clicks, which can sort by this column, are ignored.
        /// </summary>
        private void dgv_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == 0 && e.RowIndex > -1)
            {
                //commit the value immediately to the BindingList<> that is likely behind the DatagridView DataSource
                //or else the checkbox must be clicked twice before the value is refected in the BindingList<>
                //that can be bound to the selected value by another control.
                if (Rows[e.RowIndex].Cells[e.ColumnIndex].IsInEditMode)
                {
                    EndEdit();
                }
            }
        }

        /// <summary>
        /// Matches the Columns.Insert(0, ...) position of the selection column.
        /// </summary>
        public const int IsGuiSelectedColumnIndex = 0;

    }

}
