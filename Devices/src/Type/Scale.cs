/*
 * Reads weight from a serial scale as a DevConfs device. GetWeight and CheckHealth open the port
 * obtained from DeviceManager and run GetWeightSerial. GetWeightSerial sends an ENQ byte, collects
 * the reply up to a newline and parses it into a ScaleResult. It repeats the request until three
 * equal stable readings arrive in a row or the polling window ends. ScaleResult carries the parsed
 * kilograms, status bits from the reply's second byte and any timeout or NAK error, and IsOK and
 * GetStatus sum these up for callers.
 */
using System;
using System.Globalization;
using System.IO.Ports;
using System.Text;
using System.Threading;
using StandardDataDb.Entities;
using StandardPure;

namespace Devices.Type
{
    public class Scale : DevConfs
    {
        public Scale()
        {
            devtype = (int)DevConfs.DevType.Scale;
        }
        public Scale(DevConfs dev) : base(dev, DevType.Scale) { }

        // Serial Control Bytes used in OHaus CANHigh 310/610/710/810 and CAN100E/EU series
        // https://ohaus.eu/uploadedFiles/ManualsTransferred/Scales/External_Communications_Section2.pdf
        private const byte cmdENQ = 0x05;
        private const byte cmdACK = 0x06;
        private const byte cmdNAK = 0x15;
        private const byte ctrlCR = 0x0D;
        private const byte ctrlLF = 0x0A;

        #region Base Overrides

        /// <summary>
        /// IsOpen caches a successful OpenSerial, so later calls skip reopening the port.
        /// </summary>
        public override bool Open()
        {
            try
            {
                if (!IsOpen)
                {
                    IsOpen = OpenSerial();
                }

                return IsOpen;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(Scale));
                return false;
            }
        }

