/*
 * Collects operator input for discounts, tips, service-charge overrides, surcharges and article
 * stock quantities, then passes it to DbOrder or DbRestaurant to write. Most receipt entry points
 * read the shared DbVars.receipt and stop unless it exists and is not finalized. They then resolve
 * an entity from an id string or a picker dialog, ask DecimalForm for a value where one is needed,
 * and pass a CheckLevel security check. Only after all of that do they write the change and reload
 * the basket on GuiVars.CurrentMainPanel. Raw_Discount_Predefined and Raw_Gratuity_Predefined only
 * gather and validate, returning false on cancel or failure. Most entry points call ZeroFunc in a
 * finally block, so the panel is reset even after an early return.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ePOS.GUI.AdminPanels;
using ePOS.GUI.AdminPanels.ArticlesMgmtUC;
using ePOS.GUI.Forms;
using GUIs;
using GUIs.Common.Popup;
using static GUIs.GUIsHelper;
using GUIs.Manager;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;

namespace ePOS.GUI.MainPanels;

internal partial class MainHelper
{
    /// <summary>
    /// build in Discount popup and return one or null if cancel
    /// </summary>
    public static bool Raw_Discount_Predefined(
        Receipts receipt,
        bool itemsMode,
        bool receiptMode,
        out Discounts discount,
        out decimal? discountValue,
        out bool setCustomerAndAddress,
        out Customers customer,
        out Addresses address,
        out Users exeUser,
        string discountStrId = null,
        Discounts? discountEnt = null,
        bool ignoreVipCardCheck = false
    )
    {
        // Seeding from discountEnt lets a caller that already holds the entity skip both the id
        // lookup and the picker dialog. The other out values start empty, so every early false
        // return leaves them null or false.
        discount = discountEnt;
        discountValue = null;
        setCustomerAndAddress = false;
        customer = null;
        address = null;
        exeUser = null;
        try
        {
            // A missing receipt ends the method before any dialog is shown.
            if (receipt is null)
                return false;

            if (discount is null)
            {
                // The id-string path reports an unparsable GUID at once. A GUID that parses but
                // matches no record falls through to the null check below.
                if (StrHelper.IsNotNOE(discountStrId))
                {
                    if (!Guid.TryParse(discountStrId, out var guid))
                    {
                        GuiVars.SetActiveStatus($"Invalid Discount id '{discountStrId}'!", isFailure: true);
                        return false;
                    }

                    discount = Discounts.Get(null, guid);
                }
                else
                {
                    // With no entity and no id, the operator picks one in DiscountsForm, which is
                    // opened with the items/receipt mode flags. If the form gives no
                    // ResultDiscount, the next check reports "Discount not found!".
                    var actionForm = new DiscountsForm(itemsMode, receiptMode);
                    GUIsHelper.ShowDialogFormMainAndDispose(actionForm);

                    discount = actionForm.ResultDiscount;
                    ignoreVipCardCheck = true; //already done in form
                }
            }

            if (discount is null)
            {
                GuiVars.SetActiveStatus("Discount not found!", isFailure: true);
                return false;
            }

            //has to be checked here because is used for handler
            if (ignoreVipCardCheck.IsFalse() && discount is not null && discount.IsVipCardAndRequired)
            {
                // The VIP card scan runs only when the discount requires it and the check was not
                // skipped. Scanned cards are resolved through Discounts.GetByVIPcard, and a null
                // ResultEnt aborts. The scanned entity is used only as a gate; it is not returned.
                var form = new ScanVipCardForm(null, discount, vipCard => Discounts.GetByVIPcard(null, vipCard));
                GUIsHelper.ShowDialogFormMainAndDispose(form);

                if (form.ResultEnt is null)
                    return false;
            }

            // A fixed-type discount needs its stored value. When that value is missing it cannot
            // be applied, so the method returns false without a status message.
            discountValue = discount.value; //ePOS_DiscountsFixedValues
            if (discount.IsFixedType && !discountValue.HasValue)
                return false;

            // The discount's own security profile decides who may apply it. The user that
            // CheckLevel returns is handed back through exeUser for the caller to record.
            if (!CheckLevel(discount.secprofile, $"{discount.name} discount", out exeUser, true, true, true))
                return false;

            //percentages and manual values trigger discounts too
            if (discount.IsManualType)
            {
                // maxDec serves both as the popup's input format and as the format of the limit
                // messages below. Percentages allow three decimals and default to a 0..100 range.
                // Amounts allow two decimals and have no upper bound unless maxvalue is set.
                // Example: a percentage discount with minvalue 5 and no maxvalue opens a popup
                // limited to 5..100.
                string maxDec;
                if (discount.IsPercentageType)
                {
                    maxDec = "0.###";
                    discountValue = DecimalForm.ShowPopup("Discount %:", maxDec,
                        null, discount.minvalue ?? 0, discount.maxvalue ?? 100);
                }
                else
                {
                    maxDec = "0.00";
                    discountValue = DecimalForm.ShowPopup("Discount amount:", maxDec,
                        null, discount.minvalue ?? 0, discount.maxvalue);
                }

                // A null from the popup means the operator cancelled.
                if (!discountValue.HasValue)
                    return false;

                // Bounds are checked again after the popup, and either failure stops the discount.
                // Example: minvalue 5 with 2.5 entered gives "Value 2.5 does not fall within the
                // limits (min 5)".
                if (discount.minvalue.HasValue && !(discountValue >= discount.minvalue) &&
                    discountValue.HasValue)
                {
                    GuiVars.SetActiveStatus(
                        $"Value {discountValue.Value.ToString(maxDec)} does not fall within the limits (min {discount.minvalue.Value.ToString(maxDec)})",
                        true);
                    return false;
                }

                if (discount.maxvalue.HasValue && !(discountValue <= discount.maxvalue) &&
                    discountValue.HasValue)
                {
                    GuiVars.SetActiveStatus(
                        $"Value {discountValue.Value.ToString(maxDec)} does not fall within the limits (max {discount.maxvalue.Value.ToString(maxDec)})",
                        true);
                    return false;
                }
            }

            //assign customer in discount receipt mode if it is discount
            if ((customer = receipt.customer) is null && discount.isaskcustomer)
            {
                // Reached only when the receipt has no customer yet and the discount asks for one.
                // Otherwise customer already holds receipt.customer from the condition. The flag
                // is set before the picker opens, so it stays true even if the operator picks
                // nobody.
                setCustomerAndAddress = true;

                customer = EntityPopup<Customers>.Popup(null, new CustomersUC(), null,
                    false, true, true, false, true) as Customers;
                if (customer != null)
                {
                    // A customer with several addresses must choose one in AddressesForm, with the
                    // receipt's current address preselected. Cancelling that choice aborts the
                    // whole discount. With one address or none, customer.address is used directly.
                    if (customer.AddressesCount > 1)
                    {
                        var frm = new AddressesForm(customer, receipt.addressid);
                        GUIsHelper.ShowDialogFormMainAndDispose(frm);
                        if (frm.ResultAddress is null)
                            return false;

                        address = frm.ResultAddress;
                    }
                    else
                        address = customer.address;
                }
            }

            // This runs after the optional prompt, so a required customer is satisfied either by
            // the receipt or by the picker. Skipping the picker ends here with an error.
            if (customer is null && discount.iscustomerrequired)
            {
                GuiVars.SetActiveStatus(
                    $"Customer required for Discount '{discount.name}'", true);
                return false;
            }

            return true;
        }
        catch (Exception ex)
        {
            // Exceptions are logged and treated like a cancel, so callers only ever see false.
            TraceHelper.Ex(ex, typeof(MainUserControl));
            return false;
        }
    } //method


    /// <summary>
    /// Applies a predefined or manual tip to the current receipt. Raw_Gratuity_Predefined does the
    /// selection, value entry and security check, and DbOrder.TipOrServiceChargeReceipt writes the
    /// result.
    /// </summary>
    public static void Func_Receipt_Tip_Predefined(
        FnNumbers fnnr = FnNumbers.Receipt_Tip_Predefined, string? gratuityIdStr = null)
    {
        try
        {
            var receipt = DbVars.receipt;
            if (!receipt.IsNotNullAndNotFinalized())
                return;

            if (!Raw_Gratuity_Predefined(out var gratuity, out var gratuityValue, out var exeUser, gratuityIdStr))
                return;

            // Guards against a true result that still carries no gratuity or value.
            if (gratuity is null || !gratuityValue.HasValue)
                return;

            RR? rr = null;
            // Which argument slot receives the value decides whether it counts as a percentage or
            // a fixed amount; the other slot is left null. Example: a 10 % tip is passed as (null,
            // 10), and a 5.00 tip as (5.00, null).
            if (gratuity.IsPercentageType)
            {
                rr = DbOrder.TipOrServiceChargeReceipt(null, receipt, DbOrder.TipOrServiceChargeSetMode.Tip, null, gratuityValue,
                    gratuity,
                    true, exeUser, fnnr);
            }
            else
            {
                rr = DbOrder.TipOrServiceChargeReceipt(null, receipt, DbOrder.TipOrServiceChargeSetMode.Tip, gratuityValue, null,
                    gratuity,
                    true, exeUser, fnnr);
            }
        
            // Only error results are shown; success is reflected by the reloaded basket.
            if (rr is not null && rr.IsError)
            {
                GuiVars.SetActiveStatus(rr.Text, rr.IsError);
            }

            // The basket reloads whether or not the write succeeded, so the display matches
            // DbVars.receipt.
            GuiVars.CurrentMainPanel.OnReloadBasket(GuiVars.CurrentMainPanel, new MainUserControl.ReloadBasket_Args
            {
                receipt = DbVars.receipt
            });
        }
        catch (Exception ex)
        {
            TraceHelper.Ex(ex, typeof(MainHelper));
        }
        finally
        {
            // Resets the main panel's function state on every exit path, including early returns
            // and exceptions.
            GuiVars.CurrentMainPanel.ZeroFunc(true, false);
        }
    } //method


    /// <summary>
    /// build in Gratuities popup and return one or null if cancel
    /// </summary>
    private static bool Raw_Gratuity_Predefined(
        out Gratuities? gratuity,
        out decimal? gratuityValue,
        out Users? exeUser,
        string? gratuityIdStr = null)
    {
        // Resolves a gratuity the same way discounts are resolved, but with no VIP card check, no
        // customer step and no receipt argument.
        gratuity = null;
        gratuityValue = null;
        exeUser = null;
        try
        {
            if (StrHelper.IsNotNOE(gratuityIdStr))
            {
                // An unparsable id and an unknown id both return false without a status message.
                // Assigning inside the condition makes gratuity non-null afterwards.
                if (!Guid.TryParse(gratuityIdStr, out var gratuityGuid) ||
                    (gratuity = Gratuities.Get(null, gratuityGuid)) is null)
                {
                    return false;
                }
            }
            else
            {
                // Without an id, the operator picks from GratuitiesForm, and a null ResultGratuity
                // counts as cancel.
                var gratuitiesForm = new GratuitiesForm();
                GUIsHelper.ShowDialogFormMainAndDispose(gratuitiesForm);

                if (gratuitiesForm.ResultGratuity is null)
                    return false;

                gratuity = gratuitiesForm.ResultGratuity;
            }

            // A fixed-type gratuity without a stored value cannot be applied.
            gratuityValue = gratuity.value; //ePOS_GratuitiesFixedValues
            if (gratuity.IsFixedType && !gratuityValue.HasValue)
                return false;

            // Unlike the discount path, CheckLevel is called here with only its default options.
            if (!CheckLevel(gratuity.secprofile, $"{gratuity.name} gratuity", out exeUser))
                return false;

            // Manual gratuities prompt with the same formats and defaults as manual discounts. A
            // percentage tip is limited to minvalue..maxvalue, with 0 and 100 used when a limit is
            // missing.
            if (gratuity.IsManualType)
            {
                string maxDec;
                if (gratuity.IsPercentageType)
                {
                    maxDec = "0.###";
                    gratuityValue = DecimalForm.ShowPopup("Tip %:", maxDec, null,
                        gratuity.minvalue ?? 0, gratuity.maxvalue ?? 100);
                }
                else
                {
                    maxDec = "0.00";
                    gratuityValue = DecimalForm.ShowPopup("Tip amount:", maxDec, null, gratuity.minvalue ?? 0, gratuity.maxvalue);
                }

                if (!gratuityValue.HasValue)
                    return false;

                // Re-validates the entered value against both limits. Example: maxvalue 20 with 25
                // entered gives "Value 25 does not fall within the limits (max 20)".
                if (gratuity.minvalue.HasValue && !(gratuityValue >= gratuity.minvalue) &&
                    gratuityValue.HasValue)
                {
                    GuiVars.SetActiveStatus(
                        $"Value {gratuityValue.Value.ToString(maxDec)} does not fall within the limits (min {gratuity.minvalue.Value.ToString(maxDec)})",
                        true);
                    return false;
                }

                if (gratuity.maxvalue.HasValue && !(gratuityValue <= gratuity.maxvalue) &&
                    gratuityValue.HasValue)
                {
                    GuiVars.SetActiveStatus(
                        $"Value {gratuityValue.Value.ToString(maxDec)} does not fall within the limits (max {gratuity.maxvalue.Value.ToString(maxDec)})",
                        true);
                    return false;
                }
            }

            return true;
        }
        catch (Exception ex)
        {
            TraceHelper.Ex(ex, typeof(MainHelper));
            return false;
        }
    } //method


    /// <summary>
    /// fnnr selects the mode: clear, fixed amount or percentage. A value passed in
    /// chargeAmountOrPercentageObj skips the popup; otherwise the operator is prompted.
    /// </summary>
    public static void Func_ServiceChargeOverride_SetClear(
        FnNumbers fnnr = FnNumbers.ServiceCharge_Clear,
        object chargeAmountOrPercentageObj = null!
    )
    {
        // Upper limit offered by the percentage popup.
        var maxPercentage = 100;
        try
        {
            var receipt = DbVars.receipt;
            if (!receipt.IsNotNullAndNotFinalized())
                return;

            RR rr = null;
            Users exeUser = null;
            // Clearing passes null amount, percentage and entity, but still needs the override
            // security profile.
            if (fnnr == FnNumbers.ServiceCharge_Clear)
            {
                if (!CheckLevel(StrProfiles.secpro_servicecharge_override,
                        $"Clear Service Charge (Override)", out exeUser))
                    return;

                rr = DbOrder.TipOrServiceChargeReceipt(null, receipt,
                    DbOrder.TipOrServiceChargeSetMode.ServiceChargeOverride,
                    null, null, null, true, exeUser, fnnr);
            }
            else
            {
                // Parsed with invariant culture. When the object is null or cannot be converted,
                // the result has no value and the popup below is shown instead.
                var chargeAmount =
                    ObjHelper.Object2DecimalInvariant(chargeAmountOrPercentageObj);

                if (fnnr == FnNumbers.ServiceCharge_Amount)
                {
                    // Amount mode asks for a non-negative value with no upper limit. The security
                    // prompt is shown only after a value is known, so its text can include that
                    // value.
                    if (!chargeAmount.HasValue)
                    {
                        chargeAmount = DecimalForm.ShowPopup("Service Charge amount:", "0.00", null,
                            0, null);
                        if (!chargeAmount.HasValue)
                            return;
                    }

                    if (!CheckLevel(StrProfiles.secpro_servicecharge_override, $"Set Service Charge {chargeAmount:0.00}",
                            out exeUser))
                    {
                        return;
                    }

                    // The amount goes into the fourth argument, the same slot a fixed tip uses.
                    rr = DbOrder.TipOrServiceChargeReceipt(null, receipt,
                        DbOrder.TipOrServiceChargeSetMode.ServiceChargeOverride,
                        chargeAmount.Value, null, null, true, exeUser, fnnr);
                }
                else if (fnnr == FnNumbers.ServiceCharge_Percentage)
                {
                    // Percentage mode asks for a value between 0 and maxPercentage, formatted to
                    // three decimals.
                    if (!chargeAmount.HasValue)
                    {
                        chargeAmount = DecimalForm.ShowPopup("Service Charge %:", "0.###", null,
                            0, maxPercentage);
                        if (!chargeAmount.HasValue)
                            return;
                    }

                    if (!CheckLevel(StrProfiles.secpro_servicecharge_override, $"Set Service Charge {chargeAmount:0.###}%",
                            out exeUser))
                    {
                        return;
                    }

                    // The percentage goes into the fifth argument, mirroring the percentage-tip
                    // call.
                    rr = DbOrder.TipOrServiceChargeReceipt(null, receipt,
                        DbOrder.TipOrServiceChargeSetMode.ServiceChargeOverride,
                        null, chargeAmount.Value, null, true, exeUser, fnnr);
                }
            }

            // For any fnnr other than the three handled modes, rr stays null, nothing is written,
            // and the basket is still reloaded.
            if (rr is not null && rr.IsError)
            {
                GuiVars.SetActiveStatus(rr.Text, rr.IsError);
            }

            GuiVars.CurrentMainPanel.OnReloadBasket(GuiVars.CurrentMainPanel, new MainUserControl.ReloadBasket_Args
            {
                receipt = DbVars.receipt
            });
        }
        catch (Exception ex)
        {
            TraceHelper.Ex(ex, typeof(MainHelper));
        }
        finally
        {
            GuiVars.CurrentMainPanel.ZeroFunc(true, false);
        }
    } //method


    /// <summary>
    /// Adds a surcharge item and returns the result from DbOrder.SurchargeAdd, or null on any abort
    /// or exception. Explicit value, minimum and maximum arguments take priority over the payment's
    /// surcharge defaults.
    /// </summary>
    public static RR? Func_Surcharge(object sender, FnNumbers fnnr, object valueObj = null!, object? valueMinObj = null!, 
        object? valueMaxObj = null!, Payments? payment = null, bool checkPaymentTriggerAmount = false,
        bool popupAboutSuccess = false)
    {
        try
        {
            var receipt = DbVars.receipt;
            if (!receipt.IsNotNullAndNotFinalized())
                return null;

            // With checkPaymentTriggerAmount set, the surcharge applies only when the remaining
            // receipt total reaches the payment's trigger amount. Example: a rest of 8.00 against
            // a trigger of 10.00 returns null.
            if (payment != null && checkPaymentTriggerAmount)
            {
                if (receipt.total_rest_brutto < payment.surcharge_trigger_amount)
                    return null;
            }

            // The article comes from the sender first and from the payment's surcharge article
            // second.
            var article = Sender2Article(sender, out _) ?? payment?.surcharge_article;
            if (article is null)
            {
                GuiVars.SetActiveStatus("Surcharge Item not found", isFailure: true);
                return null;
            }

            if (!article.isactive)
            {
                GuiVars.SetActiveStatus($"{article.name} is disabled", isFailure: true);
                return null;
            }

            var value = ObjHelper.Object2DecimalInvariant(valueObj) ?? payment?.surcharge_value;
            var valueMin = ObjHelper.Object2DecimalInvariant(valueMinObj) ?? payment?.surcharge_value_min;
            var valueMax = ObjHelper.Object2DecimalInvariant(valueMaxObj) ?? payment?.surcharge_value_max;

            // Builds a label such as the payment name followed by the article's receipt name,
            // skipping empty parts. It is reused in every prompt and message below.
            var prefix = StrHelper.JoinNotNOE(" ", payment?.name, article.ReceiptName);
            // Surcharge_Percentage switches to percentage mode: three decimals, a "%" suffix and a
            // default 0..100 popup range.
            var isTip = fnnr == FnNumbers.Surcharge_Percentage;
            var maxDec = isTip ? "0.###" : "0.00";

            // The operator is prompted when no value was given or the payment's surcharge is
            // manual. A known value pre-fills the popup. The percentage prompt shows the remaining
            // total that the percentage will apply to.
            if (value is null || payment != null && payment.IsSurchargeManualType)
            {
                if (isTip)
                {
                    value = DecimalForm.ShowPopup(
                        $"{prefix} % of {receipt.total_rest_brutto:N2}:",
                        maxDec, value,
                        valueMin ?? 0, valueMax ?? 100);
                }
                else
                {
                    value = DecimalForm.ShowPopup(
                        $"{prefix} amount:",
                        maxDec, value,
                        valueMin ?? 0, valueMax);
                }

                if (value is null)
                    return null;
            }

            var valueStr = value.Value.ToString(maxDec) + (isTip ? "%" : null);

            // Out-of-range values are not rejected outright. The operator may confirm, but then
            // must also pass the override security check. A dismissed YesNoForm, which gives null,
            // counts as no.
            if (valueMin.HasValue && !(value >= valueMin) && value.HasValue)
            {
                var valueMinStr = valueMin.Value.ToString(maxDec) + (isTip ? "%" : null);
                var topup = YesNoForm.ShowPopup(
                    $"{prefix} {valueStr} does not fall within the limits (min {valueMinStr})\n\nDo you want to proceed?");

                if (!topup.GetValueOrDefault())
                    return null;

                if (!CheckLevel(StrProfiles.secpro_override_credit_limit,
                        $"Override {prefix} min limit {valueMinStr} by {valueStr}",
                        out _))
                {
                    return null;
                }
            }

            // The maximum limit gets the same confirm-then-override handling as the minimum.
            if (valueMax.HasValue && !(value <= valueMax) && value.HasValue)
            {
                var valueMaxStr = valueMax.Value.ToString(maxDec) + (isTip ? "%" : null);
                var topup = YesNoForm.ShowPopup(
                    $"{prefix} {valueStr} does not fall within the limits (max {valueMaxStr})\n\nDo you want to proceed?");

                if (!topup.GetValueOrDefault())
                    return null;

                if (!CheckLevel(StrProfiles.secpro_override_credit_limit,
                        $"Override {prefix} max limit {valueMaxStr} by {valueStr}",
                        out _))
                {
                    return null;
                }
            }

            // The surcharge profile is checked last, after any limit overrides. Its user is the
            // one recorded on the surcharge.
            if (!CheckLevel(StrProfiles.secpro_surcharge, $"Add {prefix} {valueStr}",
                    out var exeUser))
            {
                return null;
            }

            var rr = DbOrder.SurchargeAdd(null, receipt, fnnr, value.Value, article, prefix, exeUser: exeUser);
            if (RRHelper.IsNotOk(rr))
            {
                GuiVars.SetActiveStatus(rr);
            }

            // The basket reloads with the result's tag as the selected object, so the new item can
            // be highlighted.
            GuiVars.CurrentMainPanel.OnReloadBasket(GuiVars.CurrentMainPanel, new MainUserControl.ReloadBasket_Args
            {
                receipt = DbVars.receipt,
                selectedObject = rr.GetTag()
            });

            // The confirmation reads total_brutto from the added item, which is only available
            // when the tag is RItems.
            if (popupAboutSuccess && rr.IsOk() && rr.GetTag() is RItems ri)
                GuiVars.SetActiveStatus($"{prefix} {ri.total_brutto:C} added", isFailure: false);

            return rr;
        }
        catch (Exception ex)
        {
            TraceHelper.Ex(ex, typeof(MainHelper));
            return null;
        }
        finally
        {
            GuiVars.CurrentMainPanel.ZeroFunc(true, false);
        }
    } //method


    /// <summary>
    /// A null list means every receipt item is passed on, labelled "All". A given list is first
    /// narrowed to active surcharge parents, and if nothing remains the method returns silently
    /// without a security prompt.
    /// </summary>
    public static void Func_Surcharge_Clear(IList<RItems>? ritemsToVoid = null)
    {
        try
        {
            var receipt = DbVars.receipt;
            if (!receipt.IsNotNullAndNotFinalized())
                return;

            //only when surcharge is selected or all
            string? itemsToVoidStr = null;
            if (ritemsToVoid is null)
            {
                ritemsToVoid = receipt.ritems.ToList();
                itemsToVoidStr = "All";
            }
            else
            {
                ritemsToVoid = ritemsToVoid.Where(i => i.IsActiveParentExTypeSurcharge).ToList();
                if (ritemsToVoid.IsNOE())
                    return;

                // The item names form the label in the security prompt, e.g. "Clear Card fee,
                // Delivery Surcharges".
                itemsToVoidStr = StrHelper.JoinNotNOE(", ", ritemsToVoid.Select(i => i.name).ToArray());
            }

            if (!CheckLevel(StrProfiles.secpro_surcharge, $"Clear {itemsToVoidStr} Surcharges",
                    out var exeUser))
                return;

            RR? rr = null;
            // DbOrder.SurchargeClear performs the voiding, and errors are shown in the status bar.
            rr = DbOrder.SurchargeClear(null, receipt, ritemsToVoid, exeUser: exeUser);
            if (RRHelper.IsNotOk(rr))
            {
                GuiVars.SetActiveStatus(rr);
            }

            GuiVars.CurrentMainPanel.OnReloadBasket(GuiVars.CurrentMainPanel, new MainUserControl.ReloadBasket_Args
            {
                receipt = DbVars.receipt
            });
        }
        catch (Exception ex)
        {
            TraceHelper.Ex(ex, typeof(MainHelper));
        }
        finally
        {
            GuiVars.CurrentMainPanel.ZeroFunc(true, false);
        }
    } //method


    /// <summary>
    /// A single-item wrapper around Func_Surcharge_Clear. A null item does nothing, and a
    /// non-surcharge item is dropped by the filter there, so nothing happens.
    /// </summary>
    public static void Func_Surcharge_Remove(RItems? ritemToVoid)
    {
        if (ritemToVoid is not null)
        {
            Func_Surcharge_Clear(new List<RItems> { ritemToVoid });
        }
    } //method


    /// <summary>
    /// Sets an article's stock quantity to an absolute value. This path does not touch
    /// DbVars.receipt.
    /// </summary>
    public static void Func_Article_Qty_Edit_Lookup(Articles? article, string? menuIdOrCtrlModeStr = null)
    {
        try
        {
            if (article is null)
            {
                // The string is resolved as a menu id or control mode through
                // Func_MenuItem_menuIdOrCtrlModeStr_RAW. Without one, the operator picks an
                // article from ArticlesUC.
                if (StrHelper.IsNotNOE(menuIdOrCtrlModeStr))
                {
                    article = Func_MenuItem_menuIdOrCtrlModeStr_RAW(menuIdOrCtrlModeStr, out _)?.article;
                }
                else
                {
                    article = EntityPopup<Articles>.Popup(null, new ArticlesUC(), null,
                        false, false, true, false, true) as Articles;
                }

                if (article is null)
                    return;
            }

            // QtySum is refreshed first, with a ReadUncommitted read, so the popup pre-fills the
            // current quantity and the security message can show it.
            article.RefreshQtySum(null, IsolationLevel.ReadUncommitted);
            var maxDec = "0.###";
            var qtyToSet = article.QtySum;

            var form = DecimalForm.ShowPopupExt($"Set QTY for {article.name}", maxDec, qtyToSet,
                null, null, true, true, true);
            // A null form or a result without success counts as cancel.
            if (form is null || !form.ResultSuccess)
                return;

            qtyToSet = form.ResultDecimal;
            // The security prompt states both the new and the current quantity. Example: Set
            // "Cola" QTY = 24 (current qty 18).
            if (!CheckLevel(StrProfiles.secpro_set_stockqty, $"Set \"{article.name}\" QTY = {qtyToSet:0.###} (current qty {article.QtySum:0.###})", out var exeUser))
                return;

            var rr = DbRestaurant.SetArticleStockQty(null, article, qtyToSet, exeUser: exeUser);
            if (RRHelper.IsNotOk(rr))
            {
                GuiVars.SetActiveStatus(rr);
            }
        }
        catch (Exception ex)
        {
            TraceHelper.Ex(ex, typeof(MainHelper));
        }
        finally
        {
            // Unlike the other entry points, the panel returns to the client view only when it is
            // not the welcome panel.
            GuiVars.CurrentMainPanel.ZeroFunc(
                mainBackToClient: !GuiVars.CurrentMainPanel.IsWelcomeMainPanel
            );
        }
    } //method
} //class
