using System;

namespace StandardUtilities
{
    /// <summary>
    /// The fields of a cash-register licence.
    /// </summary>
    public class LicenseEntity
    {
        public string CompanyName { get; set; }
        public string CompanyVatNo { get; set; }
        public int CrNo { get; set; }
        public DateTime Expire { get; set; }
    }
}
