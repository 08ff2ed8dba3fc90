/*
 * Backs the main screen's action buttons with static helpers. These cover basket line navigation
 * and highlighting, saving a split or transfer of checks, opening a table by number, window text
 * and icon, exit, minimize, switching database profiles with auto-login, trace sending, and
 * fetching and installing updates and backups. Update and backup downloads each guard against
 * running twice through a shared in-progress flag. They write the payload under its plain name,
 * rename it with a "DONE_" prefix once complete, then write a marker file that the next run checks
 * to skip repeated work. The POS backup download expects the same three-part "date;file;bytes"
 * text that the service-side backup method writes. Almost every method logs exceptions through
 * TraceHelper instead of throwing, and reports through status text, a bool or an RR.
 */
namespace ePOS.GUI.MainPanels {

    using System;

    using System.Collections.Generic;

    using System.Drawing;

    using System.IO;

    using System.Linq;

    using System.Net;

    using System.Windows.Forms;

    using StandardUtilities;

    using StandardDataDb.Entities;

    using StandardDataDb.Api;

    using StandardDataDb.Provider;

    using GUIs;

    using GUIs.Common.Split;

    using GUIs.Common.Popup;

    using GUIs.Manager;

    using Utilities;

    using StandardPure;

    using DataDb.Api;



    internal partial class MainHelper {

        #region BaskeListCtrl

        /// <summary>
        /// Moves the current basket line's selection up by one. Does nothing when there are no
        /// split lines or no current basket line; exceptions are traced, not rethrown.
        /// </summary>
        public static void Func_CheckLines_BasketMoveUp(GUIs.Manager.MainUserControl uc) {

            try {

                if (uc.CurrentSplitLines == null) { return; }

                if (uc.CurrentSplitLines.CurrentBasketLine == null) { return; }

                uc.CurrentSplitLines.CurrentBasketLine.BasketCtrl.MoveUp();

            }

            catch (Exception ex) { TraceHelper.Ex(ex); }

        }

        /// <summary>
        /// Uses the same guards as the single-step move, but calls the MoveUpEnd variant on the
        /// basket control.
        /// </summary>
        public static void Func_CheckLines_BasketMoveUpEnd(GUIs.Manager.MainUserControl uc) {

            try {

                if (uc.CurrentSplitLines == null) { return; }

                if (uc.CurrentSplitLines.CurrentBasketLine == null) { return; }

                uc.CurrentSplitLines.CurrentBasketLine.BasketCtrl.MoveUpEnd();

            }

            catch (Exception ex) { TraceHelper.Ex(ex); }

        }

        /// <summary>
        /// Moves the current basket line's selection down by one, with the same null guards as the
        /// upward move.
        /// </summary>
        public static void Func_CheckLines_BasketMoveDown(GUIs.Manager.MainUserControl uc) {

            try {

                if (uc.CurrentSplitLines == null) { return; }

                if (uc.CurrentSplitLines.CurrentBasketLine == null) { return; }

                uc.CurrentSplitLines.CurrentBasketLine.BasketCtrl.MoveDown();

            }

            catch (Exception ex) { TraceHelper.Ex(ex); }

        }

        /// <summary>
        /// Calls the MoveDownEnd variant on the basket control, with the same null guards as the
        /// other move helpers.
        /// </summary>
        public static void Func_CheckLines_BasketMoveDownEnd(GUIs.Manager.MainUserControl uc) {

            try {

                if (uc.CurrentSplitLines == null) { return; }

                if (uc.CurrentSplitLines.CurrentBasketLine == null) { return; }

                uc.CurrentSplitLines.CurrentBasketLine.BasketCtrl.MoveDownEnd();

            }

            catch (Exception ex) { TraceHelper.Ex(ex); }

        }

