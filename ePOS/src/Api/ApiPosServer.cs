/*
 * Serves a versioned POS API over WCF. Every endpoint first calls CheckLevel, which matches the
 * request path to a configured ApiAuths row and checks that row's query key, URI credentials and
 * per-group or per-endpoint allow flags. Endpoints that need a logged-in user call CheckUser
 * instead, which runs CheckLevel, validates a bearer JWT and keeps the principal in a
 * thread-static field for the Require/Has level gates. Login throttles attempts, verifies
 * credentials inside a database scope and issues a JWT; GetUsers returns a paged user list as a
 * JSON stream. Each outcome is reported through the static ApiLog event.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using DataDb;
using DataDb.Api;
using JalsaLix.ApiContracts;
using NHibernate.Criterion;
using NHibernate.Criterion.Lambda;
using ePOS.Api.Core;
using ePOS.Api.Infrastructure;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;

namespace ePOS.Api
{
    internal partial class ApiPosServer : IAPIv1
    {
        /// <summary>
        /// Each thread has its own copy, so the principal set by CheckUser is visible only on the
        /// thread that ran CheckUser. The level gates below read it through CurrentUser.
        /// </summary>
        [ThreadStatic]
        private static JwtPrincipal _currentUser;

        private static readonly string[] _protectedSettingNames
            = StoreSettingsHelper.ProtectedSettingNames;

        private static readonly string[] _secretSettingFragments = {
            "api_key", "document_signature_private_key", "smtp_password",
            "a_base_url", "axepta_sftp_password",
            "barion_pos_key", "mobiletobacco_dm_password",
            "mobiletobacco_password", "mycigshop_password",
            "nexodata_api_key",
            "nexodata_verification_base_address",
        };

        private static readonly (string Key, string Label, string Section)[] PermissionCatalog
            = SecurityProfileAudit.Actions;

        private static readonly (string Key, string Title)[] StoreSettingsGroups
            = StoreSettingsHelper.Groups;
        private static readonly SettingDef[] StoreSettingsCatalog
            = StoreSettingsHelper.CatalogRows;

        private static readonly (string, string)[] _ueDays;
        private static readonly string[] _hhmmFormats;
        private static readonly ConcurrentDictionary<Type, DataContractJsonSerializer> JsonSerializerCache
            = new ConcurrentDictionary<Type, DataContractJsonSerializer>();

        /// <summary>
        /// Raised with a null sender, because the logging helpers that fire it are static.
        /// </summary>
        public static event EventHandler<RREventArgs> ApiLog;
        /// <summary>
        /// Returns the same text it logged, so callers can log a message and reuse it in one
        /// expression.
        /// </summary>
        public static string OnApiLog(string text, bool isError = false, object tag = null)
        {
            ApiLog?.Invoke(null, new RREventArgs(text, isError, tag));
            return text;
        }
        /// <summary>
        /// Writes the text to the trace as an exception, tagged with the given type or ApiPosServer
        /// by default. It also raises ApiLog flagged as an error.
        /// </summary>
        public static string OnApiLogEx(string text, Type type = null)
        {
            TraceHelper.Ex(text, type ?? typeof(ApiPosServer));
            ApiLog?.Invoke(null, new RREventArgs(text, true));
            return text;
        }
        /// <summary>
        /// Runs the checks in order and returns an error RR at the first one that fails. On success
        /// the RR carries the matched ApiAuths row and a log-ready request description. Any
        /// exception is traced and wrapped in an RR rather than thrown.
        /// </summary>
        public static RR CheckLevel(System.ServiceModel.OperationContext oc
            , ApiGroups? reqApiGroup = null, ApiEndpoints? reqApiEndpoint = null)
        {
            // Builds the log prefix from whichever of group and endpoint were given. For example,
            // Hello and Up give "Request: Hello: Up", and no arguments give "Request:".
            string justStrReqStart = StrHelper.JoinNotNOE(" ", "Request:"
                , reqApiGroup == null ? null : $"{reqApiGroup}:"
                , reqApiEndpoint == null ? null : $"{reqApiEndpoint}");

            try
            {
                if (oc == null)
                    return new RR(justStrReqStart
                        + " - OperationContext not set!", true);

                Uri ocUri = oc.Channel?.LocalAddress?.Uri;
                Uri ocReqUri = oc.RequestContext?.RequestMessage?.Headers.To;
                if (ocUri == null || ocReqUri == null)
                    return new RR(justStrReqStart
                        + " - OperationContext address not set!", true);

                // A loopback local address selects the Local auth rows and anything else selects
                // the Remote rows, so the same path can be configured differently for local and
                // remote callers.
                ApiAuths.ConnType connType = ocUri.IsLoopback
                    ? ApiAuths.ConnType.Local
                    : ApiAuths.ConnType.Remote;
                string reqPath = ApiHelper.CleanEndpointPath(ocUri.LocalPath);
                System.Collections.Specialized.NameValueCollection
                    reqQueryDict = System.Web.HttpUtility.ParseQueryString(ocReqUri.Query);

                ApiAuths endp = ApiAuths.GetByEndpPath(null, reqPath, connType, "*");
                if (endp == null)
                    return new RR(justStrReqStart
                        + " - No API Auth for '" + reqPath + "'!", true);

                // Adds the matched row's name to the prefix, so every later message shows which
                // auth row handled the request.
                justStrReqStart = "@" + endp.name + "@: " + justStrReqStart;

                if (!endp.isactive)
                    return new RR(justStrReqStart
                        + " - endpoint disabled!", true);

                // The key check applies only when the row names a query parameter. The caller's
                // value for that parameter is compared with the stored keyvalue.
                if (StrHelper.IsNotNOE(endp.keyname))
                {
                    string reqKey = reqQueryDict[endp.keyname];
                    // For SHA-256 rows the stored value is a hash, so the plain incoming key is
                    // hashed before it is compared.
                    if (endp.IsKeyValueTypeSha256)
                        reqKey = HashHelper.SHA256Hash(reqKey);
                    if (!StrHelper.Is(endp.keyvalue, reqKey))
                        return new RR(justStrReqStart
                            + " - Invalid API Key!", true);
                }

                if (StrHelper.IsNotNOE(endp.keyuser))
                {
                    // Credentials come from the URI's user-info part. For example, "bob:pw" gives
                    // user "bob" and password "pw". A part that is missing becomes an empty
                    // string.
                    string[] rua = ocReqUri.UserInfo.Split(':');
                    string reqUser = rua.Length > 0 ? rua[0] : string.Empty;
                    string reqPass = rua.Length > 1 ? rua[1] : string.Empty;
                    if (endp.IsKeyPassTypeSha256)
                        reqPass = HashHelper.SHA256Hash(reqPass);
                    if (!StrHelper.Is(endp.keyuser, reqUser)
                        || !StrHelper.Is(endp.keypass, reqPass))
                        return new RR(justStrReqStart
                            + " - Invalid User/Password!", true);
                }

                // The row's isallow is the starting value. The first api_GROUP_ setting whose
                // valueint equals the requested group overrides it, then the first matching
                // api_ENDP_ setting overrides that, so an endpoint setting wins over a group
                // setting. When no setting matches, the previous value is kept.
                bool isAllowed = endp.isallow;

                if (reqApiGroup != null && endp.appsetts.IsInit())
                    isAllowed = endp.appsetts.FirstOrDefault(s => s.name.StartsWith("api_GROUP_")
                        && s.valueint == (int)reqApiGroup)?.valuebool ?? isAllowed;

                if (reqApiEndpoint != null && endp.appsetts.IsInit())
                    isAllowed = endp.appsetts.FirstOrDefault(s => s.name.StartsWith("api_ENDP_")
                        && s.valueint == (int)reqApiEndpoint)?.valuebool ?? isAllowed;

                if (!isAllowed)
                    return new RR(justStrReqStart
                        + " - No authorization!", true);

                // Lists the remaining query parameters for the log and leaves out the key and user
                // parameters. For example, "?apikey=x&id=5" with keyname apikey appends "(id=5)".
                string reqQueryStr = StrHelper.JoinNotNOE("&",
                    reqQueryDict.AllKeys.Where(k => !StrHelper.Is(k, endp.keyname)
                        && !StrHelper.Is(k, endp.keyuser)).Select(k => $"{k}={reqQueryDict[k]}"));
                string justStrReqOk = StrHelper.JoinNotNOE(" ", justStrReqStart
                    , StrHelper.IsNotNOE(reqQueryStr) ? "(" + reqQueryStr + ")" : null);
                return new RR(justStrReqOk, false, endp);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(ApiPosServer));
                return new RR(ex);
            }
        }

        public static JwtPrincipal CurrentUser { get { return _currentUser; } }

        public static RR CheckUser(
            System.ServiceModel.OperationContext oc
            , ApiGroups? reqApiGroup = null
            , ApiEndpoints? reqApiEndpoint = null)
        {
            // Cleared first, so a thread reused for a later request cannot keep a principal from
            // an earlier one when this check fails.
            _currentUser = null;

            RR rrApiAuth = CheckLevel(oc, reqApiGroup, reqApiEndpoint);
            if (rrApiAuth.IsNotOk())
                return rrApiAuth;

            // Takes the token after a case-insensitive "Bearer " prefix and trims it. "Bearer abc
            // " gives "abc". Without such a header the token stays null.
            string authHeaderValue = System.ServiceModel.Web.WebOperationContext.Current?.IncomingRequest?.Headers?[System.Net.HttpRequestHeader.Authorization];
            string bearerToken = null;
            if (!string.IsNullOrEmpty(authHeaderValue) && authHeaderValue.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
                bearerToken = authHeaderValue.Substring("Bearer ".Length).Trim();

            JwtPrincipal jwtPrincipal = JwtHelper.Validate(bearerToken);
            // A null principal from validation sets HTTP 401 on the response, when one exists, and
            // fails the request.
            if (jwtPrincipal == null)
            {
                var resp = System.ServiceModel.Web.WebOperationContext.Current?.OutgoingResponse;
                if (resp != null) resp.StatusCode = HttpStatusCode.Unauthorized;
                return new RR(rrApiAuth.GetText() + " - invalid or missing bearer token!", true);
            }

            // The read gate defaults to 0, so unless the setting is raised, any validated token
            // passes this check.
            int readGateLevel = AppSetts.GetCachedInt(
                "api_entity_read_min_level", 0);
            if (jwtPrincipal.Level < readGateLevel)
            {
                var resp = System.ServiceModel.Web.WebOperationContext.Current?.OutgoingResponse;
                if (resp != null) resp.StatusCode = HttpStatusCode.Forbidden;
                return new RR(rrApiAuth.GetText() + " - insufficient security level!", true);
            }

            // Stored only after every check has passed. The Require/Has gates depend on this
            // value.
            _currentUser = jwtPrincipal;

            return rrApiAuth;
        }

        /// <summary>
        /// Passes when the current principal's level reaches api_entity_write_min_level (default
        /// 7). Otherwise it sets 403 and returns false. Because it reads CurrentUser, CheckUser
        /// must have succeeded earlier on the same thread.
        /// </summary>
        private static bool RequireWriteLevel()
        {
            int writeGateLevel = AppSetts.GetCachedInt(
                "api_entity_write_min_level", 7);
            if (CurrentUser != null && CurrentUser.Level >= writeGateLevel)
                return true;
            var resp = System.ServiceModel.Web.WebOperationContext.Current?.OutgoingResponse;
            if (resp != null) resp.StatusCode = HttpStatusCode.Forbidden;
            return false;
        }

        /// <summary>
        /// The same gate for personal data, using api_entity_pii_read_min_level (default 7).
        /// </summary>
        private static bool RequirePiiReadLevel()
        {
            int piiReadGateLevel = AppSetts.GetCachedInt(
                "api_entity_pii_read_min_level", 7);
            if (CurrentUser != null && CurrentUser.Level >= piiReadGateLevel)
                return true;
            var resp = System.ServiceModel.Web.WebOperationContext.Current?.OutgoingResponse;
            if (resp != null) resp.StatusCode = HttpStatusCode.Forbidden;
            return false;
        }

        /// <summary>
        /// The same gate for debug data, using api_entity_debug_min_level (default 11).
        /// </summary>
        private static bool RequireDebugReadLevel()
        {
            int debugGateLevel = AppSetts.GetCachedInt(
                "api_entity_debug_min_level", 11);
            if (CurrentUser != null && CurrentUser.Level >= debugGateLevel)
                return true;
            var resp = System.ServiceModel.Web.WebOperationContext.Current?.OutgoingResponse;
            if (resp != null) resp.StatusCode = HttpStatusCode.Forbidden;
            return false;
        }

        /// <summary>
        /// Makes the same test as RequireDebugReadLevel but leaves the response status unchanged,
        /// so callers can use it for optional output rather than refusal.
        /// </summary>
        private static bool HasDebugReadLevel()
        {
            int debugGateLevel = AppSetts.GetCachedInt(
                "api_entity_debug_min_level", 11);
            return CurrentUser != null && CurrentUser.Level >= debugGateLevel;
        }

        /// <summary>
        /// Parses a comma-separated sort string into upper-cased field and ascending pairs.
        /// "name_desc,nr" gives (NAME, false) and (NR, true). An empty or null string gives null,
        /// not an empty list.
        /// </summary>
        private List<KeyValuePair<string, bool>> GetCustomSortValues(string sort)
        {
            if (sort.IsNOE())
                return null;

            List<KeyValuePair<string, bool>> r = new List<KeyValuePair<string, bool>>();
            foreach (string s in sort.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.ToUpperInvariant()))
            {
                if (s.EndsWith("_ASC", StringComparison.OrdinalIgnoreCase))
                    r.Add(new KeyValuePair<string, bool>(s.Substring(0, s.Length - 4), true));
                else if (s.EndsWith("_DESC", StringComparison.OrdinalIgnoreCase))
                    r.Add(new KeyValuePair<string, bool>(s.Substring(0, s.Length - 5), false));
                else
                    r.Add(new KeyValuePair<string, bool>(s, true));
            }

            return r;
        }

        // --- IAPIv1 Ping ---
        // Liveness probe.
        public string Up(string returntext = null)
        {
            // Declared outside the try block so the catch block can include the auth text in its
            // log line.
            RR rrApiAuth = null;
            try
            {
                rrApiAuth = CheckLevel(
                    System.ServiceModel.OperationContext.Current,
                    ApiGroups.Hello,
                    ApiEndpoints.Up);
                OnApiLog("In: " + rrApiAuth.GetText());

                if (rrApiAuth.IsNotOk())
                    return null;

                // Echoes the caller's text, or "up" by default. On a failed auth check the method
                // returns null instead.
                return returntext ?? "up";
            }
            catch (Exception ex)
            {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                return null;
            }
        }

        // --- IAPIv1 Welcome ---
        // Welcome probe. allPOS=true eseten a master kiegesziti masik POS-sal
        // (CashRegisters::List4Api) es azoknak is meghivja a Welcome-jat.
        public string Welcome(bool allPOS = false)
        {
            RR rrApiAuth = null;
            try
            {
                rrApiAuth = CheckLevel(
                    System.ServiceModel.OperationContext.Current,
                    ApiGroups.Hello,
                    ApiEndpoints.Welcome);
                OnApiLog("In: " + rrApiAuth.GetText());

                if (rrApiAuth.IsNotOk())
                    return null;

                // The first line describes this instance. With allPOS it is prefixed with MASTER
                // and the machine name.
                List<string> r = new List<string> { $"{(allPOS ? $"MASTER (hostname: {Environment.MachineName}): " : null)}" +
                    $"{AppHelper.APPNAME} {VersionHelper.AppVersionStringV}, {ClockHelper.Clock:G}" };

                if (allPOS)
                {
                    // Calls Welcome on each listed POS register through its own SOAP client. When
                    // RunTry reports failure, that register's line reads ERROR instead of a
                    // result.
                    foreach (CashRegisters crObj in CashRegisters.List4Api(null, CashRegisters.CashRegisterType.POS)
                        .AsNotNull())
                    {
                        DataDb.Api.ApiPosClient apiPos = DataDb.Api.ApiPosClient
                            .NewHttpSoap_ForPos(crObj);

                        string welcomeResult = null;
                        bool welcomeOk = DataDb.Api.ExApiPosHelper.RunTry(
                            apiPos, () => welcomeResult = apiPos.Welcome());
                        r.Add($"POS #{crObj.nr} (hostname: {crObj.hostname}): " +
                            $"{(welcomeOk ? welcomeResult : "ERROR")}");
                    }
                }

                // Returns one line per instance, joined by newlines.
                return StrHelper.JoinNotNOE("\n", r.ToArray());
            }
            catch (Exception ex)
            {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                return null;
            }
        }

        /// <summary>
        /// Uses the caller's remote address as the throttle key. When the address is unavailable or
        /// reading it throws, it returns "global", so all such callers share one throttle bucket.
        /// </summary>
        private static string GetClientKey(System.ServiceModel.OperationContext oc)
        {
            try
            {
                MessageProperties msgProps = oc?.IncomingMessageProperties;
                if (msgProps != null && msgProps.ContainsKey(RemoteEndpointMessageProperty.Name))
                {
                    RemoteEndpointMessageProperty remoteEndpoint
                        = msgProps[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;
                    if (!string.IsNullOrEmpty(remoteEndpoint?.Address))
                        return remoteEndpoint.Address;
                }
            }
            catch
            {
            }
            return "global";
        }

        // --- IAPIv1 Login ---
        public async Task<LoginResponse_Api> Login(LoginRequest_Api request)
        {
            RR rrApiAuth = CheckLevel(
                System.ServiceModel.OperationContext.Current,
                ApiGroups.Hello,
                ApiEndpoints.Login);
            OnApiLog("In: " + rrApiAuth.GetText());

            if (rrApiAuth.IsNotOk())
                return null;

            // A missing request or an empty password is rejected before throttling or any database
            // work.
            if (string.IsNullOrEmpty(request?.Password))
                return new LoginResponse_Api()
                    { IsError = true, Message = "Password is required." };

            // User names are trimmed and lower-cased, so " Alice " and "alice" share the bucket
            // "user:alice". A blank user name falls back to the client address.
            string throttleKey = !string.IsNullOrWhiteSpace(request.Username)
                    ? "user:" + request.Username.Trim().ToLowerInvariant()
                    : GetClientKey(System.ServiceModel.OperationContext.Current);
            LoginThrottle.Gate gate = LoginThrottle.Check(throttleKey);
            if (gate.Locked)
            {
                var respOut = System.ServiceModel.Web.WebOperationContext.Current
                    ?.OutgoingResponse;
                // 429 signals too many requests while the key is locked.
                if (respOut != null) respOut.StatusCode = (System.Net.HttpStatusCode)429;
                OnApiLog("In: " + rrApiAuth.GetText() + ": login throttled (locked) key=" + throttleKey, false);
                return new LoginResponse_Api()
                    { IsError = true, Message = "Too many attempts. Try again later." };
            }
            // Waits the delay given by the throttle before checking credentials, so repeated
            // attempts are slowed even when the key is not locked.
            if (gate.DelayMs > 0)
                await Task.Delay(gate.DelayMs);
            // Without database configuration, login fails with a generic message and nothing is
            // recorded against the throttle.
            if (DbVars.cfg == null)
            {
                OnApiLogEx("In: " + rrApiAuth.GetText() + ": Login: no database set");
                return new LoginResponse_Api()
                    { IsError = true, Message = "Login failed." };
            }

            return await new DbScope().RunBodyAsync<LoginResponse_Api>(
                async dbScope =>
                {
                    Users user = await Users.GetByApiCredentialsAsync(dbScope,
                        request.Username, request.Password, new[] { "@", "desks", "clockins" });
                    // Unknown users and inactive users return the same message, and both count as
                    // a failure for the throttle key.
                    if (user == null || !user.isactive)
                    {
                        LoginThrottle.RecordFailure(throttleKey);

                        return new LoginResponse_Api()
                            { IsError = true, Message = "Invalid username or password." };
                    }

                    LoginThrottle.RecordSuccess(throttleKey);

                    int userLevel = user.SecurityLevel;
                    string securityLevelString = user.GetCurrentSecProfile().GetNameInit();
                    OnApiLog($"Out: {rrApiAuth.GetText()}: user #{user.nr} " +
                        $"{user.name} ({userLevel} {securityLevelString})");

                    // The token lifetime comes from jwt_ttl_sec (default 3600 seconds). Issue also
                    // returns the expiry as Unix time, which is passed to the client.
                    int jwtTtlSec = AppSetts.GetCachedInt("jwt_ttl_sec", 3600);
                    string jwtToken = JwtHelper.Issue(user.GetId(), user.name
                        , userLevel, jwtTtlSec, out long jwtExpUnix, dbScope);
                    return new LoginResponse_Api()
                    {
                        UserId = user.GetId(),
                        UserName = user.name,
                        UserNr = user.nr,
                        Level = userLevel,
                        CanWrite = userLevel >= AppSetts.GetCachedInt(
                            "api_entity_write_min_level", 7),
                        CanReadPii = userLevel >= AppSetts.GetCachedInt(
                            "api_entity_pii_read_min_level", 7),
                        CanReadDebug = userLevel >= AppSetts.GetCachedInt(
                            "api_entity_debug_min_level", 11),
                        Token = jwtToken,
                        TokenExpiryUnix = jwtExpUnix,
                    };
                }, typeof(ApiPosServer),
                exceptionBody: ex =>
                {
                    OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}");
                    return new LoginResponse_Api()
                        { IsError = true, Message = "Login failed." };
                });
        }

        // --- IAPIv1 GetUsers ---
        public Stream GetUsers(EntityListRequest_Api request)
        {
            // Needs a valid bearer token, and past that check, the personal-data level. Every
            // refusal returns the JSON form of a null result.
            RR rrApiAuth = CheckUser(
                System.ServiceModel.OperationContext.Current,
                ApiGroups.POS,
                ApiEndpoints.GetUsers);
            OnApiLog("In: " + rrApiAuth.GetText(), false);
            if (rrApiAuth.IsNotOk())
                return WriteJsonResponse<PagedResult_Api<User_Api>>(null);

            // Csak Level-veges admin latja a user-listat (PII a name-en keresztul).
            if (!RequirePiiReadLevel())
                return WriteJsonResponse<PagedResult_Api<User_Api>>(null);

            EntityListRequest_Api req = request ?? new EntityListRequest_Api();
            // Translates client sort names to entity properties, defaulting to "name". For
            // example, SortBy "user_nr" sorts by "nr".
            string sort = EntityListHelper.ResolveSort(req.SortBy, "name",
                new System.Collections.Generic.Dictionary<string, string>(
                    System.StringComparer.OrdinalIgnoreCase)
                {
                    { "user_name", "name" },
                    { "user_nr", "nr" },
                    { "user_created", "created" },
                });

            // Runs the list inside a read-uncommitted transaction. Any exception is logged and
            // answered with a null JSON result.
            return new DbScope().RunBodyTransaction(dbScope =>
            {
                PagedResult_Api<User_Api> res = EntityListHelper
                    .RunList<Users, User_Api>(dbScope,
                        q =>
                        {
                            // Alapertelmezett: csak az aktiv userek; az inaktivak
                            // include_inactive-val kapcsolhatok be.
                            if (!req.IncludeInactive)
                                q.Where(u => u.isactive);

                            if (!string.IsNullOrWhiteSpace(req.Search))
                                q.WhereRestrictionOn(u => u.name)
                                    .IsLike(req.Search, MatchMode.Anywhere);
                        },
                        sort: sort, sortDesc: req.SortDesc,
                        pageIndex: req.PageIndex, pageSize: req.PageSize,
                        maxPageSize: 1000,
                        map: MapUser);

                // Logs the returned page count against the total count, for example
                // "users=50/230".
                OnApiLog($"Out: {rrApiAuth.GetText()}: users={res.Items.Count}/{res.TotalCount}"
                    , false);
                return WriteJsonResponse(res);
            }, typeof(ApiPosServer), false, IsolationLevel.ReadUncommitted
            , exceptionBody: ex =>
            {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}");
                return WriteJsonResponse<PagedResult_Api<User_Api>>(null);
            });
        }
    }
}
