using System;
using System.Globalization;
using PhoneNumbers;
using StandardPure;

namespace Utilities
{
  public static class PhoneHelper
  {
    // https://stackoverflow.com/a/40808351
    // https://github.com/google/libphonenumber/blob/master/CSharp/PhoneNumbers.Test/PhoneNumberUtilTest.cs

    /// <summary>
    ///   Parses the input with the given region, or with the current culture's region when none is given.
    /// </summary>
    /// <returns>+E164 formatted phone number, or null if the input cannot be parsed</returns>
    public static string PhoneNumberToE164(this string? input, string? defaultRegion = null)
    {
      // util stays null whenever parsing fails, so it is only dereferenced after phoneNumber is
      // checked.
      PhoneNumber? phoneNumber = ParseToPhoneNumberClass(input, defaultRegion, out PhoneNumberUtil? util);
      return phoneNumber is null ? null : util.Format(phoneNumber, PhoneNumberFormat.E164);
    }

    /// <summary>
    ///   Parses the input with the given region, or with the current culture's region when none is given.
    /// </summary>
    public static ulong? PhoneNumberToNational(this string? input, string? defaultRegion = null)
    {
      // Only the national significant number is returned; the country code is dropped.
      return ParseToPhoneNumberClass(input, defaultRegion, out _)?.NationalNumber;
    }

    /// <summary>
    ///   Parses the input with the given region, or with the current culture's region when none is given.<br />
    ///   Returns null if the input cannot be parsed.
    /// </summary>
    public static string? PhoneNumberToInternational(this string? input, string? defaultRegion = null)
    {
      // Parsing already traces its own errors; this catch also covers formatting failures.
      try
      {
        PhoneNumber? phoneNumber = ParseToPhoneNumberClass(input, defaultRegion, out PhoneNumberUtil? util);
        return phoneNumber is null || util is null ? null : util.Format(phoneNumber, PhoneNumberFormat.INTERNATIONAL);
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(PhoneHelper));
        return null;
      }
    }

    /// <summary>
    /// Shared parser: null or empty input, an unknown region or any parse error yields null, is
    /// traced and never throws.
    /// </summary>
    private static PhoneNumber? ParseToPhoneNumberClass(this string? input, string? defaultRegion, out PhoneNumberUtil? util)
    {
      util = null;
      try
      {
        if (input.IsNOE())
          return null;
        if (defaultRegion.IsNOE())
          defaultRegion = new RegionInfo(CultureInfo.CurrentCulture.LCID).TwoLetterISORegionName;
        // Assigned only after the input checks, so callers see a null util for null or empty
        // input.
        util = PhoneNumberUtil.GetInstance();
        return util.Parse(input, defaultRegion);
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(PhoneHelper));
        return null;
      }
    }

    public static bool IsPossiblePhoneNumber(this string? input, string? defaultRegion = null)
    {
      PhoneNumber? phoneNumber = ParseToPhoneNumberClass(input, defaultRegion, out var util);
      // This is a length-based plausibility check, weaker than full validation.
      return phoneNumber != null && util.IsPossibleNumber(phoneNumber);
    }
  }
}