        /// <summary>
        /// IsOpen is cleared in finally even when closing fails, so Open tries again next time.
        /// </summary>
        public override bool Close()
        {
            try
            {
                return CloseSerial();
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(Scale));
                return false;
            }
            finally
            {
                IsOpen = false;
            }
        }

        /// <summary>
        /// This opens through OpenSerial, so IsOpen is not set, and the check itself is a full
        /// weight read.
        /// </summary>
        public override bool CheckHealth(string extraMsg = null)
        {
            try
            {
                if (!OpenSerial()) return false;

                return CheckHealthSerial();
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(Scale));
                return false;
            }
        }

        /// <summary>
        /// It returns null when the port cannot be opened or an exception occurs; problems on the
        /// scale side come back as a ScaleResult with error flags instead.
        /// </summary>
        public ScaleResult GetWeight()
        {
            try
            {
                if (!OpenSerial()) return null;

                return GetWeightSerial();
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(Scale));
                return null;
            }
        }

        #endregion

        #region Serial

        /// <summary>
        /// A port that is already open counts as success; an exception while opening releases the
        /// port through CloseSerial.
        /// </summary>
        private bool OpenSerial()
        {
            try
            {
                var serialPort = DeviceManager.MySerialPortGetOrCreate(this, true);
                if (serialPort == null) return false;

                if (serialPort.IsOpen)
                    return true;

                serialPort.Open();

                return true;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(Scale));
                CloseSerial();
                return false;
            }
        }

        private bool CloseSerial()
        {
            try
            {
                var serialPort = DeviceManager.MySerialPortGetOrCreate(this, false);
                if (serialPort != null)
                {
                    DeviceManager.MySerialPortClose(serialPort);
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(Scale));
                return false;
            }
        }

        private ScaleResult GetWeightSerial()
        {
            try
            {
                var serialPort = DeviceManager.MySerialPortGetOrCreate(this, false);
                if (serialPort == null) return null;

                // The first request goes out before polling starts, and each complete reply sends
                // another ENQ below, so readings are requested one at a time.
                serialPort.Write(new byte[] { cmdENQ }, 0, 1);

                string firstPartial = string.Empty;
                // checkPrevStableValues counts consecutive stable readings with equal kg, starting
                // at 1 for the first one.
                int checkPrevStableValues = 1;
                ScaleResult prevStableResult = null;
                bool foundDifferentStabilityOrValue = false;
                // Up to 80 polls 50 ms apart, about 3950 ms in all, are the whole wait for a
                // settled weight across every reply.
                for (int i = 0; i < 80; i++)
                {
                    if (i > 0) Thread.Sleep(50);
                    firstPartial += serialPort.ReadExisting();
                    if (!string.IsNullOrEmpty(firstPartial))
                    {
                        // A NAK as the first received character stops at once with errNAK set.
                        if (firstPartial[0] == cmdNAK)
                        {
                            return new ScaleResult(null) { errNAK = true };
                        }

                        // A reply counts as complete only once the buffer ends with a newline;
                        // partial data keeps building up.
                        if (firstPartial.EndsWith("\n"))
                        {
                            var result = new ScaleResult(firstPartial);

                            // An unstable reading resets the count to 1 but keeps
                            // prevStableResult, so a following stable reading equal to the old one
                            // counts as 2.
                            if (!result.weightStable)
                            {
                                foundDifferentStabilityOrValue = true;
                                checkPrevStableValues = 1;
                            }
                            else
                            {
                                // found stable weight

                                if (prevStableResult != null)
                                {
                                    // With stable readings 1.250, 1.250, 1.250 the counts are 1,
                                    // 2, 3 and the third is returned. With 1.250, 1.300, 1.300,
                                    // 1.300 the count resets to 1 at the first 1.300 and the
                                    // fourth reading is returned.
                                    if (result.kg == prevStableResult.kg)
                                    {
                                        // value is the same, means that the scale is stabilized
                                        checkPrevStableValues++;
                                        if (checkPrevStableValues >= 3) return result;
                                    }
                                    else
                                    {
                                        foundDifferentStabilityOrValue = true;
                                        checkPrevStableValues = 1;
                                    }
                                }

                                prevStableResult = result;
                            }

                            // The buffer is cleared before the next request, so each ScaleResult
                            // parses a single reply.
                            firstPartial = string.Empty;
                            serialPort.Write(new byte[] { cmdENQ }, 0, 1);
                        }
                    }
                }

                // When polling runs out, errTimeoutUnstable is set if any reading was unstable or
                // changed. Otherwise errTimeoutNoResponse is set, covering both no reply at all
                // and fewer than three equal stable readings.
                return new ScaleResult(null)
                {
                    errTimeoutNoResponse = (!foundDifferentStabilityOrValue),
                    errTimeoutUnstable = foundDifferentStabilityOrValue,
                };
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(Scale));
                return null;
            }
        }

        private bool CheckHealthSerial()
        {
            try
            {
                // Any ScaleResult counts as healthy, including timeout or NAK results; only a
                // missing port or an exception gives false.
                return GetWeightSerial() != null;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(Scale));
                return false;
            }
        }

        #endregion

        public class ScaleResult
        {
            /// <summary>
            /// kg is -1 when there was no packet or its number failed to parse.
            /// </summary>
            public decimal kg;
            public bool errTimeoutNoResponse;
            public bool errTimeoutUnstable;
            public bool errNAK;

            public bool weightUnderflow;
            public bool weightOverflow;
            public bool weightNegative;
            public bool weightStable;
            public bool weightZero;

            public string rawData;

            /// <summary>
            /// IsOK needs a stable weight above zero with no error or status flag set. A parse
            /// failure leaves kg at -1, so it fails here too.
            /// </summary>
            public bool IsOK => 
                !errTimeoutNoResponse && !errTimeoutUnstable && 
                !errNAK && 
                !weightUnderflow && !weightOverflow && !weightNegative && !weightZero && weightStable && 
                kg > 0;

            /// <summary>
            /// Flags are checked in a fixed order, timeouts first, then NAK, then the weight status
            /// bits, and only the first problem found is reported.
            /// </summary>
            public string GetStatus()
            {
                if (errTimeoutNoResponse)
                    return $"No scale response (timeout has been reached)!";
                if (errTimeoutUnstable)
                    return $"Unstable scale (timeout has been reached)!";

                if (errNAK)
                    return $"Unknown scale error (negative acknowledge)!";

                if (weightUnderflow)
                    return $"Weighting error - underflow weight!";

                if (weightOverflow)
                    return $"Weighting error - overflow weight!";

                if (weightNegative)
                    return $"Weighting error - negative weight!";

                if (weightZero)
                    return $"Weighting error - zero weight!";

                if (!weightStable)
                    return $"Weighting error - unstable weight!";

                return $"Stable weight {kg} kg";
            }

            public ScaleResult(string singlePacketData)
            {
                this.rawData = singlePacketData;

                if (!string.IsNullOrEmpty(singlePacketData))
                {
                    // The status comes from the second byte of the UTF-8 encoding, so a
                    // one-character packet throws here. GetWeightSerial catches that and returns
                    // null.
                    byte statusByte = Encoding.UTF8.GetBytes(singlePacketData)[1];

                    // Bits 4 down to 0 set underflow, overflow, negative, stable and zero. For
                    // example, status byte 0x22 (binary 0010 0010) has bit 1 set among these, so
                    // only weightStable is true; bit 5 is ignored.
                    weightUnderflow = (statusByte & (1 << 4)) > 0;
                    weightOverflow = (statusByte & (1 << 3)) > 0;
                    weightNegative = (statusByte & (1 << 2)) > 0;
                    weightStable = (statusByte & (1 << 1)) > 0;
                    weightZero = (statusByte & (1 << 0)) > 0;

                    // The weight is the six characters from index 4, parsed with "." as the
                    // decimal separator whatever the current culture. For example, "01.250"
                    // becomes 1.250. A packet shorter than 10 characters throws, and text that
                    // does not parse sets kg to -1.
                    if (!decimal.TryParse(singlePacketData.Substring(4, 6), System.Globalization.NumberStyles.Float, new NumberFormatInfo() { NumberDecimalSeparator = "." }, out kg))
                    {
                        kg = -1;
                        return;
                    }
                }
                else kg = -1;
            }
        }
    }
}
