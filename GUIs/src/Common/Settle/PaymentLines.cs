/*
 * Shows the payment lines of one receipt as a grid of buttons, one row per active payment, under a
 * header of summed base, tip, cashback and total, with a block of receipt total, received amount
 * and balance. The main panel's ReloadBasket and ActivateMainPanel events drive Reload, which
 * rebuilds the grid for a new receipt or updates it in place for the same one. UpdateRowFields
 * creates or rebinds a row's buttons, and SelectRowByObject checks one payment button.
 * LastModified and the control's Tag carry state between reloads, so rows unchanged since the last
 * load are skipped.
 */
using Equin.ApplicationFramework;
using GUIs.Common.All;
using GUIs.Manager;
using Krypton.Toolkit;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace GUIs.Common.Settle
{
	/// <summary>
	/// The control holds three blocks: the header labels, the payment button grid and the receipt
	/// totals.
	/// </summary>
	public class PaymentLines : UserControl
	{
		/// <summary>
		/// Stays null in the designer or when no main panel exists; Dispose checks it before
		/// detaching handlers.
		/// </summary>
		protected MainUserControl OwnerMainPanel;

		/// <summary>
		/// These column indices must match the columns used for the sample buttons in the designer
		/// layout.
		/// </summary>
		private const int ColPaymentIdx = 0;
		/// <summary>
		/// No control is placed in columns 1 or 5 by this class.
		/// </summary>
		private const int ColBaseIdx = 2;
		private const int ColTipIdx = 3;
		private const int ColCashbacktIdx = 4;
		private const int ColTotalIdx = 6;

		/// <summary>
		/// Newest modified time among payments already drawn. DateTime.MinValue forces every row to
		/// be refreshed on the next load.
		/// </summary>
		private DateTime LastModified = DateTime.MinValue;

		public PaymentLines()
		{
			// Creates tableButtons, checkSet and the labels that Reload later fills.
			InitializeComponent();

			// Nothing is wired in the designer. The first instance created registers itself as the
			// main panel's CurrentPaymentLines.
			if (!GUIsHelper.IsDesignerMode && GuiVars.CurrentMainPanel != null)
			{
				OwnerMainPanel = GuiVars.CurrentMainPanel;
				// Both handlers are removed again in Dispose.
				OwnerMainPanel.ReloadBasket += Events_ReloadBasket;
				OwnerMainPanel.ActivateMainPanel += Events_ActivateMainPanel;

				if (OwnerMainPanel.CurrentPaymentLines == null)
				{
					OwnerMainPanel.CurrentPaymentLines = this;
				}
			}
		}

		/// <summary>
		/// A reload without arguments is ignored.
		/// </summary>
		private void Events_ReloadBasket(object sender, MainUserControl.ReloadBasket_Args e)
		{
			try
			{
				if (e == null)
				{
					return;
				}

				// A selected object that is not an RPayments becomes null, so the usual selection
				// rules apply.
				Reload(e.receipt, e.selectedObject as RPayments);
			}
			catch (Exception ex)
			{
				ex.Ex(GetType());
			}
		}

		private void Events_ActivateMainPanel(object sender, EventArgs e)
		{
			try
			{
				// Activation reloads the globally current receipt with no explicit selection, so
				// the previous row or the highest displayweight is chosen.
				Reload(DbVars.receipt);
			}
			catch (Exception ex)
			{
				ex.Ex(GetType());
			}
		}

		#region Helpers

		/// <summary>
		/// Null when no payment button is checked.
		/// </summary>
		public RPayments CurrentRPayment
		{
			get
			{
				try
				{
					// The payment buttons' Tag is read as the RPayments they show; CurrentRowIndex
					// and SelectRowByObject depend on the same Tag.
					return checkSet.CheckedButton?.Tag as RPayments;
				}
				catch (Exception ex)
				{
					ex.Ex(GetType());
					return null;
				}
			}
		}

		/// <summary>
		/// Returns -1 when nothing is selected or the selected payment has no row.
		/// </summary>
		private int CurrentRowIndex
		{
			get
			{
				try
				{
					var selected = CurrentRPayment;
					if (selected != null)
					{
						// Payments are compared by reference. Collapsed rows have no controls, so
						// they never match.
						for (int rowIdx = 0; rowIdx < tableButtons.RowCount; ++rowIdx)
						{
							var cellCtrl = tableButtons.GetControlFromPosition(0, rowIdx);
							if (cellCtrl != null && cellCtrl.Tag == selected)
							{
								return rowIdx;
							}
						}
					}

					return -1;
				}
				catch (Exception ex)
				{
					ex.Ex(GetType());
					return -1;
				}
			}
		}

		#endregion Helpers

		#region Reload

		private void Reload(Receipts receipt, RPayments selectObject = null)
		{
			try
			{
				// Batches the many row and control changes into one layout pass.
				CtrlHelper.SuspendLayout(this);

				// The previous selection is kept only when the same receipt is reloaded. A
				// different receipt starts with no remembered row and falls back to the selection
				// rules below.
				int selectedRowIdx = Tag == receipt ? CurrentRowIndex : -1;

				// A new or null receipt rebuilds the table from scratch. The table always keeps
				// one trailing 1-pixel filler row, and payment rows are inserted before it.
				// LastModified is reset so every payment row is rebuilt.
				if (receipt == null || Tag != receipt)
				{
					// The samples are taken out first so clearing and disposing the table does not
					// dispose them; Dispose releases them instead.
					tableButtons.Controls.Remove(btnPaymentSample);
					tableButtons.Controls.Remove(btnOtherSample);
					CtrlHelper.ControlsClearAndDispose(tableButtons);
					tableButtons.RowStyles.Clear();
					tableButtons.RowCount = 0;
					// Zero then one leaves exactly the filler row, matching the single RowStyle
					// added next.
					tableButtons.RowCount++;
					tableButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 1));
					// The old check buttons were just disposed, so the set must forget them too.
					checkSet.CheckButtons.Clear();
					LastModified = DateTime.MinValue;
				}

				// Remembers the receipt by reference; the next Reload compares against it to
				// decide between rebuild and update.
				Tag = receipt;

				// With a null receipt the labels get null text and appear empty.
				lTotal.Text = receipt?.rp_total_brutto.ToString("N2");
				lTotalTip.Text = receipt?.rp_tip_brutto.ToString("N2");
				lTotalCashback.Text = receipt?.rp_cashback_brutto.ToString("N2");
				lTotalBase.Text = receipt?.rp_base_brutto.ToString("N2");

				// The totals block stays visible with no receipt, for purchase or refund types,
				// when something is due, or when the receipt has items.
				tableReceiptTotals.Visible = receipt == null ||
					receipt.IsPurchaseOrRefundType ||
					receipt.total_due_brutto != 0 ||
					!receipt.ritems.IsEmpty();

				// These use the currency format of the current culture, unlike the plain N2 header
				// totals.
				lReceiptTotal.Text = receipt?.total_due_brutto.ToString("C");
				lReceiptRecv.Text = receipt?.ReceivedTotalBrutto.ToString("C");
				lReceiptBalance.Text = receipt?.BalanceTotalBrutto.ToString("C");

				// Totals above are shown even when payments are not loaded yet. Only the payment
				// rows wait for initialization.
				if (receipt == null || !receipt.rpayments.IsInit())
				{
					// if not initialized, do not load payments
					return;
				}

				// A working copy: matched payments are removed from it below, so the receipt's own
				// list is not changed.
				var rpayments = receipt.rpayments.Where(p => p.IsActiveStatus).OrderBy(r => r.displayweight).ToList();

				var maxModified = DateTime.MinValue;

				// The filler row and collapsed rows have no control in column 0 and are skipped.
				for (int rowIdx = 0; rowIdx < tableButtons.RowCount; ++rowIdx)
				{
					var cellCtrl = tableButtons.GetControlFromPosition(0, rowIdx);
					var rowRpayment = cellCtrl != null ? cellCtrl.Tag as RPayments : null;

					if (rowRpayment != null)
					{
						// Matching is by reference, so a reloaded but equal payment object counts
						// as new.
						var matchingIdx = rpayments.FindIndex(rp => rp == rowRpayment);
						if (matchingIdx == -1)
						{
							// Every cell of the row is disposed, not only the payment button.
							for (int colidx = 0; colidx < tableButtons.ColumnCount; ++colidx)
							{
								var control = tableButtons.GetControlFromPosition(colidx, rowIdx);
								if (control != null)
								{
									if (colidx == ColPaymentIdx && control is FunctionCheckButton fcb)
									{
										// Taken out of the check set before disposal so the set
										// never holds a disposed button.
										checkSet.CheckButtons.Remove(fcb);
									}

									CtrlHelper.ControlsRemoveAndDispose(tableButtons, control);
								}
							}

							// A payment that is gone or no longer active has its row collapsed to
							// height 0 instead of removed. This keeps the row indices of the other
							// rows, and of the stored controls, unchanged.
							tableButtons.RowStyles[rowIdx].Height = 0;
							// The remembered selection pointed at the row just emptied, so another
							// row must be chosen.
							if (rowIdx == selectedRowIdx)
							{
								selectedRowIdx = -1;
							}
						}
						else
						{
							var matchingRpayment = rpayments[matchingIdx];
							// A row is refreshed only when its payment changed after the last
							// load. Rows with a customer are always refreshed, because their
							// balance depends on the customer's other payments.
							if (matchingRpayment.modified > LastModified || matchingRpayment.customer != null)
							{
								// The existing controls are reused and only their fields and texts
								// change.
								UpdateRowFields(rowIdx, receipt, matchingRpayment);

								if (matchingRpayment.modified > maxModified)
								{
									maxModified = matchingRpayment.modified;
								}
							}

							// Matched payments are taken off the list, so whatever is left
							// afterwards is new and gets appended.
							rpayments.RemoveAt(matchingIdx);
						}
					}
				}

				// New rows go below all existing rows. With drawn rows of displayweight 1 and 5, a
				// new payment of weight 3 lands after the 5.
				foreach (var rpayment in rpayments)
				{
					// With two payment rows plus the filler, RowCount is 3. The new row goes in at
					// index 2, and the filler moves to index 3.
					var row = tableButtons.RowCount - 1;
					tableButtons.RowCount++;
					// Payment rows are a fixed 100 pixels high.
					tableButtons.RowStyles.Insert(row, new RowStyle(SizeType.Absolute, 100));
					UpdateRowFields(row, receipt, rpayment);

					if (rpayment.modified > maxModified)
					{
						maxModified = rpayment.modified;
					}
				}

				// LastModified only moves forward. Later reloads then skip rows whose payments
				// have not changed since.
				if (maxModified > LastModified)
				{
					LastModified = maxModified;
				}

				// An explicit selectObject from the event wins. Otherwise the previously selected
				// row is reused, and failing that, the first payment with the highest
				// displayweight among the active payments.
				if (selectObject == null)
				{
					// Guards against an index outside the table after rows were rebuilt.
					if (selectedRowIdx >= 0 && selectedRowIdx < tableButtons.RowCount)
					{
						var selectedCellCtrl = tableButtons.GetControlFromPosition(0, selectedRowIdx);
						if (selectedCellCtrl != null)
						{
							selectObject = selectedCellCtrl.Tag as RPayments;
						}
					}

					if (selectObject == null)
					{
						// Max throws on an empty sequence, so it runs only when an active payment
						// exists.
						if (receipt.rpayments.Any(p => p.IsActiveStatus))
						{
							var maxDisplayWeight = receipt.rpayments.Where(p => p.IsActiveStatus).Max(r => r.displayweight);

							selectObject = receipt.rpayments.FirstOrDefault(r => r.displayweight == maxDisplayWeight);
						}
					}
				}

				// With nothing to select, no button gets checked and CurrentRPayment stays null
				// after a rebuild.
				SelectRowByObject(selectObject);
			}
			catch (Exception ex)
			{
				ex.Ex(GetType());
			}
			finally
			{
				// This pairs with the SuspendLayout at the start, so layout resumes even after an
				// early return or an exception.
				CtrlHelper.ResumeLayout(this);
			}
		}

		/// <summary>
		/// Fills one grid row for a payment: the check button in column 0 and the base, tip,
		/// cashback and total buttons, creating each only if its cell is empty.
		/// </summary>
		private void UpdateRowFields(int rowIdx, Receipts receipt, RPayments rpayment)
		{
			try
			{
				// Controls for a row are created once and reused afterwards. SetFields rebinds
				// them to the current payment object.
				var fcb = tableButtons.GetControlFromPosition(ColPaymentIdx, rowIdx) as FunctionCheckButton;
				if (fcb == null)
				{
					// The designer sample button is passed to the constructor of each new button.
					fcb = new FunctionCheckButton(rpayment, btnPaymentSample)
					{
						ReloadTextAndImageOnSizeChanged = false,
						Dock = DockStyle.Fill,
						Margin = new Padding(3),
					};

					// Placed at its grid cell so later GetControlFromPosition lookups find it.
					tableButtons.Controls.Add(fcb, ColPaymentIdx, rowIdx);
					// Only the payment buttons join the check set, so one payment is selected at a
					// time. CurrentRPayment reads that selection.
					checkSet.CheckButtons.Add(fcb);
				}
				else
				{
					fcb.SetFields(rpayment);
				}

				string balance = null;

				// No balance line is built for a payment without an initialized customer.
				if (rpayment.customer.IsInit())
				{
					// The balance adds every active payment of the same customer on this receipt
					// to the stored balance. On a balance-payment receipt the received amounts are
					// subtracted instead. For example, a stored balance of 50.00 with payments of
					// 20.00 and 10.00 shows "Balance 80.00", or "Balance 20.00" on a
					// balance-payment receipt.
					var crpayment = receipt.rpayments.Where(p => p.IsActiveStatus &&
						p.CustomerId == rpayment.CustomerId)
						.ToList();

					if (rpayment.customer.BalanceSumBrutto.HasValue ||
						crpayment.IsNotNOE())
					{
						// The received amount of each matching payment is added, or negated on a
						// balance-payment receipt.
						var rpaymentsCustomerSum = crpayment
							.Sum(p => receipt.IsBalancePaymentType ? -p.ReceivedBrutto : p.ReceivedBrutto);

						balance = rpayment.customer.BalanceSumBrutto.HasValue ||
							crpayment.IsNotNOE() ? string.Format("Balance {0:0.00}", rpayment.customer.BalanceSumBrutto.GetValueOrDefault() + rpaymentsCustomerSum)
							: default;
					}
				}

				// Empty parts are left out, so a payment without customer or room shows only its
				// name.
				fcb.OriginalText = StrHelper.JoinNotNOE("\n", rpayment.PaymentName, rpayment.CustomerName, rpayment.HmsRoomDisplay);
				// A null balance leaves the button without extra text.
				fcb.OriginalExtraText = balance;

				// Base
				var fbBase = tableButtons.GetControlFromPosition(ColBaseIdx, rowIdx) as FunctionButton;
				if (fbBase == null)
				{
					// Enabled is worked out only when the button is created; the reuse branch
					// below does not change it.
					fbBase = new FunctionButton(rpayment, btnOtherSample)
					{
						ReloadTextAndImageOnSizeChanged = false,
						Dock = DockStyle.Fill,
						Margin = new Padding(3),
						FunctionNumber = FnNumbers.Payment_Edit_Base,
						Enabled = rpayment.PaymentAllowTip || rpayment.PaymentAllowCashback,
					};

					tableButtons.Controls.Add(fbBase, ColBaseIdx, rowIdx);
				}
				else
				{
					fbBase.SetFields(rpayment);
				}

				// Amounts use N2, two decimals with group separators.
				fbBase.OriginalText = rpayment.base_brutto.ToString("N2");

				// Tip
				var fbTip = tableButtons.GetControlFromPosition(ColTipIdx, rowIdx) as FunctionButton;
				if (fbTip == null)
				{
					// Tip editing follows the payment's own tip permission only.
					fbTip = new FunctionButton(rpayment, btnOtherSample)
					{
						ReloadTextAndImageOnSizeChanged = false,
						Dock = DockStyle.Fill,
						Margin = new Padding(3),
						FunctionNumber = FnNumbers.Payment_Edit_Tip,
						Enabled = rpayment.PaymentAllowTip,
					};

					tableButtons.Controls.Add(fbTip, ColTipIdx, rowIdx);
				}
				else
				{
					fbTip.SetFields(rpayment);
				}

				fbTip.OriginalText = rpayment.tip_brutto.ToString("N2");

				// Cashback
				var fbCashback = tableButtons.GetControlFromPosition(ColCashbacktIdx, rowIdx) as FunctionButton;
				if (fbCashback == null)
				{
					// Cashback editing follows the payment's cashback permission.
					fbCashback = new FunctionButton(rpayment, btnOtherSample)
					{
						ReloadTextAndImageOnSizeChanged = false,
						Dock = DockStyle.Fill,
						Margin = new Padding(3),
						FunctionNumber = FnNumbers.Payment_Edit_Cashback,
						Enabled = rpayment.PaymentAllowCashback,
					};

					tableButtons.Controls.Add(fbCashback, ColCashbacktIdx, rowIdx);
				}
				else
				{
					fbCashback.SetFields(rpayment);
				}

				fbCashback.OriginalText = rpayment.cashback_brutto.ToString("N2");

				// Total
				var fbTotal = tableButtons.GetControlFromPosition(ColTotalIdx, rowIdx) as FunctionButton;
				if (fbTotal == null)
				{
					// No Enabled value is given, so the total button keeps the default enabled
					// state.
					fbTotal = new FunctionButton(rpayment, btnOtherSample)
					{
						ReloadTextAndImageOnSizeChanged = false,
						Dock = DockStyle.Fill,
						Margin = new Padding(3),
						FunctionNumber = FnNumbers.Payment_Edit_Total,
					};

					tableButtons.Controls.Add(fbTotal, ColTotalIdx, rowIdx);
				}
				else
				{
					fbTotal.SetFields(rpayment);
				}

				fbTotal.OriginalText = rpayment.total_brutto.ToString("N2");
				// Foreign-currency payments also show the amount in their own currency and the
				// rate, with up to 8 decimals.
				fbTotal.OriginalExtraText = !rpayment.IsDefaultCurrency
					? string.Format("{0}\nRate = {1:0.########}", rpayment.TotalCurrencyBruttoWithSymbol, rpayment.currency_rate)
					: null;
			}
			catch (Exception ex)
			{
				ex.Ex(GetType());
			}
		}

		/// <summary>
		/// Checks the first payment button whose Tag is the given object by reference; the check
		/// set then unchecks the others.
		/// </summary>
		private void SelectRowByObject(RPayments selectObject)
		{
			try
			{
				if (selectObject == null)
				{
					return;
				}

				// Only the payment column holds the check button. Checking it lets the check set
				// uncheck the others.
				for (int rowIdx = 0; rowIdx < tableButtons.RowCount; ++rowIdx)
				{
					var cellCtrl = tableButtons.GetControlFromPosition(ColPaymentIdx, rowIdx);
					var rowRpayment = cellCtrl != null ? cellCtrl.Tag as RPayments : null;

					if (rowRpayment != null && rowRpayment == selectObject)
					{
						// A cell control that is not a KryptonCheckButton is passed over and the
						// search continues.
						var krypCtrl = cellCtrl as KryptonCheckButton;
						if (krypCtrl != null)
						{
							krypCtrl.Checked = true;
							return;
						}
					}
				}
			}
			catch (Exception ex)
			{
				ex.Ex(GetType());
			}
		}

		#endregion Reload

		/// <summary>
		/// Event handlers are detached so the main panel stops calling into a disposed control. The
		/// registration is cleared only if it still points to this instance.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// OwnerMainPanel is null when the constructor skipped registration, and then nothing
			// is detached.
			if (OwnerMainPanel != null)
			{
				OwnerMainPanel.ReloadBasket -= Events_ReloadBasket;
				OwnerMainPanel.ActivateMainPanel -= Events_ActivateMainPanel;

				if (OwnerMainPanel.CurrentPaymentLines == this)
				{
					OwnerMainPanel.CurrentPaymentLines = null;
				}
			}

			if (disposing && (components != null))
			{
				components.Dispose();
			}

			if (disposing)
			{
				// The samples left tableButtons on the first rebuild, so no control collection
				// disposes them.
				btnPaymentSample?.Dispose();
				btnOtherSample?.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// The sample buttons sit in row 0 at columns 0, 2, 3, 4 and 6, the same columns as the
		/// index constants; checkSet is wrapped in BeginInit and EndInit.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PaymentLines));
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.lTotal = new System.Windows.Forms.Label();
			this.lTotalCashback = new System.Windows.Forms.Label();
			this.lTotalTip = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.lTotalBase = new System.Windows.Forms.Label();
			this.tableButtons = new System.Windows.Forms.TableLayoutPanel();
			this.btnPaymentSample = new Krypton.Toolkit.KryptonCheckButton();
			this.checkSet = new Krypton.Toolkit.KryptonCheckSet(this.components);
			this.tableReceiptTotals = new System.Windows.Forms.TableLayoutPanel();
			this.lReceiptRecv = new System.Windows.Forms.Label();
			this.lReceiptTotal = new System.Windows.Forms.Label();
			this.lReceiptTotalText = new System.Windows.Forms.Label();
			this.lReceiptRecvText = new System.Windows.Forms.Label();
			this.lReceiptBalanceText = new System.Windows.Forms.Label();
			this.lReceiptBalance = new System.Windows.Forms.Label();
			this.functionButton6 = new GUIs.Common.All.FunctionButton();
			this.functionButton5 = new GUIs.Common.All.FunctionButton();
			this.btnOtherSample = new GUIs.Common.All.FunctionButton();
			this.functionButton1 = new GUIs.Common.All.FunctionButton();
			this.tableLayoutPanel2.SuspendLayout();
			this.tableButtons.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkSet)).BeginInit();
			this.tableReceiptTotals.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.label4, 6, 0);
			this.tableLayoutPanel2.Controls.Add(this.label3, 4, 0);
			this.tableLayoutPanel2.Controls.Add(this.label1, 3, 0);
			this.tableLayoutPanel2.Controls.Add(this.lTotal, 6, 1);
			this.tableLayoutPanel2.Controls.Add(this.lTotalCashback, 4, 1);
			this.tableLayoutPanel2.Controls.Add(this.lTotalTip, 3, 1);
			this.tableLayoutPanel2.Controls.Add(this.label7, 2, 0);
			this.tableLayoutPanel2.Controls.Add(this.lTotalBase, 2, 1);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label4, "label4");
			this.label4.ForeColor = System.Drawing.Color.White;
			this.label4.Name = "label4";
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label3, "label3");
			this.label3.ForeColor = System.Drawing.Color.White;
			this.label3.Name = "label3";
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label1, "label1");
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Name = "label1";
			// 
			// lTotal
			// 
			this.lTotal.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lTotal, "lTotal");
			this.lTotal.ForeColor = System.Drawing.Color.White;
			this.lTotal.Name = "lTotal";
			// 
			// lTotalCashback
			// 
			this.lTotalCashback.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lTotalCashback, "lTotalCashback");
			this.lTotalCashback.ForeColor = System.Drawing.Color.White;
			this.lTotalCashback.Name = "lTotalCashback";
			// 
			// lTotalTip
			// 
			this.lTotalTip.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lTotalTip, "lTotalTip");
			this.lTotalTip.ForeColor = System.Drawing.Color.White;
			this.lTotalTip.Name = "lTotalTip";
			// 
			// label7
			// 
			this.label7.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label7, "label7");
			this.label7.ForeColor = System.Drawing.Color.White;
			this.label7.Name = "label7";
			// 
			// lTotalBase
			// 
			this.lTotalBase.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lTotalBase, "lTotalBase");
			this.lTotalBase.ForeColor = System.Drawing.Color.White;
			this.lTotalBase.Name = "lTotalBase";
			// 
			// tableButtons
			// 
			resources.ApplyResources(this.tableButtons, "tableButtons");
			this.tableButtons.BackColor = System.Drawing.Color.Black;
			this.tableButtons.Controls.Add(this.functionButton6, 6, 0);
			this.tableButtons.Controls.Add(this.functionButton5, 4, 0);
			this.tableButtons.Controls.Add(this.btnPaymentSample, 0, 0);
			this.tableButtons.Controls.Add(this.btnOtherSample, 3, 0);
			this.tableButtons.Controls.Add(this.functionButton1, 2, 0);
			this.tableButtons.Name = "tableButtons";
			// 
			// btnPaymentSample
			// 
			this.btnPaymentSample.Checked = true;
			resources.ApplyResources(this.btnPaymentSample, "btnPaymentSample");
			this.btnPaymentSample.Name = "btnPaymentSample";
			this.btnPaymentSample.StateCheckedNormal.Back.Color1 = System.Drawing.Color.DarkOrange;
			this.btnPaymentSample.StateCommon.Back.Color1 = System.Drawing.Color.Blue;
			this.btnPaymentSample.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
			this.btnPaymentSample.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
			this.btnPaymentSample.StateCommon.Content.LongText.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.btnPaymentSample.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
			this.btnPaymentSample.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
			this.btnPaymentSample.StateCommon.Content.ShortText.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
			this.btnPaymentSample.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			this.btnPaymentSample.Values.ExtraText = resources.GetString("btnPaymentSample.Values.ExtraText");
			this.btnPaymentSample.Values.Text = resources.GetString("btnPaymentSample.Values.Text");
			// 
			// tableReceiptTotals
			// 
			resources.ApplyResources(this.tableReceiptTotals, "tableReceiptTotals");
			this.tableReceiptTotals.Controls.Add(this.lReceiptRecv, 1, 1);
			this.tableReceiptTotals.Controls.Add(this.lReceiptTotal, 0, 1);
			this.tableReceiptTotals.Controls.Add(this.lReceiptTotalText, 0, 0);
			this.tableReceiptTotals.Controls.Add(this.lReceiptRecvText, 1, 0);
			this.tableReceiptTotals.Controls.Add(this.lReceiptBalanceText, 2, 0);
			this.tableReceiptTotals.Controls.Add(this.lReceiptBalance, 2, 1);
			this.tableReceiptTotals.Name = "tableReceiptTotals";
			// 
			// lReceiptRecv
			// 
			this.lReceiptRecv.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lReceiptRecv, "lReceiptRecv");
			this.lReceiptRecv.ForeColor = System.Drawing.Color.White;
			this.lReceiptRecv.Name = "lReceiptRecv";
			// 
			// lReceiptTotal
			// 
			this.lReceiptTotal.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lReceiptTotal, "lReceiptTotal");
			this.lReceiptTotal.ForeColor = System.Drawing.Color.White;
			this.lReceiptTotal.Name = "lReceiptTotal";
			// 
			// lReceiptTotalText
			// 
			this.lReceiptTotalText.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lReceiptTotalText, "lReceiptTotalText");
			this.lReceiptTotalText.ForeColor = System.Drawing.Color.White;
			this.lReceiptTotalText.Name = "lReceiptTotalText";
			// 
			// lReceiptRecvText
			// 
			this.lReceiptRecvText.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lReceiptRecvText, "lReceiptRecvText");
			this.lReceiptRecvText.ForeColor = System.Drawing.Color.White;
			this.lReceiptRecvText.Name = "lReceiptRecvText";
			// 
			// lReceiptBalanceText
			// 
			this.lReceiptBalanceText.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lReceiptBalanceText, "lReceiptBalanceText");
			this.lReceiptBalanceText.ForeColor = System.Drawing.Color.White;
			this.lReceiptBalanceText.Name = "lReceiptBalanceText";
			// 
			// lReceiptBalance
			// 
			this.lReceiptBalance.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lReceiptBalance, "lReceiptBalance");
			this.lReceiptBalance.ForeColor = System.Drawing.Color.White;
			this.lReceiptBalance.Name = "lReceiptBalance";
			// 
			// functionButton6
			// 
			this.functionButton6.BgColor = System.Drawing.Color.Blue;
			this.functionButton6.CheckPermission = true;
			this.functionButton6.CheckPermissionAsFn = null;
			resources.ApplyResources(this.functionButton6, "functionButton6");
			this.functionButton6.EditMode = false;
			this.functionButton6.FunctionArg1 = null;
			this.functionButton6.FunctionArg2 = null;
			this.functionButton6.FunctionArg3 = null;
			this.functionButton6.FunctionNumber = StandardUtilities.FnNumbers.Payment_Edit_Total;
			this.functionButton6.FunctionYesOrNo = false;
			this.functionButton6.ImageName = null;
			this.functionButton6.Name = "functionButton6";
			this.functionButton6.OriginalBackImage = null;
			this.functionButton6.OriginalExtraText = null;
			this.functionButton6.OriginalImage = null;
			this.functionButton6.OriginalText = null;
			this.functionButton6.OverrideDefault.Back.Color1 = System.Drawing.Color.Blue;
			this.functionButton6.OverrideDefault.Back.Color2 = System.Drawing.Color.Blue;
			this.functionButton6.ReloadTextAndImageOnSizeChanged = true;
			this.functionButton6.StateCommon.Back.Color1 = System.Drawing.Color.Blue;
			this.functionButton6.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
			this.functionButton6.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.TopRight;
			this.functionButton6.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
			this.functionButton6.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.functionButton6.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
			this.functionButton6.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
			this.functionButton6.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.Hide;
			this.functionButton6.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
			this.functionButton6.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Bitstream Vera Sans Mono", 11F, System.Drawing.FontStyle.Bold);
			this.functionButton6.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
			this.functionButton6.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Hide;
			this.functionButton6.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
			this.functionButton6.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
			this.functionButton6.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
			this.functionButton6.TabStop = false;
			this.functionButton6.UseMnemonic = false;
			this.functionButton6.UseSmartMouseDown = false;
			this.functionButton6.Values.ExtraText = resources.GetString("functionButton6.Values.ExtraText");
			this.functionButton6.Values.Text = resources.GetString("functionButton6.Values.Text");
			// 
			// functionButton5
			// 
			this.functionButton5.BgColor = System.Drawing.Color.Blue;
			this.functionButton5.CheckPermission = true;
			this.functionButton5.CheckPermissionAsFn = null;
			resources.ApplyResources(this.functionButton5, "functionButton5");
			this.functionButton5.EditMode = false;
			this.functionButton5.FunctionArg1 = null;
			this.functionButton5.FunctionArg2 = null;
			this.functionButton5.FunctionArg3 = null;
			this.functionButton5.FunctionNumber = StandardUtilities.FnNumbers.Payment_Edit_Cashback;
			this.functionButton5.FunctionYesOrNo = false;
			this.functionButton5.ImageName = null;
			this.functionButton5.Name = "functionButton5";
			this.functionButton5.OriginalBackImage = null;
			this.functionButton5.OriginalExtraText = null;
			this.functionButton5.OriginalImage = null;
			this.functionButton5.OriginalText = null;
			this.functionButton5.OverrideDefault.Back.Color1 = System.Drawing.Color.Blue;
			this.functionButton5.OverrideDefault.Back.Color2 = System.Drawing.Color.Blue;
			this.functionButton5.ReloadTextAndImageOnSizeChanged = true;
			this.functionButton5.StateCommon.Back.Color1 = System.Drawing.Color.Blue;
			this.functionButton5.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
			this.functionButton5.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.TopRight;
			this.functionButton5.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
			this.functionButton5.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.functionButton5.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
			this.functionButton5.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
			this.functionButton5.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.Hide;
			this.functionButton5.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
			this.functionButton5.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Bitstream Vera Sans Mono", 11F, System.Drawing.FontStyle.Bold);
			this.functionButton5.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
			this.functionButton5.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Hide;
			this.functionButton5.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
			this.functionButton5.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
			this.functionButton5.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
			this.functionButton5.TabStop = false;
			this.functionButton5.UseMnemonic = false;
			this.functionButton5.UseSmartMouseDown = false;
			this.functionButton5.Values.ExtraText = resources.GetString("functionButton5.Values.ExtraText");
			this.functionButton5.Values.Text = resources.GetString("functionButton5.Values.Text");
			// 
			// btnOtherSample
			// 
			this.btnOtherSample.BgColor = System.Drawing.Color.Blue;
			this.btnOtherSample.CheckPermission = true;
			this.btnOtherSample.CheckPermissionAsFn = null;
			resources.ApplyResources(this.btnOtherSample, "btnOtherSample");
			this.btnOtherSample.EditMode = false;
			this.btnOtherSample.FunctionArg1 = null;
			this.btnOtherSample.FunctionArg2 = null;
			this.btnOtherSample.FunctionArg3 = null;
			this.btnOtherSample.FunctionNumber = StandardUtilities.FnNumbers.Payment_Edit_Tip;
			this.btnOtherSample.FunctionYesOrNo = false;
			this.btnOtherSample.ImageName = null;
			this.btnOtherSample.Name = "btnOtherSample";
			this.btnOtherSample.OriginalBackImage = null;
			this.btnOtherSample.OriginalExtraText = null;
			this.btnOtherSample.OriginalImage = null;
			this.btnOtherSample.OriginalText = null;
			this.btnOtherSample.OverrideDefault.Back.Color1 = System.Drawing.Color.Blue;
			this.btnOtherSample.OverrideDefault.Back.Color2 = System.Drawing.Color.Blue;
			this.btnOtherSample.ReloadTextAndImageOnSizeChanged = true;
			this.btnOtherSample.StateCommon.Back.Color1 = System.Drawing.Color.Blue;
			this.btnOtherSample.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
			this.btnOtherSample.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.TopRight;
			this.btnOtherSample.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
			this.btnOtherSample.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.btnOtherSample.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
			this.btnOtherSample.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
			this.btnOtherSample.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.Hide;
			this.btnOtherSample.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
			this.btnOtherSample.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Bitstream Vera Sans Mono", 11F, System.Drawing.FontStyle.Bold);
			this.btnOtherSample.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
			this.btnOtherSample.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Hide;
			this.btnOtherSample.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
			this.btnOtherSample.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
			this.btnOtherSample.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
			this.btnOtherSample.TabStop = false;
			this.btnOtherSample.UseMnemonic = false;
			this.btnOtherSample.UseSmartMouseDown = false;
			this.btnOtherSample.Values.ExtraText = resources.GetString("btnOtherSample.Values.ExtraText");
			this.btnOtherSample.Values.Text = resources.GetString("btnOtherSample.Values.Text");
			// 
			// functionButton1
			// 
			this.functionButton1.BgColor = System.Drawing.Color.Blue;
			this.functionButton1.CheckPermission = true;
			this.functionButton1.CheckPermissionAsFn = null;
			resources.ApplyResources(this.functionButton1, "functionButton1");
			this.functionButton1.EditMode = false;
			this.functionButton1.FunctionArg1 = null;
			this.functionButton1.FunctionArg2 = null;
			this.functionButton1.FunctionArg3 = null;
			this.functionButton1.FunctionNumber = StandardUtilities.FnNumbers.Payment_Edit_Base;
			this.functionButton1.FunctionYesOrNo = false;
			this.functionButton1.ImageName = null;
			this.functionButton1.Name = "functionButton1";
			this.functionButton1.OriginalBackImage = null;
			this.functionButton1.OriginalExtraText = null;
			this.functionButton1.OriginalImage = null;
			this.functionButton1.OriginalText = null;
			this.functionButton1.OverrideDefault.Back.Color1 = System.Drawing.Color.Blue;
			this.functionButton1.OverrideDefault.Back.Color2 = System.Drawing.Color.Blue;
			this.functionButton1.ReloadTextAndImageOnSizeChanged = true;
			this.functionButton1.StateCommon.Back.Color1 = System.Drawing.Color.Blue;
			this.functionButton1.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
			this.functionButton1.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.TopRight;
			this.functionButton1.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
			this.functionButton1.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.functionButton1.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
			this.functionButton1.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
			this.functionButton1.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.Hide;
			this.functionButton1.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
			this.functionButton1.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Bitstream Vera Sans Mono", 11F, System.Drawing.FontStyle.Bold);
			this.functionButton1.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
			this.functionButton1.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Hide;
			this.functionButton1.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
			this.functionButton1.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
			this.functionButton1.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
			this.functionButton1.TabStop = false;
			this.functionButton1.UseMnemonic = false;
			this.functionButton1.UseSmartMouseDown = false;
			this.functionButton1.Values.ExtraText = resources.GetString("functionButton1.Values.ExtraText");
			this.functionButton1.Values.Text = resources.GetString("functionButton1.Values.Text");
			// 
			// PaymentLines
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.tableButtons);
			this.Controls.Add(this.tableLayoutPanel2);
			this.Controls.Add(this.tableReceiptTotals);
			this.DoubleBuffered = true;
			this.Name = "PaymentLines";
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableButtons.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkSet)).EndInit();
			this.tableReceiptTotals.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		/// <summary>
		/// The payment grid that Reload fills.
		/// </summary>
		private System.Windows.Forms.TableLayoutPanel tableButtons;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Template for the base, tip, cashback and total buttons.
		/// </summary>
		private GUIs.Common.All.FunctionButton btnOtherSample;
		/// <summary>
		/// Template for every payment check button.
		/// </summary>
		private Krypton.Toolkit.KryptonCheckButton btnPaymentSample;
		/// <summary>
		/// Keeps at most one payment button checked; CurrentRPayment reads its checked button.
		/// </summary>
		private Krypton.Toolkit.KryptonCheckSet checkSet;
		private GUIs.Common.All.FunctionButton functionButton6;
		private GUIs.Common.All.FunctionButton functionButton5;
		/// <summary>
		/// Receipt total, received and balance block, hidden by Reload in some cases.
		/// </summary>
		private System.Windows.Forms.TableLayoutPanel tableReceiptTotals;
		private System.Windows.Forms.Label lTotal;
		private System.Windows.Forms.Label lTotalCashback;
		private System.Windows.Forms.Label lTotalTip;
		private System.Windows.Forms.Label lReceiptRecv;
		private System.Windows.Forms.Label lReceiptTotal;
		private System.Windows.Forms.Label lReceiptTotalText;
		private System.Windows.Forms.Label lReceiptRecvText;
		private System.Windows.Forms.Label lReceiptBalanceText;
		private System.Windows.Forms.Label lReceiptBalance;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label lTotalBase;
		private GUIs.Common.All.FunctionButton functionButton1;
	}
}
