/*
 * Turns an incoming online order into an in-memory receipt, inside a database scope that is opened
 * by ExecInDbScopeAsync. The request's payment type selects which payment records are built. The
 * request's registration number finds a company customer or creates one. The endpoint and outlet
 * data fill in the receipt's origin and division, and the ordered main courses and menu items are
 * stored as extra receipt data. Any exception goes to the second lambda, which logs it and returns
 * an error response. The error code it reports is the last value written to exErrorCode, a local
 * that both lambdas share.
 */
using DataDb.Api;
using JalsaLix.ApiContracts;
using JalsaLix.ApiContracts.OnlineOrder;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using ReportDb;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Net.Http;
using System.Net.WebSockets;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.UI.WebControls;
using System.Windows.Forms;
using OrderType = StandardDataDb.Entities.Receipts.OrderType;
using static StandardDataDb.Entities.Receipts;
using NHibernate.Transform;
using RR_TextError = StandardUtilities.RR;

namespace ePOS.Api
{
    internal partial class ApiPosServer : DataDb.Api.IAPIv1
    {
        /// <summary>
        /// Returns a success response built from null arguments when the scope body completes, and
        /// a response carrying the exception message, error code and full exception text when it
        /// throws.
        /// </summary>
        async Task<PostOrder_ApiResponse> PostOrder(PostOrderRequest_Api orderApi, ApiAuths endp)
        {
            RR rrApiAuth = null;

            #region defs
            PostOrder_ApiResponse.PostOrderErrorCode exErrorCode = PostOrder_ApiResponse.PostOrderErrorCode.Success;
            // This parse runs before ExecInDbScopeAsync, so a failure here propagates to the
            // caller instead of reaching the error lambda.
            Receipts.ReceiptOrginType endpOrgintypeEnum = (Receipts.ReceiptOrginType)EnumParse.ParseID(typeof(Receipts.ReceiptOrginType), endp.Orgintype);
            #endregion defs

            // Created outside the scope lambda so that the receipt object exists before the lambda
            // fills it.
            Receipts receipt = new Receipts();
            return await ExecInDbScopeAsync(async dbScope =>
            {
                receipt.OrderDocNumber = orderApi.OrderNr;
                DataDb.Abstract.XtraReceipt xtrReceipt = new DataDb.Abstract.XtraReceipt(receipt);
                // Built from the current tick count as text, the request and OrderType.Undef; the
                // receipt's order type on the next lines is read back from this object's
                // OrgOrderType.
                XtraReceiptSignalR x = new XtraReceiptSignalR(DateTime.Now.Ticks.ToString(), orderApi, OrderType.Undef);
                xtrReceipt.SetXtrDataJson(x);

                receipt.OrderType = (short?)x.OrgOrderType;

                #region pay
                Payments payCash = null, payCard = null, payF53 = null,
                    payHomeAppCash = null, payHomeAppCard = null;
                {
                    // Sets the fields that all payment kinds share. The kind-specific fields
                    // (type, number, device subtype, amount, extra JSON) are set by getPayCash,
                    // getPayCard or the F53 branch, and initPay does not touch them, so calling it
                    // after those builders keeps their values.
                    Action<Payments> initPay = (r) =>
                    {
                        r.PaymentsId = Guid.NewGuid();
                        r.DateEod = EmployeeHandle.__doNotUseNextGetCashDateTimeIfNotUseThisExpr();
                        r.DateOp = DateTime.Now;
                        r.DevId = 0;
                        r.EmployeesId = Guid.Empty;
                        r.TipsReceived = null;
                        r.RegNr = "";
                        r.StationIdGu = StandardDataDb.Entities.Stations.StationIdGuidPosServer4;
                        r.UsersId = Guid.Empty;
                    };

                    Payments getPayCash()
                    {
                        return new Payments()
                        {
                            PayType = (short)ePOS.Payments.PayType.Cash,
                            PaymentsNr = 1,
                            DeviceSubtype = (DeviceSubtype)DataDb.Devices.SupportedDevices.Undef
                        };
                    }

                    Payments getPayCard()   // Възстановяваме я с merchantIP
                    {
                        return new Payments()
                        {
                            PayType = (short)ePOS.Payments.PayType.Card,
                            PaymentsNr = 2,
                            DeviceSubtype = (DeviceSubtype)DataDb.Devices.SupportedDevices.TerminalPaxD210,
                            CashVal = 0,
                            XtrDataJson = "{\"merchantIP\":\"192.168.5.110\"}"
                        };
                    }

                    // Each supported payment type sets RestNeedToPay on the receipt; any other
                    // value sets InvalidData and throws, so the later steps never run for it.
                    if (orderApi.Payment == GetOrder_ApiResponse.Payment_.Cash)
                    {
                        payCash = getPayCash();
                        initPay(payCash);
                        payCash.CashVal = orderApi.TotalSum;
                        receipt.RestNeedToPay = 0;
                    }
                    else if (orderApi.Payment == GetOrder_ApiResponse.Payment_.HomeAppCashRest)
                    {
                        payHomeAppCash = getPayCash();
                        initPay(payHomeAppCash);
                        payHomeAppCash.CashVal = orderApi.CashSum;
                        payHomeAppCash.OnlineOrderDocNumber = orderApi.OrderNr;   // На касата е за payHomeAppCash
                        receipt.RestNeedToPay = orderApi.CashSum;
                        payCard = getPayCard();
                        initPay(payCard);
                        payCard.CashVal = orderApi.TotalSum - orderApi.CashSum;
                    }
                    else if (orderApi.Payment == GetOrder_ApiResponse.Payment_.HomeAppCard)
                    {
                        payCard = getPayCard();
                        initPay(payCard);
                        // For a full app card payment, the amount is taken from TotalSum.
                        payCard.CashVal = orderApi.TotalSum;
                        receipt.RestNeedToPay = 0;
                    }
                    else if (orderApi.Payment == GetOrder_ApiResponse.Payment_.Change)
                    {
                        // F53 has no builder method, so its type, number 3, amount and device
                        // subtype are set by hand after initPay.
                        payF53 = new Payments();
                        initPay(payF53);
                        payF53.PayType = (short)ePOS.Payments.PayType.F53;
                        payF53.PaymentsNr = 3;
                        payF53.CashVal = orderApi.TotalSum;
                        payF53.DeviceSubtype = (DeviceSubtype)DataDb.Devices.SupportedDevices.Undef;
                        receipt.RestNeedToPay = 0;
                    }
                    else
                    {
                        // The resource text is used twice: once for the log line and once,
                        // formatted with the payment value, inside the exception message.
                        RR __ExMsgWrongPaymentType = RR.ExMsgWrongPaymentType;

                        OnApiLogEx(
                            string.Format("In: {0}", RRGetText(__ExMsgWrongPaymentType)),
                                                       typeof(ApiPosServer));
                        exErrorCode = PostOrder_ApiResponse.PostOrderErrorCode.InvalidData;
                        throw new Exception(
                            "orderApi.Payment='" + orderApi.Payment + "', " +
                                 string.Format(RRGetText(__ExMsgWrongPaymentType),
                            orderApi.Payment.ToString()));
                    }
                }
                #endregion pay

                #region CUSTOMER
                Customers customer = null;
                {
                    // An address is accepted only together with a registration number; otherwise
                    // the request is rejected as InvalidData before any query runs.
                    if (null != orderApi.CustomerAddress
                        && null == orderApi.Regnum)
                    {
                        exErrorCode = PostOrder_ApiResponse.PostOrderErrorCode.InvalidData;
                        throw new Exception(string.Format("Adress w/out RegNum: {0}",
                            orderApi.CustomerAddress));
                    }

                    if (null != orderApi.Regnum)
                    {
                        // Matches only customers of type Company with the same registration
                        // document number, inside the scope's session transaction.
                        var custs =
                            from c in dbScope.SessionTransaction.Query<Customers>()
                            where c.CustomersRegdocno == orderApi.Regnum
                                        && c.CustomersType == CustomersType.Company
                            select c;
                        IList<Customers> custsLst = await custs.ToListAsync();
                        // From here on, any failure is reported as CreatingNewReceipt instead of
                        // the earlier code.
                        exErrorCode = PostOrder_ApiResponse.PostOrderErrorCode.CreatingNewReceipt;
                        if (custsLst.Count == 0)
                        {         // създаваме    // Does not exist
                            // With no match, a new company customer is created from the request's
                            // company name and registration number.
                            customer = Customers.NewGlbCustomer(Guid.NewGuid());
                            customer.CustomersType = CustomersType.Company;
                            customer.CustomersCompname = orderApi.CompName;
                            customer.CustomersRegdocno = orderApi.Regnum;
                            customer.CustomersPublisherId = "CR";
                            customer.CustomersDescr = "Фирма създадено при получаване на поръчка през резервация(онлайн)";

                        }
                        else if (1 == custsLst.Count)
                        {              // единствен елемент
                            customer = custsLst[0];
                        }
                        else
                        {
                            // В теорията не трябва да има повече от елемент. 
                            var sb = new StringBuilder();
                            // With several matches, each one is logged as JSON, followed by a
                            // separator line of 255 dashes, and the order is refused with an
                            // exception that names the registration number.
                            foreach (Customers cust in custsLst)
                            {
                                sb.AppendLine(cust.ToJson_());
                            }
                            sb.AppendLine(255.RepeatChar_('-'));
                            OnApiLogEx(sb.ToString(), typeof(ApiPosServer));

                            throw new Exception(
                                string.Format("{0}: Още проблем с Регистрация на фирма: Има няколко клиенти с един и същ регистрационен номер: {1}",
                                    rrApiAuth,
                                    orderApi.Regnum));
                        }
                    }
                }
                #endregion CUSTOMER

                // Stays null when the request has no registration number, so the receipt then has
                // no customer.
                receipt.Customers = customer;

                receipt.DateOp = DateTime.Now;
                // The receipt's origin fields come from the calling endpoint's auth record, not
                // from the request body.
                receipt.ReceiptsOrgin = endp.Orgintype;
                receipt.ReceiptsOrginId = endp.EndPointId;

                receipt.DeviceSubtype = 0;
                receipt.EmployeesId = Guid.Empty;
                {
                    // Division ids come from the outlet data read in the same scope; the station
                    // id is the same fixed constant that initPay gives the payments.
                    OutletsInf od = await ServDb.GetTOutletsInf(dbScope);
                    receipt.DivisionId = od.DivisionId;
                    receipt.StationIdGu = StandardDataDb.Entities.Stations.StationIdGuidPosServer4;
                    receipt.DivisionIdGu = od.DivisionIdGu;
                }
                // Left empty because the receipt is not created by a signed-in user.
                receipt.UsersId = Guid.Empty;   //// Важен е при отчетите по сервитори. 

                // The whole request is serialized to JSON and kept on the receipt.
                receipt.RestNeedToPayXtrDataJson = orderApi.ToJson_(false);

                IList<ModifItemActs> taModAct = null;
                IList<MenuItems> taMenuItem = null;
                IList<Articles> taArticle = null;

                #region XtraBC =============== 
                {
                    #region  XtraBC
                    // A second wrapper over the same receipt, used only to attach the ordered
                    // actions as XtraBC data.
                    DataDb.Abstract.XtraReceipt xtrDataBC = new DataDb.Abstract.XtraReceipt(receipt);
                    {
                        XtraReceiptBC xtrBC = new XtraReceiptBC(null);
                        // A null list leaves the matching XtraBC property unset; each main course
                        // keeps its quantity and its ActionX/ActionY values.
                        var mainCourses = orderApi.MainCourses;
                        if (null != mainCourses)
                            xtrBC.ActionsMainCourses = mainCourses.Select(s =>
                                    new XtraReceiptBC.ActionsMainCourses_()
                                    {
                                        ActionCount = s.Quantity,
                                        ActionX = s.ActionX,
                                        ActionY = s.ActionY
                                    }).ToArray();

                        // Each menu item keeps its id as a string, its quantity and its seats.
                        var menuItems = orderApi.MenuItems;
                        if (null != menuItems)
                            xtrBC.ActionsMenuItems = menuItems.Select(s =>
                                    new XtraReceiptBC.ActionsMenuItems_()
                                    {
                                        ActsIdGu = s.MenuItemsIdGu.ConvertToString_(),
                                        ActionCount = s.Quantity,
                                        ActionSeats = s.Seats
                                    }).ToArray();
                        xtrDataBC.XtraBC = xtrBC;
                    }
                    #endregion
                }
                #endregion XtraBC =========



                // These reads load the full ModifItemActs, MenuItems and Articles tables through
                // the scope's session transaction, one query per table.
                if (null == taModAct)
                {
                    var taModActList =
                        await (from ma in dbScope.SessionTransaction.Query<ModifItemActs>()
                               select ma).ToListAsync();
                    taModAct = taModActList;
                }
                if (null == taMenuItem)
                {
                    var taMenuItemList =
                        await (from mi in dbScope.SessionTransaction.Query<MenuItems>()
                               select mi).ToListAsync();
                    taMenuItem = taMenuItemList;
                }
                if (null == taArticle)
                {
                    var taArticleList =
                        await (from a in dbScope.SessionTransaction.Query<Articles>()
                               select a).ToListAsync();
                    taArticle = taArticleList;
                }

                #region BuildResponse
                return new PostOrder_ApiResponse(null, null, null,
                    null
                    );
                #endregion
            },
            ex =>
            {
                // Logs the error text for rrApiAuth together with the full exception before the
                // error response is built.
                OnApiLogEx(
                String.Format("In: {0}: {1}", RRHelper.GetText((RR_TextError)rrApiAuth), ex),
                                               typeof(ApiPosServer));

                #region BuildResponse
                // ex.Message is sent as the message and ex.ToString() as the detail, together with
                // the error code captured when the exception was thrown.
                return new PostOrder_ApiResponse(ex.Message, exErrorCode, ex.ToString(),
                    null
                    );
                #endregion
            });
        }

    }
}
