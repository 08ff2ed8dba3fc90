/*
 * Sends loyalty requests (sale capture, points and discount redemption, balance enquiry,
 * transaction void, enrolment, customer and card updates) to a SOAP loyalty service. Each method
 * builds one request object, fills its standard header and account through LoyaltyBoxHelper from
 * the credentials, receipt and cash register it is given, then sends it through a new
 * RetailConnect_LineItemsSoapClient with a NetworkCredential built from the username and password.
 * Each call creates its own client and request, so calls do not depend on one another. Every
 * method catches any exception, logs it through TraceHelper and returns null, so callers must
 * treat null as a failed call.
 */
using DataDb.LoyaltyBoxService;
using StandardDataDb.Entities;
using StandardDataDb.LoyaltyBoxService;
using StandardDataDb.Provider;
using StandardPure;

using System;
using System.Globalization;

namespace DataDb.Api
{
	public static class ApiLoyaltyBox
	{
        #region CaptureSale

        /// <summary>
        /// Reads the username, password, location id and client id from AppSetts and the register
        /// from DbVars.cashregister at call time, so changed settings apply on the next call.
        /// </summary>
        public static SaleResponse CaptureSale(string accountCardPhone, Receipts receipt)
        {
            return CaptureSale(AppSetts.LoyaltyBox_Username, AppSetts.LoyaltyBox_Password, AppSetts.LoyaltyBox_LocationId, AppSetts.LoyaltyBox_ClientId, accountCardPhone, receipt, DbVars.cashregister);
        }

        /// <summary>
        /// Sends an UpdateSale request with transaction type 1 and a tender type that
        /// PrepareTenderTypeId derives from the receipt.
        /// </summary>
        public static SaleResponse CaptureSale(string apiUsername, string apiPassword, string apiLocationId, string apiClientId, string accountCardPhone, Receipts receipt, CashRegisters currentCR = null)
		{
			try 
			{
                var wsClient = new RetailConnect_LineItemsSoapClient();
                var wsReq = new Sale()
                {
                    standardHeader = LoyaltyBoxHelper.PrepareStandardHeader(apiLocationId, apiClientId, receipt, currentCR),
                    transactionTypeId = 1,
                    tenderTypeId = (int)LoyaltyBoxHelper.PrepareTenderTypeId(receipt),
                    account = LoyaltyBoxHelper.PrepareAccount(accountCardPhone),
                };

                // The amount and line items are attached only when the receipt reports IsInit();
                // otherwise the request carries just the header, type ids and account.
                if (receipt.IsInit())
                {
                    wsReq.amount = new AmountComponent()
                    {
                        valueCode = Currencies.DefaultCode,
                        enteredAmount = receipt.total_due_brutto.ToString("0.00", CultureInfo.InvariantCulture),
                        nsfAllowed = LoyaltyBoxHelper.Bool2YN(false),
                    };

                    wsReq.lineItems = LoyaltyBoxHelper.PrepareLineItems(receipt);
                }

                // The credentials are passed with each call rather than stored on the client, so
                // the same client type serves any account.
                return wsClient.UpdateSale(wsReq, new NetworkCredential() { UserName = apiUsername, Password = apiPassword });
            }
			catch (Exception ex) 
			{
				// Logs the exception before returning null; no exception reaches the caller.
				TraceHelper.Ex (ex, typeof(ApiLoyaltyBox), false, false);
				return null;
			}
		}

        #endregion

        #region RedeemPoints

        /// <summary>
        /// Reads credentials and register from AppSetts and DbVars in the same way as the short
        /// CaptureSale overload.
        /// </summary>
        public static SaleResponse RedeemPoints(string accountCardPhone, Receipts receipt, decimal pointsAmount)
        {
            return RedeemPoints(AppSetts.LoyaltyBox_Username, AppSetts.LoyaltyBox_Password, AppSetts.LoyaltyBox_LocationId, AppSetts.LoyaltyBox_ClientId, accountCardPhone, receipt, pointsAmount, DbVars.cashregister);
        }

