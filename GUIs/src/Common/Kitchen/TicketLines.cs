/*
 * Shows kitchen tickets as TicketLine controls spread over navigator pages, each page holding a
 * grid of KdsColumns by KdsRows cells. Reload reuses the pages and cells it already has, creates
 * the ones it lacks, then removes the surplus. The owning main panel's activate and refresh events
 * drive Reload. CurrentTicketLine holds the selected ticket; Reload, ActivateTicketLine (reached
 * by a basket grid click) and the MakeSelected_Move methods keep it in step. When no page is left,
 * a message panel takes the navigator's place.
 */
using Krypton.Navigator;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GUIs.Manager;

namespace GUIs.Common.Kitchen
{
	public partial class TicketLines : UserControl
	{
		#region Props

		/// <summary>
		/// Main panel taken at construction; the handlers added to it are removed again in Dispose.
		/// </summary>
		protected MainUserControl OwnerMainPanel;

		/// <summary>
		/// Selected line, or null; it is cleared when Reload disposes its control.
		/// </summary>
		public TicketLine CurrentTicketLine;

		/// <summary>
		/// Cells per page, used as the divisor for all paging below; for example, 4 columns by 2
		/// rows gives 8.
		/// </summary>
		private int MaxTableControlsCount
		{
			get
			{
				return AppSetts.KdsColumns * AppSetts.KdsRows;
			}
		}

		#endregion



		public TicketLines()
		{
			InitializeComponent();
			// Only at runtime with a main panel; the first instance registered stays the panel's
			// current one, and later instances do not replace it.
			if(GUIsHelper.IsDesignerMode == false
				&& GuiVars.CurrentMainPanel != null)
			{
				OwnerMainPanel = GuiVars.CurrentMainPanel;
				OwnerMainPanel.ActivateMainPanel += Events_ActivateMainPanel;
				OwnerMainPanel.RefreshTables += Events_RefreshTickets;

				if(OwnerMainPanel.CurrentTicketLines == null)
				{
					OwnerMainPanel.CurrentTicketLines = this;
				}
			}
		}


		#region Events

		private void Events_ActivateMainPanel(object sender, EventArgs e)
		{
			try
			{
				// Activation always rebuilds from scratch and selects no ticket.
				Reload(DbVars.CurrenKTickets, null, true);
			}
			catch(Exception Exc)
			{
				Exc.Ex(typeof(TicketLines));
			}
		}

