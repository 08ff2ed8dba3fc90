/*
 * Runs a database wipe-out over a range of EODs chosen in an EOD range filter, or, with the SQL
 * button (shown only when DebugHelper.IsDebug), only generates the SQL for it. On load the filter
 * is preset from the first listed EOD to one picked by year. Each button handler disables the
 * inputs, enables Stop, then calls DbSupport.WipeoutOldReceipts for each EOD in order of nr on a
 * worker thread, posting log lines back to tbResult through SafeBeginInvokeIfRequired.
 * IsStopPressed is the shared flag: Stop sets it, the worker loop and the stored-procedure call
 * read it, and each handler's finally block resets it along with the controls.
 */
using GUIs;
using GUIs.Raw;
using StandardDataDb;
using StandardDataDb.Entities;
using static StandardDataDb.Entities.ReportFilters;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using GUIs.Keyboard;
using ePOS.GUI.AdminPanels.SupportMgmtUC.VS;
using ePOS.GUI.Controls.Report;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    internal partial class WipeOutUC : VSWipeOutUC
    {
        public override string SecProfileAppSettsName { get { return "secpro_bo_supportsettings"; } }

        /// <summary>
        /// Written on the UI thread by btnStop_Click and read from the Task.Run worker, both in the
        /// loop and through the lambda handed to WipeoutOldReceipts.
        /// </summary>
        private bool IsStopPressed = false;

        public WipeOutUC()
        {
            InitializeComponent();

            Text = "Wipe Out";
            Dock = DockStyle.Fill;
        }

        #region Constructor

        #region Load

        #region WipeOutUC_Load

        private void WipeOutUC_Load(object sender, EventArgs args)
        {
            try
            {
                btnGenSql.Visible = DebugHelper.IsDebug;
                IList<Eods> eods = Eods.List(null, Eods.EodType.EOD, true);
                // With no EODs the filter is left unset, so both action handlers return at their
                // null checks.
                if (LinqHelper.IsNOE(eods)) { return; }

                //select default from start
                int clockYear = ClockHelper.Clock.Year;
                Eods def1 = eods.FirstOrDefault();
                // With the clock in year Y, def2 is the first EOD that ended in Y-2 or later, and
                // def3 the first that ended in Y-1 or later.
                Eods def2 = eods.FirstOrDefault(e => e.endedLocal.HasValue && e.endedLocal.Value.Year >= (clockYear - 2));
                Eods def3 = eods.FirstOrDefault(e => e.endedLocal.HasValue && e.endedLocal.Value.Year >= (clockYear - 1));
                Eods def4 = eods.LastOrDefault();

                // TAKE LAST 2 YEARS IN CASE CURRENT YEAR NO RECORDS, then LAST YEAR NO RECORD and finally if nothing select last 
                Eods def = (def2 ?? def3 ?? def4 ?? def1);

                // The preset range always starts at the first listed EOD and ends at the EOD
                // picked by the fallback chain above.
                filterEODRange.SetValues(new List<ReportFilterValues>() { new ReportFilterValues(filterEODRange.FilterType, def1, def) }, filterEODRange.FilterType);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(WipeOutUC));
            }
        }

        #endregion

        #endregion

        #region Buttons

        #region btnWipeOut_Click

        private async void btnWipeOut_Click(object sender, EventArgs args)
        {
            try
            {
                //reset
                tbResult.Text = null;

                //Check
                List<ReportFilterValues> filterValuesList = filterEODRange.GetValues();
                ReportFilterValues filterValue = filterValuesList?.FirstOrDefault();
                // Returning here happens before any control is disabled, so there is nothing to
                // restore.
                if (filterValue == null || filterValue.FromEod == null || filterValue.ToEod == null) { return; }

                //clear controls and set stop on
                btnWipeOut.Enabled = false;
                btnGenSql.Enabled = false;
                filterEODRange.Enabled = false;
                btnStop.Enabled = true;

                //message
                tbResult.AppendText($"{ClockHelper.Clock:G}: {filterValue.Descr}" + Environment.NewLine);

                //load data
                IList<Eods> eods = Eods.ListRange(null, filterValue.FromEod, filterValue.ToEod, false);
                // An empty range returns after the controls were disabled; the finally block still
                // re-enables them.
                if (LinqHelper.IsNOE(eods)) { return; }

                // Awaiting the worker keeps the UI responsive and holds the finally block back
                // until the whole loop and the log shrink have finished.
                await Task.Run(() =>
                {
                    //loop through ranges
                    foreach (Eods eod in eods.OrderBy(e => e.nr))
                    {
                        //Still open
                        if (!GUIs.CtrlHelper.IsControlValid(this)) { break; }

                        //IF stop pressed
                        if (IsStopPressed)
                        {
                            // Stop is checked between EODs; during a single EOD only the
                            // IsStopPressed lambda passed to WipeoutOldReceipts can see it.
                            this.SafeBeginInvokeIfRequired(() => { tbResult.AppendText($"{ClockHelper.Clock:G}: Wipe Out CANCELLED" + Environment.NewLine); });
                            break;
                        }

                        //Execute SP
                        DbSupport.WipeoutOldReceipts(null, eod, () => IsStopPressed, isGenSqlOnly: false, (logText) => { this.SafeBeginInvokeIfRequired(() => { tbResult.AppendText($"{ClockHelper.Clock:G}: {logText}" + Environment.NewLine); }); }, timeoutSeconds: 900);
                        // Blank line separates the log output of consecutive EODs.
                        this.SafeBeginInvokeIfRequired(() => { tbResult.AppendText(Environment.NewLine); }); 
                    }

                    //Reset Log
                    bool truncateLogSuccess = DbSupport.DbccShrinkfileLog(DbVars.cfg?.CpConnectionString, true, 900);
                    // This runs after the loop whether it finished, was cancelled or broke because
                    // the control closed.
                    this.SafeBeginInvokeIfRequired(() => { tbResult.AppendText($"{ClockHelper.Clock:G}: Truncate Log File result = {MathHelper.ToYesNoString(truncateLogSuccess, "success", "failure")}" + Environment.NewLine); });
                    this.SafeBeginInvokeIfRequired(() => { tbResult.AppendText($"{ClockHelper.Clock:G}: Wipe Out done" + Environment.NewLine); });
                });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(WipeOutUC));
            }
            finally
            {
                // If the control was disposed meanwhile, its buttons are left untouched.
                if (GUIs.CtrlHelper.IsControlValid(this))
                {
                    btnWipeOut.Enabled = true;
                    btnGenSql.Enabled = true;
                    filterEODRange.Enabled = true;
                    btnStop.Enabled = false;
                    // Cleared so the next run does not stop at once.
                    IsStopPressed = false;
                }
            }
        }

        #endregion

        #region btnGenSql_Click

        /// <summary>
        /// Same flow as btnWipeOut_Click, but with isGenSqlOnly set, log lines written without a
        /// timestamp, no header line, no stop check inside the loop itself and no log shrink
        /// afterwards.
        /// </summary>
        private async void btnGenSql_Click(object sender, EventArgs args)
        {
            try
            {
                //reset
                tbResult.Text = null;

                //Check
                List<ReportFilterValues> filterValuesList = filterEODRange.GetValues();
                ReportFilterValues filterValue = filterValuesList?.FirstOrDefault();
                if (filterValue == null || filterValue.FromEod == null || filterValue.ToEod == null) { return; }

                //clear controls and set stop on
                btnWipeOut.Enabled = false;
                btnGenSql.Enabled = false;
                filterEODRange.Enabled = false;
                btnStop.Enabled = true;

                //load data
                IList<Eods> eods = Eods.ListRange(null, filterValue.FromEod, filterValue.ToEod, false);
                if (LinqHelper.IsNOE(eods)) { return; }

                await Task.Run(() =>
                {
                    //loop through ranges
                    foreach (Eods eod in eods.OrderBy(e => e.nr))
                    {
                        //Still open
                        if (!GUIs.CtrlHelper.IsControlValid(this)) { return; }

                        //Execute SP
                        DbSupport.WipeoutOldReceipts(null, eod, () => IsStopPressed, isGenSqlOnly: true, (logText) => { this.SafeBeginInvokeIfRequired(() => { tbResult.AppendText(logText + Environment.NewLine); }); }, timeoutSeconds: 900);
                    }
                });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(WipeOutUC));
            }
            finally
            {
                if (GUIs.CtrlHelper.IsControlValid(this))
                {
                    btnWipeOut.Enabled = true;
                    btnGenSql.Enabled = true;
                    filterEODRange.Enabled = true;
                    btnStop.Enabled = false;
                    IsStopPressed = false;
                }
            }
        }

        #endregion

        /// <summary>
        /// Only raises the flag; the running loop ends at its next check, which is why the message
        /// asks the user to wait.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            IsStopPressed = true;
            btnStop.Enabled = false;
            tbResult.AppendText($"{ClockHelper.Clock:G}: STOP button pressed. Please wait..." + Environment.NewLine);
        }


        #endregion

        #endregion
    }
}