        /// <summary>
        /// Uses the same UpdateSale endpoint as CaptureSale, but with transaction type 4, a fixed
        /// tender type 5 and a "Points" amount instead of the receipt's currency total.
        /// </summary>
        public static SaleResponse RedeemPoints(string apiUsername, string apiPassword, string apiLocationId, string apiClientId, string accountCardPhone, Receipts receipt, decimal pointsAmount, CashRegisters currentCR = null)
        {
            try
            {
                var wsClient = new RetailConnect_LineItemsSoapClient();
                var wsReq = new Sale()
                {
                    standardHeader = LoyaltyBoxHelper.PrepareStandardHeader(apiLocationId, apiClientId, receipt, currentCR),
                    transactionTypeId = 4,
                    tenderTypeId = 5,
                    account = LoyaltyBoxHelper.PrepareAccount(accountCardPhone),
                };

                if (receipt.IsInit())
                {
                    wsReq.amount = new AmountComponent()
                    {
                        valueCode = "Points",
                        enteredAmount = pointsAmount.ToString("0.00", CultureInfo.InvariantCulture),
                        nsfAllowed = LoyaltyBoxHelper.Bool2YN(false),
                    };

                    // Line items still come from the receipt, so the service receives both the
                    // points amount and the sold items.
                    wsReq.lineItems = LoyaltyBoxHelper.PrepareLineItems(receipt);
                }

                return wsClient.UpdateSale(wsReq, new NetworkCredential() { UserName = apiUsername, Password = apiPassword });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(ApiLoyaltyBox), false, false);
                return null;
            }
        }

        #endregion

        #region RedeemDiscount

        /// <summary>
        /// Reads credentials and register from AppSetts and DbVars, passing commitTransaction
        /// through unchanged.
        /// </summary>
        public static LineItemRedemptionResponse RedeemDiscount(string accountCardPhone, Receipts receipt, bool commitTransaction)
        {
            return RedeemDiscount(AppSetts.LoyaltyBox_Username, AppSetts.LoyaltyBox_Password, AppSetts.LoyaltyBox_LocationId, AppSetts.LoyaltyBox_ClientId, accountCardPhone, receipt, commitTransaction, DbVars.cashregister);
        }

