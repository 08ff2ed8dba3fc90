// Stand-in for Microsoft.PointOfService (POS for .NET): the devices. They have no hardware behind
// them: the printer appends what it is sent to its file, the cash drawer appends a line for each
// opening to its file, the line display keeps its text (and writes it to its file). The files are
// "<device name>.txt" in PosExplorer.StandInDir.
using System;
using System.IO;

namespace Microsoft.PointOfService
{
  public enum ErrorCode
  {
    Success = 0,
    NoService = 104,
    Failure = 111,
  }

  public class PosControlException : Exception
  {
    public ErrorCode ErrorCode { get; }
    public int ErrorCodeExtended { get; }

    public PosControlException(string message, ErrorCode errorCode, int errorCodeExtended = 0) : base(message)
    {
      ErrorCode = errorCode;
      ErrorCodeExtended = errorCodeExtended;
    }
  }

  public enum PrinterStation { None = 0, Journal = 1, Receipt = 2, Slip = 4 }
  public enum PrinterTransactionControl { Transaction = 11, Normal = 12 }
  public enum BarCodeSymbology { Qrcode = 204 }
  public enum BarCodeTextPosition { None = -11, Above = -12, Below = -13 }
  public enum PowerReporting { None = 0, Standard = 1, Advanced = 2 }
  public enum PowerNotification { Disabled = 0, Enabled = 1 }

  public abstract class PosDevice
  {
    public DeviceInfo DeviceInfo { get; }
    public bool DeviceEnabled { get; set; }
    public bool Claimed { get; private set; }
    protected string FilePath => Path.Combine(PosExplorer.StandInDir, DeviceInfo.ServiceObjectName + ".txt");

    protected PosDevice(DeviceInfo deviceInfo)
    {
      DeviceInfo = deviceInfo;
    }

    public virtual void Open() => Directory.CreateDirectory(PosExplorer.StandInDir);
    public void Claim(int timeout) => Claimed = true;
    public void Release() => Claimed = false;
    public virtual void Close() => DeviceEnabled = false;
    protected void Append(string text) => File.AppendAllText(FilePath, text);
  }

  public class PosPrinter : PosDevice
  {
    public const int PrinterBitmapAsIs = -11;
    public const int PrinterBitmapCenter = -2;
    public const int PrinterBarCodeCenter = -2;

    public bool RecLetterQuality { get; set; }
    public bool CapRecBitmap => false;
    public int RecLineHeight => 24;
    public int RecLineWidth => 512;

    public PosPrinter(DeviceInfo deviceInfo) : base(deviceInfo) { }

    public void SetBitmap(int bitmapNumber, PrinterStation station, string fileName, int width, int alignment) { }
    public void TransactionPrint(PrinterStation station, PrinterTransactionControl control) { }
    public void PrintNormal(PrinterStation station, string data) => Append(data);
    public void PrintBarCode(PrinterStation station, string data, BarCodeSymbology symbology, int height, int width, int alignment, BarCodeTextPosition textPosition) => Append(data + "\n");
  }

  public class CashDrawer : PosDevice
  {
    /// <summary> Nobody holds the stand-in's drawer open: it is shut again once the opening is recorded. </summary>
    public bool DrawerOpened => false;

    public CashDrawer(DeviceInfo deviceInfo) : base(deviceInfo) { }

    public void OpenDrawer() => Append($"drawer opened {DateTime.Now:yyyy-MM-dd HH:mm:ss}\n");
  }

  public class LineDisplay : PosDevice
  {
    public string Text { get; private set; } = string.Empty;
    public PowerReporting CapPowerReporting => PowerReporting.None;
    public PowerNotification PowerNotify { get; set; }

    public LineDisplay(DeviceInfo deviceInfo) : base(deviceInfo) { }

    public void ClearText() => Show(string.Empty);
    public void DisplayText(string data) => Show(Text + data);

    private void Show(string text)
    {
      Text = text;
      File.WriteAllText(FilePath, text);
    }
  }
}
