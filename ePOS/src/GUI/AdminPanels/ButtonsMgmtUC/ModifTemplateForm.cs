using ePOS.GUI.AdminPanels.ArticlesMgmtUC;
using GUIs;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.ButtonsMgmtUC
{
    /// <summary>
    /// Plain edit form of a modifier template (EntityEditForm: property grid, SAVE through
    /// ModifTemplatesUC.ApplyEditForm and the entity's validation). Beside the grid a tree shows
    /// its categories, their items and each item's actions; the bar above it adds, edits and
    /// deletes them in the plain entity edit form, each stored at once (a new item takes the
    /// article picked for it, a new item action the modifier action picked). A template not yet
    /// stored (NEW, DUPLICATE) is stored first and updated from then on. ModifTemplate is the
    /// template edited and, once stored, the stored one read again with its categories, items and
    /// actions, as the screen's list holds them and Duplicate copies them.
    /// </summary>
    internal class ModifTemplateForm : EntityEditForm<ModifTemplates>
    {
        readonly EntityUserControl<ModifTemplates> Uc;
        readonly TreeView tvCats = new TreeView { Name = "tvCats", Dock = DockStyle.Fill, HideSelection = false };
        ModifTemplates tree;

        public ModifTemplates ModifTemplate { get; private set; }

        // A duplicate copies the template as stored, with its categories, items and actions.
        public ModifTemplateForm(GlobalUserControl.FormMode mode, ModifTemplates ent, EntityUserControl<ModifTemplates> uc)
            : base(mode, mode.IsFormModeDuplicate() ? ent?.ReGet(null, "*") ?? ent : ent, uc)
        {
            Uc = uc;
            ModifTemplate = Entity;
            ClientSize = new Size(1240, 720);
            var grid = Controls["pgEntity"];
            grid.Dock = DockStyle.Left;
            grid.Width = 400;
            var bar = new FlowLayoutPanel { Name = "catBar", Dock = DockStyle.Top, Height = 56 };
            bar.Controls.Add(MenuForm.NewButton("btnNewCategory", "New Category", (s, e) => Run(NewCategory)));
            bar.Controls.Add(MenuForm.NewButton("btnNewItem", "New Item", (s, e) => Run(NewItem)));
            bar.Controls.Add(MenuForm.NewButton("btnNewAction", "New Action", (s, e) => Run(NewAction)));
            bar.Controls.Add(MenuForm.NewButton("btnEdit", "Edit", (s, e) => Run(EditSelected)));
            bar.Controls.Add(MenuForm.NewButton("btnDelete", "Delete", (s, e) => Run(DeleteSelected)));
            Controls.Add(bar);
            bar.BringToFront();
            Controls.Add(tvCats);
            tvCats.BringToFront();
            ReloadTree();
        }

        /// <summary>
        /// A button's job, on the stored template; the tree is read again after it, and the
        /// caller told the template was stored.
        /// </summary>
        void Run(Action job)
        {
            try
            {
                if (Entity.id == Guid.Empty && !Store())
                    return;
                job();
                ReloadTree();
                ModifTemplate = tree;
                IsSuccess = true;
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        bool Store()
        {
            if (!Uc.ApplyEditForm(null, Mode, Entity))
                return false;
            ReloadTree();
            return true;
        }

        /// <summary>
        /// Once a button has stored the template it is updated; the caller gets it as read again.
        /// </summary>
        public override bool Save()
        {
            if (!Mode.IsFormModeEdit() && Entity.id != Guid.Empty)
            {
                if (!(IsSuccess = Uc.ApplyEditForm(null, GlobalUserControl.FormMode.EDIT, Entity)))
                    return false;
                DialogResult = DialogResult.OK;
                Close();
            }
            else if (!base.Save())
                return false;
            ModifTemplate = Entity.ReGet(null, "*") ?? Entity;
            return true;
        }

        void ReloadTree()
        {
            var selectedId = (tvCats.SelectedNode?.Tag as RawBaseEntity)?.id;
            tree = Entity.id == Guid.Empty ? Entity : Entity.ReGet(null, "*");
            tvCats.Nodes.Clear();
            var nodes = new List<TreeNode>();
            TreeNode Add(TreeNodeCollection parent, RawBaseEntity ent, string text)
            {
                var node = parent.Add(text);
                node.Tag = ent;
                nodes.Add(node);
                return node;
            }
            foreach (var cat in tree.modifcats.OrderBy(c => c.displayweight))
            {
                var catNode = Add(tvCats.Nodes, cat, cat.name + " (select " + cat.minselected + " to " + cat.maxselected + ")");
                foreach (var item in cat.modifitems.OrderBy(i => i.posy).ThenBy(i => i.posx))
                {
                    var itemNode = Add(catNode.Nodes, item, item.DisplayName);
                    foreach (var act in item.modifitemacts.OrderBy(a => a.ModifActionOrBaseAction.displayweight))
                        Add(itemNode.Nodes, act, act.DisplayName + " x" + act.Quantity + (act.isaddcost ? " +" + act.brutto : ""));
                }
            }
            tvCats.ExpandAll();
            tvCats.SelectedNode = nodes.FirstOrDefault(n => ((RawBaseEntity)n.Tag).id == selectedId);
        }

        /// <summary>The selected node's entity of the type, or the one it belongs to.</summary>
        T Selected<T>() where T : class
        {
            for (var node = tvCats.SelectedNode; node != null; node = node.Parent)
                if (node.Tag is T ent)
                    return ent;
            return null;
        }

        /// <summary>Shows the entity in the plain edit form, which stores it.</summary>
        void Edit<T>(T ent) where T : BaseEntity<T>
        {
            var mode = ent.id == Guid.Empty ? GlobalUserControl.FormMode.NEW : GlobalUserControl.FormMode.EDIT;
            GUIsHelper.ShowDialogFormMainAndDispose(new EntityEditForm<T>(mode, ent, null), this);
        }

        void NewCategory()
        {
            Edit(new ModifCategories() { modiftemplate = tree, displayweight = tree.modifcats.Select(c => c.displayweight).DefaultIfEmpty(-1).Max() + 1 });
        }

        /// <summary>
        /// An item of the selected category, at its next cell: the article is picked first (NONE
        /// for an item of its own name); it starts with its plain action (no modifier action).
        /// </summary>
        void NewItem()
        {
            var cat = Selected<ModifCategories>();
            if (cat == null || !(EntityPopup<Articles>.Popup(null, new ArticlesUC(), null, false, false, true, false, true, false, true) is RR picked) || RRHelper.IsNotOk(picked))
                return;
            var article = RRHelper.GetTag(picked) as Articles;
            var cell = cat.modifitems.Count;
            var columns = Math.Max(1, cat.columns);
            Edit(new ModifItems(true) { modifcat = cat, article = article, name = article?.name, posx = cell % columns, posy = cell / columns });
        }

        /// <summary>An action of the selected item: the modifier action is picked first (NONE for the plain item).</summary>
        void NewAction()
        {
            var item = Selected<ModifItems>();
            if (item == null || !(EntityPopup<ModifActions>.Popup(null, new ModifActionsUC(), null, false, false, true, false, true, false, true) is RR picked) || RRHelper.IsNotOk(picked))
                return;
            Edit(new ModifItemActs() { modifitem = item, modifaction = RRHelper.GetTag(picked) as ModifActions });
        }

        void EditSelected()
        {
            switch (tvCats.SelectedNode?.Tag)
            {
                case ModifCategories cat: Edit(cat); break;
                case ModifItems item: Edit(item); break;
                case ModifItemActs act: Edit(act); break;
            }
        }

        /// <summary>The selected category (with its items), item (with its actions) or action is deleted, once confirmed.</summary>
        void DeleteSelected()
        {
            var node = tvCats.SelectedNode;
            if (node == null || MessageBox.Show("Delete '" + node.Text + "'" + (node.Nodes.Count > 0 ? " and what is under it?" : "?"), "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            var rr = node.Tag is ModifCategories cat ? cat.Delete() : node.Tag is ModifItems item ? item.Delete() : ((ModifItemActs)node.Tag).Delete();
            if (rr.IsNotOk())
                MessageBox.Show("Error: cannot delete '" + node.Text + "'\n\n" + rr.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