        /// <summary>
        /// Highlights every basket line. It is skipped entirely while unsplit-item, select or
        /// combine mode is active, so those modes keep their own selection state.
        /// </summary>
        public static void Func_CheckLines_Basket_Select_All(GUIs.Manager.MainUserControl uc) {

            try {

                if (uc.CurrentSplitLines == null) { return; }

                if (uc.CurrentSplitLines.CurrentBasketLine == null) { return; }

                if (uc.IsUnsplitItemMode || uc.IsSelectMode || uc.IsCombineMode) { return; }

                uc.CurrentSplitLines.CurrentBasketLine.BasketCtrl.HighlightAll();

            }

            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        /// <summary>
        /// Clears all basket highlighting, with the same mode restrictions as Select All.
        /// </summary>
        public static void Func_CheckLines_Basket_Select_None(GUIs.Manager.MainUserControl uc) {

            try {

                if (uc.CurrentSplitLines == null) { return; }

                if (uc.CurrentSplitLines.CurrentBasketLine == null) { return; }

                if (uc.IsUnsplitItemMode || uc.IsSelectMode || uc.IsCombineMode) { return; }

                uc.CurrentSplitLines.CurrentBasketLine.BasketCtrl.HighlightNone();

            }

            catch (Exception ex) { TraceHelper.Ex(ex); }

        }

        #endregion BasketListCtrl



        /// <summary>
        /// Saves a split or transfer in one call to DbSplit. It passes the receipts to update or
        /// delete, the removed items, and the item map taken before the split for audit-trail
        /// handling. Returns true on success, or when GetAllReceipts yields null and nothing is
        /// saved. Returns false on a null checkLines, a dismissed prompt, a failed database result
        /// or an exception.
        /// </summary>
        public static bool Func_Apply_SplitTransfer(CheckLines checkLines, FnNumbers fnNr, bool handleAuditTrial, Users auditTrialExeUser, Users transferUser) {

            try {

                if (checkLines == null) { return false; }

                // Receipts removed below are taken out of this returned list itself, so it must be
                // a modifiable list.
                IList<Receipts> updateReceipts = checkLines.GetAllReceipts();

                List<Receipts> deleteReceipts = new List<Receipts>();

                List<RItems> removeRItems = checkLines.RemovedRItems;

                if (updateReceipts != null) {

                    // new empty orders (checks) would also be created, remove them here if not wanted

                    if (updateReceipts.Any((r) => (r.IsInitAndEmptyRitemsAndRpayments()) && r.id == Guid.Empty)) {

                        // The answer has three states. Null, from a dismissed dialog, aborts the
                        // whole split. NO drops the new empty receipts. YES keeps them and saves
                        // them as well.
                        bool? yesAll = YesNoForm.ShowPopup("Create empty orders?", null, null, "YES", "NO", false);

                        if (yesAll == null) {

                            return false;

                        }

                        if (yesAll == false) {

                            // ToList takes a snapshot of the matches, so removing from
                            // updateReceipts inside the loop does not change the sequence being
                            // enumerated. For example, with three receipts of which one is new and
                            // empty, two stay to update and one goes to deleteReceipts.
                            foreach (Receipts r in updateReceipts.Where((rr) => (rr.IsInitAndEmptyRitemsAndRpayments()) && rr.id == Guid.Empty).ToList()) {

                                deleteReceipts.Add(r);

                                updateReceipts.Remove(r);

                            }

                        }

                    }

                }

                if (updateReceipts != null) {

                    // A non-OK result is shown in the status bar and makes the method return
                    // false.
                    RR res = StandardDataDb.Provider.DbSplit.FinalizeSplitAndTransfer(null, DbVars.receipt, updateReceipts, deleteReceipts, removeRItems, transferUser, fnNr, handleAuditTrial, auditTrialExeUser, checkLines.RitemsMapBeforeSplitTransfer);

                    if (RRHelper.IsNotOk(res)) {

                        GuiVars.SetActiveStatus(res);

                        return false;

                    }

                }

                return true;

            }

            catch (Exception ex) { TraceHelper.Ex(ex); }

            return false;

        }



        #region Raw-Table



        /// <summary>
        /// Turns a table number into a Desks entity. If objTableNo cannot be converted to an int,
        /// the user is prompted for one. Returns null when not logged in, when the prompt is
        /// cancelled, or when the table can be neither found nor created.
        /// </summary>
        public static Desks Raw_Table_Open_By_No(object objTableNo) {

            try {

                if (!DbVars.IsLoggedIn) { return null; }

                int? tableNr = ObjHelper.Object2Int(objTableNo);

                if (tableNr == null) {

                    decimal? decTableNr = DecimalForm.ShowPopup(Properties.Resources.tr_Table_Number_, "0", null, null, null, false, true, true);

                    // The cast truncates a decimal entry, so an input of 12.7 opens table 12.
                    tableNr = decTableNr == null ? (int?)null : (int)decTableNr.Value;

                }

                if (tableNr == null) { return null; }

                // Looks in the cached number-to-desk dictionary first. A missing cache yields null
                // through the null-conditional and falls through to GetOrCreateByNr.
                Desks desk = DbVars.CurrentNrDictDesks?.TryGetValueOrDefault(tableNr.Value);

                if (desk == null) {

                    desk = Desks.GetOrCreateByNr(null, tableNr.Value, "*");

                }

                if (desk == null) {

                    GuiVars.SetActiveStatus(Properties.Resources.tr_Table_does_not_exist_and_cannot_be_created, true);

                    return null;

                }

                return desk;

            }

            catch (Exception ex) { TraceHelper.Ex(ex); }

            return null;

        }



        #endregion Raw-Table



        #region Popup

        /// <summary>
        /// Opens the recipe picker. If a recipe is chosen, its name and description are shown in a
        /// message popup; cancelling shows nothing.
        /// </summary>
        public static void Func_Recipes_Search() {

            try {

                Recipes recipe = AdminPanels.EntityPopup<Recipes>.Popup(null, new AdminPanels.ArticlesMgmtUC.RecipesUC(), null, false, false, true, false, true, false, false, null, true, null, true, false) as Recipes;

                if (recipe != null) {

                    GUIs.Common.Popup.MsgForm.ShowPopup(recipe.name + ":\n\n" + recipe.descr, false, false);

                }

            }

            catch (Exception ex) { TraceHelper.Ex(ex); }

        }

        #endregion Popup



        #region Appl state



        /// <summary>
        /// Sets the form and tray text to the application name and refreshes both icons only when
        /// needed. The Tag of the tray icon stores the last applied override image entity, and its
        /// modified value decides whether the icon changes. With the same entity and an unchanged
        /// modified value, the reload is skipped. With a null override, the condition is true on
        /// every call and the default icon is reapplied.
        /// </summary>
        public static bool ApplyFormTextAndIcon_SETTINGS(Form formCtrl, NotifyIcon notifyIconCtrl, Images iconImgEntOverride, Icon iconDefault, bool forceIconReload = false) {

            try {

                // An invalid form returns false before anything is changed. notifyIconCtrl is not
                // checked and is used directly.
                if (!GUIs.CtrlHelper.IsControlValid(formCtrl, true)) { return false; }

                string text = StandardUtilities.AppHelper.APPNAME_FORMTEXT;

                formCtrl.Text = text;

                notifyIconCtrl.Text = text;

                Images iconImgEntTag = notifyIconCtrl.Tag as Images;

                if (forceIconReload || iconImgEntTag == null || iconImgEntOverride == null || iconImgEntTag.modified != iconImgEntOverride.modified) {

                    Icon iconOverride = GUIs.ImageHelper.CreateIconFromImage(iconImgEntOverride?.GetImageBitmapSmall() as Image);

                    // Falls back to iconDefault when there is no override image or the conversion
                    // returns null.
                    formCtrl.Icon = iconOverride ?? iconDefault;

                    notifyIconCtrl.Icon = iconOverride ?? iconDefault;

                    GUIs.ImageHelper.DestroyIconImage(iconOverride);

                    notifyIconCtrl.Tag = iconImgEntOverride;

                    formCtrl.ShowIcon = true;

                }

                return true;

            }

            catch (Exception ex) { TraceHelper.Ex(ex); }

            return false;

        }

        #endregion Appl state



        /// <summary>
        /// Exiting requires the "secpro_exitapp" permission; the user returned by CheckLevel is not
        /// used further.
        /// </summary>
        public static void Func_ExitApp() {

            try {

                Users user = null;

                if (!CheckLevel("secpro_exitapp", null, out user)) { return; }

                FormMain.me.ExitApp(false);

            }

            catch (Exception ex) { TraceHelper.Ex(ex); }

        }

        /// <summary>
        /// Checks the same permission key as exit, but passes its own caption to the check.
        /// </summary>
        public static void Func_MinimizeApp() {

            try {

                Users user = null;

                if (!CheckLevel("secpro_exitapp", "Minimize Application", out user)) { return; }

                FormMain.me.WindowState = FormWindowState.Minimized;

            }

            catch (Exception ex) { TraceHelper.Ex(ex); }

        }



        #region Switch Database

        /// <summary>
        /// Switches to another database profile. With a connection string, a profile is built from
        /// the arguments; otherwise the user picks one from the configured profiles. After a
        /// successful switch, users whose jobs enable auto login after a database switch are logged
        /// in.
        /// </summary>
        public static void Func_Switch_Database(string profileName = null, string connectionString = null, string crNrStr = null) {

            try {

                Users user = null;

                if (!CheckLevel("secpro_switchdb", null, out user)) { return; }

                ConfigProfiles cfgProfile = null;

                if (connectionString.IsNotNOE()) {

                    // A null or unparsable crNrStr falls back to the current profile's register
                    // number, so "3" gives 3 and "abc" gives the current value.
                    int? crNr = crNrStr.TryParseNullAs<int>(int.TryParse) ?? StandardUtilities.AppHelper.CurrentConfigProfile_CRNR;

                    // Without a profile name, the database name taken from the connection string
                    // is used as the name.
                    cfgProfile = new ConfigProfiles(true, profileName ?? SqlHelper.GetDatabaseName(connectionString), connectionString, crNr);

                }

                else {

                    List<ConfigProfiles> cfgProfiles = StandardUtilities.ConfigHelper.GetConfigProfiles(null, true);

                    // No configured profiles ends the switch with a status message and no dialog.
                    if (cfgProfiles.IsNOE()) {

                        GuiVars.SetActiveStatus("No Profiles set", false);

                        return;

                    }

                    Forms.ConfigProfilesForm form = new Forms.ConfigProfilesForm(cfgProfiles);

                    GUIs.GUIsHelper.ShowDialogFormMainAndDispose(form, GuiVars.FormMain);

                    if (form.ResultConfigProfile == null) { return; }

                    cfgProfile = form.ResultConfigProfile;

                }

                // On failure the result is shown and the auto-login step is skipped, leaving the
                // current login in place.
                RR res = FormMain.me.SwitchDatabase(cfgProfile);

                if (RRHelper.IsNotOk(res)) {

                    GuiVars.SetActiveStatus(res);

                    return;

                }

                GuiVars.SetActiveStatus($"Switched to '{cfgProfile.name}' (POS #{cfgProfile.crnr})", false);

                // Auto-Login USERs

                var userList = Users.List(null, true, null, "@", "clockins", "userjobs")?.Where((u) => u.userjobs.IsNotNOE()

                                                                                                        && u.userjobs.Any((j) => AppSetts.GetCachedBool("auto_login_this_after_dbswitch", false, null, j, null)))

                                                                                                        .ToList();

                // A user qualifies when any of their job entries has the cached setting
                // auto_login_this_after_dbswitch set to true. One qualifying user is logged in
                // directly. Several qualifying users are shown in a picker, and cancelling it
                // returns before any logout.
                if (userList.IsNotNOE()) {

                    Users autoLoginUser = userList.First();

                    if (userList.Count > 1) {

                        string caption = "AUTO LOGIN USER";

                        Forms.EmployessForm form = new Forms.EmployessForm(caption, null, userList, false);

                        GUIs.GUIsHelper.ShowDialogFormMainAndDispose(form, GuiVars.FormMain);

                        if (!form.ResultSuccess || form.ResultUser == null) {

                            return;

                        }

                        autoLoginUser = form.ResultUser;

                    }

                    // The current login is ended before the new one. If the new login fails, only
                    // the error text is shown and no user is logged in again.
                    DbLogin.Logout(null, null);

                    DbLogin.LoginPosResult logRes = DbLogin.Login(null, autoLoginUser.id, DbVars.cashregister, DbVars.session);

                    if (RRHelper.IsNotOk(logRes)) {

                        GuiVars.SetActiveStatus(RRHelper.GetText(logRes), true);

                    }

                }

            }

            catch (Exception ex) { TraceHelper.Ex(ex); }

        }

        #endregion Switch Database

        /// <summary>
        /// Sends trace files with a note attached. The note holds the last DBCC CHECKDB time,
        /// converted to local time and formatted with the general "G" pattern, followed by its last
        /// message. The status bar reports whether sending worked.
        /// </summary>
        public static void Func_Trace_SendFiles(bool allLogs = true) {

            try {

                string checkDbMsg = string.Format("{0:G}: {1}", AppSetts.DbccCheckdb_LastPerformedUTC.ToLocalTime(), AppSetts.DbccCheckdb_LastMessageText);

                bool success = SupportHelper.SendSupportTrace("ondemand", checkDbMsg, null, true, allLogs);

                if (success) {

                    GuiVars.SetActiveStatus("Trace files have been sent", false, true);

                }

                else {

                    GuiVars.SetActiveStatus("Trace files send failed", true, true);

                }

            }

            catch (Exception ex) { TraceHelper.Ex(ex); }

        }

        /// <summary>
        /// Toggles the global flag that forces all trace messages to show, and tells the user the
        /// new state.
        /// </summary>
        public static void Func_Trace_SwitchMode() {

            try {

                DebugHelper.ForceShowAllTraceMessages = !DebugHelper.ForceShowAllTraceMessages;

                GUIs.Common.Popup.MsgForm.ShowPopup("Show all trace messages has been " + (DebugHelper.ForceShowAllTraceMessages ? "ENABLED" : "DISABLED"),false,true);

            }

            catch (Exception ex) { TraceHelper.Ex(ex); }

        }



        #region AutoUpdate

        /// <summary>
        /// Raises AutoUpdateChanged with a null sender. With no subscribers, the null-conditional
        /// makes this a no-op.
        /// </summary>
        public static void OnAutoUpdateChanged(string status) { AutoUpdateChanged?.Invoke(null, new AutoUpdate_Args { status = status }); }



        /// <summary>
        /// Accepts only a bare file name. It rejects null or empty values, invalid file name
        /// characters, "." and "..", and anything that Path.GetFileName would shorten. Names
        /// received from the server are checked with this before being combined into local paths.
        /// </summary>
        private static bool IsPlainFileName(string name) {

            if (name.IsNOE() || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0) { return false; }

            if (name == "." || name == "..") { return false; }

            return name == Path.GetFileName(name);

        }



        private static void DownloadLatestUpdate_POS() {

            // DownloadLatestUpdateInProgress is shared with the service variant, so while one
            // update download is running, a second call to either variant returns at once. The
            // flag is set inside the try, so the finally block clears it even on early returns.
            if (DownloadLatestUpdateInProgress) { return; }

            try {

                DownloadLatestUpdateInProgress = true;

                if (!Directory.Exists(UpdateHelper.UPDATE_DIRPATH)) { Directory.CreateDirectory(UpdateHelper.UPDATE_DIRPATH); }

                if (!Directory.Exists(UpdateHelper.POS_UPDATE_DIRPATH)) { Directory.CreateDirectory(UpdateHelper.POS_UPDATE_DIRPATH); }

                ApiPosClient apiClient = ApiPosClient.NewHttpSoap_ForService(null, true);

                // A service that does not respond ends the attempt silently, with no status event.
                if (!apiClient.IsResponding()) { return; }

                string latest = apiClient.GetUpdateLatest();

                if (latest.IsNOE()) { return; }

                if (!IsPlainFileName(latest)) { return; }

                string latestDownloadPath = Path.Combine(UpdateHelper.POS_UPDATE_DIRPATH, "DONE_" + latest);

                // Skips the download when both the DONE_ file and the marker file already exist.
                // Only their existence is checked here, not the marker's content.
                if (File.Exists(latestDownloadPath) && File.Exists(UpdateHelper.POS_LATEST_FILEPATH)) { return; }

                var latestVersion = UpdateHelper.Latest2Version(latest);

                OnAutoUpdateChanged("New update available v" + latestVersion?.Version2String(false, false));

                // Empties the POS update directory first, so older DONE_ packages and leftover
                // partial files are removed before the new download.
                FileDirHelper.DeleteFiles(UpdateHelper.POS_UPDATE_DIRPATH);

                OnAutoUpdateChanged("Downloading " + latest + "...");

                string latestFilePath = Path.Combine(UpdateHelper.POS_UPDATE_DIRPATH, latest);

                // Streams the package to disk through a 2048-byte buffer.
                StreamHelper.StreamToFileWithBuffer(apiClient.GetUpdateLatestFile(), latestFilePath, 2048);

                // Renaming only after the stream has been fully written means a partial download
                // never carries the DONE_ prefix that later steps look for.
                File.Move(latestFilePath, latestDownloadPath);

                // The marker is written last, after the rename, and names the package that is now
                // complete.
                File.WriteAllText(UpdateHelper.POS_LATEST_FILEPATH, latest);

                OnAutoUpdateChanged(latest + " download completed");

                return;

            }

            catch (Exception ex) {

                TraceHelper.Ex(ex);

                OnAutoUpdateChanged("Download failed - exception");

            }

            finally {

                DownloadLatestUpdateInProgress = false;

            }

        }



        /// <summary>
        /// The service-side update download. It fetches a group-specific pointer file from the
        /// auto-update URL, reads the package name from it, and downloads that package over HTTP.
        /// It follows the same DONE_ rename and marker steps as the POS variant, but uses the
        /// service marker file.
        /// </summary>
        private static void DownloadLatestUpdate_Service(string groupName = null) {

            if (DownloadLatestUpdateInProgress) { return; }

            try {

                DownloadLatestUpdateInProgress = true;

                // Without a configured auto-update URL there is nothing to fetch, and the finally
                // block still resets the flag.
                if (ApiPosHelper.AutoUpdateDirUrl.IsNOE()) { return; }

                if (!Directory.Exists(UpdateHelper.UPDATE_DIRPATH)) { Directory.CreateDirectory(UpdateHelper.UPDATE_DIRPATH); }

                using (WebClient client = new WebClient()) {

                    string latestFileName = UpdateHelper.GetRemoteLatestFileName(groupName);

                    string latestFileUrl = StrHelper.CombineURL(ApiPosHelper.AutoUpdateDirUrl, latestFileName);

                    // Trim strips the whitespace and line breaks around the name in the pointer
                    // file before it is checked.
                    string latest = client.DownloadString(latestFileUrl).Trim();

                    if (latest.IsNOE()) { return; }

                    if (!IsPlainFileName(latest)) { return; }

                    string latestDownloadPath = Path.Combine(UpdateHelper.UPDATE_DIRPATH, "DONE_" + latest);

                    if (File.Exists(latestDownloadPath) && File.Exists(UpdateHelper.SERVICE_LATEST_FILEPATH)) { return; }

                    var latestVersion = UpdateHelper.Latest2Version(latest);

                    OnAutoUpdateChanged("New update available v" + latestVersion?.Version2String(false, false));

                    // Empties the whole update directory before the new package is downloaded into
                    // it.
                    FileDirHelper.DeleteFiles(UpdateHelper.UPDATE_DIRPATH);

                    OnAutoUpdateChanged("Downloading " + latest + "...");

                    string downloadUrl = StrHelper.CombineURL(ApiPosHelper.AutoUpdateDirUrl, latest);

                    string latestFilePath = Path.Combine(UpdateHelper.UPDATE_DIRPATH, latest);

                    client.DownloadFile(downloadUrl, latestFilePath);

                    File.Move(latestFilePath, latestDownloadPath);

                    File.WriteAllText(UpdateHelper.SERVICE_LATEST_FILEPATH, latest);

                    OnAutoUpdateChanged(latest + " download completed");

                }

                return;

            }

            catch (Exception ex) {

                TraceHelper.Ex(ex);

                OnAutoUpdateChanged("Download failed - exception");

            }

            finally {

                DownloadLatestUpdateInProgress = false;

            }

        }



        /// <summary>
        /// Checks the database connection and the auto-update setting, then runs the variant for
        /// this app type. The inner methods catch their own errors, so null is returned even when a
        /// download was skipped or failed. Only the two precondition failures and exceptions raised
        /// here produce an RR.
        /// </summary>
        internal static RR DownloadLatestUpdate(bool isServiceApp) {

            try {

                if (!DbVars.CurrentCfgIsConnected) { return new RR("Not connected to database!"); }

                if (!AppSetts.AutoUpdateEnabled) { return new RR("Auto Update disabled!"); }

                if (isServiceApp) {

                    DownloadLatestUpdate_Service(AppSetts.AutoUpdateGroupName);

                }

                else {

                    DownloadLatestUpdate_POS();

                }

                return null;

            }

            catch (Exception ex) {

                TraceHelper.Ex(ex);

                return new RR(ex);

            }

        }

        /// <summary>
        /// Installs a package only when a DONE_ version was downloaded and the user agrees, or the
        /// prompt is skipped. Both No and Cancel decline the prompt. On acceptance the update
        /// command runs for that path, and the app then exits with true passed to ExitApp.
        /// </summary>
        internal static bool InstallNewVersionIfDownloaded(bool isServiceApp, bool forceInstallNoPrompt = false) {

            try {

                Version version = UpdateHelper.GetDownloadedVersion(isServiceApp, out string path, out bool isDoneVersion);

                if (version == null) { return false; }

                if (!isDoneVersion) { return false; }

                if (!forceInstallNoPrompt) {

                    DialogResult result = MessageBox.Show("New version of " + StandardUtilities.AppHelper.APPNAME + " v" + version.Version2String(false, false) + " available.\n\nDo you want to install it now?",

                                                          "Update " + StandardUtilities.AppHelper.APPNAME + "?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                    if (result != DialogResult.Yes) { return false; }

                }

                UpdateHelper.RunUpdateCmd(path);

                GuiVars.FormMain?.ExitApp(true);

                return true;

            }

            catch (Exception ex) { TraceHelper.Ex(ex); }

            return false;

        }

        #endregion AutoUpdate



        #region AutoBackup

        /// <summary>
        /// Copies the latest zipped backup from the service to the POS in chunks. The service's
        /// backup text gives the date, the file name and the expected size, and the size decides
        /// whether the copy is complete.
        /// </summary>
        internal static void DownloadLatestBackup_POS() {

            if (DownloadLatestBackupInProgress) { return; }

            try {

                DownloadLatestBackupInProgress = true;

                if (!Directory.Exists(BackupHelper.BACKUP_DIRPATH)) { Directory.CreateDirectory(BackupHelper.BACKUP_DIRPATH); }

                if (!Directory.Exists(BackupHelper.POS_BACKUP_DIRPATH)) { Directory.CreateDirectory(BackupHelper.POS_BACKUP_DIRPATH); }

                ApiPosClient apiClient = ApiPosClient.NewHttpSoap_ForService(null, true);

                if (!apiClient.IsResponding()) { return; }

                // since 15012 BACKUP_PING_LATEST_FILENAME content changed to zipped backup info "{dateStr};{fileName};{bytesSent}", before content was fileName only

                string serviceLatest = apiClient.GetBackupLatest();

                if (serviceLatest.IsNOE()) { return; }

                // Exactly three semicolon-separated fields are required. A value holding only a
                // file name splits into one part and is ignored.
                string[] parts = serviceLatest.Split(';');

                if (parts.Length != 3) { return; }

                string latest = parts[1];

                if (latest.IsNOE()) { return; }

                if (!IsPlainFileName(latest)) { return; }

                if (!long.TryParse(parts[2], out long bytesSent)) { return; }

                string latestDownloadPath = BackupHelper.GetZipBakFilePath("DONE_" + latest);

                // Skips when the DONE_ file exists with the expected length and the saved marker
                // equals the whole service string. A changed date or size therefore causes a fresh
                // download even when the file name is the same.
                if (File.Exists(latestDownloadPath) && new FileInfo(latestDownloadPath).Length == bytesSent && File.Exists(BackupHelper.POS_LATEST_FILEPATH) && File.ReadAllText(BackupHelper.POS_LATEST_FILEPATH) == serviceLatest) { return; }

                FileDirHelper.DeleteFiles(BackupHelper.POS_BACKUP_DIRPATH);

                string latestFilePath = BackupHelper.GetZipBakFilePath(latest);

                using (FileStream fileStream = File.Create(latestFilePath)) {

                    fileStream.Position = 0;

                    // The final request is trimmed to what remains. For bytesSent = 1200000,
                    // requests are made for 500000 bytes at 0, 500000 at 500000, and 200000 at
                    // 1000000.
                    int chunkSize = 500000; // 500kb chunks

                    long currentPosition = 0;

                    while (currentPosition < bytesSent) {

                        long bytesUnsent = (bytesSent - currentPosition);

                        if (chunkSize > bytesUnsent) { chunkSize = (int)bytesUnsent; }

                        Stream stream = apiClient.GetBackupLatestFileBuffer(currentPosition, chunkSize);

                        // A null chunk ends the loop early, and the length check below then treats
                        // the file as incomplete.
                        if (stream == null) { break; }

                        stream.CopyTo(fileStream);

                        currentPosition += chunkSize;

                    }

                }

                // Comparing the written size with the expected one catches any shortfall before
                // the DONE_ rename.
                if (new FileInfo(latestFilePath).Length != bytesSent) {

                    FileDirHelper.DeleteFiles(BackupHelper.POS_BACKUP_DIRPATH); // Incomplete transfer, delete

                    return;

                }

                // Only a full-size file is renamed to DONE_, and the service string is then saved
                // as the marker for the next skip check.
                File.Move(latestFilePath, latestDownloadPath);

                File.WriteAllText(BackupHelper.POS_LATEST_FILEPATH, serviceLatest);

                return;

            }

            catch (Exception ex) { TraceHelper.Ex(ex); }

            finally {

                DownloadLatestBackupInProgress = false;

            }

        }



        /// <summary>
        /// Zips the most recent SQL Server backup into the backup directory under a DONE_ name. It
        /// then writes a "date;file;bytes" marker that the POS download later compares against.
        /// </summary>
        internal static void DownloadLatestBackup_Service() {

            if (DownloadLatestBackupInProgress) { return; }

            try {

                DownloadLatestBackupInProgress = true;

                if (!Directory.Exists(BackupHelper.BACKUP_DIRPATH)) { Directory.CreateDirectory(BackupHelper.BACKUP_DIRPATH); }

                string backupLatestFileName = AppSetts.Backup_LastFileName;

                var backupLatestDateUtc = AppSetts.Backup_LastPerformedUTC;

                string bakDirPath = DbSupport.GetSqlServerBackupDirPath(null);

                // Nothing runs without a recorded backup name, a backup time and a known SQL
                // Server backup directory.
                if (backupLatestFileName.IsNOE() || backupLatestDateUtc == null || bakDirPath.IsNOE()) { return; }

                string latestBakFilePath = Path.Combine(bakDirPath, backupLatestFileName);

                if (!File.Exists(latestBakFilePath)) { return; }

                string latestDonePath = BackupHelper.GetZipBakFilePath("DONE_" + backupLatestFileName);

                // Holds -1 when no DONE_ zip exists yet, and the bytesSent > 0 test below then
                // forces a new zip.
                long bytesSent = File.Exists(latestDonePath) ? new FileInfo(latestDonePath).Length : -1; // -1 or actual file-size

                string backupLatestDateStr = backupLatestDateUtc.Value.ToString("dd.MM.yyyy HH:mm:ss");

                // since 15012 BACKUP_PING_LATEST_FILENAME content changed to zipped backup info "{dateStr};{fileName};{bytesSent}", before content was fileName only

                string backupLatestInfo = string.Join(";", backupLatestDateStr, backupLatestFileName, bytesSent);

                // Skips when the marker already matches the current date, name and zip size,
                // meaning this backup was zipped before.
                if (bytesSent > 0 && File.Exists(BackupHelper.SERVICE_LATEST_FILEPATH) && File.ReadAllText(BackupHelper.SERVICE_LATEST_FILEPATH) == backupLatestInfo) { return; }

                // Empties the whole backup directory before the new zip is created.
                FileDirHelper.DeleteFiles(BackupHelper.BACKUP_DIRPATH);

                // zip file before remote transport

                string zipBakFileName = backupLatestFileName;

                string zipBakFilePath = BackupHelper.GetZipBakFilePath(zipBakFileName);

                // Uses the Fastest compression level to create the zip from the .bak file.
                ZipHelper.CreateZipFromFileSafe(latestBakFilePath, zipBakFilePath, System.IO.Compression.CompressionLevel.Fastest);

                File.Move(zipBakFilePath, latestDonePath);

                // The byte count is taken again from the finished zip, so the marker holds the
                // size the POS side will check its download against.
                bytesSent = new FileInfo(latestDonePath).Length;

                File.WriteAllText(BackupHelper.SERVICE_LATEST_FILEPATH, string.Join(";", backupLatestDateStr, backupLatestFileName, bytesSent));

                return;

            }

            catch (Exception ex) { TraceHelper.Ex(ex); }

            finally {

                DownloadLatestBackupInProgress = false;

            }

        }

        #endregion AutoBackup

    }

}
