/*
 * Serves two online-order API endpoints. One builds a menu snapshot for ordering clients; the
 * other accepts an order and reports the outcome. Both first check the caller's access level for
 * the online-order group and the global enable setting, then read per-credential settings from the
 * ApiAuths tag on the auth result. GetMenu runs in a read-uncommitted transaction: it walks active
 * menu categories and items, gathers the modifier templates they reference, then serializes those
 * templates, tracking modification times so a client can skip sections it already has. PostOrder
 * checks headers and payload, hands storage to OnlineOrder_PostOrder, and turns every failure into
 * an error response instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using System.Web;

using NHibernate;

using StandardDataDb;
using StandardDataDb.Entities;

using DataDb;
using DataDb.Api;

using JalsaLix.ApiContracts;
using JalsaLix.ApiContracts.OnlineOrder;

using StandardUtilities;
using StandardPure;


namespace ePOS.Api
    {
    internal partial class ApiPosServer : IAPIv1
        {
        #region Database

        /// <summary>
        /// Returns the menu as a JSON stream. An auth failure, a disabled API or an exception
        /// produces WriteJsonResponse of null. The prev* arguments are the values a client last
        /// received; when they still match, the matching sections are left out of the reply.
        /// </summary>
        public Stream GetMenu(bool exclMenuCategories = false, bool exclModifierTemplates = false, ulong prevMenuModifiedUnix = 0, ulong prevModifierModifiedUnix = 0, Guid menuId = default, Guid prevMenuId = default)
            {
            // The auth result carries both the status and, as its tag, the ApiAuths record whose
            // appsetts supply the per-credential settings used below.
            RR rrApiAuth = CheckLevel(OperationContext.Current, ApiGroups.OnlineOrder, ApiEndpoints.GetMenu);
            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}", false);
            if (RRHelper.IsNotOk(rrApiAuth))
                return WriteJsonResponse<GetMenu_ApiResponse>(null);
            // The global switch is checked only after auth succeeds, so the disabled-API log line
            // includes the caller's auth text.
            if (!AppSetts.OOApi_Enabled)
                {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: Online Order API disabled", typeof(ApiPosServer));
                return WriteJsonResponse<GetMenu_ApiResponse>(null);
                }
            ApiAuths apiauth = RRHelper.GetTag(rrApiAuth) as ApiAuths;

            // The body's stream is the result. If the body throws, exceptionBody logs the
            // exception and returns a null JSON response instead.
            return new DbScope()
                .RunBodyTransaction(
                body: dbScope =>
                    {
                    // An explicit menuId argument wins. The default Guid means the menu id comes
                    // from the credential's ooapi_orders_menuid setting.
                    Guid _menuId = menuId == default ? apiauth.appsetts.GetId("ooapi_orders_menuid", default(Guid)) : menuId;
                    Menus menu = Menus.GetOrCached_Default_OnlineItemsMiddle(dbScope, _menuId);
                    // ignoreNonPlu drops any item whose article has no PLU, including items with
                    // no article at all, because article?.plu is then null.
                    bool ignoreNonPlu = apiauth.appsetts.GetBool("ooapi_orders_menu_ignorenonplu", false);
                    bool ignorePriceOverride = apiauth.appsetts.GetBool("ooapi_orders_menu_ignorepriceoverride", false);
                    // This comes from the global setting, not the credential, and is applied only
                    // against the eat-in price.
                    bool exclItemsWithoutPrice = AppSetts.OOApi_GetMenu_ItemsOnlyWithPrice;

                    // Each price level id comes from the credential setting, falling back to the
                    // id of the global setting. NHibernate futures defer the query until the first
                    // Value access.
                    IFutureValue<PriceLevels> fEatInPL = BaseEntity<PriceLevels>.GetFuture(dbScope, apiauth.appsetts.GetId("ooapi_orders_eatinplid", AppSetts.OOApi_Orders_EatInPl.GetId()), "@");
                    IFutureValue<PriceLevels> fTakeawayPL = BaseEntity<PriceLevels>.GetFuture(dbScope, apiauth.appsetts.GetId("ooapi_orders_takeawayplid", AppSetts.OOApi_Orders_TakeawayPl.GetId()), "@");
                    IFutureValue<PriceLevels> fDeliveryPL = BaseEntity<PriceLevels>.GetFuture(dbScope, apiauth.appsetts.GetId("ooapi_orders_deliveryplid", AppSetts.OOApi_Orders_DeliveryPl.GetId()), "@");
                    // If the future or its value is null, the global price level entity is used
                    // directly.
                    PriceLevels plEatIn = fEatInPL?.Value ?? AppSetts.OOApi_Orders_EatInPl;
                    PriceLevels plTakeaway = fTakeawayPL?.Value ?? AppSetts.OOApi_Orders_TakeawayPl;
                    PriceLevels plDelivery = fDeliveryPL?.Value ?? AppSetts.OOApi_Orders_DeliveryPl;

                    // The menu is re-read by id through GetOnlineMenuSplit. A menu that was not
                    // found stays null.
                    menu = menu != null ? Menus.GetOnlineMenuSplit(dbScope, menu.id) : null;
                    // The newest stock modification time, sent as Unix seconds, or 0 when there is
                    // none.
                    DateTime? stockModified = StockQty.GetStockMaxModified(dbScope);

                    GetMenu_ApiResponse r = new GetMenu_ApiResponse
                        {
                        Name = menu.GetNameInit(),
                        Id = menu.GetId(),
                        StockModifiedUnix = stockModified.UtcToUnixTime() ?? 0,
                        };

                    // Keyed by template id, so a template shared by many items is emitted once.
                    // Only templates referenced by included items end up in the reply.
                    Dictionary<Guid, ModifTemplates> modifTempDict = new Dictionary<Guid, ModifTemplates>();
                    Dictionary<Guid, Images> imageDict = new Dictionary<Guid, Images>();
                    // When the connection string is set, image URLs are built from a base URL for
                    // a container named after the company. Otherwise hotBlobUrl stays null and is
                    // passed as null to the URL helpers.
                    string hotBlobConnStr = AppSetts.AzureHotBlobConnString_EnabledOrDefault;
                    bool hotBlobEnabled = hotBlobConnStr.IsNotNOE();
                    string hotContainerName = null;
                    string hotBlobUrl = null;
                    if (hotBlobEnabled)
                        {
                        hotContainerName = AzureHelper.BlobShare_PrepareContainerName(Env.E.CompanyName);
                        hotBlobUrl = AzureHelper.BlobShare_ParseUrl(hotBlobConnStr, hotContainerName);
                        }

                    // For a null or inactive menu, no categories are filled in and
                    // MenuModifiedUnix keeps its initial value.
                    if (menu?.isactive == true)
                        {
                        r.MenuCategories = new List<MenuCategory_Api>();
                        foreach (var menucat in menu.menucats.Where(c => c.isactive).OrderBy(c => c.displayweight))
                            {
                            // MenuModifiedUnix ends as the maximum over category, item and article
                            // modification times. For example, category 1700000000, item
                            // 1700000500 and article 1700001000 give 1700001000.
                            r.MenuModifiedUnix = Math.Max(r.MenuModifiedUnix, menucat.modified.UtcToUnixTime());

                            Images image = menucat.image.GetEntityInit();
                            MenuCategory_Api menuCategory = new MenuCategory_Api
                                {
                                Id = menucat.id,
                                Idx = menucat.idx,
                                Name = menucat.name,
                                Pages = menucat.pages,
                                Rows = menucat.rows,
                                Columns = menucat.columns,
                                BackColor = menucat.backcolor,
                                IsVisible = menucat.isvisible,
                                ImageId = image?.id,
                                ImageUrl = image?.GetBlobFileUrl_Full(hotBlobUrl),
                                ImageUrlSmall = image?.GetBlobFileUrl_Small(hotBlobUrl),

                                Items = new List<MenuItem_Api>()
                                };
                            r.MenuCategories.Add(menuCategory);

                            // Items are sorted by page, then row (posy), then column (posx), which
                            // is reading order across the button grid.
                            foreach (var menuitem in menucat.menuitems.Where(i => i.isactive && i.fnnrIsItemOrModifier).OrderBy(i => i.page).ThenBy(i => i.posy).ThenBy(i => i.posx))
                                {
                                Articles article = menuitem.article;
                                // The timestamp is taken before the disabled, price and PLU
                                // checks, so items later skipped still move MenuModifiedUnix.
                                r.MenuModifiedUnix = MathHelper.MaxFromList(r.MenuModifiedUnix, menuitem.modified.UtcToUnixTime(), (ulong)(article?.modified.UtcToUnixTime() ?? 0));
                                // An item with no article passes this test, because null != true.
                                if (article?.IsDisabledOrDeleted != true)
                                    {
                                    decimal? priceEatIn = menuitem.GetPrice(plEatIn, ignorePriceOverride)?.brutto;
                                    decimal? priceTakeaway = menuitem.GetPrice(plTakeaway, ignorePriceOverride)?.brutto;
                                    decimal? priceDelivery = menuitem.GetPrice(plDelivery, ignorePriceOverride)?.brutto;

                                    // An item is skipped only when it has no eat-in price and
                                    // exclusion is on. Missing takeaway or delivery prices never
                                    // exclude it.
                                    if (!(!priceEatIn.HasValue && exclItemsWithoutPrice))
                                        {
                                        if (ignoreNonPlu && article?.plu == null)
                                            continue;
                                        Images ii = menuitem.ImageEntity.GetEntityInit();
                                        // Only plain items get a modifier template; modifier
                                        // entries get none. An inactive template is recorded
                                        // nowhere and leaves the item without a template id.
                                        ModifTemplates modifTemp = menuitem.fnnrIsItem ? menuitem.ModifTempExe.GetEntityInit<ModifTemplates>() : null;
                                        if (modifTemp != null)
                                            {
                                            if (modifTemp.isactive)
                                                modifTempDict[modifTemp.id] = modifTemp;
                                            else
                                                modifTemp = null;
                                            }

                                        // Type carries the raw fnnr value. IsModifier tells
                                        // clients which entries are modifiers.
                                        var mitem = new MenuItem_Api
                                            {
                                            Id = menuitem.id,
                                            Idx = menuitem.idx,
                                            Type = menuitem.fnnr,
                                            IsModifier = menuitem.fnnrIsModifier,
                                            Name = menuitem.ReceiptName,
                                            Plu = article?.plu,
                                            OnlineCode = article?.orgincode,
                                            PriceEatIn = priceEatIn,
                                            PriceTakeaway = priceTakeaway,
                                            PriceDelivery = priceDelivery,
                                            Qty = menuitem.Quantity,
                                            StockQty = article?.QtySum,
                                            ModifierTemplateId = modifTemp?.id,
                                            ModifierTemplateIdx = modifTemp?.idx,
                                            ImageId = ii?.id,
                                            ImageUrl = ii?.GetBlobFileUrl_Full(hotBlobUrl),
                                            ImageUrlSmall = ii?.GetBlobFileUrl_Small(hotBlobUrl),
                                            PosX = menuitem.posx,
                                            PosY = menuitem.posy,
                                            Page = menuitem.page,
                                            BackColor = menuitem.backcolor,
                                            BorderColor = menuitem.bordercolor,
                                            FontColor = menuitem.fontcolor,
                                            };
                                        menuCategory.Items.Add(mitem);
                                        }
                                    }
                                }
                            }
                        }

                    // This list is always created, even when the menu was inactive, and is later
                    // nulled if unchanged. Templates are sent in displayweight order.
                    r.ModifierTemplates = new List<ModifTemplate_Api>();
                    foreach (ModifTemplates modifTemp in modifTempDict.Values.Where(t => t.isactive).OrderBy(t => t.displayweight))
                        {

                        // ModifierModifiedUnix is the maximum over template, category, item,
                        // article and action modification times.
                        r.ModifierModifiedUnix = Math.Max(r.ModifierModifiedUnix, modifTemp.modified.UtcToUnixTime());
                        var mitempr = new ModifTemplate_Api
                            {
                            Id = modifTemp.id,
                            Idx = modifTemp.idx,
                            Name = modifTemp.name,
                            Steps = new List<ModifCategory_Api>(),
                            };
                        r.ModifierTemplates.Add(mitempr);

                        // Each active modifier category becomes a step carrying its own min and
                        // max selection counts.
                        foreach (var mcat in modifTemp.modifcats.Where(c => c.isactive).OrderBy(c => c.displayweight))
                            {

                            r.ModifierModifiedUnix = Math.Max(r.ModifierModifiedUnix, mcat.modified.UtcToUnixTime());
                            Images image = mcat.image.GetEntityInit();
                            var mcatr = new ModifCategory_Api
                                {
                                Id = mcat.id,
                                Idx = mcat.idx,
                                Name = mcat.name,
                                Rows = mcat.rows,
                                Columns = mcat.columns,
                                MaxSelected = mcat.maxselected,
                                MinSelected = mcat.minselected,
                                ImageId = image?.id,
                                ImageUrl = image?.GetBlobFileUrl_Full(hotBlobUrl),
                                ImageUrlSmall = image?.GetBlobFileUrl_Small(hotBlobUrl),

                                Items = new List<ModifItem_Api>()
                                };
                            mitempr.Steps.Add(mcatr);

                            // Modifier items are sorted by row, then column; there is no page
                            // ordering here.
                            foreach (var mitem in mcat.modifitems.Where(i => i.isactive).OrderBy(i => i.posy).ThenBy(i => i.posx))
                                {

                                Articles article = mitem.article;
                                // Unlike menu items, the PLU check comes before the timestamp
                                // update, so a skipped modifier item never affects
                                // ModifierModifiedUnix.
                                if (ignoreNonPlu && article?.plu == null)
                                    continue;
                                r.ModifierModifiedUnix = MathHelper.MaxFromList(r.ModifierModifiedUnix, mitem.modified.UtcToUnixTime(), (ulong)(article?.modified.UtcToUnixTime() ?? 0));
                                // A disabled or deleted article hides the modifier item, but its
                                // timestamp was already counted.
                                if (article?.IsDisabledOrDeleted != true)
                                    {
                                    Images ii = mitem.ImageEntity.GetEntityInit();
                                    var mitemr = new ModifItem_Api
                                        {
                                        Id = mitem.id,
                                        Idx = mitem.idx,
                                        Name = mitem.DisplayName,
                                        PosX = mitem.posx,
                                        PosY = mitem.posy,
                                        ImageId = ii?.id,
                                        ImageUrl = ii?.GetBlobFileUrl_Full(hotBlobUrl),
                                        ImageUrlSmall = ii?.GetBlobFileUrl_Small(hotBlobUrl),

                                        ItemActs = new List<ModifItemAct_Api>(),
                                        };
                                    mcatr.Items.Add(mitemr);

                                    // Only active actions with IsBaseNullModifAction true are
                                    // sent, ordered by the displayweight of
                                    // ModifActionOrBaseAction.
                                    foreach (var mitemact in mitem.modifitemacts.Where(a => a.isactive && a.IsBaseNullModifAction == true).OrderBy(a => a.ModifActionOrBaseAction.displayweight))
                                        {

                                        r.ModifierModifiedUnix = Math.Max(r.ModifierModifiedUnix, mitemact.modified.UtcToUnixTime());
                                        // Each action's extra cost is priced separately at the
                                        // eat-in, takeaway and delivery levels.
                                        decimal? priceEatIn = mitemact.AddCostTotalBrutto(plEatIn);
                                        decimal? priceTakeaway = mitemact.AddCostTotalBrutto(plTakeaway);
                                        decimal? priceDelivery = mitemact.AddCostTotalBrutto(plDelivery);

                                        mitemr.ItemActs.Add(
                                            new ModifItemAct_Api
                                                {
                                                Id = mitemact.id,
                                                Idx = mitemact.idx,
                                                Name = mitemact.ReceiptName,
                                                Plu = article?.plu,
                                                OnlineCode = article?.orgincode,
                                                IsSelected = mitemact.isselected,
                                                PriceEatIn = priceEatIn,
                                                PriceTakeaway = priceTakeaway,
                                                PriceDelivery = priceDelivery,
                                                Qty = mitemact.Quantity,
                                                StockQty = article?.QtySum,
                                                });
                                        }
                                    }
                                }
                            }
                        }

                    if (r != null)
                        {
                        // An empty prevMenuId counts as the same menu. After a switch to another
                        // menu, sections are sent even if the timestamps happen to match.
                        bool isSameMenu = prevMenuId == Guid.Empty || prevMenuId == r.Id;
                        // Example: a client sending prevMenuId equal to r.Id and
                        // prevMenuModifiedUnix 1700001000, when the computed value is also
                        // 1700001000, gets null categories and keeps its cached copy.
                        // exclMenuCategories drops them regardless, after they were built.
                        if (exclMenuCategories || (isSameMenu && prevMenuModifiedUnix == r.MenuModifiedUnix))
                            r.MenuCategories = null;
                        // Templates are dropped on the same rule, using ModifierModifiedUnix and
                        // exclModifierTemplates.
                        if (exclModifierTemplates || (isSameMenu && prevModifierModifiedUnix == r.ModifierModifiedUnix))
                            r.ModifierTemplates = null;
                        }

                    // Dropped sections log as empty counts.
                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: Name={r?.Name}, MenuCategories={r?.MenuCategories?.Count}, ModifierTemplates={r?.ModifierTemplates?.Count}");
                    return WriteJsonResponse(r);
                    },
                callerType: typeof(ApiPosServer),
                useNoCascadeFactory: false,
                isolationLevel: IsolationLevel.ReadUncommitted,
                exceptionBody: ex =>
                    {
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse<GetMenu_ApiResponse>(null);
                    }
                );
            }

        /// <summary>
        /// Returns the response object directly. Errors collect in rrApi, response is set only on
        /// success or through SetResponse_Failed, and the final return builds an error reply when
        /// neither happened.
        /// </summary>
        public async Task<PostOrder_ApiResponse> PostOrder(PostOrderRequest_Api orderApi)
            { await Task.CompletedTask;
            RR rrApi = new RR();

            // Both identifiers start as the device's API order id and are used only for logging.
            // On success they are replaced by the stored order id and orderApi.deviceorderid.
            string deviceApiOrderId = orderApi.DeviceApiOrderId, deviceApiOrderIdOrder = orderApi.DeviceApiOrderId;

            PostOrder_ApiResponse response = null;

            // A request is rejected only when the skip header is absent, Content-Type is present,
            // and it is neither application/json nor text/plain. Values are compared as whole
            // strings, so a Content-Type with parameters such as a charset does not match either.
            if (string.IsNullOrWhiteSpace(WebOperationContext.Current.IncomingRequest.Headers["skip_onlineorderapi_conttypchk"]) &&
                !string.IsNullOrWhiteSpace(WebOperationContext.Current.IncomingRequest.Headers["Content-Type"]) &&
                WebOperationContext.Current.IncomingRequest.Headers["Content-Type"] != "application/json" &&
                WebOperationContext.Current.IncomingRequest.Headers["Content-Type"].StrVal() != "text/plain")
                {
                RRHelper.SetError(rrApi, "API bad request. Incorrect Content-Type header (must be 'application/json').");
                }
            else
                {
                // Auth runs only after the header check, so a request rejected for its content
                // type writes no In log line.
                RR rrApiAuth = CheckLevel(OperationContext.Current, ApiGroups.OnlineOrder, ApiEndpoints.PostOrder);
                OnApiLog($"In: orderApi.DeviceApiOrderId={orderApi.DeviceApiOrderId} orderApi.PosOrderId={orderApi.PosOrderId}, {RRHelper.GetText(rrApiAuth)}");

                if (RRHelper.IsNotOk(rrApiAuth))
                    {
                    // The error says whether an access_token header was present, never its value.
                    RRHelper.SetError(rrApi, "Unauthorized, access_token = " +
                        (string.IsNullOrWhiteSpace(WebOperationContext.Current.IncomingRequest.Headers["access_token"]) ? "(empty)" : "(OK)") +
                        ": " + RRHelper.GetText(rrApiAuth));
                    }
                else
                    {
                    if (!AppSetts.OOApi_Enabled)
                        {
                        OnApiLogEx($"In: orderApi.DeviceApiOrderId={orderApi.DeviceApiOrderId} orderApi.PosOrderId={orderApi.PosOrderId}, {RRHelper.GetText(rrApiAuth)}: Online Order API disabled");
                        RRHelper.SetError(rrApi, "Online Order API disabled");
                        }
                    else
                        {
                        ApiAuths apiauth = RRHelper.GetTag(rrApiAuth) as ApiAuths;

                        // An order needs at least one item.
                        if (orderApi == null || orderApi.Items == null || orderApi.Items.Count == 0)
                            {
                            RRHelper.SetError(rrApi, "Cannot create order. Incorrect data: " + "At least one item needed.");
                            }
                        else
                            {
                            try
                                {
                                // Marks the order as coming from the API terminal. The user is the
                                // configured online-order user's name, or null when none is set.
                                orderApi.rr_terminal = "(API)";
                                orderApi.rr_user = AppSetts.OOApi_Orders_User?.name;
                                // With IgnoreQty on, every item's quantity is forced to 1 before
                                // the order is stored.
                                if (AppSetts.OOApi_Orders_IgnoreQty)
                                    orderApi.Items.ForEach(i => i.Quantity = 1);
                                // The order is parsed and stored as a receipt by the online-order
                                // path (its items, modifiers and the caller's origin).
                                PostOrder_ApiResponse posted = await OnlineOrder_PostOrder(orderApi);
                                // A null result or IsError becomes an error RR, using the result's
                                // message or a default text.
                                RR rrParse = posted == null || posted.IsError ? new RR(posted?.Message ?? "Cannot create order.", true) : new RR();
                                if (RRHelper.IsOk(rrParse))
                                    {
                                    // If no order came back, the original device id is kept for
                                    // logging.
                                    deviceApiOrderId = posted.Order?.Id.ToString() ?? deviceApiOrderId;
                                    deviceApiOrderIdOrder = orderApi.deviceorderid;

                                    List<string> errorList = new List<string>();
                                    // These test the global price levels, not the per-credential
                                    // ones GetMenu uses. The else-if chain reports only the first
                                    // missing level: with eat-in and delivery both unset, only the
                                    // eat-in error is added.
                                    if (AppSetts.OOApi_Orders_EatInPl == null)
                                        errorList.Add("No eat-in price level set.");
                                    else if (AppSetts.OOApi_Orders_TakeawayPl == null)
                                        errorList.Add("No takeaway price level set.");
                                    else if (AppSetts.OOApi_Orders_DeliveryPl == null)
                                        errorList.Add("No delivery price level set.");

                                    // These checks run after the order is stored, so an order can
                                    // already be stored when they add errors.
                                    if (errorList.Count > 0)
                                        RRHelper.SetError(rrParse, string.Join(" ", errorList));

                                    if (RRHelper.IsOk(rrParse))
                                        {
                                        OnApiLog($"Out: OK, {rrParse.GetText()}, order.deviceapiorderid={deviceApiOrderId}");
                                        // The reply is the object OnlineOrder_PostOrder returned,
                                        // marked successful. OrderId is Guid.Empty when no order
                                        // is attached.
                                        response = posted;
                                        response.Success = true;
                                        response.OrderId = posted.Order?.Id ?? Guid.Empty;
                                        response.OrderTranNo = posted.Order?.ReceiptNumber;
                                        }
                                    else
                                        SetResponse_Failed(rrParse);
                                    }
                                else
                                    SetResponse_Failed(rrParse);
                                }
                            catch (Exception ex)
                                {
                                // After an exception, rrApi holds the error and response stays
                                // null, so the final return builds the error reply.
                                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                                RRHelper.SetError(rrApi, ex);
                                }
                            }
                        }
                    }
                }

            // Captures rrApi, response and both ids from the enclosing method. It copies the given
            // RR's text into rrApi and builds a failure reply only if no response exists yet.
            void SetResponse_Failed(RR rr = null)
                {
                if (rr != null)
                    RRHelper.SetError(rrApi, rr.Text);
                string rrApiMsgTxt = RRHelper.GetXApiText(rrApi);

                OnApiLog($"Out: Failed, rrApi={rrApiMsgTxt}, order.deviceorderid={deviceApiOrderId} order.deviceapiorderid={deviceApiOrderIdOrder} response = {response != null}");
                if (response == null)
                    {
                    response = new PostOrder_ApiResponse()
                        {
                        Success = false,
                        ErrorDescription = rrApiMsgTxt
                        };
                    }
                }

            // Covers every path that set an error in rrApi without building a response: bad
            // header, failed auth, disabled API, no items, or an exception. A fixed text is used
            // if rrApi yields none.
            return response ?? new PostOrder_ApiResponse()
                {
                Success = false,
                ErrorDescription = RRHelper.GetXApiText(rrApi) ?? "POST order error(s). Please see order log or contact Contoso Support.",
                };
            }
        #endregion
        }
    }