        /// <summary>
        /// Builds a LineItemRedemption rather than a Sale, so no transaction or tender type is set;
        /// CommitTransaction comes directly from the caller.
        /// </summary>
        public static LineItemRedemptionResponse RedeemDiscount(string apiUsername, string apiPassword, string apiLocationId, string apiClientId, string accountCardPhone, Receipts receipt, bool commitTransaction, CashRegisters currentCR = null)
        {
            try
            {
                var wsClient = new RetailConnect_LineItemsSoapClient();
                var wsReq = new LineItemRedemption()
                {
                    standardHeader = LoyaltyBoxHelper.PrepareStandardHeader(apiLocationId, apiClientId, receipt, currentCR),
                    account = LoyaltyBoxHelper.PrepareAccount(accountCardPhone),
                    CommitTransaction = commitTransaction,
                };

                if (receipt.IsInit())
                {
                    // Unlike the Sale requests, this amount sets no nsfAllowed value, and its
                    // valueCode is "Discount" while the entered amount is the receipt's gross
                    // total due.
                    wsReq.amount = new AmountComponent()
                    {
                        valueCode = "Discount",
                        enteredAmount = receipt.total_due_brutto.ToString("0.00", CultureInfo.InvariantCulture),
                    };

                    wsReq.lineItems = LoyaltyBoxHelper.PrepareLineItems(receipt);
                }

                // Goes to RequestLineItemRedemption rather than UpdateSale, and returns a
                // LineItemRedemptionResponse.
                return wsClient.RequestLineItemRedemption(wsReq, new NetworkCredential() { UserName = apiUsername, Password = apiPassword });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(ApiLoyaltyBox), false, false);
                return null;
            }
        }


        #endregion

        #region BalanceEnquiry

        /// <summary>
        /// Has no short overload, so the caller must supply the credentials and ids; the receipt is
        /// optional and is passed as given, even when null, to PrepareStandardHeader and
        /// PrepareTenderTypeId.
        /// </summary>
        public static SaleResponse BalanceEnquiry(string apiUsername, string apiPassword, string apiLocationId, string apiClientId, string accountCardPhone, Receipts receipt = null, CashRegisters currentCR = null)
        {
            try
            {
                var wsClient = new RetailConnect_LineItemsSoapClient();
                // Sends transaction type 7 through UpdateSale with no amount or line items, even
                // when a receipt is supplied.
                var wsReq = new Sale()
                {
                    standardHeader = LoyaltyBoxHelper.PrepareStandardHeader(apiLocationId, apiClientId, receipt, currentCR),
                    transactionTypeId = 7,
                    tenderTypeId = (int)LoyaltyBoxHelper.PrepareTenderTypeId(receipt),
                    account = LoyaltyBoxHelper.PrepareAccount(accountCardPhone),
                };

                return wsClient.UpdateSale(wsReq, new NetworkCredential() { UserName = apiUsername, Password = apiPassword });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(ApiLoyaltyBox), false, false);
                return null;
            }
        }

        #endregion

        #region RefundTransaction

        /// <summary>
        /// Identifies the transaction to void by transactionId and an optional approvalCode, both
        /// placed in a SearchComponent; when approvalCode is omitted it is sent as null.
        /// </summary>
        public static VoidTransactionResponse RefundTransaction(string apiUsername, string apiPassword, string apiLocationId, string apiClientId, string accountCardPhone, string transactionId, string approvalCode = null, Receipts receipt = null, CashRegisters currentCR = null)
        {
            try
            {
                var wsClient = new RetailConnect_LineItemsSoapClient();
                var wsReq = new VoidTransaction()
                {
                    standardHeader = LoyaltyBoxHelper.PrepareStandardHeader(apiLocationId, apiClientId, receipt, currentCR),
                    account = LoyaltyBoxHelper.PrepareAccount(accountCardPhone),
                    search = new SearchComponent()
                    {
                        transactionId = transactionId,
                        approvalCode = approvalCode,
                    },
                };

                // Calls voidTransaction and returns its VoidTransactionResponse, or null if the
                // call throws.
                return wsClient.voidTransaction(wsReq, new NetworkCredential() { UserName = apiUsername, Password = apiPassword });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(ApiLoyaltyBox), false, false);
                return null;
            }
        }

        #endregion

        #region EnrolCustomer

        /// <summary>
        /// Passes the caller's CustomerInfoComponent into the Enrollment request unchanged, so any
        /// validation of its fields is left to the service.
        /// </summary>
        public static EnrollmentResponse EnrolCustomer(string apiUsername, string apiPassword, string apiLocationId, string apiClientId, string accountCardPhone, CustomerInfoComponent customer, Receipts receipt = null, CashRegisters currentCR = null)
        {
            try
            {
                var wsClient = new RetailConnect_LineItemsSoapClient();
                var wsReq = new Enrollment()
                {
                    standardHeader = LoyaltyBoxHelper.PrepareStandardHeader(apiLocationId, apiClientId, receipt, currentCR),
                    account = LoyaltyBoxHelper.PrepareAccount(accountCardPhone),
                    customerInfo = customer,
                };

                // Calls the Enrollment endpoint with the account built from accountCardPhone.
                return wsClient.Enrollment(wsReq, new NetworkCredential() { UserName = apiUsername, Password = apiPassword });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(ApiLoyaltyBox), false, false);
                return null;
            }
        }

        #endregion

        #region UpdateCustomer

        /// <summary>
        /// Builds the same header, account and customerInfo as EnrolCustomer, but sends them as an
        /// UpdateClient request.
        /// </summary>
        public static UpdateClientReponse UpdateCustomer(string apiUsername, string apiPassword, string apiLocationId, string apiClientId, string accountCardPhone, CustomerInfoComponent customer, Receipts receipt = null, CashRegisters currentCR = null)
        {
            try
            {
                var wsClient = new RetailConnect_LineItemsSoapClient();
                var wsReq = new UpdateClient()
                {
                    standardHeader = LoyaltyBoxHelper.PrepareStandardHeader(apiLocationId, apiClientId, receipt, currentCR),
                    account = LoyaltyBoxHelper.PrepareAccount(accountCardPhone),
                    customerInfo = customer,
                };

                // Calls the UpdateClient endpoint and returns its UpdateClientReponse, or null if
                // the call throws.
                return wsClient.UpdateClient(wsReq, new NetworkCredential() { UserName = apiUsername, Password = apiPassword });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(ApiLoyaltyBox), false, false);
                return null;
            }
        }

        #endregion

        #region UpdateCard

        /// <summary>
        /// Sends the caller's deActivated flag in a CardDetails request for the account built from
        /// accountCardPhone.
        /// </summary>
        public static CardDetailsResponse UpdateCard(string apiUsername, string apiPassword, string apiLocationId, string apiClientId, string accountCardPhone, bool deActivated, Receipts receipt = null, CashRegisters currentCR = null)
        {
            try
            {
                var wsClient = new RetailConnect_LineItemsSoapClient();
                var wsReq = new CardDetails()
                {
                    standardHeader = LoyaltyBoxHelper.PrepareStandardHeader(apiLocationId, apiClientId, receipt, currentCR),
                    account = LoyaltyBoxHelper.PrepareAccount(accountCardPhone),
                    DeActivated = deActivated,
                };

                // Calls UpdateCardDetails and returns its CardDetailsResponse, or null if the call
                // throws.
                return wsClient.UpdateCardDetails(wsReq, new NetworkCredential() { UserName = apiUsername, Password = apiPassword });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(ApiLoyaltyBox), false, false);
                return null;
            }
        }

        #endregion

    }
}
