/*
 * Keeps an in-memory map from fingerprint templates (Fmd) to the Users and Customers that own
 * them. It also writes logo and QR-code images and stores image files as Images entities.
 * ReloadFingerCache reads a remote version id, reloads the entity lists when that id changes, and
 * rebuilds the map from them on request. Save and delete events of both entity types then patch
 * the map between reloads. Finger data is kept per entity as a BinaryFormatter-serialized array of
 * ten XML strings, one slot per template.
 */
using DPUruNet;
using StandardDataDb;
using StandardDataDb.Api;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using GUIs;

namespace Devices
{
    /// <summary>
    /// Holds only static state, so every caller in the process shares one fingerprint map and one
    /// set of version ids.
    /// </summary>
    public class DbFingerprint
    {
        /// <summary>
        /// Returns the remote version Id of full entity-list with entities, that have fingerdatas. Can be null, is throwing an exception.
        /// </summary>
        /// <returns></returns>
        public static CacheVid RefreshRemoteVidFinger(DbScope dbScope)
        {
            // Reads the combined version id of the tables in VidTableNamesFinger for the current
            // config and stores it in LastRemoteVidFinger. That stored object is what gets
            // returned.
            return LastRemoteVidFinger.Update(DbFactory.GetTableVid(dbScope, VidTableNamesFinger), StandardDataDb.Provider.DbVars.CurrentCfgId);
        }

        // fingerprint-TH

        public static Dictionary<Fmd, RawBaseEntity> FmdsMap = null;
        /// <summary>
        /// Version of the data FmdsMap was last built from. It starts at a negative id so the first
        /// rebuild always sees a difference.
        /// </summary>
        private static CacheVid FmdsMapVid = new CacheVid(-65535L, Guid.Empty);

        // fingerprint-PCs

        public static string[] VidTableNamesFinger = Users.VidTableNames.Union(Customers.VidTableNames).Except(new[] {
            Images.TableName,
            RPayments.TableName
        }).ToArray();
        /// <summary>
        /// Starts at -255 rather than the -65535 used by the other two version ids, so it never
        /// compares equal to them before an update.
        /// </summary>
        public static CacheVid LastRemoteVidFinger = new CacheVid(-255L, Guid.Empty);

        /// <summary>
        /// PreCached active entities with fingerdata. IsNot FINAL,  this is all transient data!
        /// </summary>
        public static CacheVid PreCachedFingerListVid = new CacheVid(-65535L, Guid.Empty);
        /// <summary>
        /// Staging lists loaded from the database. They are set back to null once their contents
        /// have been copied into FmdsMap.
        /// </summary>
        private static IList<Users> PreCachedUsersFingerList = null;
        private static IList<Customers> PreCachedCustomersFingerList = null;

        // fingerprint-TH

