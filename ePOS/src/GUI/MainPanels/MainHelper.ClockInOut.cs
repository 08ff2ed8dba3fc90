/*
 * Clock-in, clock-out and break actions for the POS main panels, along with security-level checks,
 * cash drawer validation and a batch job that builds missing small images. Each clock action
 * checks the login and runs CheckLevel against a setting-named security profile, using a separate
 * setting when acting on another employee. It then calls the matching DbLogin method and reports
 * the result through SetActiveStatus. The CheckLevel overloads all end in FormMain.ActivateExe,
 * which fills in the executing user and an optional security log entry. Most methods catch
 * exceptions, trace them and return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using StandardUtilities;
using StandardPure;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardDataDb.Translate;
using GUIs;
using GUIs.Manager;
using GUIs.Common.All;
using GUIs.Common.Popup;
using Devices;
using Devices.Type;
using ReportDb.ReportsUI;
using ePOS.GUI.Forms;
using static StandardUtilities.FileDirHelper;
using static GUIs.Manager.GuiVars;

namespace ePOS.GUI.MainPanels
	{
	internal partial class MainHelper
		{
		#region GenerateMissingSmallImages

		/// <summary>
		/// Builds small versions of images that lack them, either for the given ids or, when imgIds
		/// is null, for every id Images.ListMissingSmallIds reports. The method returns at once
		/// when GenerateMissingSmallImagesInProgress is set. The finally block clears that flag on
		/// every later exit, including the early return for an empty list. With showProgressPopup
		/// the work runs behind a modal ProgressForm; otherwise it runs on the calling thread.
		/// </summary>
		internal static void GenerateMissingSmallImages(IList<Guid> imgIds = null, Action<string> logAction = null, bool showProgressPopup = false)
			{
			//only start it once if not already in progress
			if (GenerateMissingSmallImagesInProgress) return;

			try
				{
				IList<Guid> imageIdsToResize = imgIds ?? Images.ListMissingSmallIds(null);
				if (imageIdsToResize.IsNOE()) return;

				if (showProgressPopup)
					{
					var pform = new ProgressForm(true, true);
					// The loop starts from the form's Load event so the dialog is already showing.
					// Task.Run keeps the loop off the UI thread. The finally closes the form even
					// if the task faults, which lets ShowDialogFormMainAndDispose below return.
					pform.Load += async (sender, e) =>
						{
						try
							{
							await Task.Run(() => GenerateMissingSmallImages_LoopRaw(imageIdsToResize, logAction, pform));
							}
						finally
							{
							pform.Close();
							}
						};
					pform.ShowDialogFormMainAndDispose();
					}
				else
					{
					GenerateMissingSmallImages_LoopRaw(imageIdsToResize, logAction, null);
					}
				}
			catch (Exception ex)
				{
				TraceHelper.Ex(ex, typeof(MainHelper), false, false);
				}
			finally
				{
				GenerateMissingSmallImagesInProgress = false;
				}
			}

		/// <summary>
		/// Processes the ids in order, sending each step to the optional log callback and the
		/// optional progress form, and sums original and small file sizes for the final line. The
		/// whole loop sits in one try, so an exception stops the remaining ids and is only traced;
		/// images already handled stay updated.
		/// </summary>
		static void GenerateMissingSmallImages_LoopRaw(IList<Guid> imageIdsToResize, Action<string> logAction, ProgressForm pform)
			{
			try
				{
				var total = imageIdsToResize.Count;
				var cur = 0;
				logAction?.Invoke($"Resizing {total} images...");
				pform?.SetProgress($"Resizing {total} images...", cur, total);
				long totalLengthOriginalImages = 0;
				long totalLengthSmallImages = 0;
				foreach (var imgId in imageIdsToResize)
					{
					// Counted before the null check, so ids with no image still advance the
					// progress; with 10 ids where 2 are missing, the bar still ends at 10 / 10.
					cur++;
					var image = Images.Get(null, imgId, "*");
					if (image == null) continue;

					//the resize is done at the update
					image.Update(null, false);

					// Releases the image's bitmap right after the update, before the next id is
					// loaded.
					image.DisposeImageBitmapRaw(true, true);

					logAction?.Invoke("Resizing image: " + image.filename + " " + image.ImageInformation_WidthHeightSize);
					pform?.SetProgress($"Resizing image: {cur} / {total}", cur, total);

					// Read after Update, so the small size counted is the one the update produced;
					// 3 images of 2 MB original and 200 KB small end with a log of 6 MB => 600 KB
					// as formatted by Bytes2String.
					totalLengthOriginalImages += image.filesize;
					totalLengthSmallImages += image.filesize_small;
					}
				logAction?.Invoke($"Resizing images {total} DONE [{Bytes2String(totalLengthOriginalImages)} => {Bytes2String(totalLengthSmallImages)}]");
				pform?.SetProgress($"Resizing images {total} DONE", cur, total);
				}
			catch (Exception ex)
				{
				TraceHelper.Ex(ex, typeof(MainHelper), false, false);
				}
			}

		#endregion

		/// <summary>
		/// Convenience overload that discards the security log entry and passes no function number
		/// to the full version.
		/// </summary>
		public static bool CheckLevel(
			string settingName,
			string actionDescr,
			out Users exeUser,
			bool showLoginPopup = true,
			bool showError = true,
			bool clearExeLevelAtTheEnd = true)
			{
			return CheckLevel(settingName, actionDescr, out exeUser, out _, null, showLoginPopup, showError, clearExeLevelAtTheEnd);
			}

		/// <summary>
		/// Looks up the cached security profile for settingName, scoped by the current register,
		/// job and user, then checks it. A null or empty settingName means no check and returns
		/// true. When actionDescr is empty, the text comes from ActionDefaultDescriptions for that
		/// setting, or stays null if there is none. Both out values start as null so they are set
		/// even on the exception path, which returns false.
		/// </summary>
		public static bool CheckLevel(
			string settingName,
			string actionDescr,
			out Users exeUser,
			out SecLogs exeUserSecLog,
			FnNumbers? exeUserSecLogFnNr = null,
			bool showLoginPopup = true,
			bool showError = true,
			bool clearExeLevelAtTheEnd = true)
			{
			exeUser = null;
			exeUserSecLog = null;
			try
				{
				if (string.IsNullOrEmpty(settingName)) return true;

				var pro = AppSetts.GetCachedSecProfile(settingName, DbVars.cashregister, DbVars.CurrentUserJob, DbVars.user);
				if (string.IsNullOrEmpty(actionDescr))
					{
					actionDescr = ActionDefaultDescriptions.TryGetValueOrDefault(settingName, null);
					}
				return CheckLevel(pro, actionDescr, out exeUser, out exeUserSecLog, exeUserSecLogFnNr, showLoginPopup, showError, clearExeLevelAtTheEnd);
				}
			catch (Exception ex)
				{
				TraceHelper.Ex(ex, typeof(MainHelper), false, false);
				return false;
				}
			}

		/// <summary>
		/// Same as the overload below, without the security log entry and function number.
		/// </summary>
		public static bool CheckLevel(
			SecProfiles secPro,
			string actionDescr,
			out Users exeUser,
			bool showLoginPopup = true,
			bool showError = true,
			bool clearExeLevelAtTheEnd = true)
			{
			return CheckLevel(secPro, actionDescr, out exeUser, out _, null, showLoginPopup, showError, clearExeLevelAtTheEnd);
			}


		/// <summary>
		/// Turns the profile into a weight and name for FormMain.ActivateExe, which decides whether
		/// the action may run and fills exeUser and exeUserSecLog. A profile that fails IsInit is
		/// passed on as weight 0 with no name, so ActivateExe alone decides what that case means.
		/// </summary>
		public static bool CheckLevel(
			SecProfiles secPro,
			string actionDescr,
			out Users exeUser,
			out SecLogs exeUserSecLog,
			FnNumbers? exeUserSecLogFnNr = null,
			bool showLoginPopup = true,
			bool showError = true,
			bool clearExeLevelAtTheEnd = true)
			{
			exeUser = null;
			exeUserSecLog = null;
			try
				{
				int pro_weight = 0;
				string pro_name = null;
				if (secPro.IsInit())
					{
					pro_weight = secPro.displayweight;
					pro_name = secPro.name;
					}

				return FormMain.ActivateExe(pro_weight, pro_name, actionDescr, showLoginPopup, showError, clearExeLevelAtTheEnd, out exeUser, out exeUserSecLog, exeUserSecLogFnNr);
				}
			catch (Exception ex)
				{
				TraceHelper.Ex(ex, typeof(MainHelper), false, false);
				return false;
				}
			}

		///<summary>
		///Used from MainPanels: Func_Clock_In / Clock_Out & SwtichAccount actions
		///</summary>
		public static bool Func_Clock_In(Users user, bool noSuccessfulConfirmation = false)
			{
			try
				{
				//check if logged in with pin
				if (!DbVars.IsLoggedIn)
					{
					SetActiveStatus("You must be logged in!", true);
					return false;
					}


				// Acting on another employee is detected only when a user is given and its id
				// differs from the logged-in user. Passing null or the current user takes the own
				// clock-in path with the secpro_clockin setting. The exeUser returned by the check
				// is passed on to DbLogin.ClockIn.
				bool allEmpl = user != null && DbVars.user.id != user.id;
				Users exeUser = null;
				if (allEmpl)
					{
					if (!CheckLevel("secpro_clockinoutallempl", $"Clock In other employee '{user.name}'", out exeUser))
						return false;
					}
				else
					{
					if (!CheckLevel("secpro_clockin", $"Clock In '{DbVars.user.name}'", out exeUser))
						return false;
					}

				if (user == null) user = DbVars.user;

				//if we have user jobs just get the first one.
				//the nice thing is that once the user is logged in with a clocked in
				//assigned CR he cannot use another job.
				//the selected useJob is used at clockins.Create()
				UserJobs uj = null;
				// A user with exactly one job gets it without a prompt. Several jobs open
				// UserJobsForm, and closing it without a choice cancels before any clock-in is
				// written. A user with no jobs clocks in with a null job.
				if (user.userjobs.IsInitNotEmpty())
					{
					if (user.userjobs.Count == 1)
						{
						uj = user.userjobs.FirstOrDefault();
						}
					else
						{
						var jobForm = new Forms.UserJobsForm(user.userjobs);
						jobForm.ShowDialogFormMainAndDispose();
						if (jobForm.ResultUserJob != null)
							{
							uj = jobForm.ResultUserJob;
							}
						else
							{
							return false;
							}
						}
					}

				var rr = DbLogin.ClockIn(null, user, uj, true, exeUser);
				if (rr != null)
					{
					// Errors always reach the status bar, while a success message is shown only
					// when noSuccessfulConfirmation is false, as for the silent clock-in after an
					// EOD change.
					if (rr.IsNotOk() || !noSuccessfulConfirmation)
						{
						GuiVars.SetActiveStatus(rr.Text, rr.IsError, true);
						}
					}

				// Drawer assignment is offered only when a job was chosen and that job's
				// assigndrawerwhenclocksin setting is on.
				if (uj != null)
					{
					//If user has a job assigned and an assign drawer option pick the option
					//from there
					if (AppSetts.GetCachedBool("assigndrawerwhenclocksin", false, cashRegister: null, userjobs: uj, user: null))
						{
						Func_CashDrawer_AssignPopup();
						}
					}

				// The created Clockins record comes back as the result tag. When it is present and
				// employeetimeslip_clockin_print is on for the job, the time slip is shown as a
				// popup and, if a receipt printer exists, printed.
				var c = rr.GetTag() as Clockins;
				if (c != null)
					{
					if (AppSetts.GetCachedBool("employeetimeslip_clockin_print", false, cashRegister: null, userjobs: uj, user: null))
						{
						//popup
						MsgForm.ShowPopup(Print2String.ClockInOut2String(false, c, false, LType.NONE));

						// receipt
						if (DeviceManager.MyReceiptPrinter != null)
							{
							PrintLoop_ClockInOut(false, c, DeviceManager.MyReceiptPrinter);
							}
						}
					}

				return rr.IsOk();
				}
			catch (Exception ex)
				{
				TraceHelper.Ex(ex, typeof(MainHelper), false, false);
				return false;
				}
			}

		///<summary>
		///Used from MainPanels: Func_Clock_In / Clock_Out & SwtichAccount actions
		///</summary>
		public static bool Func_Clock_Out(Users user)
			{
			try
				{
				//check if logged in with pin
				if (!DbVars.IsLoggedIn)
					{
					SetActiveStatus("You must be logged in!", true);
					return false;
					}


				// Same employee test as Func_Clock_In, using secpro_clockinoutallempl for others
				// and secpro_clockout for oneself.
				bool allEmpl = user != null && DbVars.user.id != user.id;
				Users exeUser = null;
				if (allEmpl)
					{
					if (!CheckLevel("secpro_clockinoutallempl", $"Clock Out other employee '{user.name}'", out exeUser))
						return false;
					}
				else
					{
					if (!CheckLevel("secpro_clockout", $"Clock Out '{DbVars.user.name}'", out exeUser))
						return false;
					}
				if (user == null) user = DbVars.user;

				// The job is read before DbLogin.ClockOut runs, and that value scopes the print
				// and report settings below.
				var userJob = user.ActiveUserJob;
				var rr = DbLogin.ClockOut(null, user, AppSetts.GetCachedBool("clockout_ignorepending", false), true, exeUser);
				if (rr != null)
					{
					// Unlike clock-in, every clock-out result text is shown, success included.
					GuiVars.SetActiveStatus(rr.Text, rr.IsError, true);
					}
				if (rr.IsOk())
					{
					var c = rr.GetTag() as Clockins;
					if (c != null)
						{
						//prints
						if (AppSetts.GetCachedBool("employeetimeslip_print", false, userjobs: userJob))
							{
							//end
							if (c.ended != null)
								{
								//popup
								MsgForm.ShowPopup(Print2String.ClockInOut2String(true, c, false, LType.NONE));

								// receipt
								if (DeviceManager.MyReceiptPrinter != null)
									{
									// The slip is shown and printed only when the returned
									// clock-in has an end time set.
									PrintLoop_ClockInOut(true, c, DeviceManager.MyReceiptPrinter);
									}
								}
							}

						// Builds the Sales Summary report filtered to this clock-in, titled with
						// the user's report name and the clock-in's EOD number. Only reports
						// flagged RunVisible count: the yes/no prompt appears when at least one is
						// visible and revenuereport_prompt is on for the job, and a yes previews
						// each visible one.
						var reportsOutFile = BaseReportUI.CreateRunAt(
							null
							, false, true, false
							, Reports.ReportType.Sales_Summary, "Clock Out Summary"
							, $"for {user.ReportName} (EOD #{c.EodNr})"
							, false
							, new ReportFilters(ReportFilters.ReportFilterType.Clockin_No
															, new ReportFilters.ReportFilterValues(ReportFilters.ReportFilterType.Clockin_No, c))
							);
						if (reportsOutFile.Any(r => r.RunVisible) && AppSetts.GetCachedBool("revenuereport_prompt", false, userjobs: userJob))
							{
							if (YesNoForm.ShowPopup($"Print Clock Out Summary for {user.ReportName}?") == true)
								foreach (var r in reportsOutFile.Where(r => r.RunVisible))
									ReportPreviewForm.Popup(r, skipRunFilter: false);
							}
						}
					}

				return rr.IsOk();
				}
			catch (Exception ex)
				{
				TraceHelper.Ex(ex, typeof(MainHelper), false, false);
				return false;
				}
			}

		///<summary>
		///Used from MainPanels: CLock_Break action
		///</summary>
		public static bool Func_Clock_Break_Start(Users user)
			{
			try
				{
				//check if logged in with pin
				if (!DbVars.IsLoggedIn)
					{
					SetActiveStatus("You must be logged in!", true);
					return false;
					}


				// A break needs a security check only when another employee is chosen; for oneself
				// the call goes straight to DbLogin.ClockBreakStart with exeUser null. Here user
				// stays as given and is not replaced by the logged-in user.
				bool allEmpl = user != null && DbVars.user.id != user.id;
				Users exeUser = null;
				if (allEmpl)
					{
					if (!CheckLevel("secpro_clockinoutallempl", $"Start Break other employee '{user.name}'", out exeUser))
						return false;
					}


				var rr = DbLogin.ClockBreakStart(null, user, true, exeUser);
				if (rr != null)
					{
					GuiVars.SetActiveStatus(rr.Text, rr.IsError, true);
					}
				return rr.IsOk();
				}
			catch (Exception ex)
				{
				TraceHelper.Ex(ex, typeof(MainHelper), false, false);
				return false;
				}
			}

		///<summary>
		///Used from MainPanels: CLock_Break action
		///</summary>
		public static bool Func_Clock_Break_End(Users user, bool noSuccessfulConfirmation = false)
			{
			try
				{
				//check if logged in with pin
				if (!DbVars.IsLoggedIn)
					{
					SetActiveStatus("You must be logged in!", true);
					return false;
					}


				bool allEmpl = user != null && DbVars.user.id != user.id;
				Users exeUser = null;
				if (allEmpl)
					{
					if (!CheckLevel("secpro_clockinoutallempl", $"End Break other employee '{user.name}'", out exeUser))
						return false;
					}

				// Same as break start, but a success message is hidden when
				// noSuccessfulConfirmation is true; errors are always shown.
				var rr = DbLogin.ClockBreakEnd(null, user, true, exeUser);
				if (rr != null)
					{
					if (rr.IsNotOk() || !noSuccessfulConfirmation)
						{
						GuiVars.SetActiveStatus(rr.Text, rr.IsError, true);
						}
					}

				return rr.IsOk();
				}
			catch (Exception ex)
				{
				TraceHelper.Ex(ex, typeof(MainHelper), false, false);
				return false;
				}
			}

		/// <summary>
		/// Returns true when there is no current clock-in or it belongs to the open EOD. When the
		/// EODs differ, as when another user closed the old EOD and opened a new one, the user is
		/// clocked in again. With autoClockIn the yes/no prompt is skipped and the success message
		/// suppressed. A declined prompt or a failed clock-in returns false.
		/// </summary>
		public static bool PromptForClockinWhenEodChanged_RAW(bool autoClockIn)
			{
			//if eods have changed with another user like different eod was open
			//and this has been closed and new one open the current user must relogin!
			if (DbVars.CurrentClockin != null && DbVars.CurrentClockin.EodId != DbVars.OpenEod.GetId())
				{
				if (!autoClockIn && YesNoForm.ShowPopup(
						$"Current user {DbVars.user.name} not clocked in (previous EOD was closed).\n\n"
					+ $"Do you want to Clock IN {DbVars.user.name} now?") != true)
					{
					return false;
					}
				if (MainHelper.Func_Clock_In(DbVars.user, autoClockIn) == false)
					{
					return false;
					}
				}
			return true;
			}

		public static bool Func_Empl()
			{
			try
				{
				// Loads users with userjobs and clockins included, so Func_Clock_In can read the
				// chosen user's userjobs.
				var emplList = Users.List(null, true, null, "@", nameof(Users.userjobs), nameof(Users.clockins));
				if (emplList == null) return false;

				var f = new Forms.EmployessForm("EMPLOYEE CLOCK IN / CLOCK OUT", null, emplList);
				f.ShowDialogFormMainAndDispose();
				// The form returns a user and a function number, and each of the four clock
				// functions asks for confirmation first. The outcome of the chosen action is not
				// returned: the method reports only whether the form finished with success.
				if (f.ResultSuccess && f.ResultUser != null && f.ResultFn != default(FnNumbers))
					{
					var u = f.ResultUser;
					var fnr = f.ResultFn;
					if (fnr == FnNumbers.Clock_Out)
						{
						if (YesNoForm.ShowPopup($"Clock OUT {u.name}?") == true)
							{
							MainHelper.Func_Clock_Out(u);
							}
						}
					else if (fnr == FnNumbers.Clock_In)
						{
						if (YesNoForm.ShowPopup($"Clock IN {u.name}?") == true)
							{
							Func_Clock_In(u, false);
							}
						}
					else if (fnr == FnNumbers.Clock_Break_Start)
						{
						if (YesNoForm.ShowPopup($"Go on break {u.name}?") == true)
							{
							Func_Clock_Break_Start(u);
							}
						}
					else if (fnr == FnNumbers.Clock_Break_End)
						{
						if (YesNoForm.ShowPopup($"End break {u.name}?") == true)
							{
							Func_Clock_Break_End(u, false);
							}
						}
					}

				return f.ResultSuccess;
				}
			catch (Exception ex)
				{
				TraceHelper.Ex(ex, typeof(MainHelper), false, false);
				return false;
				}
			}

		/// <summary>
		/// Checks that the current user may settle an order on this register. No clock-in fails; a
		/// clock-in with no drawer option passes.
		/// </summary>
		public static bool CashDrawer_ValidateSettle_RAW()
			{
			try
				{
				var clockin = DbVars.user.ActiveClockInOut;
				if (clockin == null)
					{
					SetActiveStatus("You must be clocked in!", true);
					return false;
					}

				if (clockin.draweroptionEnum != null)
					{
					// A public drawer passes once the configured target drawer exists on this POS.
					// It returns before the register check below, so it does not depend on where
					// the user clocked in.
					if (clockin.draweroptionEnum == Clockins.DrawerOption.PublicCashDrawer)
						{
						var ccTarget = AppSetts.PublicCashDrawer;
						if (ccTarget == null
							|| (ccTarget == DevConfs.DevAppTarget2.CashDrawerA && DeviceManager.MyCashDrawerA == null)
							|| (ccTarget == DevConfs.DevAppTarget2.CashDrawerB && DeviceManager.MyCashDrawerB == null)
							|| (ccTarget == DevConfs.DevAppTarget2.CashDrawerC && DeviceManager.MyCashDrawerC == null)
							|| (ccTarget == DevConfs.DevAppTarget2.CashDrawerD && DeviceManager.MyCashDrawerD == null)
							)
							{
							SetActiveStatus($"Not allowed to settle order: Public Cash Drawer is not configured on this POS {DbVars.CRNR}!", true);
							return false;
							}
						return true;
						}
					else if ((clockin.draweroptionEnum == Clockins.DrawerOption.CashDrawerA && DeviceManager.MyCashDrawerA == null)
						|| (clockin.draweroptionEnum == Clockins.DrawerOption.CashDrawerB && DeviceManager.MyCashDrawerB == null)
						|| (clockin.draweroptionEnum == Clockins.DrawerOption.CashDrawerC && DeviceManager.MyCashDrawerC == null)
						|| (clockin.draweroptionEnum == Clockins.DrawerOption.CashDrawerD && DeviceManager.MyCashDrawerD == null)
						)
						{
						SetActiveStatus($"Not allowed to settle order: {clockin.DrawerOptionName} is not configured on this POS {DbVars.CRNR}!", true);
						return false;
						}

					// A drawer assigned on another register blocks settling here; a clock-in with
					// CashDrawerA taken on POS 2 is rejected on POS 1 even if POS 1 also has
					// drawer A. Clock-ins with no DrawerCrId skip this check.
					if (clockin.DrawerCrId != null && clockin.DrawerCrId != DbVars.CRID)
						{
						SetActiveStatus($"Not allowed to settle order from POS {DbVars.CRNR}!\n"
							+ $"You are currently assigned to {clockin.DrawerOptionName} from POS {clockin.DrawerCrNr}!", true);
						return false;
						}
					}

				return true;
				}
			catch (Exception ex)
				{
				TraceHelper.Ex(ex, typeof(MainHelper), false, false);
				return false;
				}
			}

		/// <summary>
		/// Validates a drawer action named by actionName and resolves which physical drawer to use.
		/// The register, login and clock-in checks fail in that order and show their messages only
		/// when showInitErrors is true; the drawer errors further down are always shown. On success
		/// the outputs hold the drawer device, the option as requested, the A to D option it
		/// resolved to, and a display name.
		/// </summary>
		public static bool CashDrawer_ValidateKickPaidInOut_RAW(
			Clockins.DrawerOption? drawerOption,
			string actionName,
			bool showInitErrors,
			out CashDrawer out_cashDrawer,
			out Clockins.DrawerOption out_drawerOption,
			out Clockins.DrawerOption out_explicitDrawerABCD,
			out string out_cashDrawerName)
			{
			out_cashDrawer = null;
			out_drawerOption = default;
			out_explicitDrawerABCD = default;
			out_cashDrawerName = null;

			try
				{
				if (DbVars.cashregister == null)
					{
					if (showInitErrors)
						{
						SetActiveStatus($"You must be in POS Terminal mode to {actionName}!", true);
						}
					return false;
					}
				if (!DbVars.IsLoggedIn)
					{
					if (showInitErrors)
						{
						SetActiveStatus($"You must be logged in to {actionName}!", true);
						}
					return false;
					}
				if (!DbVars.user.IsClockedIn)
					{
					if (showInitErrors)
						{
						SetActiveStatus($"You must be clocked in to {actionName}!", true);
						}
					return false;
					}
				// With no explicit option, the current clock-in's drawer option is used, so null
				// here plus no drawer on the clock-in ends with the no-assigned-drawer message.
				if (drawerOption == null)
					{
					drawerOption = DbVars.CurrentClockin.draweroptionEnum;
					}

				if (drawerOption != null)
					{
					var drOAutoCreate2CaseForced = drawerOption.Value;
					if (drOAutoCreate2CaseForced == Clockins.DrawerOption.PublicCashDrawer)
						{
						if (AppSetts.PublicCashDrawer == null)
							{
							SetActiveStatus($"Public Cash Drawer is not configured on this POS {DbVars.CRNR}!", true);
							return false;
							}
						// A public drawer is resolved to the concrete A to D drawer set for this
						// register; PublicCashDrawer mapped to CashDrawerB gives out_drawerOption
						// PublicCashDrawer, out_explicitDrawerABCD CashDrawerB and the
						// MyCashDrawerB device.
						drOAutoCreate2CaseForced = AppSetts.GetPublicCashDrawerForCr(DbVars.cashregister).Value;
						}

					CashDrawer cashDrawerToRefund = null;
					if (drOAutoCreate2CaseForced == Clockins.DrawerOption.CashDrawerA)
						{
						cashDrawerToRefund = DeviceManager.MyCashDrawerA;
						}
					else if (drOAutoCreate2CaseForced == Clockins.DrawerOption.CashDrawerB)
						{
						cashDrawerToRefund = DeviceManager.MyCashDrawerB;
						}
					else if (drOAutoCreate2CaseForced == Clockins.DrawerOption.CashDrawerC)
						{
						cashDrawerToRefund = DeviceManager.MyCashDrawerC;
						}
					else if (drOAutoCreate2CaseForced == Clockins.DrawerOption.CashDrawerD)
						{
						cashDrawerToRefund = DeviceManager.MyCashDrawerD;
						}
					// The display name comes from the requested option, not the resolved one, so a
					// public drawer is named as such in messages.
					string cashDrawerNamePP = drawerOption.Value.ToString().SpaceULcase();
					if (cashDrawerToRefund == null)
						{
						SetActiveStatus($"{cashDrawerNamePP} not configured on this POS {DbVars.CRNR}!", true);
						return false;
						}

					out_cashDrawer = cashDrawerToRefund;
					out_drawerOption = drawerOption.Value;
					out_explicitDrawerABCD = drOAutoCreate2CaseForced;
					out_cashDrawerName = cashDrawerNamePP;
					return true;
					}

				if (showInitErrors)
					{
					SetActiveStatus("You have no assigned Cash Drawer!", true);
					}
				}
			catch (Exception ex)
				{
				TraceHelper.Ex(ex, typeof(MainHelper), false, false);
				return false;
				}
			return false;
			}
		}
	}
