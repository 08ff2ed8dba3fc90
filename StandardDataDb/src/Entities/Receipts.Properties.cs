/*
 * Gives a receipt entity computed, non-persisted views over its stored fields: enum wrappers over
 * integer columns, yes/no tests of type, origin and status, display strings, local-time copies of
 * timestamps, and values read through related entities such as cashup, session, clockin, desk,
 * orderstate and pricelvl. Every property here is read-through; the enum wrappers also write back
 * to their integer field, so setting typeEnum changes type. Each property carries both the
 * Newtonsoft and the System.Text.Json ignore attributes, so neither serializer emits them and only
 * the underlying fields travel. Most related-entity getters check the link with EntityHelper first
 * and fall back to null, Guid.Empty or -1, so callers must expect those defaults.
 */
using StandardPure;
using StandardUtilities;
using System;
using System.Linq;

namespace StandardDataDb.Entities
{
    public partial class Receipts : BaseEntity<Receipts>
    {
        #region Properties

        #region Type

        /// <summary>
        /// True when either IsVoidedStatus or IsDeletedStatus holds; both come from the status part
        /// of this partial class, not from type.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsVoidedOrDeletedStatus
        {
            get
            {
                return IsVoidedStatus || IsDeletedStatus;
            }
        }

        /// <summary>
        /// Casts the stored integer type to ReceiptType and back with no range check, so an integer
        /// with no matching member round-trips unchanged and typeEnum.ToString() then yields the
        /// bare number, which is what TypeDisplay receives.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual ReceiptType typeEnum
        {
            get
            {
                return (ReceiptType)type;
            }
            set
            {
                type = (int)value;
            }
        }

