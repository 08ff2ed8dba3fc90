/*
 * Wraps a DPUruNet fingerprint reader as a DevConfs device, picking the reader whose serial number
 * equals name. Open runs OpenDP, which opens the reader in cooperative priority, checks its
 * status, starts an asynchronous ANSI capture and subscribes OnCaptured. The reader handle lives
 * in dpReader until CloseDP disposes it and sets it to null. Each capture becomes an FMD and is
 * identified against the DbFingerprint cache, and OnCaptured sends the outcome only to the last
 * handler attached to the static FingerprintCaptured event. CheckHealth opens the reader and shows
 * its description and capabilities in a message box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DPUruNet;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;

namespace Devices.Type
{
    public class FingerprintReader : DevConfs
    {
        #region Vars

        /// <summary>
        /// This holds the open reader handle; null means closed, and OpenDP treats a non-null value
        /// as already open.
        /// </summary>
        private Reader dpReader;

        #endregion

        #region Pending

        private const int DPFJ_PROBABILITY_ONE = 0x7fffffff; // from Constants.cs

        /// <summary>
        /// Opens the reader matching the name and starts capturing
        /// </summary>
        /// <returns>True if the reader is ready, otherwise false</returns>
        private bool OpenDP()
        {
            try
            {
                // It returns early when a handle already exists, so repeated calls neither reopen
                // the reader nor subscribe OnCaptured a second time.
                if (dpReader != null) return true;

                // Find reader
                dpReader = ReaderCollection.GetReaders().FirstOrDefault(r => r.Description.SerialNumber == name);
                // No connected reader has a serial number equal to name.
                if (dpReader == null) return false;

                // Check if reader is online
                if (dpReader.Open(Constants.CapturePriority.DP_PRIORITY_COOPERATIVE) != Constants.ResultCode.DP_SUCCESS)
                {
                    CloseDP();
                    return false;
                }

                // Check reader status
                if (dpReader.GetStatus() != Constants.ResultCode.DP_SUCCESS)
                {
                    CloseDP();
                    return false;
                }

                // A busy reader only waits 50 ms and then goes on to capture without checking
                // again. A reader that needs calibration is calibrated and also goes on. Any other
                // status than ready closes the reader and fails.
                if (dpReader.Status.Status == Constants.ReaderStatuses.DP_STATUS_BUSY)
                {
                    // Reader is busy
                    System.Threading.Thread.Sleep(50);
                }
                else if (dpReader.Status.Status == Constants.ReaderStatuses.DP_STATUS_NEED_CALIBRATION)
                {
                    // Reader requires calibration
                    dpReader.Calibrate();
                }
                else if (dpReader.Status.Status != Constants.ReaderStatuses.DP_STATUS_READY)
                {
                    // Reader has failure
                    CloseDP();
                    return false;
                }

                const Constants.Formats.Fid imageFormat_Or_machineDataType = Constants.Formats.Fid.ANSI;

                // Capture uses default image processing at the first resolution in the reader's
                // capabilities. The result code only says whether capture started; frames arrive
                // later through On_Captured.
                Constants.ResultCode captureResultCode = dpReader.CaptureAsync(
                    imageFormat_Or_machineDataType,
                    Constants.CaptureProcessing.DP_IMG_PROC_DEFAULT,
                    dpReader.Capabilities.Resolutions[0]);

                if (captureResultCode != Constants.ResultCode.DP_SUCCESS)
                {
                    CloseDP();
                    return false;
                }

                // The handler is attached only after capture has started. Each failure path before
                // this point calls CloseDP, which disposes the reader and clears dpReader.
                dpReader.On_Captured += OnCaptured;

                return true;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(FingerprintReader));
                CloseDP();
                return false;
            }
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        private bool CloseDP()
        {
            try
            {
                // It returns true only when a reader existed. The finally block clears dpReader
                // even if Dispose throws, so the next OpenDP searches for the reader again.
                if (dpReader != null)
                {
                    // Dispose reader handle and unhook reader events.
                    dpReader.Dispose();
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(FingerprintReader));
                return false;
            }
            finally
            {
                dpReader = null;
            }
        }

        private bool CheckHealthDP()
        {
            try
            {
                // An open reader is required; CheckHealth calls Open first to provide one.
                if (dpReader == null) return false;

                var status = new StringBuilder();

                status.Append("Fingerprint Reader:\n\n");
                status.AppendFormat("Name: {0}\n", dpReader.Description.Name);
                status.AppendFormat("Serial No: {0}\n", dpReader.Description.SerialNumber);
                status.Append("\n");

                status.Append("Can Capture:  " + dpReader.Capabilities.CanCapture + "\n");
                status.Append("Can Stream:  " + dpReader.Capabilities.CanStream + "\n");
                status.Append("Extract Features:  " + dpReader.Capabilities.ExtractFeatures + "\n");
                status.Append("Can Match:  " + dpReader.Capabilities.CanMatch + "\n");
                status.Append("Can Identify:  " + dpReader.Capabilities.CanIdentify + "\n");
                status.Append("Has Fingerprint Storage:  " + dpReader.Capabilities.HasFingerprintStorage + "\n");
                status.Append("Has Power Management:  " + dpReader.Capabilities.HasPowerManagement + "\n");
                status.Append("PIV Compliant:  " + dpReader.Capabilities.PIVCompliant + "\n");
                status.Append("Indicator Type:  " + dpReader.Capabilities.IndicatorType + "\n");

                // Zero entries in the resolutions list are skipped.
                foreach (int res in dpReader.Capabilities.Resolutions)
                    if (res != 0)
                        status.Append("Resolution:  " + res + "\n");

                // The message box is modal, so the health check waits until the user dismisses it.
                System.Windows.Forms.MessageBox.Show(status.ToString(), "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);

                return true;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(FingerprintReader));
                return false;
            }
        }

        #endregion

        #region Fingerprint Reader

        /// <summary>
        /// It looks up the reader by serial number without opening it or touching dpReader.
        /// </summary>
        public Reader GetReaderForEnrollment()
        {
            try
            {
                return ReaderCollection.GetReaders().FirstOrDefault(r => r.Description.SerialNumber == name);
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(FingerprintReader));
                return null;
            }
        }

        /// <summary>
        /// The event is static, so its subscribers are shared by every FingerprintReader instance.
        /// </summary>
        public static event EventHandler<FingerprintEntity_Args> FingerprintCaptured;
        /// <summary>
        /// Only the last handler in the invocation list is called. With handlers A then B attached,
        /// only B receives the arguments, so the newest listener takes over delivery without the
        /// earlier ones unsubscribing.
        /// </summary>
        public void OnFingerprintCaptured_LastDelegate(object sender, FingerprintEntity_Args e)
        {
            if (FingerprintCaptured == null) return;

            var invkList = FingerprintCaptured.GetInvocationList();
            if (invkList.Length == 0) return;

            var lastDelegate = invkList[invkList.Length - 1];
            var eventHandler = (EventHandler<FingerprintEntity_Args>)lastDelegate;
            eventHandler(sender, e);
        }
        /// <summary>
        /// This sends the event to every subscriber, unlike the LastDelegate variant that
        /// OnCaptured uses.
        /// </summary>
        public void OnFingerprintCaptured(object sender, FingerprintEntity_Args e) =>  FingerprintCaptured?.Invoke(sender, e);
        public class FingerprintEntity_Args : EventArgs
        {
            /// <summary>
            /// The list stays null when identification found no candidate.
            /// </summary>
            public List<RawBaseEntity> ents;   // for identification
            public bool isError;

            /// <summary>
            /// It returns the first entity of type TEnt, or null when ents is null or holds none of
            /// that type.
            /// </summary>
            public TEnt GetFirst<TEnt>() where TEnt : RawBaseEntity => ents?.OfType<TEnt>()?.FirstOrDefault();
        }

        private void OnCaptured(CaptureResult captureResult)
        {
            try
            {
                // An empty capture is ignored, and no subscriber is notified.
                if (captureResult == null || captureResult.Data == null)
                    return;

                // Create FMD
                DataResult<Fmd> createfmdRes = FeatureExtraction.CreateFmdFromFid(captureResult.Data, Constants.Formats.Fmd.ANSI);

                // Both the capture and the FMD extraction must succeed, and either failure sends
                // an error notification. Extraction runs before this check, so it runs even when
                // the capture result code is a failure.
                if (captureResult.ResultCode != Constants.ResultCode.DP_SUCCESS || createfmdRes.ResultCode != Constants.ResultCode.DP_SUCCESS)
                {
                    OnFingerprintCaptured_LastDelegate(this,
                        new FingerprintEntity_Args() { isError = true }
                        );
                    return;
                }

                // The cached fingerprint map is reloaded before every identification. A missing or
                // empty map returns without notifying anyone.
                DbFingerprint.ReloadFingerCache(null, DbFingerprint.PreCachedFingerListVid, true );

                if (DbFingerprint.FmdsMap == null || DbFingerprint.FmdsMap.Count == 0)
                {
                    return;
                }

                // See the SDK documentation for an explanation on threshold scores.
                const int thresholdScore = DPFJ_PROBABILITY_ONE / 100000;

                // Compare the feature set with our fmd
                IdentifyResult iderr = Comparison.Identify(createfmdRes.Data, 0, DbFingerprint.FmdsMap.Keys, thresholdScore, 1);

                // The threshold is 0x7fffffff / 100000 = 21474 by integer division. Identify
                // compares against the map's keys and is asked for at most 1 candidate.
                if (iderr.ResultCode != Constants.ResultCode.DP_SUCCESS)
                {
                    OnFingerprintCaptured_LastDelegate(this,
                        new FingerprintEntity_Args() { isError = true }
                        );
                    return;
                }

                List<RawBaseEntity> ents = null;
                // Indexes[0] holds candidate positions for the single input FMD. Each position is
                // mapped to the entity at the same position in FmdsMap.Values, which depends on
                // Keys and Values enumerating in matching order.
                if (iderr.Indexes.Length > 0 && iderr.Indexes[0].Length > 0)
                {
                    ents = new List<RawBaseEntity>();
                    foreach (int cachedFmdNumber in iderr.Indexes[0])
                    {
                        var ent = DbFingerprint.FmdsMap.Values.ElementAtOrDefault(cachedFmdNumber);
                        if (ent != null)
                            ents.Add(ent);
                    }
                }

                // A successful identification with no match still notifies, with isError false and
                // ents null.
                OnFingerprintCaptured_LastDelegate(this, new FingerprintEntity_Args()
                {
                    ents = ents
                });
            }
            catch (Exception ex)
            {
                // An exception is only logged, and subscribers get no notification.
                ex.Ex(typeof(FingerprintReader));
            }
        }

        #endregion

        #region Ctor
        public FingerprintReader()
        {
            devtype = (int)DevConfs.DevType.FingerprintReader;
        }
        public FingerprintReader(DevConfs dev) : base(dev, DevType.FingerprintReader) { }
        #endregion

        #region Base Overrides

        /// <summary>
        /// Once OpenDP has succeeded, IsOpen stays true and later calls skip OpenDP.
        /// </summary>
        public override bool Open()
        {
            try
            {
                if (!IsOpen)
                {
                    IsOpen = OpenDP();
                }

                return IsOpen;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(FingerprintReader));
                return false;
            }
        }

        /// <summary>
        /// IsOpen is cleared in finally, so Open tries again even after a failed close.
        /// </summary>
        public override bool Close()
        {
            try
            {
                return CloseDP();
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(FingerprintReader));
                return false;
            }
            finally
            {
                IsOpen = false;
            }
        }

        public override bool CheckHealth(string extraMsg = null)
        {
            try
            {
                // This goes through Open rather than OpenDP, so a health check also starts capture
                // and marks the device open.
                if (!Open()) return false;

                return CheckHealthDP();
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(FingerprintReader));
                return false;
            }
        }

        #endregion
    }
}
