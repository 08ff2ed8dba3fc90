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
  /// <summary>
  /// Decides whether a terminal button may be pressed for the given control mode, user, function
  /// number and arguments.
  /// </summary>
  public class DbFn
  {
    /// <summary>
    /// A null u means nobody is logged in. The arguments arg2 and arg3 are not read here. Any
    /// exception is logged and denies the button.
    /// </summary>
    public static bool IsFunctionAllowed(CtrlModes? cm, Users u, FnNumbers fnNr, string arg1, string arg2, string arg3)
    {
      try
      {
        bool ret = false;
        switch (fnNr)
        {
          // These two are always allowed, even with no user logged in.
          case FnNumbers.BTN_COMMON_CLSTAB:
          case FnNumbers.BTN_COMMON_REORD:
            ret = true;
            break;
          case FnNumbers.BTN_COMMON_MAINMENU:
          case FnNumbers.BTN_COMMON_FUNCTIONS:
            // On KDS and ODS screens the menus are available without a login.
            ret = u != null || cm == CtrlModes.KDS || cm == CtrlModes.ODS;
            break;
          case FnNumbers.BTN_MAINMENU_LOGOUT:
            ret = u != null;
            break;
          case FnNumbers.BTN_LOGINMENU_LOGIN:
          case FnNumbers.BTN_LOGINMENU_QUIT:
            // Login and quit are offered only while nobody is logged in.
            ret = u == null;
            break;
          case FnNumbers.BTN_HFWRLDBO_IMPORT:
          case FnNumbers.BTN_HFDBSYNC_SYNC:
            ret = u != null;
            break;
          // arg1 should parse to a tab order id. If it is not a Guid, or the tab is unknown, ret
          // stays false unless the user may open all tabs.
          case FnNumbers.BTN_TAB_INDEX:
            if (u != null)
            {
              if (u.isallowalltabs) ret = true;
              else
              {
                if (Guid.TryParse(arg1, out Guid pnlOrderTabId))
                {
                  var pnlOrderTab = DbVars.PendingDictTabReceipts?.TryGetValueOrDefault(pnlOrderTabId);
                  // A tab is allowed to its own user, or to anyone when that clock-in job's
                  // setting allows access to its orders.
                  ret = pnlOrderTab != null && (pnlOrderTab.UserId == u.id || AppSetts.GetCachedBool("allow_anyuser_access_ord_from_this", false, null, userjobs: pnlOrderTab.ClockinUserJob));
                }
              }
            }
            else ret = false;
            break;
          case FnNumbers.BTN_DESK_INDEX:
            if (u != null)
            {
              if (u.isallowalldesks) ret = true;
              else
              {
                // A desk with an executive desk is resolved to that desk, so linked desks share
                // one pending receipt and one access rule.
                if (Guid.TryParse(arg1, out Guid pnlDeskId))
                {
                  var desk = DbVars.CurrentDictDesks?.TryGetValueOrDefault(pnlDeskId);
                  if (desk != null) pnlDeskId = desk.ExecutiveDeskId;
                }

                // If arg1 does not parse, pnlDeskId is Guid.Empty and the lookup simply finds
                // nothing.
                var pnlReceipt = DbVars.PendingDictDeskReceipts?.TryGetValueOrDefault(pnlDeskId);
                if (pnlReceipt == null)
                {
                  // With no open receipt on the desk, access depends on the user's desk
                  // assignments or the all-desks flag.
                  ret = u.isalldesks || (u.desks != null && u.desks.Any(d => d.id == pnlDeskId));
                }
                else ret = pnlReceipt.UserId == u.id || AppSetts.GetCachedBool("allow_anyuser_access_ord_from_this", false, null, userjobs: pnlReceipt.ClockinUserJob);
              }
            }
            else ret = false;
            break;
          case FnNumbers.BTN_COMMON_DELETEFASTCHOPSBATCH:
          case FnNumbers.BTN_COMMON_PRINTFASTCHOPSBATCH:
          case FnNumbers.BTN_COMMON_BUMPFASTCHOPSBATCH:
          case FnNumbers.BTN_COMMON_UNBUMPFASTCHOPSBATCH:
          case FnNumbers.BTN_COMMON_BUMP:
          case FnNumbers.BTN_COMMON_UNBUMP:
          case FnNumbers.BTN_COMMON_CLEANFASTCHOPSLST:
            ret = u != null;
            break;
          case FnNumbers.BTN_CLOCKIN_CLOCKOUT:
            // Clock-out is offered only when IsClockedOut is true.
            ret = (u != null && u.IsClockedOut);
            break;
          case FnNumbers.BTN_CLOCKIN_STARTBREAK:
          case FnNumbers.BTN_CLOCKIN_STARTBREAKOPEN:
            // A break can start only while the user is clocked in and not already on break.
            ret = (u != null && u.IsClockedIn && !u.IsOnBreak);
            break;
          case FnNumbers.BTN_CLOCKIN_ENDBREAK:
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
          case FnNumbers.BTN_MAINMENU_COMPLETE:
          case FnNumbers.BTN_MAINMENU_FULLOFINV:
          case FnNumbers.BTN_MAINMENU_MAN_DISC:
          case FnNumbers.BTN_MAINMENU_SER_BRK:
          case FnNumbers.BTN_MAINMENU_SER_COM:
          case FnNumbers.BTN_MAINMENU_SER_COURS:
          case FnNumbers.BTN_MAINMENU_SER_TABLE:
          case FnNumbers.BTN_MAINMENU_VOID:
          case FnNumbers.BTN_MAINMENU_SER_DINE:
          case FnNumbers.BTN_MAINMENU_SER_BACK:
          case FnNumbers.BTN_MAINMENU_PRINT:
          case FnNumbers.BTN_MAINMENU_SERVICES:
          case FnNumbers.BTN_MAINMENU_DISCOUNTCHANGE:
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
          case FnNumbers.BTN_MAINMENU_BTSPLITPAY:
          case FnNumbers.BTN_MAINMENU_204BTSPLITPAY:
          case FnNumbers.BTN_MAINMENU_SERVEDITEMSPLIT:
          case FnNumbers.BTN_MAINMENU_CHANGETYPE:
          case FnNumbers.BTN_MAINMENU_BUILDMENUS:
          case FnNumbers.BTN_MAINMENU_CTLNUM:
          case FnNumbers.BTN_MAINMENU_CRNR:
          case FnNumbers.BTN_MAINMENU_SERVEDITEMSFREE:
          case FnNumbers.BTN_MAINMENU_SER_FIRE:
          case FnNumbers.BTN_MAINMENU_SER_HOLD:
          case FnNumbers.BTN_MAINMENU_SER_RUSH:
          case FnNumbers.BTN_MAINMENU_SER_SEAT:
          case FnNumbers.BTN_MAINMENU_SER_TAKEAWAY:
          case FnNumbers.BTN_MAINMENU_SER_DELIVERY:
          case FnNumbers.BTN_MAINMENU_SER_PICKUP:
          case FnNumbers.BTN_MAINMENU_RPCHDIST_SEAT:
          case FnNumbers.BTN_MAINMENU_RPCHDIST_EVEN:
          case FnNumbers.BTN_MAINMENU_RPCHRELOADPRICES:
          case FnNumbers.BTN_MAINMENU_SERVEDITEMSCOMP:
          case FnNumbers.BTN_MAINMENU_SERVEDITEMSVOID:
          case FnNumbers.BTN_MAINMENU_SERVEDITEMSALL:
          case FnNumbers.BTN_MAINMENU_GUESTS:
          case FnNumbers.BTN_MAINMENU_NOTE:
          case FnNumbers.BTN_MAINMENU_MEMO:
          case FnNumbers.BTN_MAINMENU_QTY:
          case FnNumbers.BTN_MAINMENU_PRICEOVR:
          case FnNumbers.BTN_MAINMENU_REPEAT:
          case FnNumbers.BTN_MAINMENU_SPLITITEM:
          case FnNumbers.BTN_MAINMENU_TAXEXEMPT:
          case FnNumbers.BTN_MAINMENU_SURCHARGE:
          case FnNumbers.BTN_MAINMENU_CUSTOMER:
          case FnNumbers.BTN_MAINMENU_LOYALTY:
          case FnNumbers.BTN_MAINMENU_COUPON:
          case FnNumbers.BTN_MAINMENU_RENAME:
          case FnNumbers.BTN_MAINMENU_ITEMINFO:
          case FnNumbers.BTN_MAINMENU_MODIFY:
            // Order-editing buttons need a logged-in user and an open receipt that is not
            // finalized.
            ret = u != null && DbVars.IsNotNullAndNotFinalized(DbVars.receipt);
            break;
          case FnNumbers.BTN_MAINMENU_SWITCHTAB:
          case FnNumbers.BTN_MAINMENU_INDIV:
          case FnNumbers.BTN_MAINMENU_TRANSFER_ITEM:
          case FnNumbers.BTN_MAINMENU_TRANSFERALL_ITEM:
          case FnNumbers.BTN_MAINMENU_AUTOPRINT:
          case FnNumbers.BTN_MAINMENU_SAVE:
          case FnNumbers.BTN_MAINMENU_SWAPDESK:
          case FnNumbers.BTN_MAINMENU_TRANSFER_DESK:
            // These buttons also work with no receipt open, but not on a finalized one.
            ret = u != null && (DbVars.receipt == null || DbVars.IsNotNullAndNotFinalized(DbVars.receipt));
            break;
          case FnNumbers.BTN_MAINMENU_CHANGE:
          case FnNumbers.BTN_MAINMENU_CHANGEPAY:
          case FnNumbers.BTN_MAINMENU_PAYDISC:
          case FnNumbers.BTN_MAINMENU_PAYCOUPONNUM:
	          case FnNumbers.BTN_MAINMENU_PAYLMORETENDER:
          case FnNumbers.BTN_MAINMENU_PAYGIFTCARD:
          case FnNumbers.BTN_MAINMENU_PAYWALLET:
	            // Payment buttons pass StartupIsPaymentChange so that a finalized receipt can
	            // still be changed when the terminal was started for a payment change.
	            ret = u != null && DbVars.IsNotNullAndNotFinalized(DbVars.receipt, DbVars.StartupIsPaymentChange);
            break;
          case FnNumbers.BTN_SETT_BO_ITEMS_PRODS:
          case FnNumbers.BTN_SETT_BO_ITEMS_MODS:
          case FnNumbers.BTN_SETT_BO_ITEMS_LINK:
          case FnNumbers.BTN_SETT_BO_ITEMS_IMG:
          case FnNumbers.BTN_SETT_BO_ITEMS_SORTORDER:
            ret = u != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_ITEMS);
            break;
          case FnNumbers.BTN_SETT_BO_CUST_GROUPS:
          case FnNumbers.BTN_SETT_BO_CUST_CUST:
            ret = u != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_CUSTOMERS);
            break;
          case FnNumbers.BTN_SETT_BO_IMAGES:
            ret = u != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_IMAGES);
            break;
          case FnNumbers.BTN_SETT_BO_REP_VIEW:
            ret = u != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_REPORTS_VIEW);
            break;
          case FnNumbers.BTN_SETT_BO_AUDT_ORD:
          case FnNumbers.BTN_SETT_BO_AUDT_CMB:
          case FnNumbers.BTN_SETT_BO_AUDT_HFL:
          case FnNumbers.BTN_SETT_BO_AUDT_CLKS:
          case FnNumbers.BTN_SETT_BO_AUDT_MSK:
          case FnNumbers.BTN_SETT_BO_AUDT_WEB:
            ret = u != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_AUDITTRIAL);
            break;
          case FnNumbers.BTN_SETT_BO_SUPUSR_USR:
          case FnNumbers.BTN_SETT_BO_SUPUSR_USR_GRPS:
            ret = u != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_USERS);
            break;
	          case FnNumbers.BTN_SETT_BO_SUPUSR_TERM:
	            ret = u != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_POSTERMINALS);
            break;
          case FnNumbers.BTN_SETT_BO_PAYMENTS_PAYMETH:
          case FnNumbers.BTN_SETT_BO_PAYMENTS_GIFTCARD:
          case FnNumbers.BTN_SETT_BO_PAYMENTS_WALLET:
            ret = u != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_PAYMENTS);
            break;
          case FnNumbers.BTN_SETT_BO_PAYMENTS_GRAT:
          case FnNumbers.BTN_SETT_BO_PAYMENTS_GRAT_EXPORT:
          case FnNumbers.BTN_SETT_BO_PAYMENTS_GRAT_IMPORT:
            ret = u != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_GRATUITY);
            break;
          case FnNumbers.BTN_SETT_BO_STORE_DETAILS:
            // Store details also need a cash register to be loaded.
            ret = u != null && DbVars.cashregister != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_STORESETTINGS);
            break;
          case FnNumbers.BTN_SETT_BO_STORE_STOREINFO_HFLINK:
          case FnNumbers.BTN_SETT_BO_STORE_STOREINFO_HFVIEW:
          case FnNumbers.BTN_SETT_BO_STORE_PRINT206:
          case FnNumbers.BTN_SETT_BO_STORE_PRINT38:
          case FnNumbers.BTN_SETT_BO_STORE_GENERAL:
          case FnNumbers.BTN_SETT_BO_STORE_HOURS:
            ret = u != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_STORESETTINGS);
            break;
          case FnNumbers.BTN_SETT_BO_FLDSGN_DESKS:
          case FnNumbers.BTN_SETT_BO_FLDSGN_GRDSEL:
          case FnNumbers.BTN_SETT_BO_FLDSGN_BTNPICK:
          case FnNumbers.BTN_SETT_BO_FLDSGN_POTSDESIGN:
          case FnNumbers.BTN_SETT_BO_FLDSGN_FLTR:
          case FnNumbers.BTN_SETT_BO_FLDSGN_FRCSRNG:
          case FnNumbers.BTN_SETT_BO_FLDSGN_OUTPCALLRT:
          case FnNumbers.BTN_SETT_BO_FLDSGN_WIDG:
          case FnNumbers.BTN_SETT_BO_FLDSGN_WIDGBIND:
            ret = u != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_FLOORDESIGNER);
            break;
          case FnNumbers.BTN_SETT_BO_SUPP_CLOGDRCT:
          case FnNumbers.BTN_SETT_BO_SUPP_CLOGDRCT_EXLE:
          case FnNumbers.BTN_SETT_BO_SUPP_CLOGDRCT_IMP:
          case FnNumbers.BTN_SETT_BO_SUPP_VREG:
          case FnNumbers.BTN_SETT_BO_SUPP_VREGDET:
          case FnNumbers.BTN_SETT_BO_SUPP_VREGDET_EXLE:
          case FnNumbers.BTN_SETT_BO_SUPP_VREGDET_IMP:
          case FnNumbers.BTN_SETT_BO_SUPP_REQCLBO:
          case FnNumbers.BTN_SETT_BO_SUPP_WIPECONF:
          case FnNumbers.BTN_SETT_BO_SUPP_DBSYNCSTATS:
          case FnNumbers.BTN_SETT_BO_SUPP_UPDATE:
            ret = u != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_SUPPORTSETTINGS);
            break;

          case FnNumbers.BTN_SETT_BO_SUPP_DBRIPPER:
            // This support button is gated by the gratuity security level, not the
            // support-settings level.
            ret = u != null && AppSetts.HasLevelCurrents(AppSetts.SECPRO_BO_GRATUITY);
            break;

          default:
            // Any function not listed follows the menu rule: a logged-in user, or a KDS or ODS
            // screen.
            ret = u != null || cm == CtrlModes.KDS || cm == CtrlModes.ODS;
            break;
        }
        return ret;
      }
      catch (Exception e_)
      {
        e_.Ex(typeof(DbFn));
        return false;
      }
    }

  }
}
