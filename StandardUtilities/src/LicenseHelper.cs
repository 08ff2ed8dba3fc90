using System;

namespace StandardUtilities
{
    /// <summary>
    /// Cash-register licence check. The licence format and the key that signs it belong to the
    /// maker and are not part of this code, so no licence can be read or verified here: every
    /// licence is refused.
    /// </summary>
    public static class LicenseHelper
    {
        /// <summary>
        /// Always null: the licence cannot be read without the maker's format.
        /// </summary>
        public static LicenseEntity ExtractFields(string licenseBase64)
        {
            return null;
        }

        /// <summary>
        /// An error RR for every licence (a missing one, or one whose signature cannot be checked).
        /// </summary>
        public static RR VerifyLicense(string licenseBase64, bool withCheckSum, string expectedCompanyName = null, string expectedCompanyVat = null,
            DateTime now = default(DateTime), int expectedCrNo = -1, string minSupportedVersion = null)
        {
            if (string.IsNullOrEmpty(licenseBase64))
            {
                return new RR("No licence set.", true, skipLog: true);
            }
            return new RR("Licence cannot be verified on this system.", true, skipLog: true);
        }
    }
}
