/*
 * Wraps an Eft terminal on a serial port as a DevConfs device. The public Open, Close, CheckHealth
 * and Purchase methods each hand off to a private serial helper. Each helper fetches the port from
 * DeviceManager.MySerialPortGetOrCreate on every call, so this class never holds the port itself.
 * Open caches its result in IsOpen, while CheckHealth and Purchase call OpenSerial directly, so
 * they work whether or not Open ran first. Every method catches its own exceptions, logs them
 * through Ex, and returns false or null instead of throwing.
 */
using System;
using System.IO.Ports;
using System.Threading;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;

namespace Devices.Type
{
    public class Eft : DevConfs
    {
        /// <summary>
        /// The parameterless constructor only sets the device type; the copying constructor below
        /// hands the type to the base instead.
        /// </summary>
        public Eft()
        {
            devtype = (int)DevConfs.DevType.Eft;
        }
        public Eft(DevConfs dev) : base(dev, DevType.Eft) { }


        private const byte CmdSTX = 0x02;
        private const byte CmdETX = 0x03;
        private const byte CmdACK = 0x06;
        private const byte CmdNAK = 0x15;
        private const byte CmdCR = 0x0d;

        #region Base Overrides

        /// <summary>
        /// It tries to open only while IsOpen is false, so a later call returns the cached true
        /// without touching the port. A failed open leaves IsOpen false, so the next call tries
        /// again.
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
                ex.Ex(typeof(Eft));
                return false;
            }
        }

        /// <summary>
        /// The finally block clears IsOpen even when closing fails or throws, so a later Open
        /// always runs OpenSerial again.
        /// </summary>
        public override bool Close()
        {
            try
            {
                return CloseSerial();
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(Eft));
                return false;
            }
            finally
            {
                IsOpen = false;
            }
        }

        /// <summary>
        /// This opens through OpenSerial rather than Open, so IsOpen is not updated by a health
        /// check.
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
                ex.Ex(typeof(Eft));
                return false;
            }
        }

        /// <summary>
        /// It returns null both when the port cannot be opened and when PurchaseSerial gives null
        /// or throws.
        /// </summary>
        public RR Purchase(decimal purchaseAmount)
        {
            try
            {
                if (!OpenSerial()) return null;

                return PurchaseSerial(purchaseAmount);
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(Eft));
                return null;
            }
        }

        #endregion

        #region Serial

        /// <summary>
        /// This passes true to MySerialPortGetOrCreate, while CloseSerial and PurchaseSerial pass
        /// false. A port that is already open counts as success, and an exception from Open runs
        /// CloseSerial before returning false.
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
                ex.Ex(typeof(Eft));
                CloseSerial();
                return false;
            }
        }

        /// <summary>
        /// It returns true only when DeviceManager had a port for this device and was asked to
        /// close it; no port gives false.
        /// </summary>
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
                ex.Ex(typeof(Eft));
                return false;
            }
        }

        private RR PurchaseSerial(decimal purchaseAmount)
        {
            try
            {
                var serialPort = DeviceManager.MySerialPortGetOrCreate(this, false);
                if (serialPort == null) return null;

                string firstPartial = string.Empty;
                // The port is read 80 times, with a 50 ms sleep before every read except the
                // first, so the loop lasts about 79 × 50 = 3950 ms and appends whatever text
                // arrived to firstPartial.
                for (int i = 0; i < 80; i++)
                {
                    if (i > 0) Thread.Sleep(50);
                    firstPartial += serialPort.ReadExisting();
                }

                return null;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(Eft));
                return null;
            }
        }

        private bool CheckHealthSerial()
        {
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(Eft));
                return false;
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The result is the XOR of the first dataLength bytes, and a dataLength of 0 means the
        /// whole array. For {0x02, 0x31, 0x03} the result is 0x02 ^ 0x31 = 0x33, then 0x33 ^ 0x03 =
        /// 0x30. A dataLength larger than the array throws IndexOutOfRangeException.
        /// </summary>
        private static byte CalculateLRC(byte[] data, int dataLength = 0)
        {
            if (dataLength == 0)
                dataLength = data.Length;

            byte lrc = 0;
            for (int i = 0; i < dataLength; i++)
                lrc ^= data[i];

            return lrc;
        }
        #endregion
    }
}
