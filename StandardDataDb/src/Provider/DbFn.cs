/*
 * Decides whether a function or button number may run, given the control mode, the signed-in user
 * and, for opening a tab or a table, a Guid passed in arg1. The answer comes from shared static
 * state: the user's flags and clock status; DbVars' current receipt, cash register and pending tab
 * and desk dictionaries; and AppSetts' cached settings and security levels. Most cases require a
 * user, and many add either a check on the current receipt or a security-profile level. Any
 * exception thrown while checking is passed to Ex and yields false.
 */
using Azure.Messaging.ServiceBus;
using JalsaLix.ApiContracts;
using NHibernate.Criterion;
using NHibernate.Linq;
using StandardDataDb.Entities;
using static StandardDataDb.Entities.FlexPanels;
using static StandardDataDb.Entities.Payments;
using StandardPure;
using StandardUtilities;
using System;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Serialization;

namespace StandardDataDb.Provider
{
  public class DbFn
  {
    /// <summary>
    /// Returns true when fnNr may run. cm matters only for the main menu, the functions menu and
    /// the default case, and arg1 only for Tab_OpenBy_ID and Table_OpenBy_ID.
    /// </summary>
    public static bool IsFunctionAllowed(CtrlModes? cm, Users u, FnNumbers fnNr, string arg1, string arg2, string arg3)
    {
      try
      {
        bool ret = false;
        switch (fnNr)
        {
          // Closing a tab and reordering are allowed even with no user signed in.
          case FnNumbers.BTN_COMMON_CLSTAB:
          case FnNumbers.BTN_COMMON_REORD:
            ret = true;
            break;
          case FnNumbers.BTN_COMMON_MAINMENU:
          case FnNumbers.BTN_COMMON_FUNCTIONS:
            // In KDS or ODS control mode these menus are allowed with no user; in any other mode a
            // user is needed.
            ret = u != null || cm == CtrlModes.KDS || cm == CtrlModes.ODS;
            break;
          case FnNumbers.Logout:
            ret = u != null;
            break;
          // Login and exit are offered only while nobody is signed in, the mirror of Logout.
          case FnNumbers.Login:
          case FnNumbers.Exit_Application:
            ret = u == null;
            break;
          case FnNumbers.BTN_HFWRLDBO_IMPORT:
          case FnNumbers.BTN_HFDBSYNC_SYNC:
            ret = u != null;
            break;
          // A user with isallowalltabs may open any tab. Otherwise arg1 must parse as a Guid
          // naming a tab in PendingDictTabReceipts; if it does not parse, is not found, or the
          // dictionary is null, ret stays false.
          case FnNumbers.Tab_OpenBy_ID:
            if (u != null)
            {
              if (u.isallowalltabs) ret = true;
              else
              {
                if (Guid.TryParse(arg1, out Guid pnlOrderTabId))
                {
                  var pnlOrderTab = DbVars.PendingDictTabReceipts?.TryGetValueOrDefault(pnlOrderTabId);
                  // The tab's owner may open it, and so may any user when the cached
                  // allow_anyuser_access_ord_from_this setting is true for the user job of the
                  // tab's clock-in.
                  ret = pnlOrderTab != null && (pnlOrderTab.UserId == u.id || AppSetts.GetCachedBool("allow_anyuser_access_ord_from_this", false, null, userjobs: pnlOrderTab.ClockinUserJob));
                }
              }
            }
            else ret = false;
            break;
          case FnNumbers.Table_OpenBy_ID:
            if (u != null)
            {
              // isallowalldesks bypasses every desk check, while isalldesks further down matters
              // only when the desk has no pending receipt.
              if (u.isallowalldesks) ret = true;
              else
              {
                if (Guid.TryParse(arg1, out Guid pnlDeskId))
                {
                  var desk = DbVars.CurrentDictDesks?.TryGetValueOrDefault(pnlDeskId);
                  // A desk found in CurrentDictDesks is replaced by its ExecutiveDeskId, and all
                  // later checks use that desk. For example, a user assigned only desk A may open
                  // desk B when B's ExecutiveDeskId is A and A has no pending receipt.
                  if (desk != null) pnlDeskId = desk.ExecutiveDeskId;
                }

                var pnlReceipt = DbVars.PendingDictDeskReceipts?.TryGetValueOrDefault(pnlDeskId);
                // With no pending receipt on the desk, access follows the user's desk assignment.
                // With one, it follows the receipt's owner or the shared-access setting, exactly
                // as for tabs.
                if (pnlReceipt == null)
                {
                  ret = u.isalldesks || (u.desks != null && u.desks.Any(d => d.id == pnlDeskId));
                }
                else ret = pnlReceipt.UserId == u.id || AppSetts.GetCachedBool("allow_anyuser_access_ord_from_this", false, null, userjobs: pnlReceipt.ClockinUserJob);
              }
            }
            else ret = false;
            break;
          // Kitchen ticket and batch actions need only a signed-in user.
          case FnNumbers.BTN_COMMON_DELETEFASTCHOPSBATCH:
          case FnNumbers.BTN_COMMON_PRINTFASTCHOPSBATCH:
          case FnNumbers.BTN_COMMON_BUMPFASTCHOPSBATCH:
          case FnNumbers.BTN_COMMON_UNBUMPFASTCHOPSBATCH:
          case FnNumbers.KDS_Bump_Ticket:
          case FnNumbers.KDS_Recall_Last_Ticket:
          case FnNumbers.BTN_COMMON_CLEANFASTCHOPSLST:
            ret = u != null;
            break;
          case FnNumbers.Clock_Out:
            // Clock-out is offered only when IsClockedIn is true.
            ret = (u != null && u.IsClockedIn);
            break;
          case FnNumbers.Clock_Break_Start:
          case FnNumbers.BTN_CLOCKIN_STARTBREAKOPEN:
            // Starting a break requires being clocked in and not already on a break; ending one
            // needs only IsOnBreak.
            ret = (u != null && u.IsClockedIn && !u.IsOnBreak);
            break;
          case FnNumbers.Clock_Break_End:
            ret = (u != null && u.IsOnBreak);
            break;
          case FnNumbers.BTN_RECBO_TKPERSREAD:
            ret = (u != null);
            break;
          case FnNumbers.BTN_COMMON_OK:
          case FnNumbers.BTN_COMMON_CANCEL:
            ret = (u != null);
            break;
          case FnNumbers.BTN_TABMENU_CLTABORDERS:
            ret = u != null;
            break;
          // Order-editing functions need a user and a current DbVars.receipt that
          // DbVars.IsNotNullAndNotFinalized accepts.
          case FnNumbers.Finalize:
          case FnNumbers.BTN_MAINMENU_FULLOFINV:
          case FnNumbers.Item_Discount_Value:
          case FnNumbers.BTN_MAINMENU_SER_BRK:
          case FnNumbers.BTN_MAINMENU_SER_COM:
          case FnNumbers.BTN_MAINMENU_SER_COURS:
          case FnNumbers.BTN_MAINMENU_SER_TABLE:
          case FnNumbers.Order_Void:
          case FnNumbers.BTN_MAINMENU_SER_DINE:
          case FnNumbers.BTN_MAINMENU_SER_BACK:
          case FnNumbers.Order_GuestCheckPrint:
          case FnNumbers.BTN_MAINMENU_SERVICES:
          case FnNumbers.Receipt_Discount_Predefined:
          case FnNumbers.BTN_MAINMENU_LAYBY:
          case FnNumbers.BTN_MAINMENU_COMP:
          case FnNumbers.BTN_COMMON_PREVPAGE:
          case FnNumbers.BTN_COMMON_NEXTPAGE:
          case FnNumbers.BTN_MAINMENU_CLEAR:
          case FnNumbers.BTN_MAINMENU_CANCELPAYMENTS:
          case FnNumbers.BTN_RECBO_PART:
	          case FnNumbers.BTN_MAINMENU_COMMISC:
	          case FnNumbers.BTN_MAINMENU_RPCHEVENT:
	          case FnNumbers.BTN_MAINMENU_RPCHBUMPCONS:
	          case FnNumbers.BTN_MAINMENU_RPCHDISCONSPROMO:
	          case FnNumbers.BTN_MAINMENU_RPCHCALCPM:
	          case FnNumbers.BTN_MAINMENU_RPCHRVCMFOOD:
	          case FnNumbers.BTN_MAINMENU_RPCHRELOADPMCONS:
	          case FnNumbers.BTN_MAINMENU_RPCHRELOADPROMOS:
	          case FnNumbers.BTN_MAINMENU_RPCHDIST_QTY:
	          case FnNumbers.BTN_MAINMENU_RPCHDIST_ALLQTY:
	          case FnNumbers.BTN_MAINMENU_RPCHDIST_PRC:
          case FnNumbers.BTN_MAINMENU_RPCHDIST_WHO:
          case FnNumbers.BTN_MAINMENU_SERVEDITEMS:
          case FnNumbers.Split_Check:
          case FnNumbers.BTN_MAINMENU_204BTSPLITPAY:
          case FnNumbers.BTN_MAINMENU_SERVEDITEMSPLIT:
          case FnNumbers.BTN_MAINMENU_CHANGETYPE:
          case FnNumbers.BTN_MAINMENU_BUILDMENUS:
          case FnNumbers.BTN_MAINMENU_CTLNUM:
          case FnNumbers.BTN_MAINMENU_CRNR:
          case FnNumbers.BTN_MAINMENU_SERVEDITEMSFREE:
          case FnNumbers.Order_KitchenSend:
          case FnNumbers.Hold_Order:
          case FnNumbers.BTN_MAINMENU_SER_RUSH:
          case FnNumbers.BTN_MAINMENU_SER_SEAT:
          case FnNumbers.TakeAway_Set:
          case FnNumbers.BTN_MAINMENU_SER_DELIVERY:
          case FnNumbers.BTN_MAINMENU_SER_PICKUP:
          case FnNumbers.BTN_MAINMENU_RPCHDIST_SEAT:
          case FnNumbers.BTN_MAINMENU_RPCHDIST_EVEN:
          case FnNumbers.BTN_MAINMENU_RPCHRELOADPRICES:
          case FnNumbers.BTN_MAINMENU_SERVEDITEMSCOMP:
          case FnNumbers.BTN_MAINMENU_SERVEDITEMSVOID:
          case FnNumbers.BTN_MAINMENU_SERVEDITEMSALL:
          case FnNumbers.Guest_Qty:
          case FnNumbers.Kitchen_Note_Search:
          case FnNumbers.BTN_MAINMENU_MEMO:
          case FnNumbers.Item_Qty_Edit:
          case FnNumbers.Item_Edit_Price:
          case FnNumbers.Item_Increase:
          case FnNumbers.Flag_Split_SplitItem:
          case FnNumbers.BTN_MAINMENU_TAXEXEMPT:
          case FnNumbers.Surcharge_Amount:
          case FnNumbers.Customer_Lookup:
          case FnNumbers.LoyaltyBox_Set_Member:
          case FnNumbers.BTN_MAINMENU_COUPON:
          case FnNumbers.BTN_MAINMENU_RENAME:
          case FnNumbers.BTN_MAINMENU_ITEMINFO:
          case FnNumbers.Item_Edit_Modifiers:
            ret = u != null && DbVars.IsNotNullAndNotFinalized(DbVars.receipt);
            break;
          // Moves, transfers, adding orders and desk swaps may also start with no current receipt.
          // A receipt has to pass IsNotNullAndNotFinalized only when one is loaded.
          case FnNumbers.Tab_Move:
          case FnNumbers.BTN_MAINMENU_INDIV:
          case FnNumbers.Item_Transfer:
          case FnNumbers.BTN_MAINMENU_TRANSFERALL_ITEM:
          case FnNumbers.BTN_MAINMENU_AUTOPRINT:
          case FnNumbers.Order_Add:
          case FnNumbers.BTN_MAINMENU_SWAPDESK:
          case FnNumbers.Table_Move:
            ret = u != null && (DbVars.receipt == null || DbVars.IsNotNullAndNotFinalized(DbVars.receipt));
            break;
          // Payment functions also pass DbVars.StartupIsPaymentChange to the receipt check, so the
          // outcome depends on that flag as well.
          case FnNumbers.BTN_MAINMENU_CHANGE:
          case FnNumbers.Receipt_PaymentChange:
          case FnNumbers.BTN_MAINMENU_PAYDISC:
          case FnNumbers.BTN_MAINMENU_PAYCOUPONNUM:
	          case FnNumbers.BTN_MAINMENU_PAYLMORETENDER:
          case FnNumbers.BTN_MAINMENU_PAYGIFTCARD:
          case FnNumbers.BTN_MAINMENU_PAYWALLET:
	            ret = u != null && DbVars.IsNotNullAndNotFinalized(DbVars.receipt, DbVars.StartupIsPaymentChange);
            break;
          // Back-office screens need a user plus the level that HasLevelCurrents reports for the
          // matching AppSetts security-profile constant. Each group below differs only in which
          // constant it checks.
          case FnNumbers.GoTo_Admin_Items:
          case FnNumbers.GoTo_Admin_Modifiers:
          case FnNumbers.BTN_SETT_BO_ITEMS_LINK:
          case FnNumbers.GoTo_Admin_Images:
          case FnNumbers.BTN_SETT_BO_ITEMS_SORTORDER:
            ret = u != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_ITEMS);
            break;
          case FnNumbers.GoTo_Admin_Companies:
          case FnNumbers.GoTo_Admin_Customers:
            ret = u != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_CUSTOMERS);
            break;
          case FnNumbers.BTN_SETT_BO_IMAGES:
            ret = u != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_IMAGES);
            break;
          case FnNumbers.GoTo_Admin_Reports:
            ret = u != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_REPORTS_VIEW);
            break;
          case FnNumbers.GoTo_Admin_AuditTrail:
          case FnNumbers.BTN_SETT_BO_AUDT_CMB:
          case FnNumbers.BTN_SETT_BO_AUDT_HFL:
          case FnNumbers.GoTo_Admin_Clockins:
          case FnNumbers.BTN_SETT_BO_AUDT_MSK:
          case FnNumbers.BTN_SETT_BO_AUDT_WEB:
            ret = u != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_AUDITTRIAL);
            break;
          case FnNumbers.GoTo_Admin_Users:
          case FnNumbers.GoTo_Admin_SecProfiles:
            ret = u != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_USERS);
            break;
	          case FnNumbers.GoTo_Admin_POS:
	            ret = u != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_POSTERMINALS);
            break;
          case FnNumbers.GoTo_Admin_Payments:
          case FnNumbers.BTN_SETT_BO_PAYMENTS_GIFTCARD:
          case FnNumbers.BTN_SETT_BO_PAYMENTS_WALLET:
            ret = u != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_PAYMENTS);
            break;
          case FnNumbers.GoTo_Admin_Gratuities:
          case FnNumbers.BTN_SETT_BO_PAYMENTS_GRAT_EXPORT:
          case FnNumbers.BTN_SETT_BO_PAYMENTS_GRAT_IMPORT:
            ret = u != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_GRATUITY);
            break;
          // Terminal settings also need a cash register set in DbVars, on top of the
          // store-settings level.
          case FnNumbers.GoTo_Admin_TerminalSettings:
            ret = u != null && DbVars.cashregister != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_STORESETTINGS);
            break;
          case FnNumbers.BTN_SETT_BO_STORE_STOREINFO_HFLINK:
          case FnNumbers.BTN_SETT_BO_STORE_STOREINFO_HFVIEW:
          case FnNumbers.BTN_SETT_BO_STORE_PRINT206:
          case FnNumbers.BTN_SETT_BO_STORE_PRINT38:
          case FnNumbers.GoTo_Admin_StoreSettings:
          case FnNumbers.BTN_SETT_BO_STORE_HOURS:
            ret = u != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_STORESETTINGS);
            break;
          case FnNumbers.GoTo_Admin_Tables:
          case FnNumbers.BTN_SETT_BO_FLDSGN_GRDSEL:
          case FnNumbers.BTN_SETT_BO_FLDSGN_BTNPICK:
          case FnNumbers.GoTo_Admin_RDesigner:
          case FnNumbers.BTN_SETT_BO_FLDSGN_FLTR:
          case FnNumbers.BTN_SETT_BO_FLDSGN_FRCSRNG:
          case FnNumbers.BTN_SETT_BO_FLDSGN_OUTPCALLRT:
          case FnNumbers.BTN_SETT_BO_FLDSGN_WIDG:
          case FnNumbers.BTN_SETT_BO_FLDSGN_WIDGBIND:
            ret = u != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_FLOORDESIGNER);
            break;
          // Support tools, imports, multisite syncs and wipe-out share the support-settings level.
          case FnNumbers.BTN_SETT_BO_SUPP_CLOGDRCT:
          case FnNumbers.BTN_SETT_BO_SUPP_CLOGDRCT_EXLE:
          case FnNumbers.GoTo_Admin_Syncs_Import:
          case FnNumbers.BTN_SETT_BO_SUPP_VREG:
          case FnNumbers.BTN_SETT_BO_SUPP_VREGDET:
          case FnNumbers.BTN_SETT_BO_SUPP_VREGDET_EXLE:
          case FnNumbers.BTN_SETT_BO_SUPP_VREGDET_IMP:
          case FnNumbers.BTN_SETT_BO_SUPP_REQCLBO:
          case FnNumbers.GoTo_Admin_WipeOut:
          case FnNumbers.GoTo_Admin_Syncs_Multisite:
          case FnNumbers.GoTo_Admin_SupportSettings:
            ret = u != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_SUPPORTSETTINGS);
            break;

          case FnNumbers.BTN_SETT_BO_SUPP_DBRIPPER:
            ret = u != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_GRATUITY);
            break;

          // Any number not listed falls back to the main-menu rule: a new function number is
          // allowed for any signed-in user, and in KDS or ODS mode, until it gets its own case.
          default:
            ret = u != null || cm == CtrlModes.KDS || cm == CtrlModes.ODS;
            break;
        }
        return ret;
      }
      catch (Exception e_)
      {
        // Failures are handed to Ex with DbFn as the source and deny the function.
        e_.Ex(typeof(DbFn));
        return false;
      }
    }

  }
}
