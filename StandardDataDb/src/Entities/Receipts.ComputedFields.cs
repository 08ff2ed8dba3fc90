/*
 * Derives read-only values for a receipt from its own fields and from its price level, customer,
 * discount, users, items and payments; none of them are stored. Attributes from both the
 * Newtonsoft and System.Text.Json serializers keep every one of these properties out of JSON
 * output. Most lookups on a related entity first check it with EntityHelper.IsInit and fall back
 * to a default, null or a receipt-level value. The delivery and price-level values layer a receipt
 * override over customer or price-level data. The void/delete helpers read the item and payment
 * collections to choose between the Deleted and Voided statuses.
 */
using NHibernate;
using NHibernate.Linq;
using Newtonsoft.Json;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace StandardDataDb.Entities
{
    public partial class Receipts : BaseEntity<Receipts>
    {
        #region pricelvl extensions
        /// <summary>
        /// Uses the price level's chargetext if it is not empty, otherwise its name plus " Charge",
        /// for example a level named "Bar" gives "Bar Charge"; with no price level passing IsInit
        /// the label is "Service Charge".
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string PriceLevelChargeText => EntityHelper.IsInit(pricelvl) ? (pricelvl.chargetext.IsNotNOE() ? pricelvl.chargetext : pricelvl.name + " Charge") : "Service Charge";
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal PriceLevelChargeRate => EntityHelper.IsInit(pricelvl) ? pricelvl.charge_rate : decimal.Zero;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal PriceLevelChargeBrutto => EntityHelper.IsInit(pricelvl) ? pricelvl.charge_brutto : decimal.Zero;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int? PriceLevelChargeTriggerGuestQty => EntityHelper.IsInit(pricelvl) ? pricelvl.chargetrigger_guestqty : null;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal? PriceLevelChargeTriggerAmount => EntityHelper.IsInit(pricelvl) ? pricelvl.chargetrigger_amount : null;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string PriceLevelTipText => EntityHelper.IsInit(pricelvl) && pricelvl.tiptext.IsNotNOE() ? pricelvl.tiptext : "Tip";
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool PriceLevelIsDiscount => EntityHelper.IsInit(pricelvl) && pricelvl.isdiscount;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal PriceLevelDiscountRate => EntityHelper.IsInit(pricelvl) ? pricelvl.discount_rate : decimal.Zero;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal PriceLevelDiscountBrutto => EntityHelper.IsInit(pricelvl) ? pricelvl.discount_brutto : decimal.Zero;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int? PriceLevelDiscountTriggerGuestQty => EntityHelper.IsInit(pricelvl) ? pricelvl.discounttrigger_guestqty : null;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal? PriceLevelDiscountTriggerAmount => EntityHelper.IsInit(pricelvl) ? pricelvl.discounttrigger_amount : null;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool PriceLevelIsAskForTag_AtClose => EntityHelper.IsInit(pricelvl) && ((IsTab && pricelvl.isasktag_tab) || (IsTable && pricelvl.isasktag_table));
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool PriceLevelIsAskForTag_AtStart => EntityHelper.IsInit(pricelvl) && ((IsTab && pricelvl.isasktag_start_tab) || (IsTable && pricelvl.isasktag_start_table));
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal? PriceLevelCommRate => EntityHelper.IsInit(pricelvl) ? pricelvl.comm_rate : null;
        /// <summary>
        /// With no price level the commission priority defaults to 5 rather than zero.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int PriceLevelCommPrio => EntityHelper.IsInit(pricelvl) ? pricelvl.comm_prio : 5;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int? PriceLevelHmsNr => EntityHelper.IsInit(pricelvl) ? pricelvl.hms_nr : null;
        /// <summary>
        /// The test is inverted compared with the neighbouring flags: a receipt without a price
        /// level counts as printing to the kitchen, and with one it prints only when the mode is
        /// Print.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool PriceLevelIsPrintKitchenMode => !EntityHelper.IsInit(pricelvl) || pricelvl.printkitchenmodeEnum == PriceLevels.PriceLevelPrintMode.Print;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool PriceLevelIsLoopAutoCreate => EntityHelper.IsInit(pricelvl) && pricelvl.loop_autocreate;
        /// <summary>
        /// Either the receipt's own loop_autocreate flag or the price level's flag turns on
        /// auto-creation; a null receipt flag counts as false.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsLoopAutoCreate => loop_autocreate.GetValueOrDefault() || PriceLevelIsLoopAutoCreate;
        /// <summary>
        /// Needs PriceLevelIsCharge, then passes if no trigger is configured, or if any configured
        /// trigger is met. The triggers are alternatives: with a guest trigger of 6 and an amount
        /// trigger of 100, 4 guests and a total of 120 still pass. The amount is compared against
        /// DbVars.CurrentAllTotal, not against a total field of this receipt.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool PriceLevelIsCharge_EnabledAndValid => PriceLevelIsCharge && (
                (PriceLevelChargeTriggerGuestQty == null && PriceLevelChargeTriggerAmount == null) ||
                (PriceLevelChargeTriggerGuestQty != null && guestsqty >= PriceLevelChargeTriggerGuestQty.GetValueOrDefault()) ||
                (PriceLevelChargeTriggerAmount != null && DbVars.CurrentAllTotal >= PriceLevelChargeTriggerAmount.GetValueOrDefault())
            );
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid? CommUserId => commuser.GetIdNullable();
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string CommUserName => commuser.GetNameInit();
        /// <summary>
        /// The commission user falls back to the clock-in user when no commission user is set.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Users CommUserExe => commuser ?? ClockinUser;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string CommUserExeName => CommUserExe.GetNameInit();
        #endregion pricelvl extensions

        #region computed fields
        /// <summary>
        /// Base payment plus tip, for example 40 + 5 = 45.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal ReceivedTotalBrutto => rp_base_brutto + rp_tip_brutto;
        /// <summary>
        /// Amount still owed: with total_due_brutto 50 and 45 received, the balance is 5;
        /// overpayment gives a negative value.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal BalanceTotalBrutto => total_due_brutto - ReceivedTotalBrutto;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        /// <summary>
        /// Is payment amount paid to close the check equal to the sum of all items total prices plus rounding
        /// </summary>
        public virtual bool IsBaseAmountEqCheckTotal => rp_base_brutto == total_brutto + total_round_brutto;
        /// <summary>
        /// True when the tip paid covers at least the required gratuity total.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsAdequateTotalGratuity => rp_tip_brutto >= total_gratuity_brutto;
        /// <summary>
        /// Tip paid beyond the charge amount, for example 12 - 10 = 2; this goes negative when the
        /// tip is below the charge.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal ManualGratuityPaidBrutto => rp_tip_brutto - charge_brutto;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal DiscountCheckBrutto => discount_brutto + loyalty_discount_brutto;
        /// <summary>
        /// Determine items or payments not in an in-active status 
        /// </summary>
        public virtual bool IsEmptyForVoidOrDelete()
        {
            // Returns true only when both collections pass IsInit and neither holds an active
            // entry; an uninitialized collection makes the result false instead of being treated
            // as empty.
            if (EntityHelper.IsInit(rpayments))
            {
                if (!rpayments.Any(p => p.IsActiveStatus))
                {
                    if (EntityHelper.IsInit(ritems))
                    {
                        return !ritems.Any(i => i.IsActiveStatus);
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Determine if the receipt is missing items or payment children
        /// </summary>
        public virtual bool IsInitAndEmptyRitemsAndRpayments() => EntityHelper.IsInit(ritems) && ritems.IsEmpty() && EntityHelper.IsInit(rpayments) && rpayments.IsEmpty();

        /// <summary>
        /// Chooses the status for removing a receipt: an existing voided or deleted status is kept,
        /// Deleted is used only when nothing was ever printed, kitchen-printed or split and both
        /// child collections are initialized and empty, and every other case becomes Voided.
        /// </summary>
        public virtual ReceiptStatus GetVoidedOrDeletedStatus()
        {
            if (IsVoidedOrDeletedStatus)
                return statusEnum;
            if (printed == null && kitchenprinted == null && splitted == null && IsInitAndEmptyRitemsAndRpayments())
                return ReceiptStatus.Deleted;
            return ReceiptStatus.Voided;
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool ContainsActiveRPayments { get { return EntityHelper.IsInit(rpayments) ? rpayments.Any(p => p.IsActiveStatus) : false; } }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool ContainsActiveRItems { get { return EntityHelper.IsInit(ritems) ? ritems.Any(i => i.IsActiveStatus) : false; } }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool ContainsVoidedRItems => EntityHelper.IsInit(ritems) ? ritems.Any(i => i.IsVoidedStatus) : false;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool ContainsActiveNonDisplayChildRItems { get { return EntityHelper.IsInit(ritems) ? ritems.Any(i => i.IsActiveStatus && !i.isdisplayprint && i.IsChild) : false; } }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool ContainsAlcoholRitems => EntityHelper.IsInit(ritems) && ritems.Any(i => i.IsActiveStatus && i.IsItemOrModifierType && i.IsAlcohol);
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid? CustomerId => customer.GetIdNullable();
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int? CustomerNr => EntityHelper.IsInit(customer) ? customer.nr : null;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int? CustomerOrginid => EntityHelper.IsInit(customer) ? customer.orginid : null;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string CustomerName => customer.GetNameInit();
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string CustomerEmail => EntityHelper.IsInit(customer) ? customer.email : null;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string CustomerDeliveryAddress => EntityHelper.IsInit(customer) ? customer.DeliveryAddress : null;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string CustomerDeliveryInstructions => EntityHelper.IsInit(customer) ? customer.extrainfo : null;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string CustomerTelWithAreaCode => EntityHelper.IsInit(customer) ? customer.TelWithAreaCode : null;
        /// <summary>
        /// The receipt's own delivery address wins when it is not empty; otherwise the customer's
        /// address is used. The instruction, mobile and name properties below follow the same rule.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string DeliveryAddress => deliveryaddress.IsNOE() ? CustomerDeliveryAddress : deliveryaddress;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string DeliveryAddress_SingleLine => DeliveryAddress.ReplaceNewLine();
        /// <summary>
        /// Both coordinates are required; if either is missing the display is null rather than a
        /// half-filled pair.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string DeliveryGpsXYDisplay => (!deliverygpsx.HasValue || !deliverygpsy.HasValue) ? null : $"({deliverygpsx}, {deliverygpsy})";
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string DeliveryInstructions => deliveryinstr.IsNOE() ? CustomerDeliveryInstructions : deliveryinstr;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string DeliveryInstructions_SingleLine => DeliveryInstructions.ReplaceNewLine();
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string DeliveryMobileNo => deliverymobile.IsNOE() ? CustomerTelWithAreaCode : deliverymobile;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string DeliveryCustomerName => deliverycustomername.IsNOE() ? CustomerName : deliverycustomername;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid? DiscountId => discount.GetIdNullable();
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string DiscountName => discount.GetNameInit();
        /// <summary>
        /// Prefers the discount's receipt name and falls back to its plain name when the receipt
        /// name is empty.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string DiscountReceiptName => EntityHelper.IsInit(discount) ? (discount.receiptname.IsNotNOE() ? discount.receiptname : discount.name) : null;
        /// <summary>
        /// MathHelper builds the display string from the rate and the gross amount together; tip
        /// and charge use the same helper.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string DiscountRateBruttoDisplay => MathHelper.RateAndBruttoToString(discount_rate, discount_brutto);
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string TipRateBruttoDisplay => MathHelper.RateAndBruttoToString(tip_rate, tip_brutto);
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ChargeRateBruttoDisplay => MathHelper.RateAndBruttoToString(charge_rate, charge_brutto);
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid? DiscountUserId => discountuser.GetIdNullable();
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string DiscountUserName => discountuser.GetNameInit();
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string DiscountUserReportName => EntityHelper.IsInit(discountuser) ? discountuser.ReportName : null;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid? DiscountExeUserId => discountexeuser.GetIdNullable();
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string DiscountExeUserName => discountexeuser.GetNameInit();
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string DiscountExeUserReportName => EntityHelper.IsInit(discountexeuser) ? discountexeuser.ReportName : null;
        /// <summary>
        /// The cast to int? lets the conditional expression mix the discount's value with null.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int? DiscountDisplayweight => EntityHelper.IsInit(discount) ? (int?)discount.displayweight : null;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string VoidedUserName => voideduser.GetNameInit();
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string VoidedExeUserName => voidedexeuser.GetNameInit();
        /// <summary>
        /// The end point is the finalized time, else the printed time, else the current SQL clock;
        /// both ends are truncated to whole seconds so the display below shows no fractions.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual TimeSpan OpenDurationHmmss => (finalized ?? Ex_PrintedUTC ?? ClockHelper.ClockSqlUTC).TruncateToSeconds() - created.TruncateToSeconds();
        /// <summary>
        /// Hours come from TotalHours, so durations over a day keep counting, for example 26h 05m
        /// 09s.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string OpenDurationHmmssDisplay => $"{(int)OpenDurationHmmss.TotalHours}h {OpenDurationHmmss.Minutes:00}m {OpenDurationHmmss.Seconds:00}s";
        /// <summary>
        /// This end point is the finalized time or the current clock only, without the printed-time
        /// step, and the int cast drops fractional seconds; the minutes variant below works the
        /// same way.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int OpenDurationTotalSeconds => (int)((finalized ?? ClockHelper.ClockSqlUTC) - created).TotalSeconds;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int OpenDurationTotalMinutes => (int)((finalized ?? ClockHelper.ClockSqlUTC) - created).TotalMinutes;
        /// <summary>
        /// A split receipt adds the guest number as a seat, for example desk 12 and guest 3 give
        /// "12:3"; an unsplit one gives just "12".
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string DeskAndSeatName => !EntityHelper.IsInit(desk) ? null : (splitted == null ? $"{desk.nr}" : $"{desk.nr}:{guestnr}");
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string TabTagTableNrInfo
        {
            // Without a desk the label is "Tab 'descr'" when a description exists, else "Tab #nr",
            // else plain "Tab"; with a desk it becomes "Table #" plus the desk and seat name.
            get => desk == null
                ? (descr.IsNotNOE() ? $"Tab '{descr}'" : nr == null ? "Tab" : $"Tab #{nr}")
                : "Table #" + DeskAndSeatName;
            // Assignments are discarded, so the value is always recomputed from desk, descr and
            // nr.
            set { }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        //  Use the maximum of the payment print qty,if it exists, otherwise use the global setting
        public virtual int SalesReceiptCopiesPrintQty => RPaymentsMaxPrintQty ?? AppSetts.GetCachedInt("salesreceipt_copiesqty");
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int? RPaymentsMaxPrintQty => !EntityHelper.IsInit(rpayments) || !rpayments.Any(rp => rp.IsActiveStatus && rp.PaymentPrintQty != null) ? null : rpayments.Where(rp => rp.IsActiveStatus && rp.PaymentPrintQty != null).Select(rp => rp.PaymentPrintQty.Value).Max();
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string SecLogsComments => !EntityHelper.IsInitNotEmpty(seclogs) ? null : string.Join(";", seclogs.Select(s => s.comment).ToArray());
        /// <summary>
        /// Price level visible for the given currents context
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual PriceLevels PriceLevelVisibleForCurrents
        {
            get
            {
                // Collects the current register, price level, job, user, desk, clock and site
                // context for this receipt, then returns the level that is visible for them, or
                // the receipt's own pricelvl when none is found.
                DisplayGroups.GetVarsForIsAllowed(out int? crNr, out PriceLevels pl, out UserJobs usrJob, out Users usr, out Desks desk, out DateTime clock, out string siteTag, out string siteName, this);
                return GetPriceLevelVisibleFor(crNr, pl, usrJob, usr, desk, clock, siteTag, siteName) ?? pricelvl;
            }
        }
        /// <summary>
        /// Price level visible for the given all given params
        /// </summary>
        public virtual PriceLevels GetPriceLevelVisibleFor(int? crNr, PriceLevels pl, UserJobs usrJob, Users usr, Desks desk, DateTime clock, string siteTag, string siteName) =>
            PriceLevelId == null ? null : PriceLevels.GetCachedVisibleFor(PriceLevelId.Value, crNr, pl, usrJob, usr, desk, clock, siteTag, siteName);

        /// <summary>
        /// Mandatory customer info for loop creation is present
        /// </summary>
        public virtual bool Loop_IsValidForCreate() => StrHelper.IsNotNOE(DeliveryCustomerName) && StrHelper.IsNotNOE(DeliveryMobileNo) && StrHelper.IsNotNOE(DeliveryAddress);
        #endregion
    }
}