		public void Reload(IList<KTickets> ticketsToAdd,
			KTickets selectTicket, 
			bool forceClear)
		{
			try
			{
				this.SuspendLayout(suspendParent: true);

				bool isFirstTicketLine = false;
				// A forced clear or a null or empty list disposes every page; isFirstTicketLine
				// then selects the first new page at the end.
				if(forceClear || ticketsToAdd.IsNOE())
				{
					CurrentTicketLine = null;
					tabLines.PagesClearAndDispose();
					isFirstTicketLine = true;
				}

				if(ticketsToAdd != null)
				{
					// When bound to a cash register and not showing all tickets, keeps only
					// tickets recalled to this register or destined for it.
					if (DbVars.cashregister != null
						&& !AppSetts.KdsShowAllTickets)
					{
						ticketsToAdd = ticketsToAdd.Where(t =>
							(t.IsRecalledStatus
								&& t.recalledcr.GetId() == DbVars.cashregister.GetId())
							|| t.IsDestinedForCR(DbVars.cashregister))
							.ToList();
					}

					int iPage = 0, iTableControl = 0;
					KryptonPage currentPage = null;
					TableLayoutPanel currentTable = null;

					// The explicit selectTicket wins; otherwise the id of the current selection is
					// kept, else Guid.Empty.
					Guid mustBeActiveId = selectTicket == null
						? (CurrentTicketLine == null
							? Guid.Empty
							: (CurrentTicketLine.Tag as KTickets).GetId())
						: selectTicket.id;

					foreach(KTickets kt in ticketsToAdd)
					{
						// Pages are reused by index, and a new page is added only when the list
						// outgrows them; a reused page must hold its table as its first child.
						if(tabLines.Pages.Count <= iPage)
						{
							currentPage = CreateExtraPage(out currentTable);
						}
						else
						{
							currentPage = tabLines.Pages[iPage];
							currentTable = currentPage.Controls[0] as TableLayoutPanel;
						}

						TicketLine ticketLine;
						// An existing cell is reloaded with the new ticket instead of being
						// recreated.
						if(currentTable.Controls.Count <= iTableControl)
						{
							ticketLine = CreateExtraTicketLine(kt);
							currentTable.Controls.Add(ticketLine);
						}
						else
						{
							ticketLine = currentTable.Controls[iTableControl] as TicketLine;
							ticketLine.Reload(kt);
						}

						// The matching line becomes the only selected one; the page is switched
						// only for an explicit selectTicket, so a plain refresh does not jump
						// pages.
						if((ticketLine.Tag as KTickets).GetId() == mustBeActiveId)
						{
							if(CurrentTicketLine != null
								&& CurrentTicketLine != ticketLine)
							{
								CurrentTicketLine.MakeSelected(false, makeFocus: true);
								CurrentTicketLine = null;
							}
							ticketLine.MakeSelected(true, makeFocus: false);
							CurrentTicketLine = ticketLine;

							if(selectTicket != null)
							{
								tabLines.SelectedPage = currentPage;
							}
						}

						iTableControl++;
						// With 8 cells per page, the ninth ticket (index 8) lands on page 1, cell
						// 0.
						if(iTableControl >= MaxTableControlsCount)
						{
							iPage++;
							iTableControl = 0;
						}
					}//for

					// Trims unused cells on the last filled page; if iTableControl is 0, that page
					// was exactly full and any later pages go in the next step.
					if(currentTable != null && iTableControl > 0)
					{
						for(int i = currentTable.Controls.Count - 1; i >= iTableControl; i--)
						{
							currentTable.ControlsRemoveAtAndDispose(i);
						}
					}

					// Ceiling division: 10 tickets at 8 per page gives (10+7)/8 = 2 pages, and
					// pages from index 2 on are disposed.
					int maxPages = (ticketsToAdd.Count + MaxTableControlsCount - 1) / MaxTableControlsCount;
					for (int i = tabLines.Pages.Count - 1; i >= maxPages; i--)
					{
						KryptonPage page = tabLines.Pages[i];
						tabLines.PagesRemoveAndDispose(page);
					}

					// The selection may have been one of the controls just disposed.
					if(CurrentTicketLine != null && CurrentTicketLine.IsDisposed)
					{
						CurrentTicketLine = null;
					}
				}//if

				if(isFirstTicketLine)
				{
					tabLines.SelectedPage = tabLines.Pages.FirstOrDefault();
				}

				// With no page left, the message panel fills the control and shows the KDS number,
				// the active ticket count and the EOD number, with "?" where a value is unknown.
				if (tabLines.Pages.Count == 0)
				{
					var eod = DbVars.ReloadOpenEod(null);
					lNoTickets.Text = 
						$"No tickets to bump for KDS #{DbVars.CRNR}\n\n" +
						$"Total number of active tickets " +
						$"{(DbVars.CurrenKTickets?.Count.ToString() ?? "?")} for EOD #{(eod?.nr.ToString() ?? "?")}";
						

					panelNoTickets.Visible = true;
					panelNoTickets.Dock = DockStyle.Fill;
					tabLines.Visible = false;
				}
				else
				{
					panelNoTickets.Visible = false;
					tabLines.Visible = true;
				}
			}
			catch(Exception Exc)
			{
				Exc.Ex(typeof(TicketLines));
			}
			finally
			{
				this.ResumeLayout(resumeParent: true);
			}
		}

		private void Events_RefreshTickets(object sender, MainUserControl.RefreshTables_Args e)
		{
			try
			{
				KTickets kt = e.selectedObject as KTickets;
				// A refresh keeps the existing controls and selects the event's object if it is a
				// KTickets.
				Reload(DbVars.CurrenKTickets, kt, false);
			}
			catch(Exception Exc)
			{
				Exc.Ex(typeof(TicketLines));
			}
		}

