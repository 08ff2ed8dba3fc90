// Data contracts of the loyalty provider's SOAP service (the RetailConnect_LineItemsSoap interface
// in 006 DataDb), written from their callers: the request and response classes the client sends
// and reads, with the members the code uses. The service itself cannot be reached here.
namespace StandardDataDb.LoyaltyBoxService
{
    /// <summary>
    /// XmlType puts each of these types in the service's XML namespace for XmlSerializer; with no
    /// XmlElement attributes, the element names are the property names exactly as written. Inside
    /// this namespace, an unqualified NetworkCredential resolves to this class rather than
    /// System.Net.NetworkCredential.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class NetworkCredential
    {
        public string Password { get; set; }
        public string UserName { get; set; }
    }

    /// <summary>
    /// The balances, customer info, error text and identification all come back in one object;
    /// expirationDate is kept as the string the service sent.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class SaleResponse
    {
        /// <summary>
        /// XmlSerializer leaves an array null when its elements are absent from the reply, so check
        /// balances and printCodes before looping over them.
        /// </summary>
        public Balance[] balances { get; set; }
        public CustomerInfoComponent customerInfo { get; set; }
        public ErrorMessageComponent errorMessage { get; set; }
        public string expirationDate { get; set; }
        public string hostMessage { get; set; }
        public IdentificationComponent identification { get; set; }
        public string[] printCodes { get; set; }
    }

    /// <summary>
    /// This has the same shape as SaleResponse without expirationDate, plus per-line results in
    /// lineItems.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class LineItemRedemptionResponse
    {
        public Balance[] balances { get; set; }
        public CustomerInfoComponent customerInfo { get; set; }
        public ErrorMessageComponent errorMessage { get; set; }
        public string hostMessage { get; set; }
        public IdentificationComponent identification { get; set; }
        /// <summary>
        /// Each returned line carries only price, productCode and qty, a subset of the LineItem
        /// that was sent.
        /// </summary>
        public ResponseLineItemComponent[] lineItems { get; set; }
        public string[] printCodes { get; set; }
    }

    /// <summary>
    /// tenderTypeId and transactionTypeId are non-nullable ints, so they are always written and are
    /// 0 when unset.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class Sale
    {
        public AccountComponent account { get; set; }
        /// <summary>
        /// The amount travels as strings in AmountComponent, so formatting the number is up to the
        /// caller.
        /// </summary>
        public AmountComponent amount { get; set; }
        public LineItem[] lineItems { get; set; }
        public RequestStandardHeaderComponent standardHeader { get; set; }
        public int tenderTypeId { get; set; }
        public int transactionTypeId { get; set; }
    }

