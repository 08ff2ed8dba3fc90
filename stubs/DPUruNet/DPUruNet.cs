// Stand-in for DPUruNet (the fingerprint reader SDK): no reader is attached, so ReaderCollection
// lists none and nothing is ever captured. Stored templates (Fmd) keep their XML form as it is.
using System;
using System.Collections.Generic;

namespace DPUruNet
{
  public static class Constants
  {
    public enum ResultCode { DP_SUCCESS = 0, DP_FAILURE = 0x5BA000B, DP_DEVICE_FAILURE = 0x5BA000D }
    public enum CapturePriority { DP_PRIORITY_COOPERATIVE = 2, DP_PRIORITY_EXCLUSIVE = 1 }
    public enum ReaderStatuses { DP_STATUS_READY = 0, DP_STATUS_BUSY = 1, DP_STATUS_NEED_CALIBRATION = 2, DP_STATUS_FAILURE = 3 }
    public enum CaptureProcessing { DP_IMG_PROC_DEFAULT = 0 }

    public static class Formats
    {
      public enum Fid { ANSI = 0x001B0401 }
      public enum Fmd { ANSI = 0x001B0001 }
    }
  }

  public class Fid { }

  public class Fmd
  {
    private readonly string xml;

    private Fmd(string xml)
    {
      this.xml = xml;
    }

    public static Fmd DeserializeXml(string xml) => new Fmd(xml);
    public static string SerializeXml(Fmd fmd) => fmd.xml;
  }

  public class DataResult<T>
  {
    public T Data { get; set; }
    public Constants.ResultCode ResultCode { get; set; }
  }

  public class CaptureResult
  {
    public Fid Data { get; set; }
    public Constants.ResultCode ResultCode { get; set; }
  }

  public class IdentifyResult
  {
    public Constants.ResultCode ResultCode { get; set; }
    public int[][] Indexes { get; set; } = new int[0][];
  }

  public static class FeatureExtraction
  {
    /// <summary>
    /// In this stub it always reports DP_FAILURE with no Fmd, whereas the real SDK extracts a
    /// template from the captured image.
    /// </summary>
    public static DataResult<Fmd> CreateFmdFromFid(Fid fid, Constants.Formats.Fmd format) => new DataResult<Fmd> { ResultCode = Constants.ResultCode.DP_FAILURE };
  }

  public static class Comparison
  {
    /// <summary>
    /// In this stub it always reports DP_FAILURE with no matches, unlike the real SDK, which
    /// compares the template against the given set.
    /// </summary>
    public static IdentifyResult Identify(Fmd fmd, int fingerPosition, IEnumerable<Fmd> fmds, int thresholdScore, int candidateCount) => new IdentifyResult { ResultCode = Constants.ResultCode.DP_FAILURE };
  }

  public class ReaderDescription
  {
    public string Name { get; set; }
    public string SerialNumber { get; set; }
  }

  public class Capabilities
  {
    public bool CanCapture { get; set; }
    public bool CanStream { get; set; }
    public bool ExtractFeatures { get; set; }
    public bool CanMatch { get; set; }
    public bool CanIdentify { get; set; }
    public bool HasFingerprintStorage { get; set; }
    public bool HasPowerManagement { get; set; }
    public bool PIVCompliant { get; set; }
    public int IndicatorType { get; set; }
    public int[] Resolutions { get; set; } = new int[0];
  }

  public class ReaderStatus
  {
    public Constants.ReaderStatuses Status { get; set; } = Constants.ReaderStatuses.DP_STATUS_FAILURE;
  }

  /// <summary> A reader; the stand-in never has one, so no instance is made. </summary>
  public class Reader : IDisposable
  {
    public delegate void CaptureCallback(CaptureResult result);

    public event CaptureCallback On_Captured;

    public ReaderDescription Description { get; } = new ReaderDescription();
    public Capabilities Capabilities { get; } = new Capabilities();
    public ReaderStatus Status { get; } = new ReaderStatus();

    private Reader() { }

    public Constants.ResultCode Open(Constants.CapturePriority priority) => Constants.ResultCode.DP_DEVICE_FAILURE;
    public Constants.ResultCode GetStatus() => Constants.ResultCode.DP_DEVICE_FAILURE;
    public Constants.ResultCode Calibrate() => Constants.ResultCode.DP_DEVICE_FAILURE;
    public Constants.ResultCode CaptureAsync(Constants.Formats.Fid format, Constants.CaptureProcessing processing, int resolution) => Constants.ResultCode.DP_DEVICE_FAILURE;
    public void Dispose() { }
  }

  public class ReaderCollection : List<Reader>
  {
    /// <summary>
    /// In this stub it always returns an empty collection, while the real SDK lists the attached
    /// readers.
    /// </summary>
    public static ReaderCollection GetReaders() => new ReaderCollection();
  }
}