		private KryptonPage CreateExtraPage(out TableLayoutPanel table)
		{
			table = null;
			try
			{
				// Caption is a 1-based range; with 8 per page, the third page (Count 2) reads
				// "17-24" even if it is not full.
				int minusiukas = tabLines.Pages.Count * MaxTableControlsCount + 1;
				int pliusiukas = minusiukas + MaxTableControlsCount - 1;

				var extraPage = KryptonHelper.NewKryptonPageNoMinSize(null, null, null);
				extraPage.Text = $"{minusiukas}-{pliusiukas}";

				table = CreateExtraTableLayoutPanel();
				extraPage.Controls.Add(table);

				tabLines.Pages.Add(extraPage);

				return extraPage;
			}
			catch(Exception Exc)
			{
				Exc.Ex(typeof(TicketLines));
				return null;
			}
		}

		private TableLayoutPanel CreateExtraTableLayoutPanel()
		{
			try
			{
				// Grid with even percentage columns and rows; AddRows lets controls beyond the
				// grid add rows instead of failing.
				TableLayoutPanel ret = new TableLayoutPanel()
				{
					Margin = new Padding(0),
					Dock = DockStyle.Fill,
					BackColor = Color.Black,
					GrowStyle = TableLayoutPanelGrowStyle.AddRows,
					ColumnCount = AppSetts.KdsColumns
				};
				for(int i = 0; i < AppSetts.KdsColumns; i++)
				{
					ret.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100.0f / AppSetts.KdsColumns));
				}
				for(int i = 0; i < AppSetts.KdsRows; i++)
				{
					ret.RowStyles.Add(new RowStyle(SizeType.Percent, 100.0f / AppSetts.KdsRows));
				}

