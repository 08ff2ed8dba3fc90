using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GUIs.Common.All;
using Krypton.Toolkit;
using StandardDataDb.Entities;
using StandardDataDb.Provider;

namespace ePOS.GUI.Controls.Menu
{
	/// <summary>
	/// One menu category's buttons on a MenuTab page: a grid of columns x rows cells per page,
	/// each menu item in its cell (page, posx, posy), with previous/next when the category has
	/// more than one page. A tap on a button goes to the owner: a link item to
	/// stepCtrl_MenuCategoryLinkClicked, any other to ButtonClicked; in edit mode the cells report
	/// CellClicked/CellDoubleClicked and can be multi-selected.
	/// </summary>
	internal class MenuStep : UserControl
	{
		private readonly MenuTab owner;
		private readonly MenuCategories menuCat;
		private readonly List<TableLayoutPanel> pageTables = new List<TableLayoutPanel>();
		private readonly Panel panelPages;
		private readonly Label lPage;
		private int currentPageIndex;

		public List<KryptonPanel> SelectedCellPanels { get; } = new List<KryptonPanel>();

		public MenuStep(MenuTab owner, MenuCategories menuCat, PriceLevels receiptPriceLevel)
		{
			this.owner = owner;
			this.menuCat = menuCat;
			this.Tag = menuCat;

			this.panelPages = new Panel { Dock = DockStyle.Fill };
			var panelNav = new Panel { Dock = DockStyle.Bottom, Height = 50 };
			var btnPrev = new KryptonButton { Text = "<", Dock = DockStyle.Left, Width = 80 };
			var btnNext = new KryptonButton { Text = ">", Dock = DockStyle.Right, Width = 80 };
			this.lPage = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
			btnPrev.Click += (s, e) => this.CurrentPageIndex--;
			btnNext.Click += (s, e) => this.CurrentPageIndex++;
			panelNav.Controls.Add(this.lPage);
			panelNav.Controls.Add(btnPrev);
			panelNav.Controls.Add(btnNext);
			this.Controls.Add(this.panelPages);
			this.Controls.Add(panelNav);

			var items = StandardDataDb.Entities.EntityHelper.GetInitOrEmpty(menuCat.menuitems).ToList();
			int pages = Math.Max(Math.Max(1, menuCat.pages), items.Count == 0 ? 1 : items.Max(mi => mi.page) + 1);
			for (int p = 0; p < pages; p++)
			{
				var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = Math.Max(1, menuCat.columns), RowCount = Math.Max(1, menuCat.rows), Visible = false };
				for (int c = 0; c < table.ColumnCount; c++)
					table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / table.ColumnCount));
				for (int r = 0; r < table.RowCount; r++)
					table.RowStyles.Add(new RowStyle(SizeType.Percent, 100f / table.RowCount));
				for (int r = 0; r < table.RowCount; r++)
					for (int c = 0; c < table.ColumnCount; c++)
						table.Controls.Add(this.NewCell(), c, r);
				this.pageTables.Add(table);
				this.panelPages.Controls.Add(table);
			}
			panelNav.Visible = pages > 1;

			foreach (var mi in items.Where(mi => owner.EditMode || mi.IsVisible()))
				this.SetItem(this.FindItemTable(mi), mi, mi.posx, mi.posy, receiptPriceLevel);
			this.CurrentPageIndex = 0;
		}

		private KryptonPanel NewCell()
		{
			var cell = new KryptonPanel { Dock = DockStyle.Fill, Margin = new Padding(2) };
			cell.Click += (s, e) => this.Cell_Click(cell, e);
			cell.DoubleClick += (s, e) => this.owner.stepCtrl_CellDoubleClicked(cell, e);
			return cell;
		}

		public int CurrentPageIndex
		{
			get => this.currentPageIndex;
			set
			{
				this.currentPageIndex = Math.Max(0, Math.Min(this.pageTables.Count - 1, value));
				for (int i = 0; i < this.pageTables.Count; i++)
					this.pageTables[i].Visible = i == this.currentPageIndex;
				this.lPage.Text = $"{this.currentPageIndex + 1} / {this.pageTables.Count}";
			}
		}

		/// <summary>The page table of the menu item (null when its page is out of range).</summary>
		public TableLayoutPanel FindItemTable(MenuItems menuItem)
		{
			return menuItem.page >= 0 && menuItem.page < this.pageTables.Count ? this.pageTables[menuItem.page] : null;
		}

		/// <summary>
		/// Puts the menu item's button into the cell at (posx, posy) of the table, replacing what
		/// was there; an existing button of the same item elsewhere is removed first.
		/// </summary>
		public void SetItem(TableLayoutPanel table, MenuItems menuItem, int posx, int posy, PriceLevels receiptPriceLevel)
		{
			if (table == null || !(table.GetControlFromPosition(posx, posy) is KryptonPanel cell))
				return;
			foreach (var old in this.pageTables.SelectMany(t => t.Controls.OfType<KryptonPanel>()).SelectMany(p => p.Controls.OfType<FunctionButton>()).Where(b => b.Tag is MenuItems mi && mi.id == menuItem.id).ToList())
				old.Parent.Controls.Remove(old);
			cell.Controls.Clear();
			var btn = new FunctionButton(menuItem, null, true, receiptPriceLevel, this.owner.EditMode) { Dock = DockStyle.Fill };
			btn.Click += this.Button_Click;
			cell.Controls.Add(btn);
		}

		private IEnumerable<FunctionButton> Buttons => this.pageTables.SelectMany(t => t.Controls.OfType<KryptonPanel>()).SelectMany(p => p.Controls.OfType<FunctionButton>());

		private void Button_Click(object sender, EventArgs e)
		{
			if (this.owner.EditMode)
			{
				this.Cell_Click((KryptonPanel)((Control)sender).Parent, e);
				return;
			}
			if (((Control)sender).Tag is MenuItems mi && mi.linkmenucat != null)
				this.owner.stepCtrl_MenuCategoryLinkClicked(sender, e);
			else
				this.owner.ButtonClicked?.Invoke(sender, e);
		}

		private void Cell_Click(KryptonPanel cell, EventArgs e)
		{
			// Multi-select marks the cell (or unmarks it on a second tap) for the owner to collect.
			if (this.owner.EditModeMultiselect)
			{
				if (!this.SelectedCellPanels.Remove(cell))
					this.SelectedCellPanels.Add(cell);
				cell.StateCommon.Color1 = this.SelectedCellPanels.Contains(cell) ? Color.Orange : Color.Empty;
			}
			this.owner.stepCtrl_CellClicked(cell, e);
		}

		/// <summary>Selects or unselects the given cells, or every cell of the step with allCells.</summary>
		public void MultiselectCellPanels(bool select, bool allCells)
		{
			var cells = allCells ? this.pageTables.SelectMany(t => t.Controls.OfType<KryptonPanel>()).ToList() : this.SelectedCellPanels.ToList();
			this.SelectedCellPanels.Clear();
			foreach (var cell in cells)
			{
				if (select)
					this.SelectedCellPanels.Add(cell);
				cell.StateCommon.Color1 = select ? Color.Orange : Color.Empty;
			}
		}

		/// <summary>Buttons work only while someone is signed in (always in edit mode, and on the KDS, whose functions ask for a sign-in).</summary>
		public void EnableDisableButtons()
		{
			foreach (var btn in this.Buttons)
				btn.Enabled = this.owner.EditMode || DbVars.IsLoggedIn || StandardUtilities.ArgsHelper.IsMode_Kds;
		}

		/// <summary>Refills the buttons from their items (quantities shown on them).</summary>
		public void ReloadButtonsQty(PriceLevels receiptPriceLevel)
		{
			foreach (var btn in this.Buttons)
				btn.SetFields(btn.Tag, receiptPriceLevel);
		}

		/// <summary>Refills the buttons with the prices of the level and the menu's current items.</summary>
		public void ReloadButtonsPriceAndChanges(PriceLevels receiptPriceLevel, Menus latestMenu)
		{
			var latestCat = latestMenu?.menucats?.FirstOrDefault(c => c.id == this.menuCat.id);
			foreach (var btn in this.Buttons)
			{
				var latestItem = latestCat?.menuitems?.FirstOrDefault(mi => btn.Tag is MenuItems old && mi.id == old.id);
				btn.SetFields(latestItem ?? btn.Tag, receiptPriceLevel);
			}
		}
	}
}
