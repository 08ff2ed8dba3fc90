using StandardDataDb.Entities;
using StandardPure;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.ButtonsMgmtUC
{
    /// <summary>
    /// Plain edit form of a menu: a property grid over the menu that MenusUC hands to Reload,
    /// stored on SAVE through the screen's ApplyEditForm (the entity's own Save/Update and its
    /// validation). The form can be reloaded and shown again; IsSuccess and MenuEnt tell the
    /// caller the outcome of the last showing.
    /// </summary>
    internal class MenuForm : Form
    {
        public bool IsSuccess;
        public Menus MenuEnt;
        GlobalUserControl.FormMode Mode;
        EntityUserControl<Menus> Uc;
        readonly PropertyGrid pgMenu;

        public MenuForm()
        {
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(640, 720);

            pgMenu = new PropertyGrid() { Name = "pgMenu", Dock = DockStyle.Fill, ToolbarVisible = false };
            var panelButtons = new Panel() { Dock = DockStyle.Bottom, Height = 64 };
            var btnOk = new Button() { Name = "btnOk", Text = "&SAVE", Dock = DockStyle.Right, Width = 160 };
            var btnCancel = new Button() { Name = "btnCancel", Text = "&CANCEL", Dock = DockStyle.Left, Width = 160, DialogResult = DialogResult.Cancel };
            btnOk.Click += (s, e) => Save();
            panelButtons.Controls.Add(btnOk);
            panelButtons.Controls.Add(btnCancel);
            Controls.Add(pgMenu);
            Controls.Add(panelButtons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        public void Reload(GlobalUserControl.FormMode mode, Menus ent, EntityUserControl<Menus> uc)
        {
            Mode = mode;
            Uc = uc;
            MenuEnt = ent;
            IsSuccess = false;
            Text = uc != null ? uc.GetFormTitle(mode, Menus.ClassName, ent.isactive) : mode + " " + Menus.ClassName;
            pgMenu.SelectedObject = ent;
        }

        /// <summary>
        /// Stores the menu; a refusal (its message is shown by ApplyEditForm) leaves the form open.
        /// </summary>
        public bool Save()
        {
            try
            {
                IsSuccess = Uc != null ? Uc.ApplyEditForm(null, Mode, MenuEnt)
                    : (Mode.IsFormModeEdit() ? MenuEnt.Update() : MenuEnt.Save()).IsOk();
                if (IsSuccess)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
            return IsSuccess;
        }
    }
}