        /// <summary>
        /// Like the other type tests below, this compares typeEnum to one member, so exactly one of
        /// the single-member tests can be true for a given type value, or none if the value matches
        /// no tested member.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsRefundType
        {
            get
            {
                return this.typeEnum == ReceiptType.Refund;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsPurchaseType
        {
            get
            {
                return this.typeEnum == ReceiptType.Purchase;
            }
        }

        /// <summary>
        /// Drives GuestQtyEffective: only purchase and refund receipts report a guest count there.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsPurchaseOrRefundType
        {
            get
            {
                return this.typeEnum == ReceiptType.Purchase || this.typeEnum == ReceiptType.Refund;
            }
        }

        /// <summary>
        /// Combines the purchase, refund and balance payment tests; a balance adjustment receipt is
        /// not covered and gives false.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsPurchaseOrRefundOrBalancePaymentType
        {
            get
            {
                return IsPurchaseOrRefundType || IsBalancePaymentType;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsBalancePaymentType
        {
            get
            {
                return this.typeEnum == ReceiptType.BalancePayment;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsBalanceAdjustmentType
        {
            get
            {
                return this.typeEnum == ReceiptType.BalanceAdjustment;
            }
        }

        /// <summary>
        /// Counts a receipt as finalized when the finalized timestamp is set or
        /// IsFinishedOrVoidedOrDeletedStatus holds, so a voided receipt with finalized still null
        /// gives true here, while IsRpChangedOrFinalized, which reads only the timestamp, would not
        /// count it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsFinalized
        {
            get
            {
                return this.finalized.HasValue || IsFinishedOrVoidedOrDeletedStatus;
            }
        }

        #endregion

        #region Orgin

        /// <summary>
        /// Same unchecked integer-to-enum mapping as typeEnum, applied to orgintype; the origin
        /// tests below all read through it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual ReceiptOrginType orgintypeEnum
        {
            get
            {
                return (ReceiptOrginType)orgintype;
            }
            set
            {
                orgintype = (int)value;
            }
        }

        /// <summary>
        /// IsAnyOnlineOrginType is the negation of this test, so every origin value other than POS
        /// counts as online, including values that have no dedicated test of their own.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsPOSOrginType
        {
            get
            {
                return orgintypeEnum == ReceiptOrginType.POS;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsGloriaFoodOrginType
        {
            get
            {
                return orgintypeEnum == ReceiptOrginType.GloriaFood;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsUberEatsOrginType
        {
            get
            {
                return orgintypeEnum == ReceiptOrginType.UberEats;
            }
        }

        /// <summary>
        /// Compares against ReceiptOrginType.OnlineOrder; the property name and the enum member
        /// differ, so search by the member when tracing uses.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsOnlineAPIOrginType
        {
            get
            {
                return orgintypeEnum == ReceiptOrginType.OnlineOrder;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsWhatsAppAPIOrginType
        {
            get
            {
                return orgintypeEnum == ReceiptOrginType.WhatsApp;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsMunchBotAPIOrginType
        {
            get
            {
                return orgintypeEnum == ReceiptOrginType.MunchBot;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsMrYumOrginType
        {
            get
            {
                return orgintypeEnum == ReceiptOrginType.MrYum;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsAvoAPIOrginType
        {
            get
            {
                return orgintypeEnum == ReceiptOrginType.Avo;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsVandsAPIOrginType
        {
            get
            {
                return orgintypeEnum == ReceiptOrginType.Vands;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsRestoAPIOrginType
        {
            get
            {
                return orgintypeEnum == ReceiptOrginType.Resto;
            }
        }

        /// <summary>
        /// Defined as not POS rather than as a list of online origins, so adding a new origin
        /// member makes it online here with no change to this getter.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsAnyOnlineOrginType
        {
            get
            {
                return !IsPOSOrginType;
            }
        }

        /// <summary>
        /// Same unchecked integer mapping over orginstatus; the acknowledgement tests below read
        /// through it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual ReceiptOrginStatus orginstatusEnum
        {
            get
            {
                return (ReceiptOrginStatus)orginstatus;
            }
            set
            {
                orginstatus = (int)value;
            }
        }

        /// <summary>
        /// NotAcknowledged and Acknowledged are separate members, so a status that is neither
        /// leaves both this and IsAcknowledgedOrginStatus false; the two are not complements.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsNotAcknowledgedOrginStatus
        {
            get
            {
                return orginstatusEnum == ReceiptOrginStatus.NotAcknowledged;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsAcknowledgedOrginStatus
        {
            get
            {
                return orginstatusEnum == ReceiptOrginStatus.Acknowledged;
            }
        }

        /// <summary>
        /// Requires a non-POS origin, so a POS receipt is never reported as unacknowledged whatever
        /// its orginstatus holds.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsAnyOnlineOrginTypeNotAck
        {
            get
            {
                return IsAnyOnlineOrginType && IsNotAcknowledgedOrginStatus;
            }
        }

        /// <summary>
        /// Unchecked integer mapping over commtype, matching the other enum wrappers.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual ReceiptCommissionType commtypeEnum
        {
            get
            {
                return (ReceiptCommissionType)commtype;
            }
            set
            {
                commtype = (int)value;
            }
        }

        #endregion

        #region Display

        /// <summary>
        /// All four display getters pass an enum's member name through StrHelper.SpaceULcase, so
        /// the text shown follows the enum member names; renaming a member changes what users see.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string TypeDisplay
        {
            get
            {                
                return StrHelper.SpaceULcase(typeEnum.ToString());
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string StatusDisplay
        {
            get
            {
                // statusEnum is declared in another part of this partial class; only its name is
                // formatted here.
                return StrHelper.SpaceULcase(statusEnum.ToString());
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string OrginTypeDisplay
        {
            get
            {
                return StrHelper.SpaceULcase(orgintypeEnum.ToString());
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string OrginStatusDisplay
        {
            get
            {
                return StrHelper.SpaceULcase(orginstatusEnum.ToString());
            }
        }

        /// <summary>
        /// Prefers the integer orginid as text; otherwise takes the last five characters of
        /// orginguid in its default 36-character form (characters 31 to 35); null when both are
        /// absent.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string OrginDisplayId
        {
            get
            {
                return orginid.HasValue ? orginid.ToString() :
                        (orginguid.HasValue ? orginguid.ToString().Substring(orginguid.ToString().Length - 5) : null);
            }
        }

        #endregion

        #region Ly

        /// <summary>
        /// Nullable counterpart of orgintypeEnum over ly_type: null stays null in both directions,
        /// any other value is cast with no range check.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual ReceiptOrginType? ly_typeEnum
        {
            get
            {
                return ly_type != null ? (ReceiptOrginType)ly_type : (ReceiptOrginType?)null;
            }
            set
            {
                ly_type = value != null ? (int?)value : (int?)null;
            }
        }

        #endregion

        #region CashReg

        /// <summary>
        /// Each cashup getter reads through the cashup link only when EntityHelper.IsInit(cashup)
        /// is true and otherwise returns null, so a receipt with no cashup loaded shows no cashup
        /// or drawer data.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int? CashupNr
        {
            get
            {
                return EntityHelper.IsInit(cashup) ? cashup.nr : (int?)null;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string CashupName
        {
            get
            {
                return EntityHelper.IsInit(cashup) ? cashup.name : null;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string DrawerPOSDisplay
        {
            get
            {
                return EntityHelper.IsInit(cashup) ? cashup.DrawerPOSDisplay : null;
            }
        }

        /// <summary>
        /// cashup.DrawerCrNr is already nullable, so unlike CashupNr no cast is needed for the null
        /// branch.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int? DrawerCrNr
        {
            get
            {
                return EntityHelper.IsInit(cashup) ? cashup.DrawerCrNr : null;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string DrawerOptionName
        {
            get
            {
                return EntityHelper.IsInit(cashup) ? cashup.DrawerOptionName : null;
            }
        }

        #endregion

        #region Desk&Table

        /// <summary>
        /// Tests the desk reference directly for null, not through EntityHelper.IsInit, so IsTab
        /// and IsTable are exact complements: exactly one is true for any receipt.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsTab
        {
            get
            {
                return desk == null;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsTable
        {
            get
            {
                return desk != null;
            }
        }

        #endregion

        #region OrderType

        /// <summary>
        /// Nullable and non-nullable forms of the orderstate key, both taken from EntityHelper;
        /// what GetId returns when orderstate is absent is decided there.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid? OrderStateId
        {
            get
            {
                return EntityHelper.GetIdNullable(orderstate);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid OrderStateIdNotNull
        {
            get
            {
                return EntityHelper.GetId(orderstate);
            }
        }

        /// <summary>
        /// The name depends on pricelvl as well: orderstate.GetNameByPriceLevel(pricelvl), so
        /// changing the price level can change the order state name shown.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string OrderStateName
        {
            get
            {
                return EntityHelper.IsInit(orderstate) ? orderstate.GetNameByPriceLevel(pricelvl) : null;
            }
        }

        /// <summary>
        /// Both orderstate value getters return null unless EntityHelper.IsInit(orderstate) is
        /// true.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int? OrderStateValueInt
        {
            get
            {
                return EntityHelper.IsInit(orderstate) ? orderstate.valueint : (int?)null;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int? OrderStateBackcolor
        {
            get
            {
                return EntityHelper.IsInit(orderstate) ? orderstate.backcolor : (int?)null;
            }
        }

        #endregion

        #region Rp Mods Changes

        /// <summary>
        /// Reads only whether the rp_changed timestamp is set.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsRpChanged
        {
            get
            {
                return rp_changed != null;
            }
        }

        /// <summary>
        /// Timestamp-only test: a voided or deleted receipt with neither timestamp set gives false
        /// here even though IsFinalized would give true.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsRpChangedOrFinalized
        {
            get
            {
                return rp_changed != null || finalized != null;
            }
        }

        /// <summary>
        /// The receipt's own iskitchenhold short-circuits to true; otherwise any ritem that is both
        /// active and held counts. Held items that are not active are ignored, and when ritems is
        /// not initialized only the receipt flag decides.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsAnyRItemKitchenHold
        {
            get
            {
                return iskitchenhold || (EntityHelper.IsInit(ritems) && ritems.Any(i => i.IsActiveStatus && i.iskitchenhold));
            }
        }

        /// <summary>
        /// Returns 0 when ritems is not initialized or is empty, which also keeps Max from being
        /// called on an empty sequence, where it would throw; otherwise the highest displayweight
        /// plus one, e.g. weights 2, 5 and 3 give 6. Inactive items are included in the maximum.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int NextRItemDisplayWeight
        {
            get
            {
                return !EntityHelper.IsInitNotEmpty(ritems) ? 0 : ritems.Max(r => r.displayweight) + 1;
            }
        }

        #endregion            

        #region DateTime localized

        /// <summary>
        /// Each Local getter passes its stored timestamp of the same name through
        /// DateHelper.ToLocalTime; the stored fields are the serialized values and these copies are
        /// for display only.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? finalizedLocal
        {
            get
            {
                return DateHelper.ToLocalTime(finalized);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? printedLocal
        {
            get
            {
                return DateHelper.ToLocalTime(printed);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? printed_firstLocal
        {
            get
            {
                return DateHelper.ToLocalTime(printed_first);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? reprinted_firstLocal
        {
            get
            {
                return DateHelper.ToLocalTime(reprinted_first);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? kitchenprintedLocal
        {
            get
            {
                return DateHelper.ToLocalTime(kitchenprinted);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? voidkitchenprintedLocal
        {
            get
            {
                return DateHelper.ToLocalTime(voidkitchenprinted);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? changekitchenprintedLocal
        {
            get
            {
                return DateHelper.ToLocalTime(changekitchenprinted);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? changeaddkitchenprintedLocal
        {
            get
            {
                return DateHelper.ToLocalTime(changeaddkitchenprinted);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? changevoidkitchenprintedLocal
        {
            get
            {
                return DateHelper.ToLocalTime(changevoidkitchenprinted);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? voidprintedLocal
        {
            get
            {
                return DateHelper.ToLocalTime(voidprinted);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? changeprintedLocal
        {
            get
            {
                return DateHelper.ToLocalTime(changeprinted);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? copiedLocal
        {
            get
            {
                return DateHelper.ToLocalTime(copied);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? lastopenLocal
        {
            get
            {
                return DateHelper.ToLocalTime(lastopen);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? splittedLocal
        {
            get
            {
                return DateHelper.ToLocalTime(splitted);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? rp_changedLocal
        {
            get
            {
                return DateHelper.ToLocalTime(rp_changed);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? rp_changed_firstLocal
        {
            get
            {
                return DateHelper.ToLocalTime(rp_changed_first);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? orginorderedLocal
        {
            get
            {
                return DateHelper.ToLocalTime(orginordered);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? promisedLocal
        {
            get
            {
                return DateHelper.ToLocalTime(promised);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? preorderedLocal
        {
            get
            {
                return DateHelper.ToLocalTime(preordered);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? paylinktelsentLocal
        {
            get
            {
                return DateHelper.ToLocalTime(paylinktelsent);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? calculatedLocal
        {
            get
            {
                return DateHelper.ToLocalTime(calculated);
            }
        }

        #endregion

        #region Sessions

        /// <summary>
        /// Session getters read the session link and fall back to Guid.Empty for ids and null for
        /// names when EntityHelper.IsInit(session) is false.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid UserId
        {
            get
            {
                return EntityHelper.IsInit(session) ? session.UserId : Guid.Empty;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string UserName
        {
            get
            {
                return EntityHelper.IsInit(session) ? session.UserName : null;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string UserReportName
        {
            get
            {
                return EntityHelper.IsInit(session) ? session.UserReportName : null;
            }
        }

        /// <summary>
        /// Takes the number from session.CRNR, not from the receipt's own crnr field, and returns
        /// null with no fallback when the session is not initialized.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int? CashRegisterNr
        {
            get
            {
                return EntityHelper.IsInit(session) ? session.CRNR : (int?)null;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string CashRegisterKitchenName
        {
            // Falls back to the receipt's crnr as text when EntityHelper.GetEntityInit(session)
            // gives null or its kitchen name is null; e.g. no session and crnr 3 gives "3", and
            // the result is null only when crnr is also null.
            get
            {
                return EntityHelper.GetEntityInit(session)?.CashRegisterKitchenName ?? crnr?.ToString();
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string CashRegisterReceiptName
        {
            // Same fallback chain as CashRegisterKitchenName, using the receipt name of the
            // session's register.
            get
            {
                return EntityHelper.GetEntityInit(session)?.CashRegisterReceiptName ?? crnr?.ToString();
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid CreatedUserId
        {
            // Read from createsession rather than session, so the creating user and the current
            // user can differ; LastUserName reads a third link, lastsession.
            get
            {
                return EntityHelper.IsInit(createsession) ? createsession.UserId : Guid.Empty;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string CreatedUserName
        {
            get
            {
                return EntityHelper.IsInit(createsession) ? createsession.UserName : null;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string LastUserName
        {
            get
            {
                return EntityHelper.IsInit(lastsession) ? lastsession.UserName : null;
            }
        }

        // Clock
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid ClockinUserId
        {
            // Clockin getters read the clockin link and fall back to Guid.Empty, null or -1 when
            // EntityHelper.IsInit(clockin) is false.
            get
            {
                return EntityHelper.IsInit(clockin) ? clockin.UserId : Guid.Empty;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ClockinUserName
        {
            get
            {
                return EntityHelper.IsInit(clockin) ? clockin.UserName : null;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ClockinUserReportName
        {
            get
            {
                return EntityHelper.IsInit(clockin) ? clockin.UserReportName : null;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ClockinUserJobName
        {
            get
            {
                return EntityHelper.IsInit(clockin) ? clockin.UserJobName : null;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Users ClockinUser
        {
            get
            {
                return EntityHelper.IsInit(clockin) ? clockin.user : null;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid ClockinEodId
        {
            get
            {
                return EntityHelper.IsInit(clockin) ? clockin.EodId : Guid.Empty;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int ClockinEodNr
        {
            get
            {
                // Returns -1 as the not-available value, since the int result cannot be null.
                return EntityHelper.IsInit(clockin) ? clockin.EodNr : -1;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual UserJobs ClockinUserJob
        {
            get
            {
                return EntityHelper.IsInit(clockin) ? clockin.userjob : null;
            }
        }

        #endregion      

        #region Tables

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid? DeskId
        {
            get
            {
                // DeskId and DeskNr go through EntityHelper, while IsTab and IsTable test the desk
                // reference for null directly.
                return EntityHelper.GetIdNullable(desk);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int? DeskNr
        {
            get
            {
                return EntityHelper.IsInit(desk) ? desk.nr : (int?)null;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int GuestQtyEffective
        {
            get
            {
                // Only purchase and refund receipts report guests; every other type returns 0.
                if (IsPurchaseOrRefundType)
                {
                    // An unsplit receipt reports its stored guestsqty; once splitted is set it
                    // reports 1 whatever guestsqty holds, e.g. a purchase with guestsqty 4 that
                    // has been split gives 1.
                    if (splitted == null)
                    {
                        return guestsqty;
                    }
                    else if (splitted != null)
                    {
                        return 1;
                    }
                }

                return 0;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string Number
        {
            get
            {
                // Joins end-of-day number, register number and receipt number with colons, e.g.
                // 12, 3 and 45 give "12:3:45"; a null crnr is formatted as an empty string, giving
                // "12::45".
                return string.Format("{0}:{1}:{2}", eodnr, crnr, nr);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string NumberForZapper
        {
            get
            {
                // Same three parts joined with underscores through StrHelper.JoinNotNOE; a null
                // crnr gives an empty string from ToString, which JoinNotNOE receives like the
                // other parts.
                return StrHelper.JoinNotNOE("_", eodnr.ToString(), crnr.ToString(), nr.ToString());
            }
        }

        #endregion

        #region Price Level

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid? PriceLevelId
        {
            get
            {
                // Nullable and non-nullable forms of the price level key from EntityHelper,
                // matching the orderstate pair above.
                return EntityHelper.GetIdNullable(pricelvl);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid PriceLevelIdNotNull
        {
            get
            {
                return EntityHelper.GetId(pricelvl);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string PriceLevelName
        {
            get
            {
                // The name comes from EntityHelper.GetNameInit rather than an IsInit check here.
                return EntityHelper.GetNameInit(pricelvl);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int? PriceLevelBackcolor
        {
            get
            {
                // Both price level numbers return null unless EntityHelper.IsInit(pricelvl) is
                // true.
                return EntityHelper.IsInit(pricelvl) ? pricelvl.backcolor : (int?)null;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int? PriceLevelDisplayweight
        {
            get
            {
                return EntityHelper.IsInit(pricelvl) ? pricelvl.displayweight : (int?)null;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool PriceLevelIsCharge
        {
            get
            {
                // Falls back to false when the price level is not initialized, so a receipt with
                // no price level loaded never counts as a charge level.
                return EntityHelper.IsInit(pricelvl) ? pricelvl.ischarge : false;
            }
        }

        #endregion

        #endregion
    }
}