        /// <summary>
        /// IsFINAL, because we can use only entities without special properties as keys
        /// </summary>
        public static bool ReloadFingerCache(DbScope dbScope, CacheVid remoteVid, bool applyPreCache)
        {
            // Any exception from loading or rebuilding ends here as a false return. The trace
            // call's extra flags are passed as false.
            try
            {
                // Runs before any loading so that saves and deletes after this point reach
                // FmdsMap. The flag inside makes repeated calls harmless.
                RegisterEvents();

                // A caller that passes no version id forces a reload of the lists, even if the
                // freshly read id equals the one already cached.
                bool isChanged = remoteVid == null;
                if (remoteVid == null)
                {
                    remoteVid = RefreshRemoteVidFinger(dbScope);
                }
                if (isChanged || PreCachedFingerListVid.NotEq(remoteVid))
                {
                    // Both lists are replaced together so that they always match the version
                    // stored in PreCachedFingerListVid.
                    PreCachedCustomersFingerList = Customers.ListActiveFinger(dbScope, new[] { "*" });
                    PreCachedUsersFingerList = Users.List(dbScope, true, true, new[] { "*" });
                    PreCachedFingerListVid.Update(remoteVid);
                }

                if (applyPreCache)
                {
                    // Both lists are null after an earlier rebuild consumed them. In that case,
                    // with no new load, the existing map is kept as it is.
                    if (PreCachedUsersFingerList != null || PreCachedCustomersFingerList != null)
                    {
                        // Rebuilds only when the staged data has a different version than the map.
                        // For example, with lists staged at version 7 and a map built at 5, the
                        // map is rebuilt; at 7 and 7 nothing happens.
                        if (PreCachedFingerListVid.NotEq(FmdsMapVid))
                        {
                            // A fresh dictionary is built, so an exception part-way through leaves
                            // a partial map. FmdsMapVid is then not updated and the lists are not
                            // cleared, so the next call with applyPreCache retries.
                            FmdsMap = new Dictionary<Fmd, RawBaseEntity>();

                            if (PreCachedUsersFingerList != null)
                            {
                                // Only entities that are active, flagged for fingerprint and
                                // carrying data get into the map. The same test is used when an
                                // entity is saved.
                                foreach (Users e in PreCachedUsersFingerList.Where(u => u.isactive && u.isfinger && u.fingerdata != null))
                                {
                                    AddEntityFingerprints_RAW(e, e.fingerdata);
                                }
                            }

                            if (PreCachedCustomersFingerList != null)
                            {
                                foreach (Customers e in PreCachedCustomersFingerList.Where(c => c.isactive && c.isfinger && c.fingerdata != null))
                                {
                                    AddEntityFingerprints_RAW(e, e.fingerdata);
                                }
                            }

                            FmdsMapVid.Update(remoteVid);

                            // Dropping the lists frees the full entity data once the templates are
                            // in the map. This also stops a second rebuild until new lists are
                            // loaded.
                            PreCachedUsersFingerList = null;
                            PreCachedCustomersFingerList = null;
                            PreCachedFingerListVid.Update(remoteVid);
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DbFingerprint), false, false);

                return false;
            }
        }

        // fingerprint-EVENTS

        private static bool _IsEventsRegistered = false;

        /// <summary>
        /// NOT FINAL. Needed for handle events AfterSave and BeforeDelete.
        /// </summary>
        private static void RegisterEvents()
        {
            // Guards against adding the same handlers twice, which would make every save run the
            // update twice.
            if (_IsEventsRegistered) return;

            Users.OnAfterSaveOrUpdateEvent += UpdateEntityFingerprints_AfterSaveAndUpdate_Users;
            Users.OnAfterDeleteEvent += UpdateEntityFingerprints_AfterDelete_Users;
            Customers.OnAfterSaveOrUpdateEvent += UpdateEntityFingerprints_AfterSaveAndUpdate_Customers;
            Customers.OnAfterDeleteEvent += UpdateEntityFingerprints_AfterDelete_Customers;

            _IsEventsRegistered = true;
        }

        /// <summary>
        /// For special using. Look to LoginPageBio.
        /// </summary>
        private static void UnregisterEvents()
        {
            // Removes exactly the four handlers added by RegisterEvents and resets the flag, so a
            // later reload registers them again.
            if (!_IsEventsRegistered) return;

            Users.OnAfterSaveOrUpdateEvent -= UpdateEntityFingerprints_AfterSaveAndUpdate_Users;
            Users.OnAfterDeleteEvent -= UpdateEntityFingerprints_AfterDelete_Users;
            Customers.OnAfterSaveOrUpdateEvent -= UpdateEntityFingerprints_AfterSaveAndUpdate_Customers;
            Customers.OnAfterDeleteEvent -= UpdateEntityFingerprints_AfterDelete_Customers;

            _IsEventsRegistered = false;
        }

        // fingerprint-TH

        private static void UpdateEntityFingerprints_AfterSaveAndUpdate_Users(Users ent, DbScope scope)
        {
            UpdateEntityFingerprints_AfterSaveAndUpdate(ent, ent.isactive, ent.isfinger, ent.fingerdata);
        }

        private static void UpdateEntityFingerprints_AfterDelete_Users(Users ent, DbScope scope)
        {
            UpdateEntityFingerprints_AfterDelete(ent);
        }

        private static void UpdateEntityFingerprints_AfterSaveAndUpdate_Customers(Customers ent, DbScope scope)
        {
            UpdateEntityFingerprints_AfterSaveAndUpdate(ent, ent.isactive, ent.isfinger, ent.fingerdata);
        }

        private static void UpdateEntityFingerprints_AfterDelete_Customers(Customers ent, DbScope scope)
        {
            UpdateEntityFingerprints_AfterDelete(ent);
        }

        /// <summary>
        /// Each non-null template becomes its own key pointing to the entity. An entity with three
        /// enrolled fingers therefore adds three entries. Dictionary.Add throws on a key already
        /// present.
        /// </summary>
        private static void AddEntityFingerprints_RAW(RawBaseEntity entity, byte[] fingerdata)
        {
            Fmd[] fmds = DeserializeEntityFMDs(fingerdata);

            // Covers data that fails to deserialize (null) as well as empty data.
            if (fmds == null || fmds.Length == 0) return;

            foreach (Fmd fmd in fmds.Where(f => f != null))
            {
                FmdsMap.Add(fmd, entity);
            }
        }

        /// <summary>
        /// Does nothing until a reload has created FmdsMap. Otherwise it removes all of the
        /// entity's old templates and then re-adds the current ones only if the entity still
        /// qualifies, so a deactivated entity simply disappears from the map.
        /// </summary>
        public static void UpdateEntityFingerprints_AfterSaveAndUpdate(RawBaseEntity entity, bool isactive, bool isfinger, byte[] fingerdata)
        {
            if (FmdsMap == null) return;

            UpdateEntityFingerprints_AfterDelete(entity);

            if (isactive && isfinger && fingerdata != null)
            {
                AddEntityFingerprints_RAW(entity, fingerdata);
            }
        }

        public static void UpdateEntityFingerprints_AfterDelete(RawBaseEntity entity)
        {
            if (FmdsMap == null) return;

            // Matches on id, not on object identity, because the saved instance is usually not the
            // one stored in the map. ToList copies the keys first, since removing from a
            // dictionary while enumerating its Keys throws InvalidOperationException.
            foreach (Fmd fmd in FmdsMap.Keys.Where(k => FmdsMap[k].id == entity.id).ToList())
            {
                FmdsMap.Remove(fmd);
            }
        }

        /// <summary>
        /// Only lets the stored string array through when reading finger data.
        /// </summary>
        private sealed class FingerDataBinder : SerializationBinder
        {
            /// <summary>
            /// BinaryFormatter asks the binder for every type it meets in the stream. Only string[]
            /// and string are allowed, so any other type stops deserialization.
            /// </summary>
            public override System.Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(string[]).FullName) return typeof(string[]);
                if (typeName == typeof(string).FullName) return typeof(string);

                // This exception is caught in DeserializeEntityFMDs, so data holding other types
                // yields null.
                throw new SerializationException("Unexpected type in finger data: " + typeName);
            }
        }

