/*
 * Gives the application's main panels a shared lifecycle and event hub. Activate subscribes the
 * panel to the database events and, when enabled, to the main form's key events, then starts its
 * timers; Deactivate stops the timers, clears the per-activation flags and unsubscribes. Outside
 * notices are re-raised as instance events (status, password, basket, stock, restaurant mode,
 * split and transfer mode), so child controls listen to the panel rather than to global sources.
 * The idle logout timer runs only while a user is logged in and NoTimeout is false, and login and
 * logout clear NoTimeout, NoLogout and SilentLogout. ZeroFunc ties these together after an order
 * ends, setting flags on the welcome panel before switching to it.
 */
using GUIs.Common.Kitchen;
using GUIs.Common.Login;
using GUIs.Common.Order;
using GUIs.Common.Settle;
using GUIs.Common.Split;
using StandardDataDb;
using StandardDataDb.Entities;
using static StandardDataDb.Entities.FlexPanels;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace GUIs.Manager
{
	public class MainUserControl : BaseUserControl
	{
		/// <summary>
		/// Readonly and set only by the CtrlModes constructor; the parameterless constructor leaves
		/// it at its default.
		/// </summary>
		public readonly CtrlModes CtrlMode;
		public bool EnableEventUserLogin { get; set; } = true;
		public bool EnableEventUserLogout { get; set; } = true;
		public bool UsePopupStatusForErrors { get; set; }
		public bool EnableEventUserClockInOut { get; set; }
		public bool EnableEventKeyPress { get; set; }
		public bool EnableEventKeyDown { get; set; }
		public bool EnableFingerprintReader { get; set; }
		/// <summary>
		/// Null for panels shown in place; IsPopup is derived from it.
		/// </summary>
		public Form PopupForm;
		public bool IsPopup => PopupForm != null;
		public bool IsWelcomeMainPanel => this == GuiVars.WelcomeMainPanel;
		/// <summary>
		/// Both timers start as null here, and every timer method checks for null, so a panel that
		/// never assigns them simply has no logout or refresh behaviour.
		/// </summary>
		protected Timer timerLogout = null, timerRefresh = null;
		/// <summary>
		/// Per-activation switches: Deactivate, OnUserLogin and OnUserLogout reset all three to
		/// false. NoTimeout keeps StartLogoutTimer from starting the idle timer.
		/// </summary>
		public bool NoTimeout, NoLogout, SilentLogout;
		public bool IsRecordingData;
		public string RecordedData = string.Empty;
		/// <summary>
		/// Quantity multiplier for the next entry; it starts at 1 and ZeroStateFlags puts it back
		/// to 1.
		/// </summary>
		public decimal Multiplication = decimal.One;
		public PasswordInput CurrentPasswordInput;
		public OrderReceiptBasketCtrl CurrentBasketCtrl;
		public bool IsStockQtyMode, IsOutOfStockMode;
		public UserControl CurrentFloorsTab;
		/// <summary>
		/// Null means no restaurant mode. Change it through SetRestaurantMode so the related desk
		/// and users are cleared and RestaurantModeChanged fires.
		/// </summary>
		public FnNumbers? CurrentRestaurantMode = null;
		public Desks RestaurantModeMasterDesk = null;
		public Users RestaurantModeMasterUser = null, RestaurantModeExeUser = null;
		public bool StartNewOrder;
		public PaymentLines CurrentPaymentLines = null;
		/// <summary>
		/// Function to run with its arguments; Deactivate clears all five, so they last for one
		/// activation only.
		/// </summary>
		public FnNumbers? StartupFnNr = null;
		public string StartupFnArg1 = null, StartupFnArg2 = null, StartupFnArg3 = null;
		public bool StartupFnArgYesNo = false;
		public CheckLines CurrentSplitLines = null;
		public SplitModes CurrentSplitModes = null;
		public TicketLines CurrentTicketLines = null;

		public MainUserControl()
            : base()
		{
			DoubleBuffered = true;
		}

		public MainUserControl(CtrlModes ctrlMode)
				: this()
		{
			CtrlMode = ctrlMode;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (timerLogout != null)
					timerLogout.Dispose();
				if (timerRefresh != null)
					timerRefresh.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Activate events
		public override bool Activate()
		{
			try
			{
				IsRecordingData = false;
				RecordedData = string.Empty;
				// Resets restaurant mode to none without touching the status; this raises
				// RestaurantModeChanged only if a mode was still set.
				SetRestaurantMode(null, false);
				// Subscriptions follow the Enable flags as they stand at activation; changing a
				// flag while active takes effect only at the next Activate.
				if (EnableEventUserLogin)
					DbEvents.UserLogin += OnUserLogin;
				if (EnableEventUserLogout)
					DbEvents.UserLogout += OnUserLogout;
				if (EnableEventUserClockInOut)
					DbEvents.UserClockInOut += OnUserClockInOut;
				DbEvents.ReloadDatabase += OnReloadDatabase;
				DbEvents.ConnectionLost += OnConnectionLost;
				DbEvents.ConnectionBack += OnConnectionBack;
				// Key events are taken from the main form rather than this control; with no main
				// form they are not hooked.
				if (GuiVars.FormMain != null)
				{
					if (EnableEventKeyPress)
						GuiVars.FormMain.KeyPress += KeyPressHandling;
					if (EnableEventKeyDown)
						GuiVars.FormMain.KeyDown += KeyDownHandling;
				}
				ActivateExtraEvents();
				StartTimers();
				// Raises the static event shared by all panels, with this panel as sender, before
				// the base activation runs.
				OnAnyActivate(this, null);
				return base.Activate();
			}
			catch (Exception ex)
			{
				// Failures are reported through Ex and become a false return instead of
				// propagating.
				ex.Ex(typeof(MainUserControl), false, false);
				return false;
			}
		}

		public override void StartTimers()
		{
			try
			{
				// The logout timer starts only if its conditions hold; the refresh timer starts
				// whenever it exists.
				StartLogoutTimer();
				if (timerRefresh != null)
					timerRefresh.Start();
				base.StartTimers();
			}
			catch (Exception ex)
			{
				ex.Ex(typeof(MainUserControl), false, false);
			}
		}

		public override bool Deactivate()
		{
			try
			{
				// Timers stop first, so no idle logout or refresh tick fires on a panel that is
				// being torn down.
				StopTimers();
				DeactivateExtraEvents();
				NoTimeout = false;
				NoLogout = false;
				SilentLogout = false;
				StartNewOrder = false;
				StartupFnNr = null;
				StartupFnArg1 = null;
				StartupFnArg2 = null;
				StartupFnArg3 = null;
				StartupFnArgYesNo = false;
				// Removal ignores the Enable flags, so handlers are dropped even if a flag changed
				// while the panel was active.
				DbEvents.UserLogin -= OnUserLogin;
				DbEvents.UserLogout -= OnUserLogout;
				DbEvents.UserClockInOut -= OnUserClockInOut;
				DbEvents.ReloadDatabase -= OnReloadDatabase;
				DbEvents.ConnectionLost -= OnConnectionLost;
				DbEvents.ConnectionBack -= OnConnectionBack;
				if (GuiVars.FormMain != null)
				{
					GuiVars.FormMain.KeyPress -= KeyPressHandling;
					GuiVars.FormMain.KeyDown -= KeyDownHandling;
				}
				OnAnyDeactivate(this, null);
				return base.Deactivate();
			}
			catch (Exception ex)
			{
				ex.Ex(typeof(MainUserControl), false, false);
				return false;
			}
		}

		public override void StopTimers()
		{
			try
			{
				// Reverse of StartTimers: base timers stop before this class's own.
				base.StopTimers();
				StopLogoutTimer();
				if (timerRefresh != null)
					timerRefresh.Stop();
			}
			catch (Exception ex)
			{
				ex.Ex(typeof(MainUserControl), false, false);
			}
		}

		public static event EventHandler AnyActivateMainPanel;

		/// <summary>
		/// Static and shared by all panels; subscribers receive the panel itself as sender.
		/// </summary>
		public static void OnAnyActivate(object sender, EventArgs e)
		{
			AnyActivateMainPanel?.Invoke(sender, e);
		}

		public static event EventHandler AnyDeactivateMainPanel;

		public static void OnAnyDeactivate(object sender, EventArgs e)
		{
			AnyDeactivateMainPanel?.Invoke(sender, e);
		}
		#endregion

		/// <summary>
		/// The base panel handles no functions and returns null; derived panels override it to run
		/// fnnr with its optional arguments.
		/// </summary>
		public virtual object CallFunction(object sender, FnNumbers fnnr, string arg1 = null, string arg2 = null, string arg3 = null, bool yesno = false)
		{ return null; }

		protected virtual void KeyPressHandling(object sender, KeyPressEventArgs e)
		{ }

		protected virtual void KeyDownHandling(object sender, KeyEventArgs e)
		{ }

		/// <summary>
		/// Only failures can go to a popup, and only when UsePopupStatusForErrors is set; plain
		/// messages always go to the ReloadStatus event.
		/// </summary>
		public override void SetStatus(string text = null, bool isFailure = false)
		{
			SetStatus(text, isFailure, isFailure && UsePopupStatusForErrors);
		}

		public void SetStatus(string text, bool isFailure, bool usePopup)
		{
			try
			{
				// In popup mode the status line is first cleared through the event, then the base
				// implementation gets the text. Example: SetStatus("Error", true) with the popup
				// flag set raises ReloadStatus with null and passes "Error" to the base;
				// SetStatus("Paid") raises ReloadStatus with "Paid".
				if (usePopup)
				{
					OnReloadStatus(this, new ReloadStatus_Args { text = null, isFailure = false });
					base.SetStatus(text, isFailure);
				}
				else
					OnReloadStatus(this, new ReloadStatus_Args { text = text, isFailure = isFailure });
			}
			catch (Exception ex)
			{
				ex.Ex(typeof(MainUserControl), false, false);
			}
		}

		public void SetPassword(string password)
		{
			try
			{
				OnReloadPassword(this, new ReloadPassword_Args { password = password });
			}
			catch (Exception ex)
			{
				ex.Ex(typeof(MainUserControl), false, false);
			}
		}

		/// <summary>
		/// Resets the entry modifiers and raises ReloadStateFlags so listeners redraw them.
		/// </summary>
		public virtual void ZeroStateFlags()
		{
			try
			{
				Multiplication = decimal.One;
				IsStockQtyMode = IsOutOfStockMode = false;
				OnReloadStateFlags(this, null);
			}
			catch (Exception ex)
			{
				ex.Ex(typeof(MainUserControl), false, false);
			}
		}

		public virtual void ZeroTextAndData()
		{
			try
			{
				RecordedData = string.Empty;
				IsRecordingData = false;
				if (CurrentBasketCtrl != null)
					CurrentBasketCtrl.InputBox.Text = string.Empty;
				// The object cast makes this a plain reference check that bypasses any == overload
				// on PasswordInput; the Control cast reaches its Text.
				if ((object)CurrentPasswordInput != null)
					((Control)CurrentPasswordInput).Text = string.Empty;
			}
			catch (Exception ex)
			{
				ex.Ex(typeof(MainUserControl), false, false);
			}
		}

		/// <summary>
		/// Resets the panel after an order is settled or fails. Flags and input are always cleared
		/// first, so they are empty even when the method switches panels.
		/// forceShowMenu, stopPickSpinEditors and mainBackToClient are for the panels that have a
		/// menu, pick editors or a client view to return to; they override this and act on them.
		/// </summary>
		public virtual void ZeroFunc(bool logoutWhenCrashOrFinalized = false, bool reloadInStockButtons = false, bool forceShowMenu = false, bool stopPickSpinEditors = false, bool mainBackToClient = false)
		{
			try
			{
				ZeroStateFlags();
				ZeroTextAndData();
				// Leaves for the welcome panel when nobody is logged in, there is no receipt, or
				// allreceipts is IsNOE. While a user is still logged in and one of the three
				// settle behaviours is set, flags go on the welcome panel first so its activation
				// reads them. The early return skips reloadInStockButtons.
				if (logoutWhenCrashOrFinalized)
				{
					if (!DbVars.IsLoggedIn || DbVars.receipt == null || DbVars.allreceipts.IsNOE())
					{
						if (DbVars.IsLoggedIn)
						{
							if (AppSetts.AfterSettle_Behaviour.In(
								AppSetts.After_Settle.LogoutSilently, // 1
								AppSetts.After_Settle.LogoutSilently_FreshOrder_WithinTimeout, // 2
								AppSetts.After_Settle.ContinueOrderInWaitStaffArea)) // 10
							{
								GuiVars.WelcomeMainPanel.NoLogout = true; // NoLogout for silently logout? yes, because we do a manual logout at ActivateMain
								// True only for ContinueOrderInWaitStaffArea with no open receipt
								// and a last finished receipt that is unchanged and of purchase or
								// refund type. Example: that setting, with receipt null and an
								// unchanged purchase as the last receipt, sets NoLogout, NoTimeout
								// and StartNewOrder to true; LogoutSilently sets only NoLogout.
								bool startNewOutOfReceiptPurchaseOrRefund =
									DbVars.receipt == null
									&& AppSetts.AfterSettle_Behaviour == AppSetts.After_Settle.ContinueOrderInWaitStaffArea // 10
									&& DbVars.lastFinishedReceipt != null
									&& !DbVars.lastFinishedReceipt.IsRpChanged
									&& DbVars.lastFinishedReceipt.IsPurchaseOrRefundType;
								if (AppSetts.AfterSettle_Behaviour == AppSetts.After_Settle.LogoutSilently_FreshOrder_WithinTimeout // 2
									|| startNewOutOfReceiptPurchaseOrRefund)
								{
									// NoTimeout for silently logout? yes, because it just logged out, and it's for fastfood behaviour
									GuiVars.WelcomeMainPanel.NoTimeout = true;
								}
								if (startNewOutOfReceiptPurchaseOrRefund)
									GuiVars.WelcomeMainPanel.StartNewOrder = true;
							}
						}
						// Runs even when nobody is logged in; then no flags were set before the
						// switch.
						GuiVars.FormMain.ActivateMain(GuiVars.WelcomeMainPanel);
						return;
					}
				}
				if (reloadInStockButtons)
					ReloadInStockButtons(forceReload: true);
			}
			catch (Exception ex)
			{
				ex.Ex(typeof(MainUserControl), false, false);
			}
		}

		public virtual void ReloadInStockButtons(bool forceReload = false)
		{
			try
			{
				// With no connection or with the quantity display setting off, nothing is reloaded
				// and ReloadInStock is not raised.
				if (!DbVars.CurrentCfgIsConnected)
					return;
				if (!AppSetts.MenuItemButtonDisplayQty)
					return;
				// Forcing passes null instead of the last remote vid to ReloadCacheQuick;
				// listeners then get the force flag and the current receipt.
				StockQty.ReloadCacheQuick((DbScope)null, forceReload ? null : BaseEntity<StockQty>.LastRemoteVid);
				OnReloadInStock(this, new ReloadInStock_Args { forceReload = forceReload, receipt = DbVars.receipt });
			}
			catch (Exception ex)
			{
				ex.Ex(typeof(MainUserControl), false, false);
			}
		}

		/// <summary>
		/// Virtual, so each panel can use its own idle limit; zero or less keeps StartLogoutTimer
		/// from starting the timer.
		/// </summary>
		public virtual int GetLogoutIdle_TimeoutSeconds()
		{ return AppSetts.LogoutIdle_TimeoutSeconds_WelcomeScreen; }

		public void StartLogoutTimer()
		{
			try
			{
				if (timerLogout == null)
					return;
				// No idle logout without a logged-in user, or while NoTimeout is set for this
				// activation.
				if (DbVars.IsLoggedIn && !NoTimeout)
				{
					int sec = GetLogoutIdle_TimeoutSeconds();
					if (sec > 0)
					{
						// Seconds to milliseconds: 90 becomes 90000. The limit is read again on
						// every start, so a changed setting applies at the next restart.
						timerLogout.Interval = sec * 1000;
						timerLogout.Start();
					}
				}
			}
			catch (Exception ex)
			{
				ex.Ex(typeof(MainUserControl), false, false);
			}
		}

		/// <summary>
		/// Returns whether the timer was running, which RestartLogoutTimer relies on.
		/// </summary>
		public bool StopLogoutTimer()
		{
			try
			{
				if (timerLogout != null && timerLogout.Enabled)
				{
					timerLogout.Stop();
					return true;
				}
				return false;
			}
			catch (Exception ex)
			{
				ex.Ex(typeof(MainUserControl), false, false);
				return false;
			}
		}

		public void RestartLogoutTimer()
		{
			try
			{
				// Restarts only a running timer, so activity cannot start one that NoTimeout or a
				// logout left stopped. Stopping and starting again begins a full interval.
				if (StopLogoutTimer())
					StartLogoutTimer();
			}
			catch (Exception ex)
			{
				ex.Ex(typeof(MainUserControl), false, false);
			}
		}

		public void SetFocusAndRestartLogoutTimer(bool restartLogoutTimer = false, bool setFocus = false)
		{
			// When both are requested, the timer restart happens before the focus change.
			if (restartLogoutTimer)
				RestartLogoutTimer();
			if (setFocus)
				SetFocus();
		}

		/// <summary>
		/// Empty hooks; derived panels override them to handle the ticks.
		/// </summary>
		public virtual void timerRefresh_Tick(object sender, EventArgs e)
		{ }

		protected virtual void timerLogout_Tick(object sender, EventArgs e)
		{ }

		/// <summary>
		/// Status text for listeners; a null text with isFailure false clears the status line, as
		/// SetStatus does in popup mode.
		/// </summary>
		public class ReloadStatus_Args : EventArgs
		{
			public string text;
			public bool isFailure;
		}

		public event EventHandler<ReloadStatus_Args> ReloadStatus;

		public void OnReloadStatus(object sender, ReloadStatus_Args e)
		{
			ReloadStatus?.Invoke(sender, e);
		}

		public event EventHandler ActivateMainPanel;

		public void OnActivate(object sender, EventArgs e)
		{
			ActivateMainPanel?.Invoke(sender, e);
		}

		public event EventHandler DeactivateMainPanel;

		public void OnDeactivate(object sender, EventArgs e)
		{
			DeactivateMainPanel?.Invoke(sender, e);
		}

		public class ReloadPassword_Args : EventArgs
		{
			public string password;
		}

		public event EventHandler<ReloadPassword_Args> ReloadPassword;

		public void OnReloadPassword(object sender, ReloadPassword_Args e)
		{
			ReloadPassword?.Invoke(sender, e);
		}

		public event EventHandler UserLogin;

		/// <summary>
		/// Clears the per-activation flags before subscribers run and starts the idle timer after
		/// them, so a handler that sets NoTimeout again still keeps the timer off.
		/// </summary>
		public void OnUserLogin(object sender, EventArgs e)
		{
			NoTimeout = false;
			NoLogout = false;
			SilentLogout = false; // sic!
			UserLogin?.Invoke(sender, e);
			StartLogoutTimer();
		}

		public event EventHandler UserLogout;

		/// <summary>
		/// Also drops any restaurant mode with its desk and users before subscribers hear of the
		/// logout.
		/// </summary>
		public void OnUserLogout(object sender, EventArgs e)
		{
			NoTimeout = false;
			NoLogout = false;
			SilentLogout = false; // sic!
			SetRestaurantMode(null, false);
			UserLogout?.Invoke(sender, e);
		}

		public event EventHandler UserClockInOut;

		public void OnUserClockInOut(object sender, EventArgs e)
		{
			UserClockInOut?.Invoke(sender, e);
		}

		public event EventHandler ReloadDatabase;

		public void OnReloadDatabase(object sender, EventArgs e)
		{
			ReloadDatabase?.Invoke(sender, e);
		}

		public event EventHandler ConnectionLost;

		public void OnConnectionLost(object sender, EventArgs e)
		{
			// ConnectionLost listeners run at once on the raising thread; the _Invoke event is
			// deferred through CtrlHelper.BeginInvoke with this control as target.
			ConnectionLost?.Invoke(sender, e);
			CtrlHelper.BeginInvoke(this, () => { OnConnectionLost_Invoke(sender, e); });
		}

		public event EventHandler ConnectionLost_Invoke;

		public void OnConnectionLost_Invoke(object sender, EventArgs e)
		{
			ConnectionLost_Invoke?.Invoke(sender, e);
		}

		public event EventHandler ConnectionBack;

		public void OnConnectionBack(object sender, EventArgs e)
		{
			ConnectionBack?.Invoke(sender, e);
			CtrlHelper.BeginInvoke(this, () => { OnConnectionBack_Invoke(sender, e); });
		}

		public event EventHandler ConnectionBack_Invoke;

		public void OnConnectionBack_Invoke(object sender, EventArgs e)
		{
			// Reloads the basket with the current receipt first, so basket listeners are updated
			// before ConnectionBack_Invoke listeners run.
			OnReloadBasket(this, new ReloadBasket_Args { receipt = DbVars.receipt });
			ConnectionBack_Invoke?.Invoke(sender, e);
		}

		/// <summary>
		/// The reload after reconnection leaves selectedObject and forceClearRows at their
		/// defaults.
		/// </summary>
		public class ReloadBasket_Args : EventArgs
		{
			public Receipts receipt;
			public object selectedObject;
			public bool forceClearRows;
		}

		public event EventHandler<ReloadBasket_Args> ReloadBasket;

		public void OnReloadBasket(object sender, ReloadBasket_Args e)
		{
			ReloadBasket?.Invoke(sender, e);
		}

		public event EventHandler ReloadStateFlags;

		public void OnReloadStateFlags(object sender, EventArgs e)
		{
			ReloadStateFlags?.Invoke(sender, e);
		}

		public class ReloadInStock_Args : EventArgs
		{
			public bool forceReload;
			public Receipts receipt;
		}

		public event EventHandler<ReloadInStock_Args> ReloadInStock;

		public void OnReloadInStock(object sender, ReloadInStock_Args e)
		{
			ReloadInStock?.Invoke(sender, e);
		}

		public List<RItems> GetCurrentRItems()
		{
			// Null when there is no basket or no item list; otherwise a new list ordered by
			// displayweight, so sorting it leaves the basket's own collection in order.
			return CurrentBasketCtrl?.CurrentRItems?.OrderBy(r => r.displayweight).ToList();
		}

		public string GetCurrentInputText()
		{
			// Null when there is no basket or no input box.
			return CurrentBasketCtrl?.InputBox?.Text;
		}

		public event EventHandler RestaurantModeChanged;

		public void OnRestaurantModeChanged(object sender, EventArgs e)
		{
			RestaurantModeChanged?.Invoke(sender, e);
		}

		/// <summary>
		/// raiseEvent is computed before the assignment, and only a null mode clears the desk and
		/// users. Example: from X to X fires nothing; from X to null clears the three fields and
		/// fires once; from null to null clears them but fires nothing. The event is raised with a
		/// null sender.
		/// </summary>
		public void SetRestaurantMode(FnNumbers? mode, bool clearStatus = false)
		{
			try
			{
				bool clearData = mode == null;
				bool raiseEvent = (mode != CurrentRestaurantMode);
				CurrentRestaurantMode = mode;
				if (clearData)
				{
					RestaurantModeMasterDesk = null;
					RestaurantModeMasterUser = null;
					RestaurantModeExeUser = null;
				}
				if (clearStatus)
					SetStatus(null, false);
				if (raiseEvent)
					OnRestaurantModeChanged(null, null);
			}
			catch (Exception ex)
			{
				ex.Ex(typeof(MainUserControl), false, false);
			}
		}

		public class RefreshTables_Args : EventArgs
		{
			public object selectedObject;
		}

		public event EventHandler<RefreshTables_Args> RefreshTables;

		public void OnRefreshTables(object sender, RefreshTables_Args e)
		{
			RefreshTables?.Invoke(sender, e);
		}

		/// <summary>
		/// All four are false while no split modes are set.
		/// </summary>
		public bool IsSelectMode => CurrentSplitModes != null && CurrentSplitModes.IsSelectMode;
		public bool IsCombineMode => CurrentSplitModes != null && CurrentSplitModes.IsCombineMode;
		public bool IsSplitItemMode => CurrentSplitModes != null && CurrentSplitModes.IsSplitItemMode;
		public bool IsUnsplitItemMode => CurrentSplitModes != null && CurrentSplitModes.IsUnsplitItemMode;

		public event EventHandler SplitModeChanged;

		public void OnSplitModeChanged(object sender, EventArgs e)
		{
			SplitModeChanged?.Invoke(sender, e);
		}

		public event EventHandler TransferModeChanged;

		public void OnTransferModeChanged(object sender, EventArgs e)
		{
			TransferModeChanged?.Invoke(sender, e);
		}
	}
}
