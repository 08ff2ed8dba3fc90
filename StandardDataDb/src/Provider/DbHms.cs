/*
 * Sets a payment's pay and/or void API status and saves it in a transaction on a scope wrapped
 * around the caller's. Exceptions are mapped to an RR, and a crash-reload callback is passed
 * along.
 */
using StandardDataDb.Entities;

using StandardUtilities;

namespace StandardDataDb.Provider
{
    public static class DbHms
    {
        public static RR SetHmsRpaymentApiStatus(DbScope dbScope, RPayments rpayment, RPayments.RPaymentApiStatus? apiStatusPay, RPayments.RPaymentApiStatus? apiStatusVoid)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction<RR>(
                dbs =>
                {
                    // Passing null for either status leaves that field as it is.
                    if (apiStatusPay.HasValue)
                        rpayment.apistatus_payEnum = apiStatusPay.Value;

                    if (apiStatusVoid.HasValue)
                        rpayment.apistatus_voidEnum = apiStatusVoid.Value;

                    rpayment.SaveOrUpdate(dbs);

                    return null; // success
                },
                typeof(DbHms), true, null, ex => new RR(ex),
                () => DbVars.TryReloadAfterCrash(null, false, true));
        }
    }
}
