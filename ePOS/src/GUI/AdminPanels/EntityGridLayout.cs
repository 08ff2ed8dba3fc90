using System.Drawing;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels
{
    /// <summary>
    /// The grid, binding source, crud buttons, navigation and grid menu of the admin screens that
    /// have no designer file, built in code onto the screen; it registers itself with the screen,
    /// whose EntityUserControl grid members fall back to it. The grid shows the entity properties the screen
    /// names (plus a hidden id column, which the export needs) and is edited through the screen's
    /// edit form.
    /// </summary>
    internal class EntityGridLayout
    {
        public readonly GUIs.Raw.FastKryptonDataGridView Dgv;
        public readonly BindingSource Bs = new BindingSource();
        public readonly Panel CrudButtons;
        public readonly Button AddButton;
        public readonly Button EditButton;
        public readonly Button DeleteButton;
        public readonly GUIs.Common.Admin.UpDownNavigation Navigation;
        public readonly ContextMenuStrip CmsMenu;
        public readonly ToolStripMenuItem ItemSelectAll;
        public readonly ToolStripMenuItem ItemSelectNone;
        public readonly ToolStripMenuItem ItemConfigColumns;
        public readonly ToolStripMenuItem ItemExport;

        public EntityGridLayout(UserControl host, params string[] columns)
        {
            ItemSelectAll = new ToolStripMenuItem("Select all") { Name = "itemSelectAll" };
            ItemSelectNone = new ToolStripMenuItem("Select none") { Name = "itemUnselectAll" };
            ItemConfigColumns = new ToolStripMenuItem("Columns...") { Name = "itemConfigColumns" };
            ItemExport = new ToolStripMenuItem("Print / Export...") { Name = "itemExport" };
            CmsMenu = new ContextMenuStrip() { Name = "cmsMain" };
            CmsMenu.Items.AddRange(new ToolStripItem[] { ItemSelectAll, ItemSelectNone, ItemConfigColumns, ItemExport });

            Dgv = new GUIs.Raw.FastKryptonDataGridView()
            {
                Name = "dgvMain",
                Dock = DockStyle.Fill,
                AutoGenerateColumns = false,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                ContextMenuStrip = CmsMenu,
                DataSource = Bs,
            };
            Dgv.Columns.Add(new DataGridViewTextBoxColumn() { Name = "col_id", DataPropertyName = "id", HeaderText = "Id", Visible = false });
            foreach (var col in columns)
                Dgv.Columns.Add(new DataGridViewTextBoxColumn() { Name = "col_" + col, DataPropertyName = col, HeaderText = col, ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells });
            Dgv.ReadOnly = true;

            AddButton = NewButton("btnNew", "NEW");
            EditButton = NewButton("btnEdit", "EDIT");
            DeleteButton = NewButton("btnDelete", "DELETE");
            CrudButtons = new FlowLayoutPanel() { Name = "panelButtons", Dock = DockStyle.Right, Width = 140, FlowDirection = FlowDirection.TopDown };
            CrudButtons.Controls.AddRange(new Control[] { AddButton, EditButton, DeleteButton });
            Navigation = new GUIs.Common.Admin.UpDownNavigation() { Name = "pNavigation", Dock = DockStyle.Bottom };
            Navigation.BindingSource = Bs;

            host.Controls.Add(Dgv);
            host.Controls.Add(CrudButtons);
            host.Controls.Add(Navigation);
            ((IEntityGridLayoutHost)host).GridLayout = this;
        }

        static Button NewButton(string name, string text)
        {
            return new Button() { Name = name, Text = text, Size = new Size(128, 56), Font = new Font("Verdana", 10F, FontStyle.Bold) };
        }
    }

    /// <summary>
    /// A screen an EntityGridLayout registers itself with.
    /// </summary>
    internal interface IEntityGridLayoutHost
    {
        EntityGridLayout GridLayout { get; set; }
    }

    internal partial class EntityUserControl<T> : IEntityGridLayoutHost
    {
        /// <summary>
        /// The grid built in code by EntityGridLayout, if the screen has one; the grid members fall back to it.
        /// </summary>
        public EntityGridLayout GridLayout { get; set; }
    }
}