    /// <summary>
    /// Both price and discountedPrice are sent for each line; the doubles let qty be fractional.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class LineItem
    {
        /// <summary>
        /// categoryCode and productCode are free strings; nothing here checks them against the
        /// menu.
        /// </summary>
        public string categoryCode { get; set; }
        public string description { get; set; }
        public double discountedPrice { get; set; }
        public double price { get; set; }
        public string productCode { get; set; }
        public double qty { get; set; }
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class AccountHistory
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class AccountHistoryResponse
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class EmployeeReport
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class EmployeeReportResponse
    {
    }

    /// <summary>
    /// Enrollment and UpdateClient have the same three parts: account, customer info and the
    /// standard header.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class Enrollment
    {
        public AccountComponent account { get; set; }
        public CustomerInfoComponent customerInfo { get; set; }
        public RequestStandardHeaderComponent standardHeader { get; set; }
    }

    /// <summary>
    /// EnrollmentResponse and UpdateClientReponse share this shape: the customer info as stored, an
    /// error message and an identification.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class EnrollmentResponse
    {
        public CustomerInfoComponent customerInfo { get; set; }
        public ErrorMessageComponent errorMessage { get; set; }
        public IdentificationComponent identification { get; set; }
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class UpdateClient
    {
        public AccountComponent account { get; set; }
        public CustomerInfoComponent customerInfo { get; set; }
        public RequestStandardHeaderComponent standardHeader { get; set; }
    }

    /// <summary>
    /// The class name is spelled as shown, and XmlSerializer derives the XML type name from it, so
    /// renaming the class changes that name.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class UpdateClientReponse
    {
        public CustomerInfoComponent customerInfo { get; set; }
        public ErrorMessageComponent errorMessage { get; set; }
        public IdentificationComponent identification { get; set; }
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class GiftIssuance
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class GiftIssuanceResponse
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class GiftRedemption
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class GiftRedemptionResponse
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class Inquiry
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class InquiryResponse
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class LoyaltyIssuance
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class LoyaltyIssuanceResponse
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class LoyaltyRedemption
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class LoyaltyRedemptionResponse
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class MerchandiseReturn
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class MerchandiseReturnResponse
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class MultipleIssuance
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class MultipleIssuanceResponse
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class PromotionIssuance
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class PromotionIssuanceResponse
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class PromotionRedemption
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class PromotionRedemptionResponse
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class QuickTransaction
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class QuickTransactionResponse
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class Renew
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class RenewResponse
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class TerminalReport
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class TerminalReportResponse
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class Tip
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class TipResponse
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class Transfer
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class TransferResponse
    {
    }

    /// <summary>
    /// The transaction to void is chosen through SearchComponent by approval code and transaction
    /// id. Its transactionId is a string, the same type IdentificationComponent returns.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class VoidTransaction
    {
        public AccountComponent account { get; set; }
        public SearchComponent search { get; set; }
        public RequestStandardHeaderComponent standardHeader { get; set; }
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class VoidTransactionResponse
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class LineItem_Refund
    {
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class LineItem_Refundresponse
    {
    }

    /// <summary>
    /// DeActivated is PascalCase while most members are camelCase; because the element name is the
    /// property name, renaming it changes the XML sent.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class CardDetails
    {
        public AccountComponent account { get; set; }
        /// <summary>
        /// As a plain bool it is always serialized, and it is false unless set.
        /// </summary>
        public bool DeActivated { get; set; }
        public RequestStandardHeaderComponent standardHeader { get; set; }
    }

    /// <summary>
    /// Only the error message and the identification are read back from a card-details call.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class CardDetailsResponse
    {
        public ErrorMessageComponent errorMessage { get; set; }
        public IdentificationComponent identification { get; set; }
    }

    /// <summary>
    /// Like Sale, but it has a CommitTransaction flag instead of tender and transaction type ids.
    /// Like DeActivated, CommitTransaction keeps its capital letter in the XML.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class LineItemRedemption
    {
        public AccountComponent account { get; set; }
        public AmountComponent amount { get; set; }
        public bool CommitTransaction { get; set; }
        public LineItem[] lineItems { get; set; }
        public RequestStandardHeaderComponent standardHeader { get; set; }
    }

    /// <summary>
    /// All three fields are strings, including nsfAllowed, so the service receives them as text.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class AmountComponent
    {
        public string enteredAmount { get; set; }
        public string nsfAllowed { get; set; }
        public string valueCode { get; set; }
    }

    /// <summary>
    /// Both search keys are strings; either one can be left null, in which case it is omitted from
    /// the XML.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class SearchComponent
    {
        public string approvalCode { get; set; }
        public string transactionId { get; set; }
    }

    /// <summary>
    /// Every field, including birthday, is a string, so date and phone formats are whatever the
    /// caller writes.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class CustomerInfoComponent
    {
        public string address1 { get; set; }
        public string address2 { get; set; }
        public string birthday { get; set; }
        public string city { get; set; }
        public string country { get; set; }
        public string email { get; set; }
        public string firstName { get; set; }
        public string gender { get; set; }
        public string lastName { get; set; }
        public string phone { get; set; }
        public string postal { get; set; }
        public string state { get; set; }
    }

    /// <summary>
    /// Each request class here that has members carries one of these. terminalDateTime is a string,
    /// so the caller chooses its format.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class RequestStandardHeaderComponent
    {
        public string clientId { get; set; }
        public string locationId { get; set; }
        public string requestId { get; set; }
        public string systemId { get; set; }
        public string terminalDateTime { get; set; }
        public string terminalId { get; set; }
    }

    /// <summary>
    /// Only three fields of a returned line are read; any others in the reply are ignored by
    /// XmlSerializer.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class ResponseLineItemComponent
    {
        public double price { get; set; }
        public string productCode { get; set; }
        public double qty { get; set; }
    }

    /// <summary>
    /// The account is identified by accountId alone.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class AccountComponent
    {
        public string accountId { get; set; }
    }

    /// <summary>
    /// There are two levels of error text: a short one and a detailed one.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class ErrorMessageComponent
    {
        public string briefMessage { get; set; }
        public string inDepthMessage { get; set; }
    }

    /// <summary>
    /// This is the service's id for the transaction; it has the same type as
    /// SearchComponent.transactionId.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class IdentificationComponent
    {
        public string transactionId { get; set; }
    }

    /// <summary>
    /// The amount is a string paired with a valueCode, the same pairing AmountComponent uses on
    /// requests.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://tokenws.netgen.co.za/")]
    public class Balance
    {
        public string amount { get; set; }
        public string valueCode { get; set; }
    }
}