        /// <summary>
        /// Returns a ten-slot array with null for empty slots, or null for missing or unreadable
        /// data.
        /// </summary>
        public static Fmd[] DeserializeEntityFMDs(byte[] fingerdata)
        {
            try
            {
                if (fingerdata == null || fingerdata.Length == 0) return null;

                using (MemoryStream memoryStream = new MemoryStream(fingerdata))
                {
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    binaryFormatter.Binder = new FingerDataBinder();
                    // The cast throws if the stream holds a lone string instead of an array, and
                    // the catch below turns that into null.
                    string[] fmdsData = (string[])binaryFormatter.Deserialize(memoryStream);
                    // Reads exactly ten entries: an array shorter than ten throws and gives null,
                    // and entries past index 9 are ignored. For example, slots 0 and 5 filled
                    // gives an array with two templates and eight nulls.
                    Fmd[] fmds = new Fmd[10];
                    for (int i = 0; i < 10; i++)
                    {
                        if (!string.IsNullOrEmpty(fmdsData[i]))
                        {
                            fmds[i] = Fmd.DeserializeXml(fmdsData[i]);
                        }
                    }
                    return fmds;
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DbFingerprint), false, false);

                return null;
            }
        }

        /// <summary>
        /// Inverse of DeserializeEntityFMDs. Arrays with fewer than ten entries give null, and only
        /// the first ten entries are written.
        /// </summary>
        public static byte[] SerializeEntityFMDs(Fmd[] fmds)
        {
            try
            {
                if (fmds == null || fmds.Length < 10) return null;

                string[] fmdsData = new string[10];
                for (int i = 0; i < 10; i++)
                {
                    // Null templates are left as null strings, which DeserializeEntityFMDs reads
                    // back as null slots.
                    if (fmds[i] != null)
                    {
                        fmdsData[i] = Fmd.SerializeXml(fmds[i]);
                    }
                }
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    binaryFormatter.Serialize(memoryStream, fmdsData);
                    return memoryStream.ToArray();
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DbFingerprint), false, false);

                return null;
            }
        }
    }

    public static class LogotypeHelper
    {
        /// <summary>
        /// Public so other code can find the saved receipt logo. It keeps the previous path even
        /// when no new file is written.
        /// </summary>
        public static string OposLogotype1FilePath = null;
        private static string InvoiceLogoFilePath = null;

        public static void ReloadLogotypes()
        {
            // Without a usable temporary directory, neither logo is written.
            string contDirPath = FileDirHelper.CreateDirNotExist(AppHelper.TMP_DIRPATH);
            if (StrHelper.IsNOE(contDirPath)) return;

            //:Invoice Logotype

            try
            {
                // The previous file is deleted before each reload, so a logo removed from the
                // settings does not stay on disk.
                if (StrHelper.IsNotNOE(InvoiceLogoFilePath))
                {
                    FileDirHelper.DeleteFile(InvoiceLogoFilePath);
                }

                Image logo = AppSetts.Invoice_Logotype?.GetImageBitmapRaw() as Image;

                if (logo != null)
                {
                    // The file is named with a fixed name, so every reload overwrites the same
                    // file in the temporary directory.
                    InvoiceLogoFilePath = Path.Combine(contDirPath, "invoice_logo.png");
                    logo.Save(InvoiceLogoFilePath, ImageFormat.Png);
                    // Stores the logo as a file reference string pointing to the saved PNG.
                    Env.E.CompanyInvoiceLogo = "file:\\\\" + InvoiceLogoFilePath;
                }
            }
            catch (Exception ex)
            {
                // Each logo has its own try block, so a failure with the invoice logo does not
                // stop the receipt logo.
                TraceHelper.Ex(ex, typeof(LogotypeHelper), false, false);
            }

            //:Receipt Logotype

            try
            {
                if (StrHelper.IsNotNOE(OposLogotype1FilePath))
                {
                    FileDirHelper.DeleteFile(OposLogotype1FilePath);
                }

                // The receipt logo is written only when at least one of the guest check or sales
                // receipt logo settings is enabled.
                if (AppSetts.GuestCheck_Logotype_Enabled || AppSetts.SalesReceipt_Logotype_Enabled)
                {
                    Image logo = AppSetts.Receipt_Logotype1?.GetImageBitmapRaw() as Image;

                    if (logo != null)
                    {
                        if (AppSetts.Receipt_Logotype1_Convert1bit)
                        {
                            // The cast assumes the stored image is a Bitmap; any other Image type
                            // throws and is caught below.
                            logo = ImageHelper.BitmapTo1Bpp((Bitmap)logo);
                        }

                        // Checked again because the result of the conversion replaces the original
                        // image.
                        if (logo != null)
                        {
                            OposLogotype1FilePath = Path.Combine(contDirPath, "oposReceiptLogotype1.bmp");
                            logo.Save(OposLogotype1FilePath, ImageFormat.Bmp);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(LogotypeHelper), false, false);
            }
        }

        public static Image CreateZapperQrCodeImage(this Receipts receipt, out string qrCodeData)
        {
            // Set first so that the out value is null on every early return or exception.
            qrCodeData = null;

            try
            {
                if (!ApiZapper.IsZapperEnabledAndAuthenticatedAndInitialized)
                {
                    return null;
                }

                qrCodeData = ApiZapper.CreateReceiptQrCodeString(receipt, true);
                // An empty or null QR string gives no image. Otherwise the QR image is 300 by 300.
                return StrHelper.IsNotNOE(qrCodeData) ? ImageHelper.CreateQrCodeImage(qrCodeData, 300, 300) : null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(LogotypeHelper), false, false);

                return null;
            }
        }

        public static Image CreateSnapScanQrCodeImage(this Receipts receipt, out string qrCodeData)
        {
            // Same pattern as the Zapper method: the out value is cleared first, and null is
            // returned when SnapScan is not enabled and configured.
            qrCodeData = null;

            try
            {
                if (!ApiSnapScan.IsEnabledAndConfigured)
                {
                    return null;
                }

                // The encoded payment URL uses the merchant id from the settings together with the
                // receipt.
                qrCodeData = ApiSnapScan.GeneratePaymentUrl(AppSetts.SnapScanMerchantId, receipt, true);
                return StrHelper.IsNotNOE(qrCodeData) ? ImageHelper.CreateQrCodeImage(qrCodeData, 300, 300) : null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(LogotypeHelper), false, false);

                return null;
            }
        }

        public static RR NewOrUpdateByFilePath(DbScope dbScope, Images imgEnt, ImageLibs imageLibEnt, string filePath)
        {
            // Works on a new scope built from the caller's scope, and the body runs inside
            // RunBody. Any exception comes back as an RR built from it instead of being thrown.
            dbScope = new DbScope(dbScope, false);

            RR result = dbScope.RunBody(dbs =>
            {
                // Both values come from the path. For example, a path ending in "logo.ico" gives
                // the file type ".ico" and the file name "logo.ico".
                string filetype = Path.GetExtension(filePath);
                string filename = Path.GetFileName(filePath);

                // An existing entity is updated in place; when none is given, a new one is created
                // and saved.
                imgEnt = imgEnt ?? new Images();
                imgEnt.imagelib = imageLibEnt;
                imgEnt.filename = filename;
                imgEnt.filetype = filetype;

                // The comparison is case-sensitive, so ".ICO" goes to the Image.FromFile branch.
                if (filetype == ".ico")
                {
                    Icon image = Icon.ExtractAssociatedIcon(filePath);

                    using (MemoryStream imgStream = new MemoryStream())
                    {
                        image.Save(imgStream);
                        // Stores the raw icon bytes together with their size and the icon's width
                        // and height.
                        imgEnt.SetLargeImageData(imgStream.ToArray(), image.Width, image.Height, (int)imgStream.Length);
                    }
                }
                else
                {
                    Image image = Image.FromFile(filePath);

                    // The file's own format is passed on, so the image is stored in that format
                    // and not converted.
                    ImageFormat imageFormat = image.RawFormat;

                    imgEnt.SetImageBitmapRaw(image, imgEnt.modified, true, imageFormat);
                }

                imgEnt.SaveOrUpdate(dbs, false);

                // Returns the saved entity inside the result.
                return new RR(null, false, imgEnt, null, null);
            }, typeof(LogotypeHelper), false, false, null, ex => new RR(ex));

            return result;
        }

    }
}
