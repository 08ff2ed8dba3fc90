/*
 * Declares the WCF service contract for the POS API. Every member is an OperationContract, and
 * each also carries a WebGet or WebInvoke attribute, so the same method can be reached over SOAP
 * or over a webHttp endpoint. GET operations bind all of their arguments from query string
 * variables. Most POST operations take one request object as a bare JSON body, but
 * InstallUpdateLatestFile and PrintEodReport are POSTs that carry their single argument in the
 * query string instead. Most data operations return System.IO.Stream, which WCF writes out as the
 * raw response body, so the implementation decides the bytes; only a few return typed contracts,
 * and some of those are Task-based.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using StandardDataDb.Api;
using ApiContracts = JalsaLix.ApiContracts;

namespace DataDb.Api
{
    /// <summary>
    /// The POS API that ApiPosServer hosts on each till and on the service, and that ApiPosClient calls.
    /// SOAP endpoints use the operations as they are; REST endpoints (webHttp) take one JSON body,
    /// or the query string where the operation has only plain parameters, at "/{operation name}".
    /// </summary>
    [ServiceContract]
    public interface IAPIv1
    {
        /// <summary>
        /// GET with a single optional query variable. The string result goes through the JSON
        /// formatter, so a REST caller receives it as a quoted JSON string rather than bare text.
        /// The "= null" default is a C# call-site default, so it helps only code that calls this
        /// interface directly.
        /// </summary>
        [OperationContract, WebGet(UriTemplate = "Up?returntext={returntext}", ResponseFormat = WebMessageFormat.Json)]
        string Up(string returntext = null);
        /// <summary>
        /// Task-returning operation: WCF runs it as an asynchronous operation and sends the
        /// LoginResponse_Api once the task completes. BodyStyle is left at its default, Bare, so
        /// the LoginRequest_Api object is the whole JSON body with no wrapper named after the
        /// parameter.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "Login", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiContracts.LoginResponse_Api> Login(ApiContracts.LoginRequest_Api request);
        /// <summary>
        /// allPOS is converted from its query text by WCF's query string converter, so allPOS=true
        /// or allPOS=false are expected. Text it cannot convert to a bool fails the request before
        /// the method runs. Like Up, the result is a plain string that is JSON-quoted on REST.
        /// </summary>
        [OperationContract, WebGet(UriTemplate = "Welcome?allPOS={allPOS}", ResponseFormat = WebMessageFormat.Json)]
        string Welcome(bool allPOS = false);
        /// <summary>
        /// Parameterless, Task-based GET. Its result type comes from the MobileReports contract
        /// namespace, while the other typed results in this interface come from ApiContracts or
        /// ApiContracts.OnlineOrder.
        /// </summary>
        [OperationContract, WebGet(UriTemplate = "Hello", ResponseFormat = WebMessageFormat.Json)]
        Task<ApiContracts.MobileReports.Hello_Api> Hello();
        /// <summary>
        /// With a bare body and one string parameter, the POST body must be a JSON string literal
        /// holding the query text, for example "SELECT 1" including the quotes. It cannot be raw
        /// text or an object with a sqlQuery field. The IList&lt;object&gt; result is written by
        /// the JSON formatter, so each element's runtime type has to be something that serializer
        /// can write.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "PostSQL", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        IList<object> PostSQL(string sqlQuery);
        /// <summary>
        /// Same shape as PostSQL: the body is one JSON string bound to sqlQueryBase64. The contract
        /// applies no conversion of its own to that text before it reaches the implementation.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "PostBase64SQL", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        IList<object> PostBase64SQL(string sqlQueryBase64);
        /// <summary>
        /// Two independent bool flags come from the query string; a direct call that omits both
        /// passes false and false. The list of strings comes back as a JSON array.
        /// </summary>
        [OperationContract, WebGet(UriTemplate = "SendTrace?allPOS={allPOS}&allLogs={allLogs}", ResponseFormat = WebMessageFormat.Json)]
        IList<string> SendTrace(bool allPOS = false, bool allLogs = false);
        /// <summary>
        /// Takes the same query variables as SendTrace but returns a Stream. For a Stream result,
        /// WCF copies the stream's bytes unchanged into the response and ResponseFormat does not
        /// shape them, so the implementation sets the content and its type.
        /// </summary>
        [OperationContract, WebGet(UriTemplate = "GetTrace?allPOS={allPOS}&allLogs={allLogs}", ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetTrace(bool allPOS = false, bool allLogs = false);
        /// <summary>
        /// Returns a plain string, JSON-quoted over REST. The file itself is fetched through the
        /// separate GetUpdateLatestFile operation below.
        /// </summary>
        [OperationContract, WebGet(UriTemplate = "GetUpdateLatest", ResponseFormat = WebMessageFormat.Json)]
        string GetUpdateLatest();
        /// <summary>
        /// Stream result with no parameters: the whole response body is the returned stream, which
        /// WCF reads to its end.
        /// </summary>
        [OperationContract, WebGet(UriTemplate = "GetUpdateLatestFile", ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetUpdateLatestFile();
        /// <summary>
        /// This POST declares no RequestFormat and no body parameter; its only argument travels in
        /// the query string, so a caller can send an empty body. forceInstallNoPrompt defaults to
        /// false only for direct callers. The result is a BaseApiResponse serialized as JSON,
        /// unlike the Stream results that follow.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "InstallUpdateLatestFile?forceInstallNoPrompt={forceInstallNoPrompt}", ResponseFormat = WebMessageFormat.Json)]
        ApiContracts.BaseApiResponse InstallUpdateLatestFile(bool forceInstallNoPrompt = false);
        /// <summary>
        /// Paging and sort come from the query string, and the int variables must parse as
        /// integers, for example pageIdx=0&amp;pageSize=50. No C# defaults are declared here, so
        /// direct callers must pass all three. How sort is interpreted is left to the
        /// implementation.
        /// </summary>
        [OperationContract, WebGet(UriTemplate = "GetEodsSummary?pageIdx={pageIdx}&pageSize={pageSize}&sort={sort}", ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetEodsSummary(int pageIdx, int pageSize, string sort);
        /// <summary>
        /// Takes the same paging and sort triple as GetEodsSummary.
        /// </summary>
        [OperationContract, WebGet(UriTemplate = "GetCashupsSummary?pageIdx={pageIdx}&pageSize={pageSize}&sort={sort}", ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetCashupsSummary(int pageIdx, int pageSize, string sort);
        /// <summary>
        /// eodId and cashupId are Guid query variables that WCF parses from their text form, so a
        /// value that is not a Guid fails the request before the method runs. Paging and sort
        /// follow as in GetEodsSummary.
        /// </summary>
        [OperationContract, WebGet(UriTemplate = "GetUsersSummary?eodId={eodId}&cashupId={cashupId}&pageIdx={pageIdx}&pageSize={pageSize}&sort={sort}", ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetUsersSummary(Guid eodId, Guid cashupId, int pageIdx, int pageSize, string sort);
        /// <summary>
        /// Takes the same pair of Guid filters plus paging as GetUsersSummary.
        /// </summary>
        [OperationContract, WebGet(UriTemplate = "GetVoidItemsSummary?eodId={eodId}&cashupId={cashupId}&pageIdx={pageIdx}&pageSize={pageSize}&sort={sort}", ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetVoidItemsSummary(Guid eodId, Guid cashupId, int pageIdx, int pageSize, string sort);
        /// <summary>
        /// Adds a free-text mode variable between the Guid filters and the paging values. The
        /// contract does not restrict its values; any string reaches the implementation.
        /// </summary>
        [OperationContract, WebGet(UriTemplate = "GetOrdersSummary?eodId={eodId}&cashupId={cashupId}&mode={mode}&pageIdx={pageIdx}&pageSize={pageSize}&sort={sort}", ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetOrdersSummary(Guid eodId, Guid cashupId, string mode, int pageIdx, int pageSize, string sort);
        /// <summary>
        /// Takes the same Guid filters and paging as GetUsersSummary.
        /// </summary>
        [OperationContract, WebGet(UriTemplate = "GetGroupsSummary?eodId={eodId}&cashupId={cashupId}&pageIdx={pageIdx}&pageSize={pageSize}&sort={sort}", ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetGroupsSummary(Guid eodId, Guid cashupId, int pageIdx, int pageSize, string sort);
        /// <summary>
        /// Adds a third Guid, groupId, to the eod and cashup filters. WCF matches query variables
        /// by name, so a caller may send them in any order.
        /// </summary>
        [OperationContract, WebGet(UriTemplate = "GetItemsSummary?eodId={eodId}&cashupId={cashupId}&groupId={groupId}&pageIdx={pageIdx}&pageSize={pageSize}&sort={sort}", ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetItemsSummary(Guid eodId, Guid cashupId, Guid groupId, int pageIdx, int pageSize, string sort);
        /// <summary>
        /// The only body type taken from ReportObj in the StandardDataDb.Api namespace rather than
        /// from the ApiContracts alias, so changes to that type reach this operation from outside
        /// ApiContracts.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetCustomReport", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetCustomReport(ReportObj.ReportRequest_Api reportRequest);
        /// <summary>
        /// First of many POST reads that take EntityListRequest_Api. Every list operation below
        /// that names this type shares it, so changing its fields changes the accepted body of all
        /// of them at once.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetUsers", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetUsers(ApiContracts.EntityListRequest_Api request);
        /// <summary>
        /// Generic list read for articles. The single-article read, GetArticle, is declared further
        /// down with an id-based body.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetArticles", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetArticles(ApiContracts.EntityListRequest_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetEods", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetEods(ApiContracts.EntityListRequest_Api request);
        /// <summary>
        /// Create and update both take Article_Api, so the contract alone does not tell them apart.
        /// Which fields each operation reads or requires is decided by the implementation.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreateArticle", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreateArticle(ApiContracts.Article_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdateArticle", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdateArticle(ApiContracts.Article_Api request);
        /// <summary>
        /// Deletes take EntityDeleteRequest_Api instead of the entity contract, and every Delete
        /// operation in this interface uses that same type.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeleteArticle", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeleteArticle(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// App settings have list, create, update and delete operations, but no single-item read is
        /// declared.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetAppSettings", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetAppSettings(ApiContracts.EntityListRequest_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreateAppSetting", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreateAppSetting(ApiContracts.AppSetting_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdateAppSetting", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdateAppSetting(ApiContracts.AppSetting_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeleteAppSetting", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeleteAppSetting(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// Read-only in this contract: no create, update or delete operation for cash registers is
        /// declared.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetCashRegisters", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetCashRegisters(ApiContracts.EntityListRequest_Api request);
        /// <summary>
        /// Also read-only: only the list operation exists for these entries.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetDevConfs", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetDevConfs(ApiContracts.EntityListRequest_Api request);
        /// <summary>
        /// The matching create, update and delete operations for user jobs are declared later,
        /// after the printer group operations.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetUserJobs", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetUserJobs(ApiContracts.EntityListRequest_Api request);
        /// <summary>
        /// Create, update and delete for desks are declared later, just before the banknote
        /// operations.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetDesks", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetDesks(ApiContracts.EntityListRequest_Api request);
        /// <summary>
        /// List read for groups. Its create, update and delete operations follow after the
        /// department list.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetGroups", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetGroups(ApiContracts.EntityListRequest_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetDepartments", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetDepartments(ApiContracts.EntityListRequest_Api request);
        /// <summary>
        /// Group create and update share Group_Api, following the same pattern as articles.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreateGroup", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreateGroup(ApiContracts.Group_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdateGroup", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdateGroup(ApiContracts.Group_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeleteGroup", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeleteGroup(ApiContracts.EntityDeleteRequest_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreateDepartment", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreateDepartment(ApiContracts.Department_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdateDepartment", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdateDepartment(ApiContracts.Department_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeleteDepartment", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeleteDepartment(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// List read for security profiles. Their create, update and delete operations are declared
        /// after the tax operations.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetSecProfiles", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetSecProfiles(ApiContracts.EntityListRequest_Api request);
        /// <summary>
        /// Permissions are read as a list and written through UpdatePermissions; no per-permission
        /// create or delete is declared.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetPermissions", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetPermissions(ApiContracts.EntityListRequest_Api request);
        /// <summary>
        /// Takes its own PermissionsUpdateRequest_Api body rather than an entity contract, so one
        /// call can carry whatever set of changes that type describes.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdatePermissions", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdatePermissions(ApiContracts.PermissionsUpdateRequest_Api request);
        /// <summary>
        /// User create and update share User_Api. The user delete operation is declared apart from
        /// these, after the trace operations.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreateUser", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreateUser(ApiContracts.User_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdateUser", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdateUser(ApiContracts.User_Api request);
        /// <summary>
        /// Single-entity reads take EntityByIdRequest_Api. GetUser, GetCustomer, GetArticle,
        /// GetTerminalLicense, GetDisplayGroup, GetPriceLevel, GetPendingOrder, GetOutOrder and
        /// GetOutPayment all share it.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetUser", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetUser(ApiContracts.EntityByIdRequest_Api request);
        /// <summary>
        /// Takes ImportEntitiesRequest_Api and, like the other entity operations, answers with a
        /// raw Stream.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "ImportEntities", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream ImportEntities(ApiContracts.ImportEntitiesRequest_Api request);
        /// <summary>
        /// Body-based counterpart to the query-flag trace operations at the top: the selection
        /// arrives in TraceLogRequest_Api instead of allPOS and allLogs flags.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetTraceLog", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetTraceLog(ApiContracts.TraceLogRequest_Api request);
        /// <summary>
        /// Shares TracePackRequest_Api with SendTraceToAzure, so both operations accept the same
        /// body shape.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DownloadTrace", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DownloadTrace(ApiContracts.TracePackRequest_Api request);
        /// <summary>
        /// Same request type as DownloadTrace, with a different operation name and template.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "SendTraceToAzure", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream SendTraceToAzure(ApiContracts.TracePackRequest_Api request);
        /// <summary>
        /// Declared apart from CreateUser and UpdateUser. An operation's position in this interface
        /// does not affect how requests reach it, since each is bound by its own UriTemplate.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeleteUser", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeleteUser(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// Customers have list, single read, create, update and delete operations, all declared
        /// together.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetCustomers", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetCustomers(ApiContracts.EntityListRequest_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreateCustomer", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreateCustomer(ApiContracts.Customer_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdateCustomer", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdateCustomer(ApiContracts.Customer_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeleteCustomer", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeleteCustomer(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// Single read by id, using the shared EntityByIdRequest_Api body.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetCustomer", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetCustomer(ApiContracts.EntityByIdRequest_Api request);
        /// <summary>
        /// List read for periods. Periods also have their own reorder operation just below.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetPeriods", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetPeriods(ApiContracts.EntityListRequest_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreatePeriod", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreatePeriod(ApiContracts.Period_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdatePeriod", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdatePeriod(ApiContracts.Period_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeletePeriod", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeletePeriod(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// Takes PeriodReorderRequest_Api. This differs from the EntityReorderRequest_Api used by
        /// the delete-code, discount, gratuity, order-state and printer-group reorders, and from
        /// DisplayGroupReorderRequest_Api.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "ReorderPeriods", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream ReorderPeriods(ApiContracts.PeriodReorderRequest_Api request);
        /// <summary>
        /// Takes the generic list body. No other operation for report sets is declared.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetReportSets", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetReportSets(ApiContracts.EntityListRequest_Api request);
        /// <summary>
        /// Also takes the generic list body, even though no write operation exists for it in this
        /// contract.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetAdminNavigation", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetAdminNavigation(ApiContracts.EntityListRequest_Api request);
        /// <summary>
        /// The single read, create, update and delete operations for price levels are declared near
        /// the end, after the display group operations.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetPriceLevels", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetPriceLevels(ApiContracts.EntityListRequest_Api request);
        /// <summary>
        /// List read for taxes. Their create, update and delete follow after the gratuity
        /// operations.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetTaxes", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetTaxes(ApiContracts.EntityListRequest_Api request);
        /// <summary>
        /// Single-article read by id. It uses a different body type from GetArticles, so a caller
        /// switches request shape between the list and the detail call.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetArticle", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetArticle(ApiContracts.EntityByIdRequest_Api request);
        /// <summary>
        /// Read-only here. GetMenu also has an exclModifierTemplates flag that lets a menu request
        /// leave these out.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetModifierTemplates", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetModifierTemplates(ApiContracts.EntityListRequest_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetPrinterGroups", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetPrinterGroups(ApiContracts.EntityListRequest_Api request);
        /// <summary>
        /// List read for recipes. Their create, update and delete are declared after the company
        /// operations.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetRecipes", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetRecipes(ApiContracts.EntityListRequest_Api request);
        /// <summary>
        /// List read for delete codes. Their create, update, delete and reorder operations appear
        /// further down.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetDeleteCodes", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetDeleteCodes(ApiContracts.EntityListRequest_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetDiscounts", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetDiscounts(ApiContracts.EntityListRequest_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetGratuities", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetGratuities(ApiContracts.EntityListRequest_Api request);
        /// <summary>
        /// List read for revenue centers, followed later by their create, update and delete
        /// operations.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetRevenueCenters", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetRevenueCenters(ApiContracts.EntityListRequest_Api request);
        /// <summary>
        /// List read for payments. CreatePayment, UpdatePayment and DeletePayment are declared near
        /// the end, after the cashups list.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetPayments", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetPayments(ApiContracts.EntityListRequest_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetCompanies", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetCompanies(ApiContracts.EntityListRequest_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetCurrencies", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetCurrencies(ApiContracts.EntityListRequest_Api request);
        /// <summary>
        /// Takes RevenueCenter_Api for both create and update, following the shared create/update
        /// pattern.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreateRevenueCenter", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreateRevenueCenter(ApiContracts.RevenueCenter_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdateRevenueCenter", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdateRevenueCenter(ApiContracts.RevenueCenter_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeleteRevenueCenter", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeleteRevenueCenter(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// Company create and update share Company_Api; the list operation is GetCompanies above.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreateCompany", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreateCompany(ApiContracts.Company_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdateCompany", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdateCompany(ApiContracts.Company_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeleteCompany", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeleteCompany(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// Recipe create and update share Recipe_Api.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreateRecipe", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreateRecipe(ApiContracts.Recipe_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdateRecipe", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdateRecipe(ApiContracts.Recipe_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeleteRecipe", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeleteRecipe(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// Currency create and update share Currency_Api.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreateCurrency", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreateCurrency(ApiContracts.Currency_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdateCurrency", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdateCurrency(ApiContracts.Currency_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeleteCurrency", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeleteCurrency(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// Delete-code create and update share DeleteCode_Api. The operation that removes one is
        /// DeleteDeleteCode, named as it stands.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreateDeleteCode", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreateDeleteCode(ApiContracts.DeleteCode_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdateDeleteCode", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdateDeleteCode(ApiContracts.DeleteCode_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeleteDeleteCode", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeleteDeleteCode(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// Takes the EntityReorderRequest_Api shared with four other reorder operations. The new
        /// order is whatever that body encodes, not something these parameters define.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "ReorderDeleteCodes", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream ReorderDeleteCodes(ApiContracts.EntityReorderRequest_Api request);
        /// <summary>
        /// Desk create and update share Desk_Api.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreateDesk", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreateDesk(ApiContracts.Desk_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdateDesk", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdateDesk(ApiContracts.Desk_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeleteDesk", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeleteDesk(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// Banknotes have list, create, update and delete operations, with no single-item read.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetBanknotes", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetBanknotes(ApiContracts.EntityListRequest_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreateBanknote", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreateBanknote(ApiContracts.Banknote_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdateBanknote", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdateBanknote(ApiContracts.Banknote_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeleteBanknote", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeleteBanknote(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// Discount create and update share Discount_Api. Discounts also have a reorder operation.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreateDiscount", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreateDiscount(ApiContracts.Discount_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdateDiscount", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdateDiscount(ApiContracts.Discount_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeleteDiscount", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeleteDiscount(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// Takes the same EntityReorderRequest_Api body as ReorderDeleteCodes.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "ReorderDiscounts", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream ReorderDiscounts(ApiContracts.EntityReorderRequest_Api request);
        /// <summary>
        /// Gratuity create and update share Gratuity_Api, and gratuities also have a reorder
        /// operation.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreateGratuity", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreateGratuity(ApiContracts.Gratuity_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdateGratuity", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdateGratuity(ApiContracts.Gratuity_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeleteGratuity", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeleteGratuity(ApiContracts.EntityDeleteRequest_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "ReorderGratuities", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream ReorderGratuities(ApiContracts.EntityReorderRequest_Api request);
        /// <summary>
        /// Tax create and update share Tax_Api. There is no tax reorder operation.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreateTax", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreateTax(ApiContracts.Tax_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdateTax", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdateTax(ApiContracts.Tax_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeleteTax", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeleteTax(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// Security profile create and update share SecProfile_Api. The list operation,
        /// GetSecProfiles, is declared earlier.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreateSecProfile", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreateSecProfile(ApiContracts.SecProfile_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdateSecProfile", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdateSecProfile(ApiContracts.SecProfile_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeleteSecProfile", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeleteSecProfile(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// Order states have list, create, update, delete and reorder operations.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetOrderStates", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetOrderStates(ApiContracts.EntityListRequest_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreateOrderState", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreateOrderState(ApiContracts.OrderState_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdateOrderState", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdateOrderState(ApiContracts.OrderState_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeleteOrderState", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeleteOrderState(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// Reorder for order states, using the shared EntityReorderRequest_Api.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "ReorderOrderStates", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream ReorderOrderStates(ApiContracts.EntityReorderRequest_Api request);
        /// <summary>
        /// Terminals have list, create, update and delete operations, plus a separate read/write
        /// pair for their license.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetTerminals", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetTerminals(ApiContracts.EntityListRequest_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreateTerminal", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreateTerminal(ApiContracts.Terminal_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdateTerminal", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdateTerminal(ApiContracts.Terminal_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeleteTerminal", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeleteTerminal(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// The license is read by id through EntityByIdRequest_Api and written with a
        /// TerminalLicense_Api through SetTerminalLicense; no license delete is declared.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetTerminalLicense", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetTerminalLicense(ApiContracts.EntityByIdRequest_Api request);
        /// <summary>
        /// Uses a Set operation rather than Create/Update, so the contract offers a single write
        /// path for the license.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "SetTerminalLicense", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream SetTerminalLicense(ApiContracts.TerminalLicense_Api request);
        /// <summary>
        /// Settings use dedicated request types for both read and write, SettingsRequest_Api and
        /// SettingsUpdateRequest_Api, instead of the generic list and entity contracts.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetSettings", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetSettings(ApiContracts.SettingsRequest_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdateSettings", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdateSettings(ApiContracts.SettingsUpdateRequest_Api request);
        /// <summary>
        /// API auth entries have list, create, update and delete operations, with no single read.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetApiAuths", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetApiAuths(ApiContracts.EntityListRequest_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreateApiAuth", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreateApiAuth(ApiContracts.ApiAuth_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdateApiAuth", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdateApiAuth(ApiContracts.ApiAuth_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeleteApiAuth", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeleteApiAuth(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// Read takes the generic list body, while the write goes through SetUberEatsHours with
        /// UberEatsHours_Api. No separate create or delete is declared.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetUberEatsHours", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetUberEatsHours(ApiContracts.EntityListRequest_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "SetUberEatsHours", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream SetUberEatsHours(ApiContracts.UberEatsHours_Api request);
        /// <summary>
        /// Printer group create and update share PrinterGroup_Api. A reorder operation follows the
        /// delete.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreatePrinterGroup", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreatePrinterGroup(ApiContracts.PrinterGroup_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdatePrinterGroup", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdatePrinterGroup(ApiContracts.PrinterGroup_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeletePrinterGroup", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeletePrinterGroup(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// Reorder for printer groups, using the shared EntityReorderRequest_Api.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "ReorderPrinterGroups", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream ReorderPrinterGroups(ApiContracts.EntityReorderRequest_Api request);
        /// <summary>
        /// Create for user jobs; the list operation, GetUserJobs, is declared much earlier.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreateUserJob", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreateUserJob(ApiContracts.UserJob_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdateUserJob", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdateUserJob(ApiContracts.UserJob_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeleteUserJob", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeleteUserJob(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// List only. GetMenu can include or exclude menu categories through its exclMenuCategories
        /// flag.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetMenuCategories", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetMenuCategories(ApiContracts.EntityListRequest_Api request);
        /// <summary>
        /// Labels have list, create, update and delete operations. Label groups are managed
        /// separately further down.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetLabels", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetLabels(ApiContracts.EntityListRequest_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreateLabel", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreateLabel(ApiContracts.Label_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdateLabel", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdateLabel(ApiContracts.Label_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeleteLabel", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeleteLabel(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// Kitchen notes have list, create, update and delete operations, with no single read.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetKitchenNotes", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetKitchenNotes(ApiContracts.EntityListRequest_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreateKitchenNote", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreateKitchenNote(ApiContracts.KitchenNote_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdateKitchenNote", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdateKitchenNote(ApiContracts.KitchenNote_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeleteKitchenNote", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeleteKitchenNote(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// Takes SessionListRequest_Api instead of the generic list body, so its filters differ
        /// from the entity lists.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetLoginHistory", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetLoginHistory(ApiContracts.SessionListRequest_Api request);
        /// <summary>
        /// List read for label groups, followed by their create, update and delete operations.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetLabelGroups", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetLabelGroups(ApiContracts.EntityListRequest_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreateLabelGroup", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreateLabelGroup(ApiContracts.LabelGroup_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdateLabelGroup", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdateLabelGroup(ApiContracts.LabelGroup_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeleteLabelGroup", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeleteLabelGroup(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// Read-only list; no write operations are declared for functions.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetFunctions", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetFunctions(ApiContracts.EntityListRequest_Api request);
        /// <summary>
        /// POST list counterpart to the GET GetCashupsSummary. The inputs differ: a request body
        /// here versus paging query variables there.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetCashups", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetCashups(ApiContracts.EntityListRequest_Api request);
        /// <summary>
        /// Payment create and update share Payment_Api.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreatePayment", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreatePayment(ApiContracts.Payment_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdatePayment", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdatePayment(ApiContracts.Payment_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeletePayment", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeletePayment(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// Display groups are the one entity here with list, single read, create, update, delete
        /// and their own reorder body type.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetDisplayGroups", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetDisplayGroups(ApiContracts.EntityListRequest_Api request);
        /// <summary>
        /// Single display group read by id.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetDisplayGroup", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetDisplayGroup(ApiContracts.EntityByIdRequest_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreateDisplayGroup", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreateDisplayGroup(ApiContracts.DisplayGroup_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdateDisplayGroup", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdateDisplayGroup(ApiContracts.DisplayGroup_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeleteDisplayGroup", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeleteDisplayGroup(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// Takes DisplayGroupReorderRequest_Api, a different body from the shared
        /// EntityReorderRequest_Api.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "ReorderDisplayGroups", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream ReorderDisplayGroups(ApiContracts.DisplayGroupReorderRequest_Api request);
        /// <summary>
        /// Single price-level read by id, followed by its create, update and delete operations.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetPriceLevel", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetPriceLevel(ApiContracts.EntityByIdRequest_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "CreatePriceLevel", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream CreatePriceLevel(ApiContracts.PriceLevel_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "UpdatePriceLevel", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream UpdatePriceLevel(ApiContracts.PriceLevel_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "DeletePriceLevel", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream DeletePriceLevel(ApiContracts.EntityDeleteRequest_Api request);
        /// <summary>
        /// Takes its own ClockinListRequest_Api rather than the generic list body.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetClockins", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetClockins(ApiContracts.ClockinListRequest_Api request);
        /// <summary>
        /// Takes ReceiptListRequest_Api, its own list request type.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetReceipts", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetReceipts(ApiContracts.ReceiptListRequest_Api request);
        /// <summary>
        /// Takes the generic list body, unlike the clock-in and receipt lists beside it.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetEmployees", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetEmployees(ApiContracts.EntityListRequest_Api request);
        /// <summary>
        /// Pending orders are read as a list through PendingOrderListRequest_Api and singly by id
        /// through GetPendingOrder; no writes are declared.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetPendingOrders", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetPendingOrders(ApiContracts.PendingOrderListRequest_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetPendingOrder", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetPendingOrder(ApiContracts.EntityByIdRequest_Api request);
        /// <summary>
        /// OutOrderListRequest_Api for the list and the shared by-id body for GetOutOrder below.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetOutOrders", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetOutOrders(ApiContracts.OutOrderListRequest_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetOutOrder", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetOutOrder(ApiContracts.EntityByIdRequest_Api request);
        /// <summary>
        /// OutPaymentListRequest_Api for the list and the shared by-id body for GetOutPayment
        /// below.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetOutPayments", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetOutPayments(ApiContracts.OutPaymentListRequest_Api request);
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetOutPayment", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetOutPayment(ApiContracts.EntityByIdRequest_Api request);
        /// <summary>
        /// Six query variables, all with C# defaults for direct callers: two bool exclusions, two
        /// ulong values and two Guids. Because the ulong values are unsigned, a negative value such
        /// as prevMenuModifiedUnix=-1 cannot be converted and fails the request. How these values
        /// select what is returned is left to the implementation.
        /// </summary>
        [OperationContract, WebGet(UriTemplate = "GetMenu?exclMenuCategories={exclMenuCategories}&exclModifierTemplates={exclModifierTemplates}&prevMenuModifiedUnix={prevMenuModifiedUnix}&prevModifierModifiedUnix={prevModifierModifiedUnix}&menuId={menuId}&prevMenuId={prevMenuId}", ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetMenu(bool exclMenuCategories = false, bool exclModifierTemplates = false, ulong prevMenuModifiedUnix = 0, ulong prevModifierModifiedUnix = 0, Guid menuId = default, Guid prevMenuId = default);
        /// <summary>
        /// Task-based POST: the PostOrderRequest_Api is the whole body, and the typed
        /// PostOrder_ApiResponse is sent once the task completes.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "PostOrder", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiContracts.OnlineOrder.PostOrder_ApiResponse> PostOrder(ApiContracts.OnlineOrder.PostOrderRequest_Api orderApi);
        /// <summary>
        /// externalId is an int query variable, so it must fit Int32. For example,
        /// externalId=2147483647 converts, but 2147483648 does not and fails the request.
        /// </summary>
        [OperationContract, WebGet(UriTemplate = "GetOrderByExternalId?externalId={externalId}", ResponseFormat = WebMessageFormat.Json)]
        ApiContracts.OnlineOrder.GetOrder_ApiResponse GetOrderByExternalId(int externalId);
        /// <summary>
        /// Despite the Get prefix, this is a POST whose filter travels in the
        /// GetOrdersByX_ApiRequest body. It returns a typed GetOrders_ApiResponse rather than a
        /// Stream.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "GetOrdersByX", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ApiContracts.OnlineOrder.GetOrders_ApiResponse GetOrdersByX(ApiContracts.OnlineOrder.GetOrdersByX_ApiRequest ordersApi);
        /// <summary>
        /// A POST with no body: eodId comes from the query string and must parse as a Guid. It
        /// returns a BaseApiResponse as JSON.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "PrintEodReport?eodId={eodId}", ResponseFormat = WebMessageFormat.Json)]
        ApiContracts.BaseApiResponse PrintEodReport(Guid eodId);
        /// <summary>
        /// Task-based POST. Its body type, PrintObjectRequest, is the only request contract here
        /// without the _Api suffix.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", UriTemplate = "PrintRawData", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiContracts.BaseApiResponse> PrintRawData(ApiContracts.PrintObjectRequest printObject);
        /// <summary>
        /// Returns a plain string that is JSON-quoted over REST. The file itself comes from the two
        /// operations that follow.
        /// </summary>
        [OperationContract, WebGet(UriTemplate = "GetBackupLatest", ResponseFormat = WebMessageFormat.Json)]
        string GetBackupLatest();
        /// <summary>
        /// Returns the whole file as one Stream, which WCF reads to its end.
        /// </summary>
        [OperationContract, WebGet(UriTemplate = "GetBackupLatestFile", ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetBackupLatestFile();
        /// <summary>
        /// Both values come from the query string. fileIndex is a long, commented inline as bytes,
        /// and bufferSize is an int that defaults to 2048 for direct callers. For example,
        /// fileIndex=4096&amp;bufferSize=2048 asks for the piece that starts at byte 4096, so a
        /// caller can step through the file by advancing fileIndex.
        /// </summary>
        [OperationContract, WebGet(UriTemplate = "GetBackupLatestFileBuffer?fileIndex={fileIndex}&bufferSize={bufferSize}", ResponseFormat = WebMessageFormat.Json)]
        System.IO.Stream GetBackupLatestFileBuffer(long fileIndex = 0/*in Bytes*/, int bufferSize = 2048);
    }
}
