/*
 * Lets a user pick JSON files, map each to an entity type by the first dot-separated part of its
 * file name, and import them one file at a time. btnOpenFile_Click rebuilds JsonEntityFilePaths
 * from the chosen files and sets the start button's Enabled from that list. btnStartImport_Click
 * walks the list. For each file it reads the text off the UI thread, decompresses it when the name
 * says so, and passes it to JsonToEntitiesByTableName. It then writes per-file counts and messages
 * to tbOutput. The start row is disabled during the run and re-enabled in finally only if the
 * control is still valid.
 */
using ePOS.GUI.AdminPanels.SupportMgmtUC.VS;
using GUIs;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using static StandardDataDb.Entities.Syncs;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    internal partial class ImportFromJsonUC : VSImportFromJsonUC
    {
        /// <summary>
        /// Pairs of entity type and full file path. The list is null until a file dialog is
        /// confirmed, which the import handler checks with IsNOE.
        /// </summary>
        private List<KeyValuePair<DbFactory.EntityValueType, string>> JsonEntityFilePaths;

        public ImportFromJsonUC()
        {
            InitializeComponent();
            this.Text = "Import from JSON";
            this.Dock = DockStyle.Fill;
        }

        public override string SecProfileAppSettsName { get { return "secpro_bo_supportsettings"; } }

        private void btnOpenFile_Click(object sender, EventArgs e)
        {
            try
            {
                if (ofdAdd.ShowDialog() == DialogResult.OK)
                {
                    // Clearing first drops the previous selection even if none of the new files
                    // match.
                    tbOpenFile.Text = null;
                    JsonEntityFilePaths = new List<KeyValuePair<DbFactory.EntityValueType, string>>();

                    foreach (var fileName in ofdAdd.FileNames)
                    {
                        var fileSimpleName = Path.GetFileName(fileName);
                        // The entity name is the text before the first dot, so
                        // "Orders.base64gzip.json" gives "Orders". Files for which TryGetKey finds
                        // no entity type are skipped without a message.
                        var entNameStr = fileSimpleName.Split('.').FirstOrDefault();
                        if (!entNameStr.IsNOE() && LinqHelper.TryGetKey(DbFactory.AllEntityValueTypes, entNameStr, out var ent))
                        {
                            JsonEntityFilePaths.Add(new KeyValuePair<DbFactory.EntityValueType, string>(ent, fileName));
                            tbOpenFile.AppendText($"[{ent}] - {fileSimpleName} - {fileName}\r\n");
                        }
                    }

                    btnStartImport.Enabled = JsonEntityFilePaths.IsNotNOE();
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ImportFromJsonUC), false, false); }
        }

        private async void btnStartImport_Click(object sender, EventArgs e)
        {
            try
            {
                // Disabling the whole start row blocks another click or file pick while the awaits
                // below run.
                tableStart.Enabled = false;
                tbOutput.Text = null;

                if (JsonEntityFilePaths.IsNOE()) { return; }

                foreach (var pair in JsonEntityFilePaths)
                {
                    var entType = pair.Key;
                    // The value found here is the table name given to Syncs. Types without one are
                    // skipped without output.
                    if (DbFactory.AllEntityValueTypes.TryGetValue(entType, out var entTableName))
                    {
                        var filePath = pair.Value;
                        var fileName = Path.GetFileName(filePath);
                        var fileNameParts = fileName.Split('.');

                        tbOutput.AppendText($"Loading [{entType}] - {fileName} - {filePath}...\r\n");
                        // Reading, decompression and the import run on a thread-pool thread, so
                        // the UI stays responsive.
                        var dbRR = await Task.Run(() =>
                        {
                            var json = File.ReadAllText(filePath);
                            if (json.IsNOE()) { return new DbRR(null, $"{fileName} - no JSON data", DbRR.DbResult.ERROR_INVALID); }

                            // Contains matches whole parts only, so "x.base64gzip.json" is
                            // decompressed but "x.base64gzip2.json" is not.
                            if (fileNameParts.Contains("base64gzip"))
                            {
                                json = CompressionHelper.TryDecompressStringGZipInBase64(json);
                                if (json.IsNOE()) { return new DbRR(null, $"{fileName} - no JSON data after decompression from GZipInBase64", DbRR.DbResult.ERROR_INVALID); }
                            }

                            return JsonToEntitiesByTableName(new Syncs(SyncRootType.Import, SyncType.CreateEntity, default(SyncStatus), entTableName, Guid.Empty,
                                        $"[{entType}] import from file {fileName}")
                            { EntityJSON = json });
                        });
                        // The control may have been closed during the await, so this stops before
                        // its text boxes are touched.
                        if (!GUIs.CtrlHelper.IsControlValid(this, true)) { return; }

                        // Per-entity results are read from the tag. If it is not an IList<DbRR>,
                        // both counts are zero. For example, 5 results with 3 ok print "3 entities
                        // updated, 2 entities failed".
                        var dbRRs = dbRR.GetTag() as IList<DbRR>;
                        var okCount = dbRRs?.Count(re => re.IsOk()) ?? 0;
                        var errCount = (dbRRs?.Count ?? 0) - okCount;

                        tbOutput.AppendText($"   {okCount} entities updated, {errCount} entities failed - {dbRR.GetMessage()} [{dbRR.GetResult()}]\r\n");
                        // Only results that carry a message are listed, each indented under its
                        // file line.
                        tbOutput.AppendText(StrHelper.JoinNotNOE("\r\n", (dbRRs ?? new List<DbRR>()).Where(re => re.GetMessage() != null).Select(re => $"      {re.GetResult()}: {re.GetMessage()}")) ?? "");
                        tbOutput.AppendText("\r\n");
                    }
                }

                // The count is of all selected files, including any skipped above.
                tbOutput.AppendText($"IMPORT from {JsonEntityFilePaths.Count} files COMPLETED ({ClockHelper.Clock:G})");
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ImportFromJsonUC), false, false); }
            finally { if (GUIs.CtrlHelper.IsControlValid(this, true)) { tableStart.Enabled = true; } }
        }
    }
}