				return ret;
			}
			catch(Exception Exc)
			{
				Exc.Ex(typeof(TicketLines));
				return null;
			}
		}

		private TicketLine CreateExtraTicketLine(KTickets kt)
		{
			try
			{
				var ret = new TicketLine()
				{
					Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
					Margin = new Padding(0),
					Padding = new Padding(3),
				};
				// A click on the line's basket grid selects this line through ActivateTicketLine.
				ret.BasketDgvClick += basketLineCtrl_BasketDgvClick;
				ret.Reload(kt);

				return ret;
			}
			catch(Exception Exc)
			{
				Exc.Ex(typeof(TicketLines));
				return null;
			}
		}

		private void tabLines_MouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				// Any mouse-up on the tabs returns focus to the main panel and restarts its logout
				// timer.
				GuiVars.CurrentMainPanel?.SetFocusAndRestartLogoutTimer(true, true);
			}
			catch(Exception Exc)
			{
				Exc.Ex(typeof(TicketLines));
			}
		}

		private void basketLineCtrl_BasketDgvClick(object sender, EventArgs e)
		{
			try
			{
				TicketLine ticketLine = sender as TicketLine;
				if(ticketLine == null)
				{
					return;
				}
				ActivateTicketLine(ticketLine);
			}
			catch(Exception Exc)
			{
				Exc.Ex(typeof(TicketLines));
			}
		}

		#endregion



		public void ActivateTicketLine(TicketLine newTicketLine)
		{
			try
			{
				this.SuspendLayout(suspendParent: true);

				TicketLine oldTicketLine = CurrentTicketLine;
				// The basket grid cells are cleared only when the selection actually moves, so
				// clicking the same line keeps its cell; a null argument deselects the old line
				// and leaves none selected.
				bool someChange = (oldTicketLine != newTicketLine);
				if(newTicketLine != null)
				{
					newTicketLine.MakeSelected(true, makeFocus: false);
					if(someChange)
					{
						newTicketLine.BasketCtrl.Dgv.CurrentCell = null;
					}
				}
				if(someChange && oldTicketLine != null)
				{
					oldTicketLine.BasketCtrl.Dgv.CurrentCell = null;
					oldTicketLine.MakeSelected(false, makeFocus: true);
				}

				CurrentTicketLine = newTicketLine;
			}
			catch(Exception Exc)
			{
				Exc.Ex(typeof(TicketLines));
			}
			finally
			{
				this.ResumeLayout(resumeParent: true);
			}
		}

		public void MakeSelected_MoveUp()
		{
			// Up and down move one grid row, which is KdsColumns steps in the flat index.
			MakeSelected_Move(movePos: -AppSetts.KdsColumns);
		}
		public void MakeSelected_MoveDown()
		{
			MakeSelected_Move(movePos: AppSetts.KdsColumns);
		}

		public void MakeSelected_MoveLeft()
		{
			MakeSelected_Move(movePos: -1);
		}
		public void MakeSelected_MoveRight()
		{
			MakeSelected_Move(movePos: 1);
		}

		public void MakeSelected_MovePageDown()
		{
			// Page moves jump a whole page of cells.
			MakeSelected_Move(movePos: MaxTableControlsCount);
		}
		public void MakeSelected_MovePageUp()
		{
			MakeSelected_Move(movePos: -MaxTableControlsCount);
		}

		private void MakeSelected_Move(int movePos)
		{
			try
			{
				this.SuspendLayout(suspendParent: true);

				// With nothing selected, the first line of the visible page is selected and no
				// move is made.
				if(CurrentTicketLine == null)
				{
					if(tabLines.SelectedPage == null || !tabLines.SelectedPage.HasChildren)
					{
						return;
					}

					TableLayoutPanel currentTable = tabLines.SelectedPage.Controls[0] as TableLayoutPanel;
					if(currentTable == null || !currentTable.HasChildren)
					{
						return;
					}

					TicketLine newTicketLine = currentTable.Controls[0] as TicketLine;
					if(newTicketLine == null)
					{
						return;
					}
					newTicketLine.MakeSelected(true, makeFocus: false);
					CurrentTicketLine = newTicketLine;
					return;
				}

				TableLayoutPanel oldTable = CurrentTicketLine.Parent as TableLayoutPanel;
				if(oldTable == null)
				{
					return;
				}
				KryptonPage oldPage = oldTable.Parent as KryptonPage;
				if(oldPage == null)
				{
					return;
				}


				int ipage = tabLines.Pages.IndexOf(oldPage);
				int taipage = oldTable.Controls.IndexOf(CurrentTicketLine);

				// Flat index across pages; with 8 per page, page 1 cell 2 moved by +4 gives 14, so
				// page 1 cell 6. From page 0 cell 1 moved by -4, -3/8 truncates to page 0.
				int newTaipage = ipage * MaxTableControlsCount + taipage + movePos;
				ipage = newTaipage / MaxTableControlsCount;
				if(ipage < 0)
				{
					ipage = 0;
				}
				else if(ipage >= tabLines.Pages.Count)
				{
					ipage = tabLines.Pages.Count - 1;
				}

				KryptonPage newPage = tabLines.Pages[ipage];

				if(!newPage.HasChildren)
				{
					return;
				}
				TableLayoutPanel newTable = newPage.Controls[0] as TableLayoutPanel;
				if(newTable == null || !newTable.HasChildren)
				{
					return;
				}


				// -3 % 8 is -3 and is clamped to cell 0; a target past the filled cells of the
				// last page, or of the new table, falls back to its last line (3 lines, target 6,
				// gives cell 2).
				taipage = newTaipage % MaxTableControlsCount;
				if(taipage < 0)
				{
					taipage = 0;
				}
				else if((ipage == tabLines.Pages.Count - 1 && newTaipage >= ipage * MaxTableControlsCount + newTable.Controls.Count)
					|| taipage >= newTable.Controls.Count)
					//if page last  then newTaipage can be greater than last page
				{
					taipage = newTable.Controls.Count - 1;
				}



				// The old line is deselected before the new one is picked, and the page is then
				// switched so the new line is visible.
				CurrentTicketLine.MakeSelected(false, makeFocus: true);

				CurrentTicketLine = newTable.Controls[taipage] as TicketLine;

				if(CurrentTicketLine != null)
				{
					CurrentTicketLine.MakeSelected(true, makeFocus: false);
				}
				tabLines.SelectedPage = newPage;
			}
			catch(Exception Exc)
			{
				Exc.Ex(typeof(TicketLines));
			}
			finally
			{
				this.ResumeLayout(resumeParent: true);
			}
		}
	}

}
