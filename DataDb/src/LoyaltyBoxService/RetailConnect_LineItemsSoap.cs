namespace DataDb.LoyaltyBoxService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://tokenws.netgen.co.za/", ConfigurationName="LoyaltyBoxService.RetailConnect_LineItemsSoap")]
    public interface RetailConnect_LineItemsSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/UpdateSale", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        StandardDataDb.LoyaltyBoxService.SaleResponse UpdateSale(StandardDataDb.LoyaltyBoxService.Sale p_objrequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/UpdateSale", ReplyAction="*")]
        System.Threading.Tasks.Task<StandardDataDb.LoyaltyBoxService.SaleResponse> UpdateSaleAsync(StandardDataDb.LoyaltyBoxService.Sale p_objrequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/UpdateLineItems", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string UpdateLineItems(string clientId, string locationId, StandardDataDb.LoyaltyBoxService.LineItem[] lineItems, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/UpdateLineItems", ReplyAction="*")]
        System.Threading.Tasks.Task<string> UpdateLineItemsAsync(string clientId, string locationId, StandardDataDb.LoyaltyBoxService.LineItem[] lineItems, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/AccountHistory", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        StandardDataDb.LoyaltyBoxService.AccountHistoryResponse AccountHistory(StandardDataDb.LoyaltyBoxService.AccountHistory p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/AccountHistory", ReplyAction="*")]
        System.Threading.Tasks.Task<StandardDataDb.LoyaltyBoxService.AccountHistoryResponse> AccountHistoryAsync(StandardDataDb.LoyaltyBoxService.AccountHistory p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/EmployeeReport", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        StandardDataDb.LoyaltyBoxService.EmployeeReportResponse EmployeeReport(StandardDataDb.LoyaltyBoxService.EmployeeReport p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/EmployeeReport", ReplyAction="*")]
        System.Threading.Tasks.Task<StandardDataDb.LoyaltyBoxService.EmployeeReportResponse> EmployeeReportAsync(StandardDataDb.LoyaltyBoxService.EmployeeReport p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/Enrollment", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        StandardDataDb.LoyaltyBoxService.EnrollmentResponse Enrollment(StandardDataDb.LoyaltyBoxService.Enrollment p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/Enrollment", ReplyAction="*")]
        System.Threading.Tasks.Task<StandardDataDb.LoyaltyBoxService.EnrollmentResponse> EnrollmentAsync(StandardDataDb.LoyaltyBoxService.Enrollment p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/UpdateClient", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        StandardDataDb.LoyaltyBoxService.UpdateClientReponse UpdateClient(StandardDataDb.LoyaltyBoxService.UpdateClient p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/UpdateClient", ReplyAction="*")]
        System.Threading.Tasks.Task<StandardDataDb.LoyaltyBoxService.UpdateClientReponse> UpdateClientAsync(StandardDataDb.LoyaltyBoxService.UpdateClient p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/GiftIssuance", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        StandardDataDb.LoyaltyBoxService.GiftIssuanceResponse GiftIssuance(StandardDataDb.LoyaltyBoxService.GiftIssuance p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/GiftIssuance", ReplyAction="*")]
        System.Threading.Tasks.Task<StandardDataDb.LoyaltyBoxService.GiftIssuanceResponse> GiftIssuanceAsync(StandardDataDb.LoyaltyBoxService.GiftIssuance p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/GiftRedemption", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        StandardDataDb.LoyaltyBoxService.GiftRedemptionResponse GiftRedemption(StandardDataDb.LoyaltyBoxService.GiftRedemption p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/GiftRedemption", ReplyAction="*")]
        System.Threading.Tasks.Task<StandardDataDb.LoyaltyBoxService.GiftRedemptionResponse> GiftRedemptionAsync(StandardDataDb.LoyaltyBoxService.GiftRedemption p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/Inquiry", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        StandardDataDb.LoyaltyBoxService.InquiryResponse Inquiry(StandardDataDb.LoyaltyBoxService.Inquiry p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/Inquiry", ReplyAction="*")]
        System.Threading.Tasks.Task<StandardDataDb.LoyaltyBoxService.InquiryResponse> InquiryAsync(StandardDataDb.LoyaltyBoxService.Inquiry p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/LoyaltyIssuance", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        StandardDataDb.LoyaltyBoxService.LoyaltyIssuanceResponse LoyaltyIssuance(StandardDataDb.LoyaltyBoxService.LoyaltyIssuance p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/LoyaltyIssuance", ReplyAction="*")]
        System.Threading.Tasks.Task<StandardDataDb.LoyaltyBoxService.LoyaltyIssuanceResponse> LoyaltyIssuanceAsync(StandardDataDb.LoyaltyBoxService.LoyaltyIssuance p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/LoyaltyRedemption", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        StandardDataDb.LoyaltyBoxService.LoyaltyRedemptionResponse LoyaltyRedemption(StandardDataDb.LoyaltyBoxService.LoyaltyRedemption p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/LoyaltyRedemption", ReplyAction="*")]
        System.Threading.Tasks.Task<StandardDataDb.LoyaltyBoxService.LoyaltyRedemptionResponse> LoyaltyRedemptionAsync(StandardDataDb.LoyaltyBoxService.LoyaltyRedemption p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/MerchandiseReturn", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        StandardDataDb.LoyaltyBoxService.MerchandiseReturnResponse MerchandiseReturn(StandardDataDb.LoyaltyBoxService.MerchandiseReturn p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/MerchandiseReturn", ReplyAction="*")]
        System.Threading.Tasks.Task<StandardDataDb.LoyaltyBoxService.MerchandiseReturnResponse> MerchandiseReturnAsync(StandardDataDb.LoyaltyBoxService.MerchandiseReturn p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/MultipleIssuance", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        StandardDataDb.LoyaltyBoxService.MultipleIssuanceResponse MultipleIssuance(StandardDataDb.LoyaltyBoxService.MultipleIssuance p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/MultipleIssuance", ReplyAction="*")]
        System.Threading.Tasks.Task<StandardDataDb.LoyaltyBoxService.MultipleIssuanceResponse> MultipleIssuanceAsync(StandardDataDb.LoyaltyBoxService.MultipleIssuance p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/PromotionIssuance", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        StandardDataDb.LoyaltyBoxService.PromotionIssuanceResponse PromotionIssuance(StandardDataDb.LoyaltyBoxService.PromotionIssuance p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/PromotionIssuance", ReplyAction="*")]
        System.Threading.Tasks.Task<StandardDataDb.LoyaltyBoxService.PromotionIssuanceResponse> PromotionIssuanceAsync(StandardDataDb.LoyaltyBoxService.PromotionIssuance p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/PromotionRedemption", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        StandardDataDb.LoyaltyBoxService.PromotionRedemptionResponse PromotionRedemption(StandardDataDb.LoyaltyBoxService.PromotionRedemption p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/PromotionRedemption", ReplyAction="*")]
        System.Threading.Tasks.Task<StandardDataDb.LoyaltyBoxService.PromotionRedemptionResponse> PromotionRedemptionAsync(StandardDataDb.LoyaltyBoxService.PromotionRedemption p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/QuickTransaction", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        StandardDataDb.LoyaltyBoxService.QuickTransactionResponse QuickTransaction(StandardDataDb.LoyaltyBoxService.QuickTransaction p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/QuickTransaction", ReplyAction="*")]
        System.Threading.Tasks.Task<StandardDataDb.LoyaltyBoxService.QuickTransactionResponse> QuickTransactionAsync(StandardDataDb.LoyaltyBoxService.QuickTransaction p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/Renew", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        StandardDataDb.LoyaltyBoxService.RenewResponse Renew(StandardDataDb.LoyaltyBoxService.Renew p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/Renew", ReplyAction="*")]
        System.Threading.Tasks.Task<StandardDataDb.LoyaltyBoxService.RenewResponse> RenewAsync(StandardDataDb.LoyaltyBoxService.Renew p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/TerminalReport", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        StandardDataDb.LoyaltyBoxService.TerminalReportResponse TerminalReport(StandardDataDb.LoyaltyBoxService.TerminalReport p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/TerminalReport", ReplyAction="*")]
        System.Threading.Tasks.Task<StandardDataDb.LoyaltyBoxService.TerminalReportResponse> TerminalReportAsync(StandardDataDb.LoyaltyBoxService.TerminalReport p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/Tip", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        StandardDataDb.LoyaltyBoxService.TipResponse Tip(StandardDataDb.LoyaltyBoxService.Tip p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/Tip", ReplyAction="*")]
        System.Threading.Tasks.Task<StandardDataDb.LoyaltyBoxService.TipResponse> TipAsync(StandardDataDb.LoyaltyBoxService.Tip p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/Transfer", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        StandardDataDb.LoyaltyBoxService.TransferResponse Transfer(StandardDataDb.LoyaltyBoxService.Transfer p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/Transfer", ReplyAction="*")]
        System.Threading.Tasks.Task<StandardDataDb.LoyaltyBoxService.TransferResponse> TransferAsync(StandardDataDb.LoyaltyBoxService.Transfer p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/voidTransaction", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        StandardDataDb.LoyaltyBoxService.VoidTransactionResponse voidTransaction(StandardDataDb.LoyaltyBoxService.VoidTransaction p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/voidTransaction", ReplyAction="*")]
        System.Threading.Tasks.Task<StandardDataDb.LoyaltyBoxService.VoidTransactionResponse> voidTransactionAsync(StandardDataDb.LoyaltyBoxService.VoidTransaction p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/LineItem_Refund", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        StandardDataDb.LoyaltyBoxService.LineItem_Refundresponse LineItem_Refund(StandardDataDb.LoyaltyBoxService.LineItem_Refund p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/LineItem_Refund", ReplyAction="*")]
        System.Threading.Tasks.Task<StandardDataDb.LoyaltyBoxService.LineItem_Refundresponse> LineItem_RefundAsync(StandardDataDb.LoyaltyBoxService.LineItem_Refund p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/UpdateCardDetails", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        StandardDataDb.LoyaltyBoxService.CardDetailsResponse UpdateCardDetails(StandardDataDb.LoyaltyBoxService.CardDetails p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/UpdateCardDetails", ReplyAction="*")]
        System.Threading.Tasks.Task<StandardDataDb.LoyaltyBoxService.CardDetailsResponse> UpdateCardDetailsAsync(StandardDataDb.LoyaltyBoxService.CardDetails p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/RequestLineItemRedemption", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        StandardDataDb.LoyaltyBoxService.LineItemRedemptionResponse RequestLineItemRedemption(StandardDataDb.LoyaltyBoxService.LineItemRedemption p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tokenws.netgen.co.za/RequestLineItemRedemption", ReplyAction="*")]
        System.Threading.Tasks.Task<StandardDataDb.LoyaltyBoxService.LineItemRedemptionResponse> RequestLineItemRedemptionAsync(StandardDataDb.LoyaltyBoxService.LineItemRedemption p_objRequest, StandardDataDb.LoyaltyBoxService.NetworkCredential netCredentials);
    }

}
