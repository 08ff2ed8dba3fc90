using ePOS.GUI.Controls.Menu;
using GUIs;
using GUIs.Common.All;
using Krypton.Toolkit;
using StandardDataDb.Entities;
using StandardPure;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.ButtonsMgmtUC
{
    /// <summary>
    /// Plain edit form of a menu: a property grid over the menu that MenusUC hands to Reload,
    /// stored on SAVE through the screen's ApplyEditForm (the entity's own Save/Update and its
    /// validation). The form can be reloaded and shown again; IsSuccess and MenuEnt tell the
    /// caller the outcome of the last showing. Beside the grid the menu's buttons stand in a MenuTab
    /// in edit mode, where a double-click on a cell opens its button in MenuItemForm; the bar above
    /// it adds, edits and deletes the menu's categories (one tab each).
    /// </summary>
    internal class MenuForm : Forms.DialogForm
    {
        public bool IsSuccess;
        public Menus MenuEnt;
        GlobalUserControl.FormMode Mode;
        EntityUserControl<Menus> Uc;
        readonly PropertyGrid pgMenu;
        readonly MenuTab menuTab;
        KryptonPanel lastClickedCell;
        DateTime lastClickedAt;

        public MenuForm() : base(Menus.ClassName, new Size(1240, 720))
        {
            pgMenu = new PropertyGrid() { Name = "pgMenu", Dock = DockStyle.Left, Width = 400, ToolbarVisible = false };
            menuTab = new MenuTab() { Name = "menuTab", Dock = DockStyle.Fill, EditMode = true };
            menuTab.CellClicked += MenuTab_CellClicked;
            menuTab.CellDoubleClicked += MenuTab_CellDoubleClicked;
            var catBar = new FlowLayoutPanel() { Name = "catBar", Dock = DockStyle.Top, Height = 56 };
            catBar.Controls.Add(NewButton("btnNewCategory", "New Category", btnNewCategory_Click));
            catBar.Controls.Add(NewButton("btnEditCategory", "Edit Category", btnEditCategory_Click));
            catBar.Controls.Add(NewButton("btnDeleteCategory", "Delete Category", btnDeleteCategory_Click));
            AcceptButton = AddOkCancel("&SAVE", (s, e) => Save(), menuTab, catBar, pgMenu);
        }

        internal static Button NewButton(string name, string text, EventHandler click)
        {
            var btn = new Button() { Name = name, Text = text, Size = new Size(160, 48) };
            btn.Click += click;
            return btn;
        }

        public void Reload(GlobalUserControl.FormMode mode, Menus ent, EntityUserControl<Menus> uc)
        {
            Mode = mode;
            Uc = uc;
            MenuEnt = ent;
            IsSuccess = false;
            Text = uc != null ? uc.GetFormTitle(mode, Menus.ClassName, ent.isactive) : mode + " " + Menus.ClassName;
            pgMenu.SelectedObject = ent;
            // The tab shows the stored menu with its categories and buttons (none for a new one).
            menuTab.FixedMenu = ent.id == Guid.Empty ? null : ent.ReGet(null, "*");
            menuTab.Reload(menuTab.FixedMenu);
        }

        /// <summary>
        /// A button fills its cell and keeps double-clicks to itself (its clicks come as
        /// CellClicked), so two clicks on a cell with a button within the double-click time are
        /// its double-click.
        /// </summary>
        void MenuTab_CellClicked(object sender, EventArgs e)
        {
            var cell = (KryptonPanel)sender;
            var twice = cell.HasChildren && cell == lastClickedCell && (DateTime.Now - lastClickedAt).TotalMilliseconds <= SystemInformation.DoubleClickTime;
            lastClickedCell = twice ? null : cell;
            lastClickedAt = DateTime.Now;
            if (twice)
                MenuTab_CellDoubleClicked(sender, e);
        }

        /// <summary>
        /// A cell holding a button opens it in EDIT mode, an empty cell a NEW button at that cell
        /// (category, page, column, row); on OK the button is stored and put into the cell.
        /// </summary>
        void MenuTab_CellDoubleClicked(object sender, EventArgs e)
        {
            try
            {
                var cell = (KryptonPanel)sender;
                var step = menuTab.CurrentMenuStep;
                var menuCat = (MenuCategories)step.Tag;
                var pos = ((TableLayoutPanel)cell.Parent).GetPositionFromControl(cell);
                var item = cell.Controls.OfType<FunctionButton>().FirstOrDefault()?.Tag as MenuItems;
                var frm = new MenuItemForm(item != null ? GlobalUserControl.FormMode.EDIT : GlobalUserControl.FormMode.NEW, menuTab,
                    item ?? new MenuItems() { menucat = menuCat, page = step.CurrentPageIndex, posx = pos.Column, posy = pos.Row });
                GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
                if (!frm.IsSuccess)
                    return;
                var rr = frm.MenuItem.SaveOrUpdate();
                if (rr.IsNotOk())
                {
                    MessageBox.Show("Error: cannot save '" + frm.MenuItem.DisplayName + "'\n\n" + rr.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (item == null && menuCat.menuitems.IsInit())
                    menuCat.menuitems.Add(frm.MenuItem);
                menuTab.AddUpdateItem(menuCat, frm.MenuItem);
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        /// <summary>
        /// A new category at the end of the menu, stored at once as the buttons are; a menu not yet
        /// stored is stored first and the form goes on editing it (IsSuccess tells the caller it
        /// was stored).
        /// </summary>
        void btnNewCategory_Click(object sender, EventArgs e)
        {
            try
            {
                if (MenuEnt.id == Guid.Empty)
                {
                    if (!Store())
                        return;
                    Reload(GlobalUserControl.FormMode.EDIT, MenuEnt.ReGet(null), Uc);
                    IsSuccess = true;
                }
                var menu = menuTab.FixedMenu;
                var menuCat = new MenuCategories() { menu = menu, displayweight = menu.menucats.Select(c => c.displayweight).DefaultIfEmpty(-1).Max() + 1 };
                if (!EditCategory(menuCat))
                    return;
                menu.menucats.Add(menuCat);
                menuTab.AddPage(menuCat);
                menuTab.tabControl.SelectedPage = menuTab.tabControl.Pages.Last();
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        /// <summary>
        /// The selected tab's category, edited and stored; its page is drawn again in its place.
        /// </summary>
        void btnEditCategory_Click(object sender, EventArgs e)
        {
            try
            {
                if (menuTab.tabControl.SelectedPage?.Tag is MenuCategories menuCat && EditCategory(menuCat))
                {
                    menuTab.ReloadPage(menuCat);
                    menuTab.SortCategoriesByDw();
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        /// <summary>
        /// The selected tab's category is deleted with its buttons, once confirmed.
        /// </summary>
        void btnDeleteCategory_Click(object sender, EventArgs e)
        {
            try
            {
                if (!(menuTab.tabControl.SelectedPage?.Tag is MenuCategories menuCat)
                    || MessageBox.Show("Delete category '" + menuCat.name + "' and its buttons?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                var rr = menuCat.Delete();
                if (rr.IsNotOk())
                {
                    MessageBox.Show("Error: cannot delete '" + menuCat.name + "'\n\n" + rr.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                menuTab.FixedMenu.menucats.Remove(menuCat);
                menuTab.RemoveCurrentPage();
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        /// <summary>
        /// Shows the category in the plain edit form, which stores it; false when cancelled or refused.
        /// </summary>
        bool EditCategory(MenuCategories menuCat)
        {
            var mode = menuCat.id == Guid.Empty ? GlobalUserControl.FormMode.NEW : GlobalUserControl.FormMode.EDIT;
            return GUIsHelper.ShowDialogFormMainAndDispose(new EntityEditForm<MenuCategories>(mode, menuCat, null), this) == DialogResult.OK;
        }

        /// <summary>
        /// Stores the menu; a refusal (its message is shown by ApplyEditForm) leaves the form open.
        /// </summary>
        public bool Save()
        {
            try
            {
                if (Store())
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
            return IsSuccess;
        }

        bool Store() => IsSuccess = Uc != null ? Uc.ApplyEditForm(null, Mode, MenuEnt)
            : (Mode.IsFormModeEdit() ? MenuEnt.Update() : MenuEnt.Save()).IsOk();
    }
}
