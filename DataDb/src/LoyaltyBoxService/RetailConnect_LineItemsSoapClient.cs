/*
 * Wraps a WCF channel for the RetailConnect_LineItemsSoap contract, and each public method
 * forwards its request and credentials to that channel and returns the service's response. The
 * public constructor reads the endpoint from the LoyaltyBox_ServiceUrl setting, and the private
 * one builds a basic HTTP binding whose security mode follows the address scheme.
 */
using System;
using System.ServiceModel;
using StandardDataDb.Entities;
using StandardDataDb.LoyaltyBoxService;

namespace DataDb.LoyaltyBoxService
{
    /// <summary>
    /// SOAP client of the loyalty service, at the address of the LoyaltyBox_ServiceUrl setting; with
    /// no address set, creating the client throws, which the callers report as a failed call.
    /// </summary>
    public class RetailConnect_LineItemsSoapClient : ClientBase<RetailConnect_LineItemsSoap>
    {
        /// <summary>
        /// A relative or malformed setting value also makes new Uri throw here, before any binding
        /// is built.
        /// </summary>
        public RetailConnect_LineItemsSoapClient() : this(new Uri(AppSetts.LoyaltyBox_ServiceUrl))
        {
        }

        /// <summary>
        /// The scheme picks the mode: https selects Transport security, and http or any other
        /// scheme selects None.
        /// </summary>
        private RetailConnect_LineItemsSoapClient(Uri address)
            : base(new BasicHttpBinding(address.Scheme == Uri.UriSchemeHttps ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None), new EndpointAddress(address))
        {
        }

        /// <summary>
        /// Channel opens the client on first use, and a SOAP fault or communication error from the
        /// service reaches the caller as an exception.
        /// </summary>
        public SaleResponse UpdateSale(Sale p_objrequest, NetworkCredential netCredentials) => Channel.UpdateSale(p_objrequest, netCredentials);
        public EnrollmentResponse Enrollment(Enrollment p_objRequest, NetworkCredential netCredentials) => Channel.Enrollment(p_objRequest, netCredentials);
        public UpdateClientReponse UpdateClient(UpdateClient p_objRequest, NetworkCredential netCredentials) => Channel.UpdateClient(p_objRequest, netCredentials);
        public VoidTransactionResponse voidTransaction(VoidTransaction p_objRequest, NetworkCredential netCredentials) => Channel.voidTransaction(p_objRequest, netCredentials);
        public CardDetailsResponse UpdateCardDetails(CardDetails p_objRequest, NetworkCredential netCredentials) => Channel.UpdateCardDetails(p_objRequest, netCredentials);
        public LineItemRedemptionResponse RequestLineItemRedemption(LineItemRedemption p_objRequest, NetworkCredential netCredentials) => Channel.RequestLineItemRedemption(p_objRequest, netCredentials);
    }
}
