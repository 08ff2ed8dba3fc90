/*
 * Runs the screen that splits an open order into separate checks. PreActivate refuses to open the
 * screen unless a POS number is set, a user is logged in, receipts are loaded and at least one
 * item is active. CallFunction sends each function number either to a private Func_ handler or to
 * a MainHelper routine, and all of these act on CurrentSplitLines. Applying the split goes through
 * MainHelper.Func_Apply_SplitTransfer, and the screen returns to the order panel only when that
 * call succeeds. Cancelling returns to the order panel without applying anything. Every handler
 * logs exceptions through TraceHelper instead of letting them propagate.
 */
using GUIs.Common.Split;
using GUIs.Manager;
using StandardUtilities;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace ePOS.GUI.MainPanels.Split
{
    /// <summary>
    /// SplitUC
    /// </summary>
    internal class SplitUC : MasterUserControl
    {
        /// <summary>
        /// Designer container; Dispose releases it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private Krypton.Toolkit.KryptonPanel wholePanel;
        private GUIs.Common.All.StatusLabel loginStatus1;
        private GUIs.Common.Split.SplitNavigation splitNavigation1;
        private CheckLines checkLines1;

        /// <summary>
        /// Public and never assigned in this class; whatever the caller stores here is passed as
        /// the acting user to Func_Apply_SplitTransfer.
        /// </summary>
        public StandardDataDb.Entities.Users AuditTrailExeUser;

        private GUIs.Common.Split.SplitModes splitModesNavigation1;

        /// <summary>
        /// Adds one empty line through AddEmpty; does nothing when CurrentSplitLines is null.
        /// </summary>
        private void Func_Seat_Add()
        {
            try
            {
                if (this.CurrentSplitLines != null)
                    this.CurrentSplitLines.AddEmpty();
            }
            catch (Exception ex) { StandardPure.TraceHelper.Ex(ex, typeof(SplitUC)); }
        }

        /// <summary>
        /// Walks a chain of casts: the sender must be a FunctionButton, its Tag a CheckLine, and
        /// that line's Tag a Receipts. Any failed cast returns silently. The chosen receipt is then
        /// swapped with one the user picks in OrdersForm. For example, with guests 1, 2 and 3,
        /// picking guest 3 for guest 1 calls ReplaceBasketLines(guest1, guest3).
        /// </summary>
        private void Func_Seat_Popup(object sender)
        {
            try
            {
                GUIs.Common.All.FunctionButton ctr_fb = sender as GUIs.Common.All.FunctionButton;
                if (ctr_fb == null)
                    return;
                CheckLine cl = ctr_fb.Tag as CheckLine;
                if (cl == null)
                    return;
                StandardDataDb.Entities.Receipts rb = cl.Tag as StandardDataDb.Entities.Receipts;
                if (rb == null)
                    return;

                if (this.CurrentSplitLines != null)
                {
                    var recs = this.CurrentSplitLines.GetAllReceipts();
                    // With zero or one receipt there is no other order to switch with, so no
                    // dialog is shown.
                    if (recs == null || recs.Count <= 1)
                        return;

                    ePOS.GUI.Forms.OrdersForm form = new Forms.OrdersForm(string.Format("Switch Order {0} with:", rb.guestnr), recs, rb, true, false, false);
                    GUIs.GUIsHelper.ShowDialogFormMainAndDispose(form, this);
                    // If the dialog closes without a choice, ResultReceipt stays null and the
                    // lines are left unchanged.
                    if (form.ResultReceipt != null)
                    {
                        StandardDataDb.Entities.Receipts newRec = form.ResultReceipt;
                        this.CurrentSplitLines.ReplaceBasketLines(rb, newRec);
                    }
                }
            }
            catch (Exception ex) { StandardPure.TraceHelper.Ex(ex, typeof(SplitUC)); }
        }

        private void Func_Split_All_Evenly()
        {
            try
            {
                // An even split also needs a selected basket line, not just the line collection.
                if (this.CurrentSplitLines == null || this.CurrentSplitLines.CurrentBasketLine == null)
                    return;
                this.CurrentSplitLines.SplitEvenly();
            }
            catch (Exception ex) { StandardPure.TraceHelper.Ex(ex, typeof(SplitUC)); }
        }

        private void Func_Split_Combine_All()
        {
            try
            {
                if (this.CurrentSplitLines != null)
                    this.CurrentSplitLines.CombineAll();
            }
            catch (Exception ex) { StandardPure.TraceHelper.Ex(ex, typeof(SplitUC)); }
        }

        /// <summary>
        /// The base class is given the Order mode. GuiVars.CurrentMainPanel points at this panel
        /// only while InitializeComponent runs and is reset to null afterwards. Because SetFocus
        /// returns early unless it is the current panel, focusing does nothing until something else
        /// makes it current.
        /// </summary>
        public SplitUC() :
            base(StandardDataDb.Entities.FlexPanels.CtrlModes.Order)
        {
            GUIs.Manager.GuiVars.CurrentMainPanel = this;

            this.InitializeComponent();

            this.Text = "SPLIT";
            this.Dock = DockStyle.Fill;
            this.UsePopupStatusForErrors = true;

            // This panel turns off global key press and key down handling, login and logout
            // events, and the fingerprint reader.
            this.EnableEventKeyPress = false;
            this.EnableEventKeyDown = false;
            this.EnableEventUserLogin = false;
            this.EnableEventUserLogout = false;
            this.EnableFingerprintReader = false;

            GUIs.Manager.GuiVars.CurrentMainPanel = null;
        }

        /// <summary>
        /// Runs the checks in a fixed order; the first one that fails shows a status message and
        /// returns false. An exception also shows its text and returns false. Only when every check
        /// passes does the base class decide.
        /// </summary>
        public override bool PreActivate()
        {
            try
            {
                if (!StandardDataDb.Provider.DbVars.CRNR.HasValue)
                {
                    GuiVars.SetActiveStatus("POS number must be set!", true);
                    return false;
                }
                if (!StandardDataDb.Provider.DbVars.IsLoggedIn)
                {
                    GuiVars.SetActiveStatus("You must be logged in!", true);
                    return false;
                }
                if (StandardDataDb.Provider.DbVars.receipt == null || StandardDataDb.Provider.DbVars.allreceipts == null || StandardDataDb.Provider.DbVars.allreceipts.Count == 0)
                {
                    GuiVars.SetActiveStatus("Order is not set!", true);
                    return false;
                }
                // Passes when at least one receipt holds an item with IsActiveStatus. Two receipts
                // whose items are all inactive still fail with "No items!".
                if (!(
                    from r in StandardDataDb.Provider.DbVars.allreceipts
                    where (r.ritems.Any(i => i.IsActiveStatus))
                    select r
                    ).Any())
                {
                    GuiVars.SetActiveStatus("No items!", true);
                    return false;
                }

                return base.PreActivate();
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(SplitUC));
                GuiVars.SetActiveStatus(ex.ToString(), true);
                return false;
            }
        }
        public override bool Activate()
        {
            try
            {
                // Layout stays suspended for the whole activation; the finally block resumes it
                // even when an exception returns false.
                GUIs.CtrlHelper.SuspendLayout(this);

                // The global keyboard is on only in terminal mode with the counter's auto flag
                // set; otherwise it is off.
                GUIs.KeyHelper.KeyboardGlobalOn = (StandardUtilities.ArgsHelper.IsMode_Terminal && StandardDataDb.Entities.Counters.CrKeyboardLocalOnAuto);

                this.SetStatus(string.Empty, false);

                Devices.Type.LineDisplay.PrintReceipt(StandardDataDb.Provider.DbVars.receipt);
                // The null-conditional skips the popup when there is no secondary display.
                Devices.DeviceManager.MySecondaryDisplay?.DisplayPopupForm(this, FormMain.me.EPOS_LOGO);

                // Subscribers get OnActivate before the base activation runs.
                this.OnActivate(this, new EventArgs());
                return base.Activate();
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(SplitUC));
                return false;
            }
            finally
            {
                GUIs.CtrlHelper.ResumeLayout(this);
            }
        }
        /// <summary>
        /// Mirrors Activate: raises OnDeactivate under suspended layout, and the finally block
        /// resumes layout even on failure.
        /// </summary>
        public override bool Deactivate()
        {
            try
            {
                this.SuspendLayout();

                this.OnDeactivate(this, new EventArgs());
                return base.Deactivate();
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(SplitUC));
                return false;
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        public override void SetFocus()
        {
            try
            {
                // Focus moves only when the app is neither starting nor closing, this panel is the
                // current main panel and split lines exist; keyboard input then goes to
                // CurrentSplitLines.
                if (StandardDataDb.Provider.DbVars.IsStartingAppInProgress || StandardDataDb.Provider.DbVars.IsClosingAppInProgress || GuiVars.CurrentMainPanel != this ||
                    this.CurrentSplitLines == null)
                    return;
                this.Focus();
                this.ActiveControl = this.CurrentSplitLines;
            }
            catch (Exception ex) { StandardPure.TraceHelper.Ex(ex, typeof(SplitUC)); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the four child controls inside wholePanel. Their sizes and positions come from
        /// the resource file through ApplyResources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplitUC));
            this.wholePanel = new Krypton.Toolkit.KryptonPanel();
            this.checkLines1 = new GUIs.Common.Split.CheckLines();
            this.splitModesNavigation1 = new GUIs.Common.Split.SplitModes();
            this.loginStatus1 = new GUIs.Common.All.StatusLabel();
            this.splitNavigation1 = new GUIs.Common.Split.SplitNavigation();
            ((System.ComponentModel.ISupportInitialize)(this.wholePanel)).BeginInit();
            this.wholePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // wholePanel
            // 
            this.wholePanel.Controls.Add(this.checkLines1);
            this.wholePanel.Controls.Add(this.splitModesNavigation1);
            this.wholePanel.Controls.Add(this.loginStatus1);
            this.wholePanel.Controls.Add(this.splitNavigation1);
            resources.ApplyResources(this.wholePanel, "wholePanel");
            this.wholePanel.Name = "wholePanel";
            this.wholePanel.StateCommon.Color1 = System.Drawing.Color.Black;
            // 
            // checkLines1
            // 
            this.checkLines1.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.checkLines1, "checkLines1");
            this.checkLines1.Name = "checkLines1";
            // 
            // splitModesNavigation1
            // 
            this.splitModesNavigation1.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.splitModesNavigation1, "splitModesNavigation1");
            this.splitModesNavigation1.Name = "splitModesNavigation1";
            // 
            // loginStatus1
            // 
            this.loginStatus1.BackColor = System.Drawing.Color.Black;
            this.loginStatus1.ColorFailure = System.Drawing.Color.Red;
            this.loginStatus1.ColorSuccess = System.Drawing.Color.Green;
            resources.ApplyResources(this.loginStatus1, "loginStatus1");
            this.loginStatus1.ForeColor = System.Drawing.Color.Green;
            this.loginStatus1.HideWhenEmpty = true;
            this.loginStatus1.Name = "loginStatus1";
            // 
            // splitNavigation1
            // 
            this.splitNavigation1.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.splitNavigation1, "splitNavigation1");
            this.splitNavigation1.Name = "splitNavigation1";
            // 
            // SplitUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.wholePanel);
            this.Cursor = System.Windows.Forms.Cursors.Cross;
            this.Name = "SplitUC";
            ((System.ComponentModel.ISupportInitialize)(this.wholePanel)).EndInit();
            this.wholePanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #region CallFunction

        private void Func_Cancel_Split()
        {
            try
            {
                // Cancelling leaves the split lines unapplied and switches back to the order
                // panel.
                GuiVars.FormMain.ActivateMain(FormMain.me.ucOrder);
            }
            catch (Exception ex) { StandardPure.TraceHelper.Ex(ex, typeof(SplitUC)); }
        }

        private void Func_Apply_Split()
        {
            try
            {
                if (this.CurrentSplitLines == null)
                    return;
                // Passes Split_Check as the function number, along with the audit user. When the
                // call returns false, the split screen stays open so the user can keep working.
                if (MainHelper.Func_Apply_SplitTransfer(this.CurrentSplitLines, StandardUtilities.FnNumbers.Split_Check, true, this.AuditTrailExeUser, null))
                {
                    //Set form
                    GuiVars.FormMain.ActivateMain(FormMain.me.ucOrder);
                }

            }
            catch (Exception ex) { StandardPure.TraceHelper.Ex(ex, typeof(SplitUC)); }
        }

        /// <summary>
        /// Always returns null. NotSet and NotSetNonFocus return at once, yet the finally block
        /// still runs for them. When yesno is true, any answer other than Yes cancels the call.
        /// Function numbers with no case show a "not implemented" status.
        /// </summary>
        public override object CallFunction(object sender, FnNumbers fnnr, string arg1, string arg2, string arg3, bool yesno)
        {
            try
            {
                if (fnnr == FnNumbers.NotSet || fnnr == FnNumbers.NotSetNonFocus) return null;

                if (yesno && MessageBox.Show("Are you sure you want to use this function?", "?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return null;

                switch (fnnr)
                {
                    // Logout leaves the split screen by way of cancel rather than logging out.
                    case FnNumbers.Logout:
                        this.Func_Cancel_Split();
                        break;
                    // Finalize applies the split.
                    case FnNumbers.Finalize:
                        this.Func_Apply_Split();
                        break;
                    case FnNumbers.Split_Evenly:
                        this.Func_Split_All_Evenly();
                        break;
                    case FnNumbers.Split_Combine_All:
                        this.Func_Split_Combine_All();
                        break;
                    case FnNumbers.Order_Add:
                        this.Func_Seat_Add();
                        break;
                    case FnNumbers.Order_Popup:
                        this.Func_Seat_Popup(sender);
                        break;
                    // Navigation, selection and flag functions pass the whole panel to MainHelper.
                    case FnNumbers.Basket_Up:
                        MainHelper.Func_CheckLines_BasketMoveUp(this);
                        break;
                    case FnNumbers.Basket_Down:
                        MainHelper.Func_CheckLines_BasketMoveDown(this);
                        break;
                    case FnNumbers.Basket_Up_End:
                        MainHelper.Func_CheckLines_BasketMoveUpEnd(this);
                        break;
                    case FnNumbers.Basket_Down_End:
                        MainHelper.Func_CheckLines_BasketMoveDownEnd(this);
                        break;
                    case FnNumbers.Basket_Select_All:
                        MainHelper.Func_CheckLines_Basket_Select_All(this);
                        break;
                    case FnNumbers.Basket_Select_None:
                        MainHelper.Func_CheckLines_Basket_Select_None(this);
                        break;
                    case FnNumbers.Flag_Split_Select:
                        MainHelper.Func_Flag_Split_Select(this);
                        break;
                    case FnNumbers.Flag_Split_Combine:
                        MainHelper.Func_Flag_Split_Combine(this);
                        break;
                    case FnNumbers.Flag_Split_SplitItem:
                        MainHelper.Func_Flag_Split_SplitItem(this);
                        break;
                    case FnNumbers.Flag_Split_UnsplitItem:
                        MainHelper.Func_Flag_Split_UnsplitItem(this);
                        break;
                    case FnNumbers.NotSet:
                        break;
                    default:
                        this.SetStatus(string.Format("'{0}' function not implemented...", fnnr), true);
                        break;
                }
                return null;
            }
            catch (Exception ex)
            {
                // The log entry records the function's number and name, all three arguments and
                // yesno, to help reproduce the failing call.
                StandardPure.TraceHelper.Ex($"Exception for fnnr {(int)fnnr} ({fnnr.ToString()}): arg1='{arg1}', arg2='{arg2}', arg3='{arg3}', yesno={yesno}" + Environment.NewLine + ex, typeof(SplitUC));
                return null;
            }
            finally
            {
                // Focus is restored after every call except NotSetNonFocus, including early
                // returns, a declined confirmation and exceptions.
                if (fnnr != FnNumbers.NotSetNonFocus)
                    this.SetFocus();
            }
        }
        #endregion
    }
}
