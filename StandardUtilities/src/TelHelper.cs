using System;

namespace StandardUtilities
{
    /// <summary>
    /// Phone conversion is handed to the delegate fields below. Nothing in this class parses
    /// numbers itself.
    /// </summary>
    public static class TelHelper
    {
        /// <summary>
        /// Null until assigned. While null, PhoneNumberToNational returns null for every input, the
        /// same as for an unparseable number.
        /// </summary>
        public static Func<string, string, ulong?> PhoneNumberToNationalMethod = null;
        /// <summary>
        /// While null, PhoneNumberToInternational returns null for every input.
        /// </summary>
        public static Func<string, string, string> PhoneNumberToInternationalMethod = null;
        /// <summary>
        /// Converts input to unprefixed national number of num in its national format. 
        /// If the number cannot be parsed based on the provided country code, it returns null.
        /// <para>Use this method if you want the same input to produce the same output in every country (as long as no default region is provided).</para>
        /// <para>The defaultRegion parameter is the locale of the region to use if input is not in international format. The exact semantics of this are specified by region_code (<see cref="PhoneNumberUtil.Parse(string, string)"/>), but as a rule of thumb you should pass in the users country code if it is known.</para>
        /// <para>If you do not know the users country code, then you can pass in null instead.</para>
        /// </summary>
        /// <param name="input">The string to convert.</param>
        /// <param name="defaultRegion">The region of the string</param>
        /// <returns></returns>
        public static ulong? PhoneNumberToNational(string input, string defaultRegion = null)
         => PhoneNumberToNationalMethod == null ? (ulong?)null : PhoneNumberToNationalMethod(input, defaultRegion);

        /// <summary>
        /// Converts input to a string in its international format. 
        /// If the number cannot be parsed, returns input.
        /// <para>Use this method if you want to format a number for dialling from a mobile phone.</para>
        /// <para>The defaultRegion parameter is the locale of the region to use if input is not in international format. The exact semantics of this are specified by region_code (<see cref="PhoneNumberUtil.Parse(string, string)"/>), but as a rule of thumb you should pass in the users country code if it is known.</para>
        /// <para>If you do not know the users country code, then you can pass in null instead.</para>
        /// </summary>
        /// <param name="input">The string to convert.</param>
        /// <param name="defaultRegion">The region of the string</param>
        /// <returns></returns>
        public static string PhoneNumberToInternational(string input, string defaultRegion = null)
         => PhoneNumberToInternationalMethod == null ? null : PhoneNumberToInternationalMethod(input, defaultRegion);

    }
}
