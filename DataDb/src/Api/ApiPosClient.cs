/*
 * Builds WCF SOAP clients for the IAPIv1 service contract and passes each contract operation
 * straight to the underlying channel. It also holds one static helper that asks terminals to print
 * a report for a closed Eods record. Instances come only from the static factories. The two
 * cash-register factories read hostname and port from a CashRegisters record and share
 * NewHttpSoap. NewAzureRelay builds its address from a relay namespace and service path, and picks
 * a plain or HTTPS binding. In every factory, isLargeData sets both the received-message limit and
 * the buffer pool size. PrintReportOnTerminals reads cached app settings, creates one client per
 * distinct terminal hostname, and sends PrintEodReport to each in turn, tracing failures instead
 * of stopping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ServiceModel;
using System.ServiceModel.Channels;
using StandardPure;
using StandardDataDb.Api;
using StandardDataDb.Entities;
using ApiContracts = JalsaLix.ApiContracts;

#pragma warning disable IDE0079
#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable CA1822 // Mark members as static
#pragma warning disable CA5394 // Do not use insecure randomness
#pragma warning disable S100
#pragma warning disable S1172
#pragma warning disable S2223

namespace DataDb.Api
{
    /// <summary>
    /// Derives from ClientBase&lt;IAPIv1&gt; for WCF channel handling and also implements IAPIv1
    /// itself, so an instance can stand wherever the contract interface is expected while every
    /// operation forwards to this.Channel. Both constructors are private, so callers obtain
    /// instances only through the static factories. The cash-register factories can return null, so
    /// check the result before calling any operation.
    /// </summary>
    public class ApiPosClient : System.ServiceModel.ClientBase<IAPIv1>, IAPIv1
    {
        /// <summary>
        /// Builds a plain HTTP BasicHttpBinding with the given limits and points it at the address
        /// string. The defaults of 65536 and 512 * 1024 = 524288 bytes are the same values
        /// NewHttpSoap passes when isLargeData is false. A string that is not an absolute URI makes
        /// EndpointAddress throw here, before any call is made.
        /// </summary>
        private ApiPosClient(string endpointAddress, long maxReceivedMessageSize = 65536, long maxBufferPoolSize = 512 * 1024) : base(new BasicHttpBinding { MaxReceivedMessageSize = maxReceivedMessageSize, MaxBufferPoolSize = maxBufferPoolSize }, new EndpointAddress(endpointAddress))
        {
        }

        /// <summary>
        /// Reads back the endpoint fixed at construction. Uri.ToString gives the canonical
        /// unescaped form, so the text may differ slightly from the string that was passed in.
        /// </summary>
        public string EndpointAddress { get { return this.Endpoint.Address.Uri.ToString(); } }
        /// <summary>
        /// Host part only, without scheme, port or path.
        /// </summary>
        public string EndpointHost { get { return this.Endpoint.Address.Uri.Host; } }
        /// <summary>
        /// Uri.Port returns the scheme's default port when the address carries none, so an http
        /// address without an explicit port reports 80 here.
        /// </summary>
        public int EndpointPort { get { return this.Endpoint.Address.Uri.Port; } }

        /// <summary>
        /// Resolves the service cash register when none is passed, using
        /// CashRegisters.GetIncDeleted with CashRegisters.ServiceId. It then builds a SOAP client
        /// from that record's hostname and apiservicehttpport. It returns null when no record is
        /// found or when the hostname fails the check in NewHttpSoap.
        /// </summary>
        public static ApiPosClient NewHttpSoap_ForService(CashRegisters crService = null, bool isLargeData = false)
        {
            // The ?? operator keeps a caller-supplied record and only runs the lookup when the
            // argument is null.
            crService = crService ?? CashRegisters.GetIncDeleted(null, CashRegisters.ServiceId); 
            // Without a record there is no hostname or port to build from, so the method returns
            // null instead of throwing.
            if (crService == null)
                return null;
            var hostname = crService.hostname;
            // A null apiservicehttpport falls back to 3928. A stored value is used as it is, with
            // no range check here.
            var tcpPort = crService.apiservicehttpport.GetValueOrDefault(3928);
            return NewHttpSoap(hostname, tcpPort, isLargeData);
        }

        /// <summary>
        /// Unlike the service variant, this has no lookup and no null guard, so crPos must be
        /// non-null; a null argument throws a NullReferenceException when hostname is read. It
        /// reads apiposhttpport, a separate field from the one used by NewHttpSoap_ForService.
        /// </summary>
        public static ApiPosClient NewHttpSoap_ForPos(CashRegisters crPos, bool isLargeData = false)
        {
            var hostname = crPos.hostname;
            // A null apiposhttpport falls back to 3929, one above the service default of 3928 used
            // above.
            var tcpPort = crPos.apiposhttpport.GetValueOrDefault(3929);
            return NewHttpSoap(hostname, tcpPort, isLargeData);
        }

        /// <summary>
        /// Shared by both cash-register factories, so the hostname check and the size choice apply
        /// the same way to service and terminal clients.
        /// </summary>
        private static ApiPosClient NewHttpSoap(string hostname, int tcpPort, bool isLargeData = false)
        {
            // A hostname for which IsNOE() holds yields null instead of a client, so every caller
            // of the two cash-register factories must handle a null result.
            if (hostname.IsNOE())
                return null;
            // The address text comes from ApiPosHelper.GetHttpSoapClientAddress. It must form an
            // absolute URI, or the EndpointAddress built in the constructor throws.
            var endpoint = ApiPosHelper.GetHttpSoapClientAddress(hostname, tcpPort);
            // 1024 * 1024 * 1000 is 1,048,576,000 bytes, well within the long parameter. WCF
            // rejects any received message larger than MaxReceivedMessageSize, so with the 65536
            // default a Stream reply larger than 64 KB fails on the client side.
            var maxReceivedMessageSize = isLargeData ? 1024 * 1024 * 1000 : 65536; //1GB | 64KB default
            // 20 * 1024 * 1024 is 20,971,520 bytes, against 524288 otherwise. This caps how much
            // buffer memory the binding keeps for reuse, not the size of a message.
            var maxBufferPoolSize = isLargeData ? 20 * 1024 * 1024 : 524288; //20MB | 512KB default
            // Passes the chosen limits to the private constructor, which wraps them in a
            // BasicHttpBinding. This path therefore never uses HTTPS, whatever scheme the helper's
            // address carries.
            return new ApiPosClient(endpoint, maxReceivedMessageSize, maxBufferPoolSize);
        }

        /// <summary>
        /// Targets the service through an Azure Relay address built from a namespace and service
        /// path instead of a cash-register hostname. It checks no arguments and has no null return
        /// path: it either returns a client or throws.
        /// </summary>
        public static ApiPosClient NewAzureRelay(string azureNamespace, string servicePath, bool useHttps = true, bool isLargeData = false)
        {
            // The same useHttps value goes to the address helper and to the binding choice below,
            // so one flag drives both the address and the binding type.
            var endpoint = ApiPosHelper.GetWcfAzureRelayUrl(useHttps, azureNamespace, servicePath);
            // Same limits as in NewHttpSoap: 1,048,576,000 and 20,971,520 bytes when isLargeData
            // is true, 65536 and 524288 otherwise.
            var maxReceivedMessageSize = isLargeData ? 1024 * 1024 * 1000 : 65536; //1GB | 64KB default
            var maxBufferPoolSize = isLargeData ? 20 * 1024 * 1024 : 524288; //20MB | 512KB default
            HttpBindingBase bindingBase;
            // BasicHttpsBinding uses transport security over HTTPS, while BasicHttpBinding sends
            // plain HTTP with no security.
            if (useHttps)
                bindingBase = new BasicHttpsBinding();
            else
                bindingBase = new BasicHttpBinding();
            // Both binding types inherit these properties from HttpBindingBase, so one pair of
            // assignments serves either choice.
            bindingBase.MaxReceivedMessageSize = maxReceivedMessageSize;
            bindingBase.MaxBufferPoolSize = maxBufferPoolSize; //must be tweaked for attached filestream data
            // Uses the binding-taking constructor so the HTTPS choice made above is kept; the
            // other constructor would always build a plain BasicHttpBinding.
            return new ApiPosClient(bindingBase, endpoint);
        }

        /// <summary>
        /// Accepts a ready-made binding, which lets NewAzureRelay choose between HTTP and HTTPS.
        /// </summary>
        private ApiPosClient(HttpBindingBase bindingBase, string endpointAddress) : base(bindingBase, new EndpointAddress(endpointAddress)) { }

        /// <summary>
        /// Each operation below passes its arguments unchanged to this.Channel, the proxy that
        /// ClientBase creates for this binding and endpoint. Nothing is retried here; communication
        /// errors and service faults reach the caller directly.
        /// </summary>
        public string Up(string returntext = null) => this.Channel.Up(returntext);
        /// <summary>
        /// Login returns the channel's Task directly, so both the result and any fault come from
        /// the service operation itself.
        /// </summary>
        public Task<ApiContracts.LoginResponse_Api> Login(ApiContracts.LoginRequest_Api request) => this.Channel.Login(request);         
        public string Welcome(bool allPOS = false) => this.Channel.Welcome(allPOS);
        /// <summary>
        /// Hello wraps the call in async/await, so an exception thrown while starting the call
        /// surfaces through the returned task. In expression-bodied passthroughs such as Login, the
        /// same exception is thrown synchronously instead.
        /// </summary>
        public async Task<ApiContracts.MobileReports.Hello_Api> Hello() => await this.Channel.Hello();
        /// <summary>
        /// The query text is sent exactly as given. PostBase64SQL carries a query the caller has
        /// already encoded, and this client alters neither form.
        /// </summary>
        public IList<object> PostSQL(string sqlQuery) => this.Channel.PostSQL(sqlQuery);
        public IList<object> PostBase64SQL(string sqlQueryBase64) => this.Channel.PostBase64SQL(sqlQueryBase64);
        /// <summary>
        /// Both flags default to false and are forwarded as given. SendTrace returns a list of
        /// strings, while GetTrace below returns the data as a stream.
        /// </summary>
        public IList<string> SendTrace(bool allPOS = false, bool allLogs = false) => this.Channel.SendTrace(allPOS, allLogs);
        /// <summary>
        /// Returned streams belong to the caller, which must read and dispose them. With the
        /// default size settings, a reply over 65536 bytes is rejected before any stream is handed
        /// over.
        /// </summary>
        public System.IO.Stream GetTrace(bool allPOS = false, bool allLogs = false) => this.Channel.GetTrace(allPOS, allLogs);
        public string GetUpdateLatest() => this.Channel.GetUpdateLatest();
        public System.IO.Stream GetUpdateLatestFile() => this.Channel.GetUpdateLatestFile();
        public ApiContracts.BaseApiResponse InstallUpdateLatestFile(bool forceInstallNoPrompt = false) => this.Channel.InstallUpdateLatestFile(forceInstallNoPrompt);
        /// <summary>
        /// pageIdx, pageSize and sort are not validated here, so a negative index or a zero page
        /// size reaches the service unchanged.
        /// </summary>
        public System.IO.Stream GetEodsSummary(int pageIdx, int pageSize, string sort) => this.Channel.GetEodsSummary(pageIdx, pageSize, sort);
        public System.IO.Stream GetCashupsSummary(int pageIdx, int pageSize, string sort) => this.Channel.GetCashupsSummary(pageIdx, pageSize, sort);
        /// <summary>
        /// eodId and cashupId select which records the summary covers. The client sends whatever
        /// Guid values it is given without checking them.
        /// </summary>
        public System.IO.Stream GetUsersSummary(Guid eodId, Guid cashupId, int pageIdx, int pageSize, string sort) => this.Channel.GetUsersSummary(eodId, cashupId, pageIdx, pageSize, sort);
        public System.IO.Stream GetVoidItemsSummary(Guid eodId, Guid cashupId, int pageIdx, int pageSize, string sort) => this.Channel.GetVoidItemsSummary(eodId, cashupId, pageIdx, pageSize, sort);
        public System.IO.Stream GetOrdersSummary(Guid eodId, Guid cashupId, string mode, int pageIdx, int pageSize, string sort) => this.Channel.GetOrdersSummary(eodId, cashupId, mode, pageIdx, pageSize, sort);
        public System.IO.Stream GetGroupsSummary(Guid eodId, Guid cashupId, int pageIdx, int pageSize, string sort) => this.Channel.GetGroupsSummary(eodId, cashupId, pageIdx, pageSize, sort);
        /// <summary>
        /// Adds groupId to the eodId, cashupId and paging arguments that the other summaries take.
        /// </summary>
        public System.IO.Stream GetItemsSummary(Guid eodId, Guid cashupId, Guid groupId, int pageIdx, int pageSize, string sort) => this.Channel.GetItemsSummary(eodId, cashupId, groupId, pageIdx, pageSize, sort);
        public System.IO.Stream GetCustomReport(ReportObj.ReportRequest_Api reportRequest) => this.Channel.GetCustomReport(reportRequest);
        /// <summary>
        /// The entity operations share one pattern: list reads take an EntityListRequest_Api,
        /// single reads an EntityByIdRequest_Api, and deletes an EntityDeleteRequest_Api. Every
        /// result comes back as a raw stream the caller must parse.
        /// </summary>
        public System.IO.Stream GetUsers(ApiContracts.EntityListRequest_Api request) => this.Channel.GetUsers(request);
        public System.IO.Stream GetArticles(ApiContracts.EntityListRequest_Api request) => this.Channel.GetArticles(request);
        public System.IO.Stream GetEods(ApiContracts.EntityListRequest_Api request) => this.Channel.GetEods(request);
        public System.IO.Stream CreateArticle(ApiContracts.Article_Api request) => this.Channel.CreateArticle(request);
        public System.IO.Stream UpdateArticle(ApiContracts.Article_Api request) => this.Channel.UpdateArticle(request);
        public System.IO.Stream DeleteArticle(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeleteArticle(request);
        public System.IO.Stream GetAppSettings(ApiContracts.EntityListRequest_Api request) => this.Channel.GetAppSettings(request);
        public System.IO.Stream CreateAppSetting(ApiContracts.AppSetting_Api request) => this.Channel.CreateAppSetting(request);
        public System.IO.Stream UpdateAppSetting(ApiContracts.AppSetting_Api request) => this.Channel.UpdateAppSetting(request);
        public System.IO.Stream DeleteAppSetting(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeleteAppSetting(request);
        public System.IO.Stream GetCashRegisters(ApiContracts.EntityListRequest_Api request) => this.Channel.GetCashRegisters(request);
        public System.IO.Stream GetDevConfs(ApiContracts.EntityListRequest_Api request) => this.Channel.GetDevConfs(request);
        public System.IO.Stream GetUserJobs(ApiContracts.EntityListRequest_Api request) => this.Channel.GetUserJobs(request);
        public System.IO.Stream GetDesks(ApiContracts.EntityListRequest_Api request) => this.Channel.GetDesks(request);
        public System.IO.Stream GetGroups(ApiContracts.EntityListRequest_Api request) => this.Channel.GetGroups(request);
        public System.IO.Stream GetDepartments(ApiContracts.EntityListRequest_Api request) => this.Channel.GetDepartments(request);
        public System.IO.Stream CreateGroup(ApiContracts.Group_Api request) => this.Channel.CreateGroup(request);
        public System.IO.Stream UpdateGroup(ApiContracts.Group_Api request) => this.Channel.UpdateGroup(request);
        public System.IO.Stream DeleteGroup(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeleteGroup(request);
        public System.IO.Stream CreateDepartment(ApiContracts.Department_Api request) => this.Channel.CreateDepartment(request);
        public System.IO.Stream UpdateDepartment(ApiContracts.Department_Api request) => this.Channel.UpdateDepartment(request);
        public System.IO.Stream DeleteDepartment(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeleteDepartment(request);
        public System.IO.Stream GetSecProfiles(ApiContracts.EntityListRequest_Api request) => this.Channel.GetSecProfiles(request);
        public System.IO.Stream GetPermissions(ApiContracts.EntityListRequest_Api request) => this.Channel.GetPermissions(request);
        public System.IO.Stream UpdatePermissions(ApiContracts.PermissionsUpdateRequest_Api request) => this.Channel.UpdatePermissions(request);
        public System.IO.Stream CreateUser(ApiContracts.User_Api request) => this.Channel.CreateUser(request);
        public System.IO.Stream UpdateUser(ApiContracts.User_Api request) => this.Channel.UpdateUser(request);
        public System.IO.Stream GetUser(ApiContracts.EntityByIdRequest_Api request) => this.Channel.GetUser(request);
        /// <summary>
        /// Only replies are capped by MaxReceivedMessageSize on this side; how large an import
        /// request the service accepts depends on the service's own binding limits.
        /// </summary>
        public System.IO.Stream ImportEntities(ApiContracts.ImportEntitiesRequest_Api request) => this.Channel.ImportEntities(request);
        public System.IO.Stream GetTraceLog(ApiContracts.TraceLogRequest_Api request) => this.Channel.GetTraceLog(request);
        public System.IO.Stream DownloadTrace(ApiContracts.TracePackRequest_Api request) => this.Channel.DownloadTrace(request);
        public System.IO.Stream SendTraceToAzure(ApiContracts.TracePackRequest_Api request) => this.Channel.SendTraceToAzure(request);
        public System.IO.Stream DeleteUser(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeleteUser(request);
        public System.IO.Stream GetCustomers(ApiContracts.EntityListRequest_Api request) => this.Channel.GetCustomers(request);
        public System.IO.Stream CreateCustomer(ApiContracts.Customer_Api request) => this.Channel.CreateCustomer(request);
        public System.IO.Stream UpdateCustomer(ApiContracts.Customer_Api request) => this.Channel.UpdateCustomer(request);
        public System.IO.Stream DeleteCustomer(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeleteCustomer(request);
        public System.IO.Stream GetCustomer(ApiContracts.EntityByIdRequest_Api request) => this.Channel.GetCustomer(request);
        public System.IO.Stream GetPeriods(ApiContracts.EntityListRequest_Api request) => this.Channel.GetPeriods(request);
        public System.IO.Stream CreatePeriod(ApiContracts.Period_Api request) => this.Channel.CreatePeriod(request);
        public System.IO.Stream UpdatePeriod(ApiContracts.Period_Api request) => this.Channel.UpdatePeriod(request);
        public System.IO.Stream DeletePeriod(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeletePeriod(request);
        /// <summary>
        /// ReorderPeriods takes its own PeriodReorderRequest_Api, unlike the later reorder calls
        /// that share EntityReorderRequest_Api.
        /// </summary>
        public System.IO.Stream ReorderPeriods(ApiContracts.PeriodReorderRequest_Api request) => this.Channel.ReorderPeriods(request);

        public System.IO.Stream GetReportSets(ApiContracts.EntityListRequest_Api request) => this.Channel.GetReportSets(request);
        public System.IO.Stream GetAdminNavigation(ApiContracts.EntityListRequest_Api request) => this.Channel.GetAdminNavigation(request);
        public System.IO.Stream GetPriceLevels(ApiContracts.EntityListRequest_Api request) => this.Channel.GetPriceLevels(request);
        public System.IO.Stream GetTaxes(ApiContracts.EntityListRequest_Api request) => this.Channel.GetTaxes(request);
        public System.IO.Stream GetArticle(ApiContracts.EntityByIdRequest_Api request) => this.Channel.GetArticle(request);
        public System.IO.Stream GetModifierTemplates(ApiContracts.EntityListRequest_Api request) => this.Channel.GetModifierTemplates(request);
        public System.IO.Stream GetPrinterGroups(ApiContracts.EntityListRequest_Api request) => this.Channel.GetPrinterGroups(request);
        public System.IO.Stream GetRecipes(ApiContracts.EntityListRequest_Api request) => this.Channel.GetRecipes(request);
        public System.IO.Stream GetDeleteCodes(ApiContracts.EntityListRequest_Api request) => this.Channel.GetDeleteCodes(request);
        public System.IO.Stream GetDiscounts(ApiContracts.EntityListRequest_Api request) => this.Channel.GetDiscounts(request);
        public System.IO.Stream GetGratuities(ApiContracts.EntityListRequest_Api request) => this.Channel.GetGratuities(request);
        public System.IO.Stream GetRevenueCenters(ApiContracts.EntityListRequest_Api request) => this.Channel.GetRevenueCenters(request);
        public System.IO.Stream GetPayments(ApiContracts.EntityListRequest_Api request) => this.Channel.GetPayments(request);
        public System.IO.Stream GetCompanies(ApiContracts.EntityListRequest_Api request) => this.Channel.GetCompanies(request);
        public System.IO.Stream GetCurrencies(ApiContracts.EntityListRequest_Api request) => this.Channel.GetCurrencies(request);
        public System.IO.Stream CreateRevenueCenter(ApiContracts.RevenueCenter_Api request) => this.Channel.CreateRevenueCenter(request);
        public System.IO.Stream UpdateRevenueCenter(ApiContracts.RevenueCenter_Api request) => this.Channel.UpdateRevenueCenter(request);
        public System.IO.Stream DeleteRevenueCenter(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeleteRevenueCenter(request);
        public System.IO.Stream CreateCompany(ApiContracts.Company_Api request) => this.Channel.CreateCompany(request);
        public System.IO.Stream UpdateCompany(ApiContracts.Company_Api request) => this.Channel.UpdateCompany(request);
        public System.IO.Stream DeleteCompany(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeleteCompany(request);
        public System.IO.Stream CreateRecipe(ApiContracts.Recipe_Api request) => this.Channel.CreateRecipe(request);
        public System.IO.Stream UpdateRecipe(ApiContracts.Recipe_Api request) => this.Channel.UpdateRecipe(request);
        public System.IO.Stream DeleteRecipe(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeleteRecipe(request);
        public System.IO.Stream CreateCurrency(ApiContracts.Currency_Api request) => this.Channel.CreateCurrency(request);
        public System.IO.Stream UpdateCurrency(ApiContracts.Currency_Api request) => this.Channel.UpdateCurrency(request);
        public System.IO.Stream DeleteCurrency(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeleteCurrency(request);
        public System.IO.Stream CreateDeleteCode(ApiContracts.DeleteCode_Api request) => this.Channel.CreateDeleteCode(request);
        public System.IO.Stream UpdateDeleteCode(ApiContracts.DeleteCode_Api request) => this.Channel.UpdateDeleteCode(request);
        public System.IO.Stream DeleteDeleteCode(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeleteDeleteCode(request);
        public System.IO.Stream ReorderDeleteCodes(ApiContracts.EntityReorderRequest_Api request) => this.Channel.ReorderDeleteCodes(request);
        public System.IO.Stream CreateDesk(ApiContracts.Desk_Api request) => this.Channel.CreateDesk(request);
        public System.IO.Stream UpdateDesk(ApiContracts.Desk_Api request) => this.Channel.UpdateDesk(request);
        public System.IO.Stream DeleteDesk(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeleteDesk(request);
        public System.IO.Stream GetBanknotes(ApiContracts.EntityListRequest_Api request) => this.Channel.GetBanknotes(request);
        public System.IO.Stream CreateBanknote(ApiContracts.Banknote_Api request) => this.Channel.CreateBanknote(request);
        public System.IO.Stream UpdateBanknote(ApiContracts.Banknote_Api request) => this.Channel.UpdateBanknote(request);
        public System.IO.Stream DeleteBanknote(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeleteBanknote(request);
        public System.IO.Stream CreateDiscount(ApiContracts.Discount_Api request) => this.Channel.CreateDiscount(request);
        public System.IO.Stream UpdateDiscount(ApiContracts.Discount_Api request) => this.Channel.UpdateDiscount(request);
        public System.IO.Stream DeleteDiscount(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeleteDiscount(request);
        public System.IO.Stream ReorderDiscounts(ApiContracts.EntityReorderRequest_Api request) => this.Channel.ReorderDiscounts(request);
        public System.IO.Stream CreateGratuity(ApiContracts.Gratuity_Api request) => this.Channel.CreateGratuity(request);
        public System.IO.Stream UpdateGratuity(ApiContracts.Gratuity_Api request) => this.Channel.UpdateGratuity(request);
        public System.IO.Stream DeleteGratuity(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeleteGratuity(request);
        public System.IO.Stream ReorderGratuities(ApiContracts.EntityReorderRequest_Api request) => this.Channel.ReorderGratuities(request);
        public System.IO.Stream CreateTax(ApiContracts.Tax_Api request) => this.Channel.CreateTax(request);
        public System.IO.Stream UpdateTax(ApiContracts.Tax_Api request) => this.Channel.UpdateTax(request);
        public System.IO.Stream DeleteTax(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeleteTax(request);
        public System.IO.Stream CreateSecProfile(ApiContracts.SecProfile_Api request) => this.Channel.CreateSecProfile(request);
        public System.IO.Stream UpdateSecProfile(ApiContracts.SecProfile_Api request) => this.Channel.UpdateSecProfile(request);
        public System.IO.Stream DeleteSecProfile(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeleteSecProfile(request);
        public System.IO.Stream GetOrderStates(ApiContracts.EntityListRequest_Api request) => this.Channel.GetOrderStates(request);
        public System.IO.Stream CreateOrderState(ApiContracts.OrderState_Api request) => this.Channel.CreateOrderState(request);
        public System.IO.Stream UpdateOrderState(ApiContracts.OrderState_Api request) => this.Channel.UpdateOrderState(request);
        public System.IO.Stream DeleteOrderState(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeleteOrderState(request);
        public System.IO.Stream ReorderOrderStates(ApiContracts.EntityReorderRequest_Api request) => this.Channel.ReorderOrderStates(request);
        public System.IO.Stream GetTerminals(ApiContracts.EntityListRequest_Api request) => this.Channel.GetTerminals(request);
        public System.IO.Stream CreateTerminal(ApiContracts.Terminal_Api request) => this.Channel.CreateTerminal(request);
        public System.IO.Stream UpdateTerminal(ApiContracts.Terminal_Api request) => this.Channel.UpdateTerminal(request);
        public System.IO.Stream DeleteTerminal(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeleteTerminal(request);
        public System.IO.Stream GetTerminalLicense(ApiContracts.EntityByIdRequest_Api request) => this.Channel.GetTerminalLicense(request);
        public System.IO.Stream SetTerminalLicense(ApiContracts.TerminalLicense_Api request) => this.Channel.SetTerminalLicense(request);
        /// <summary>
        /// Settings use dedicated request and update types rather than the entity list and delete
        /// shapes used above.
        /// </summary>
        public System.IO.Stream GetSettings(ApiContracts.SettingsRequest_Api request) => this.Channel.GetSettings(request);
        public System.IO.Stream UpdateSettings(ApiContracts.SettingsUpdateRequest_Api request) => this.Channel.UpdateSettings(request);
        public System.IO.Stream GetApiAuths(ApiContracts.EntityListRequest_Api request) => this.Channel.GetApiAuths(request);
        public System.IO.Stream CreateApiAuth(ApiContracts.ApiAuth_Api request) => this.Channel.CreateApiAuth(request);
        public System.IO.Stream UpdateApiAuth(ApiContracts.ApiAuth_Api request) => this.Channel.UpdateApiAuth(request);
        public System.IO.Stream DeleteApiAuth(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeleteApiAuth(request);
        public System.IO.Stream GetUberEatsHours(ApiContracts.EntityListRequest_Api request) => this.Channel.GetUberEatsHours(request);
        public System.IO.Stream SetUberEatsHours(ApiContracts.UberEatsHours_Api request) => this.Channel.SetUberEatsHours(request);
        public System.IO.Stream CreatePrinterGroup(ApiContracts.PrinterGroup_Api request) => this.Channel.CreatePrinterGroup(request);
        public System.IO.Stream UpdatePrinterGroup(ApiContracts.PrinterGroup_Api request) => this.Channel.UpdatePrinterGroup(request);
        public System.IO.Stream DeletePrinterGroup(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeletePrinterGroup(request);
        public System.IO.Stream ReorderPrinterGroups(ApiContracts.EntityReorderRequest_Api request) => this.Channel.ReorderPrinterGroups(request);
        public System.IO.Stream CreateUserJob(ApiContracts.UserJob_Api request) => this.Channel.CreateUserJob(request);

        public System.IO.Stream UpdateUserJob(ApiContracts.UserJob_Api request) => this.Channel.UpdateUserJob(request);
        public System.IO.Stream DeleteUserJob(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeleteUserJob(request);
        public System.IO.Stream GetMenuCategories(ApiContracts.EntityListRequest_Api request) => this.Channel.GetMenuCategories(request);
        public System.IO.Stream GetLabels(ApiContracts.EntityListRequest_Api request) => this.Channel.GetLabels(request);
        public System.IO.Stream CreateLabel(ApiContracts.Label_Api request) => this.Channel.CreateLabel(request);
        public System.IO.Stream UpdateLabel(ApiContracts.Label_Api request) => this.Channel.UpdateLabel(request);
        public System.IO.Stream DeleteLabel(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeleteLabel(request);
        public System.IO.Stream GetKitchenNotes(ApiContracts.EntityListRequest_Api request) => this.Channel.GetKitchenNotes(request);
        public System.IO.Stream CreateKitchenNote(ApiContracts.KitchenNote_Api request) => this.Channel.CreateKitchenNote(request);
        public System.IO.Stream UpdateKitchenNote(ApiContracts.KitchenNote_Api request) => this.Channel.UpdateKitchenNote(request);
        public System.IO.Stream DeleteKitchenNote(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeleteKitchenNote(request);
        public System.IO.Stream GetLoginHistory(ApiContracts.SessionListRequest_Api request) => this.Channel.GetLoginHistory(request);
        public System.IO.Stream GetLabelGroups(ApiContracts.EntityListRequest_Api request) => this.Channel.GetLabelGroups(request);
        public System.IO.Stream CreateLabelGroup(ApiContracts.LabelGroup_Api request) => this.Channel.CreateLabelGroup(request);
        public System.IO.Stream UpdateLabelGroup(ApiContracts.LabelGroup_Api request) => this.Channel.UpdateLabelGroup(request);
        public System.IO.Stream DeleteLabelGroup(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeleteLabelGroup(request);
        public System.IO.Stream GetFunctions(ApiContracts.EntityListRequest_Api request) => this.Channel.GetFunctions(request);
        public System.IO.Stream GetCashups(ApiContracts.EntityListRequest_Api request) => this.Channel.GetCashups(request);
        public System.IO.Stream CreatePayment(ApiContracts.Payment_Api request) => this.Channel.CreatePayment(request);
        public System.IO.Stream UpdatePayment(ApiContracts.Payment_Api request) => this.Channel.UpdatePayment(request);
        public System.IO.Stream DeletePayment(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeletePayment(request);
        public System.IO.Stream GetDisplayGroups(ApiContracts.EntityListRequest_Api request) => this.Channel.GetDisplayGroups(request);
        public System.IO.Stream GetDisplayGroup(ApiContracts.EntityByIdRequest_Api request) => this.Channel.GetDisplayGroup(request);
        public System.IO.Stream CreateDisplayGroup(ApiContracts.DisplayGroup_Api request) => this.Channel.CreateDisplayGroup(request);
        public System.IO.Stream UpdateDisplayGroup(ApiContracts.DisplayGroup_Api request) => this.Channel.UpdateDisplayGroup(request);
        public System.IO.Stream DeleteDisplayGroup(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeleteDisplayGroup(request);
        public System.IO.Stream ReorderDisplayGroups(ApiContracts.DisplayGroupReorderRequest_Api request) => this.Channel.ReorderDisplayGroups(request);
        public System.IO.Stream GetPriceLevel(ApiContracts.EntityByIdRequest_Api request) => this.Channel.GetPriceLevel(request);
        public System.IO.Stream CreatePriceLevel(ApiContracts.PriceLevel_Api request) => this.Channel.CreatePriceLevel(request);
        public System.IO.Stream UpdatePriceLevel(ApiContracts.PriceLevel_Api request) => this.Channel.UpdatePriceLevel(request);
        public System.IO.Stream DeletePriceLevel(ApiContracts.EntityDeleteRequest_Api request) => this.Channel.DeletePriceLevel(request);
        /// <summary>
        /// Clockins, receipts, pending orders, out orders and out payments each have their own list
        /// request type, while their single reads share EntityByIdRequest_Api.
        /// </summary>
        public System.IO.Stream GetClockins(ApiContracts.ClockinListRequest_Api request) => this.Channel.GetClockins(request);
        public System.IO.Stream GetReceipts(ApiContracts.ReceiptListRequest_Api request) => this.Channel.GetReceipts(request);
        public System.IO.Stream GetEmployees(ApiContracts.EntityListRequest_Api request) => this.Channel.GetEmployees(request);
        public System.IO.Stream GetPendingOrders(ApiContracts.PendingOrderListRequest_Api request) => this.Channel.GetPendingOrders(request);
        public System.IO.Stream GetPendingOrder(ApiContracts.EntityByIdRequest_Api request) => this.Channel.GetPendingOrder(request);
        public System.IO.Stream GetOutOrders(ApiContracts.OutOrderListRequest_Api request) => this.Channel.GetOutOrders(request);
        public System.IO.Stream GetOutOrder(ApiContracts.EntityByIdRequest_Api request) => this.Channel.GetOutOrder(request);
        public System.IO.Stream GetOutPayments(ApiContracts.OutPaymentListRequest_Api request) => this.Channel.GetOutPayments(request);
        public System.IO.Stream GetOutPayment(ApiContracts.EntityByIdRequest_Api request) => this.Channel.GetOutPayment(request);

        /// <summary>
        /// All six arguments have defaults and are forwarded as given. This client keeps no fields,
        /// so nothing is remembered between GetMenu calls; the caller supplies the previous
        /// timestamps and menu id each time.
        /// </summary>
        public System.IO.Stream GetMenu(bool exclMenuCategories = false, bool exclModifierTemplates = false, ulong prevMenuModifiedUnix = 0, ulong prevModifierModifiedUnix = 0, Guid menuId = default, Guid prevMenuId = default) => this.Channel.GetMenu(exclMenuCategories, exclModifierTemplates, prevMenuModifiedUnix, prevModifierModifiedUnix, menuId, prevMenuId);

        /// <summary>
        /// PostOrder returns the channel task directly. GetOrderByExternalId and GetOrdersByX below
        /// are synchronous and block until the reply arrives.
        /// </summary>
        public Task<ApiContracts.OnlineOrder.PostOrder_ApiResponse> PostOrder(ApiContracts.OnlineOrder.PostOrderRequest_Api orderApi) => this.Channel.PostOrder(orderApi);
        public ApiContracts.OnlineOrder.GetOrder_ApiResponse GetOrderByExternalId(int externalId) => this.Channel.GetOrderByExternalId(externalId);
        public ApiContracts.OnlineOrder.GetOrders_ApiResponse GetOrdersByX(ApiContracts.OnlineOrder.GetOrdersByX_ApiRequest ordersApi) => this.Channel.GetOrdersByX(ordersApi);
        /// <summary>
        /// PrintReportOnTerminals calls this with the closed Eods id. The call blocks until the
        /// terminal replies or the binding's send timeout expires.
        /// </summary>
        public ApiContracts.BaseApiResponse PrintEodReport(Guid eodId) => this.Channel.PrintEodReport(eodId);
        /// <summary>
        /// The await wrapper makes errors from starting the call surface through the returned task,
        /// as with Hello.
        /// </summary>
        public async Task<ApiContracts.BaseApiResponse> PrintRawData(ApiContracts.PrintObjectRequest printObject) => await this.Channel.PrintRawData(printObject);
        /// <summary>
        /// GetBackupLatest returns a string from the service, while GetBackupLatestFile returns the
        /// file as one streamed reply, which the active MaxReceivedMessageSize caps.
        /// </summary>
        public string GetBackupLatest() => this.Channel.GetBackupLatest();
        public System.IO.Stream GetBackupLatestFile() => this.Channel.GetBackupLatestFile();
        /// <summary>
        /// fileIndex and bufferSize are forwarded unchanged. Choosing offsets and detecting the end
        /// of the file are left to the caller and the service; this client does no offset
        /// arithmetic.
        /// </summary>
        public System.IO.Stream GetBackupLatestFileBuffer(long fileIndex = 0/*in Bytes*/, int bufferSize = 2048) => this.Channel.GetBackupLatestFileBuffer(fileIndex, bufferSize);

        /// <summary>
        /// Sends PrintEodReport for the given Eods record to every active terminal with auto print
        /// enabled, one request per distinct hostname, one after another. It returns false for a
        /// null record, when no terminal qualifies, or when an exception escapes. It returns true
        /// once the loop ends, even if some terminals failed, because per-terminal failures are
        /// only traced.
        /// </summary>
        public static bool PrintReportOnTerminals(Eods closedEod)
        {
            // The outer try keeps errors from the settings query or from client creation away from
            // the caller, who only sees false. Such an exception also ends the loop early.
            try
            {
                if (closedEod == null)
                    return false;
                // Keeps settings named eod_auto_autoprint whose valuebool is true
                // (GetValueOrDefault treats null as false) and whose cashregister passes IsInit,
                // isactive and IsNotNOE on hostname, then takes each setting's register. GroupBy
                // on hostname with First keeps one register per host. For example, with registers
                // A1 and A2 at host A and B1 at host B, two requests go out, built from A1 and B1.
                var autoPrintPosAppsetts = AppSetts.CachedList
                    .Where(s => s.name == "eod_auto_autoprint" && s.valuebool.GetValueOrDefault()
                                && s.cashregister.IsInit() && s.cashregister.isactive && s.cashregister.hostname.IsNotNOE())
                    .Select(s => s.cashregister).GroupBy(s => s.hostname).Select(x => x.First()).ToList();
                // When IsNOE holds for the filtered list, no terminal is contacted and the method
                // returns false.
                if (autoPrintPosAppsetts.IsNOE())
                    return false;
                // Requests run one after another on the calling thread, so a slow or unreachable
                // terminal delays all the ones after it, by up to its timeout.
                foreach (var posApp in autoPrintPosAppsetts)
                {
                    // Each terminal gets its own client built with the default 64 KB limits, from
                    // the terminal's hostname and apiposhttpport.
                    var apiPos = NewHttpSoap_ForPos(posApp);
                    // ExApiPosHelper.RunTryCatch runs the call against apiPos and reports the
                    // outcome through its bool result and the out value hasEx. The BaseApiResponse
                    // returned by PrintEodReport is not read, so the outcome comes only from
                    // RunTryCatch.
                    var hasOkRes = ExApiPosHelper.RunTryCatch(apiPos, () =>
                    {
                        apiPos.PrintEodReport(closedEod.id);
                    }, out var hasEx);
                    // Either a false result or a reported exception counts as a failure. The
                    // failure is traced and the loop moves on, so one failing terminal does not
                    // stop the request to the others.
                    if (!hasOkRes || hasEx != null)
                    {
                        // The message carries the Eods id, the register's nr and hasEx, so the
                        // failing terminal can be told apart in the trace.
                        TraceHelper.Ex($"PrintEodReport (eodId='{closedEod.id}') request failed for POS #{posApp.nr}! Details: {hasEx}", typeof(ApiPosClient));
                    }
                }
                // True means every qualifying terminal was attempted, not that every print
                // succeeded.
                return true;
            }
            catch (Exception ex)
            {
                // The exception is traced with ApiPosClient as the source type and turned into
                // false. Terminals after the point of failure receive no request.
                TraceHelper.Ex(ex, typeof(ApiPosClient));
                return false;
            }
        }
    }
}
