/*
 * Turns a point-of-sale entity such as a menu item, modifier, article, user, table, payment or
 * report into a Krypton button: it picks the function number and argument the button will fire,
 * the main and extra caption, the image, and the colours. The constructor and the instance
 * SetFields both pass through the static SetFields, which stores the entity in Tag and then
 * switches on its runtime type. Item and modifier branches build their extra caption from
 * quantity, price, stock and label fragments and then call SetCustomStyles with the entity's
 * stored colours and fonts. SetUserAdditionalFields can run after SetFields for a Users entity to
 * replace the login function with a clock action based on the user's shift state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GUIs.Raw;
using Krypton.Toolkit;
using static StandardDataDb.Api.ApiGloriaFood;
using static StandardDataDb.Api.ApiHotelier;
using static StandardDataDb.Api.ApiQ2B;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;

namespace GUIs.Common.All {
    /// <summary>
    /// A Krypton button that knows which entity it shows and which function it runs, built on
    /// FunctionButtonRaw; SetFields relies on the IOriginalButton and IFunctionButton interfaces
    /// being implemented on it.
    /// </summary>
    public class FunctionButton : FunctionButtonRaw {
        public FunctionButton() {
            // Applies the base initial styles; the entity constructor chains here first, so sample
            // styles and entity colours are applied on top of these.
            FastKryptonButtonHelper.SetInitStyles(this);
        }

        /// <summary>
        /// Builds a button in one step: init styles via this(), then styles copied from btnSample,
        /// then the entity fields, in that order so entity-specific colours win over the sample's;
        /// the bool from SetFields is discarded, so a failed mapping is not visible to the caller.
        /// </summary>
        public FunctionButton(object entity, KryptonButton btnSample = null, bool imageToBackground = true, PriceLevels receiptPriceLevel = null, bool? editMode = null) : this() {
            FastKryptonButtonHelper.CopyStyles(this, btnSample);
            SetFields(this, entity, imageToBackground, receiptPriceLevel, editMode);
        }

        /// <summary>
        /// Rebinds an existing button to a new entity, always with imageToBackground set to true;
        /// returns the static method's success flag.
        /// </summary>
        public bool SetFields(object entity, PriceLevels receiptPriceLevel = null, bool? editMode = null) {
            return SetFields(this, entity, true, receiptPriceLevel, editMode);
        }

        /// <summary>
        /// Returns true only when the entity's type matched one of the switch cases and no
        /// exception was thrown; false for a button without IOriginalButton, a null entity, a
        /// button without IFunctionButton, an unmatched type, or an exception.
        /// </summary>
        public static bool SetFields(KryptonButton btn, object entity, bool imageToBackground, PriceLevels receiptPriceLevel = null, bool? editMode = null) {
            try {
                // Tag is assigned before any check, so even on a false return the button still
                // carries the entity (or null).
                btn.Tag = entity;

                if (!(btn is IOriginalButton originalButton))
                    return false;

                // Edit mode is applied before the null-entity check, so passing editMode with a
                // null entity still changes the mode and then returns false.
                if (editMode != null)
                    originalButton.EditMode = editMode.Value;

                if (entity == null || !(btn is IFunctionButton functionButton)) return false;
                functionButton.LastPriceLevel = receiptPriceLevel;
                // Cases are tested top to bottom, so an entity matching an earlier pattern never
                // reaches a later one; the RawBaseEntity case sits near the end, after the
                // specific types.
                switch (entity) {
                    case MenuItems menuItem: {
                            functionButton.FunctionNumber = menuItem.fnnrEnum;
                            functionButton.FunctionArg1 = menuItem.fnarg1;
                            functionButton.FunctionArg2 = menuItem.fnarg2;
                            functionButton.FunctionArg3 = menuItem.fnarg3;
                            functionButton.FunctionYesOrNo = menuItem.fnyesorno;

                            var originalExtraText = menuItem.extraname;
                            // Starting background override: grey for an inactive item, otherwise
                            // null so the item's own backcolor applies later in SetCustomStyles;
                            // stock checks below can replace it with DarkGray.
                            Color? overrideBackColor = menuItem.isactive ? null : (Color?)Color.Gray;

                            if (menuItem.fnnrIsItemOrModifier) {
                                // Price and stock fields are filled only when the function is an
                                // item or modifier; other menu items (links, plain functions)
                                // leave them unchanged.
                                functionButton.LastArticlePrice = menuItem.GetPrice(receiptPriceLevel, false)?.brutto;
                                functionButton.LastArticleIsStock = menuItem.article != null && menuItem.article.isstock;
                                functionButton.LastArticleQty = menuItem.article?.QtySum;

                                // A quantity other than one is shown with up to three decimals,
                                // e.g. 2.5 gives "x2.5" and 3 gives "x3"; a quantity of exactly
                                // one shows nothing.
                                var qtyText = menuItem.Quantity != 1 ? $"x{menuItem.Quantity:0.###}" : null;
                                // The price shows when the app setting asks for prices or the item
                                // is an EA modifier, which always shows its price with an "EA"
                                // suffix; e.g. 3.5 gives "3.50" or "3.50EA". A null price shows
                                // nothing.
                                var priceText = functionButton.LastArticlePrice != null && (AppSetts.MenuItemButtonDisplayPrice || menuItem.fnnrIsModifierEA) ? $"{functionButton.LastArticlePrice:0.00}{(menuItem.fnnrIsModifierEA ? "EA" : null)}" : null;
                                var stockQtyText = null as string;
                                if (functionButton.LastArticleIsStock && functionButton.LastArticleQty != null && AppSetts.MenuItemButtonDisplayQty) {
                                    // Scale articles get a "kg" unit, e.g. 1.25 gives "[1.25 kg]",
                                    // others "[4]"; a quantity of zero or below dims the button to
                                    // DarkGray.
                                    stockQtyText = menuItem.article.isscale ? $"[{functionButton.LastArticleQty:0.###} kg]" : $"[{functionButton.LastArticleQty:0.###}]";
                                    if (functionButton.LastArticleQty <= 0)
                                        overrideBackColor = Color.DarkGray;
                                }

                                // The out-of-stock flag is a nullable bool compared to true, so
                                // null counts as in stock; this check runs last, so it wins over
                                // the inactive grey.
                                if (menuItem.isoutofstock == true)
                                    overrideBackColor = Color.DarkGray;

                                // Assembles the extra caption as "qty price stock extraname"
                                // separated by spaces, e.g. "x2 3.50 [4]" followed by the item's
                                // own extra name.
                                originalExtraText = StrHelper.JoinNotNOE(" ", qtyText, priceText, stockQtyText, originalExtraText);
                            }
                            else if (menuItem.IsLinkModeEmbed && menuItem.linkmenucat != null) {
                                // Link menu items get a marker appended only when a linked
                                // category is set; embed is checked before combo popups, so an
                                // item that is both is marked "*EMBED*".
                                originalExtraText += "*EMBED*";
                            }
                            else if (menuItem.IsLinkModeComboPopups && menuItem.linkmenucat != null) {
                                originalExtraText += "*COMBO*";
                            }

                            // Modifier functions get a solid border, everything else the Sigma
                            // style, set before SetCustomStyles so its border colour and width
                            // apply on top.
                            btn.StateCommon.Border.ColorStyle = (menuItem.fnnrIsModifier ? PaletteColorStyle.Solid : PaletteColorStyle.Sigma);
                            SetCustomStyles(btn, overrideBackColor, menuItem.backcolor, menuItem.bordercolor, menuItem.borderwidth, menuItem.fontcolor, menuItem.fontsize, menuItem.fontstyle, menuItem.extrafontcolor, menuItem.extrafontsize, menuItem.extrafontstyle);
                            // Text, extra text and images go through the SetOriginal* calls, which
                            // hand back the values passed on to SetTextAndImage, so the button
                            // also keeps the unmodified caption and images.
                            FastKryptonButton.SetTextAndImage(btn, originalButton.SetOriginalText(menuItem.DisplayName), originalButton.SetOriginalExtraText(originalExtraText), originalButton.SetOriginalImages(menuItem.ImageBitmap, imageToBackground), imageToBackground);
                        }
                        break;
                    case ModifItems modifItem: {
                            var originalExtraText = modifItem.extraname;
                            // The base act holds the modifier's selection, open-quantity flag and
                            // added cost; every use below checks it for null.
                            var baseModifItemAct = modifItem.BaseModifItemAct;

                            functionButton.LastArticleIsStock = modifItem.article != null && modifItem.article.isstock;
                            functionButton.LastArticleQty = modifItem.article?.QtySum;

                            string priceText = null;
                            // The added cost shows only when it is non-null and non-zero, e.g. 0.5
                            // gives "0.50EA"; a zero cost leaves the price fragment out.
                            var addCostTotalBrutto = baseModifItemAct?.AddCostTotalBrutto(receiptPriceLevel);
                            if (addCostTotalBrutto != null && addCostTotalBrutto != 0)
                                priceText = $"{addCostTotalBrutto.Value:0.00}EA";

                            Color? overrideBackColor = modifItem.isactive ? null : (Color?)Color.Gray;
                            var stockQtyText = null as string;
                            // Same stock text and DarkGray rule as the menu-item branch, with an
                            // extra null check on the article.
                            if (functionButton.LastArticleIsStock && modifItem.article != null && functionButton.LastArticleQty != null && AppSetts.MenuItemButtonDisplayQty) {
                                stockQtyText = modifItem.article.isscale ? $"[{functionButton.LastArticleQty:0.###} kg]" : $"[{functionButton.LastArticleQty:0.###}]";
                                if (functionButton.LastArticleQty <= 0)
                                    overrideBackColor = Color.DarkGray;
                            }
                            // This branch's label reads "Open Qty", while the ModifItemActs branch
                            // uses "Open-Qty".
                            string openQtyLabel = baseModifItemAct != null && baseModifItemAct.isopenqty ? "Open Qty" : null;

                            originalExtraText = StrHelper.JoinNotNOE(" ", priceText, stockQtyText, openQtyLabel, originalExtraText);
                            // A solid border marks a modifier that is selected or flagged for
                            // add-if-min or for the category total minimum or maximum; otherwise
                            // Sigma.
                            btn.StateCommon.Border.ColorStyle = ((baseModifItemAct != null && baseModifItemAct.isselected) || modifItem.isadd_ifmin || modifItem.ismodifcat_total_brutto_min || modifItem.ismodifcat_total_brutto_max) ? PaletteColorStyle.Solid : PaletteColorStyle.Sigma;
                            SetCustomStyles(btn, overrideBackColor, modifItem.backcolor, modifItem.bordercolor, modifItem.borderwidth, modifItem.fontcolor, modifItem.fontsize, modifItem.fontstyle, modifItem.extrafontcolor, modifItem.extrafontsize, modifItem.extrafontstyle);
                            FastKryptonButton.SetTextAndImage(btn, originalButton.SetOriginalText(modifItem.DisplayName), originalButton.SetOriginalExtraText(originalExtraText), originalButton.SetOriginalImages(modifItem.ImageBitmap, imageToBackground), imageToBackground);
                        }
                        break;
                    case ModifItemActs modifItemAct: {
                            // The act's own modifier item supplies the stock, colour and font
                            // data; the act itself supplies price, selection and open quantity.
                            var modifItem = modifItemAct.modifitem;
                            var originalExtraText = modifItem.extraname;
                            functionButton.LastArticleIsStock = modifItem.article != null && modifItem.article.isstock;
                            functionButton.LastArticleQty = modifItem.article?.QtySum;

                            var priceText = null as string;
                            // Unlike the ModifItems branch, the added cost is also stored as
                            // LastArticlePrice, so the button keeps the value it displayed; zero
                            // is stored but not shown.
                            functionButton.LastArticlePrice = modifItemAct.AddCostTotalBrutto(receiptPriceLevel);
                            if (functionButton.LastArticlePrice != null && functionButton.LastArticlePrice != 0)
                                priceText = $"{functionButton.LastArticlePrice:0.00}EA";

                            Color? overrideBackColor = modifItem.isactive ? null : (Color?)Color.Gray;
                            var stockQtyText = null as string;
                            if (functionButton.LastArticleIsStock && functionButton.LastArticleQty != null && AppSetts.MenuItemButtonDisplayQty) {
                                stockQtyText = modifItem.article.isscale ? $"[{functionButton.LastArticleQty:0.###} kg]" : $"[{functionButton.LastArticleQty:0.###}]";
                                if (functionButton.LastArticleQty <= 0)
                                    overrideBackColor = Color.DarkGray;
                            }

                            string openQtyLabel;
                            // An open quantity already set on the button takes priority and is
                            // shown with its value, e.g. 3 gives "Open-Qty 3"; otherwise the act's
                            // flag decides whether the bare label shows.
                            if (functionButton.OpenQty != null)
                                openQtyLabel = $"Open-Qty {functionButton.OpenQty:0.###}";
                            else
                                openQtyLabel = modifItemAct.isopenqty ? "Open-Qty" : null;

                            originalExtraText = StrHelper.JoinNotNOE(" ", priceText, stockQtyText, openQtyLabel, originalExtraText);
                            // Only the act's own selection decides the border style here.
                            btn.StateCommon.Border.ColorStyle = modifItemAct.isselected ? PaletteColorStyle.Solid : PaletteColorStyle.Sigma;
                            SetCustomStyles(btn, overrideBackColor, modifItem.backcolor, modifItem.bordercolor, modifItem.borderwidth, modifItem.fontcolor, modifItem.fontsize, modifItem.fontstyle, modifItem.extrafontcolor, modifItem.extrafontsize, modifItem.extrafontstyle);
                            FastKryptonButton.SetTextAndImage(btn, originalButton.SetOriginalText(modifItemAct.DisplayName), originalButton.SetOriginalExtraText(originalExtraText), originalButton.SetOriginalImages(modifItemAct.ModifItemImageBitmap, imageToBackground), imageToBackground);
                        }
                        break;
                    case Articles article: {
                            // Articles default to a buy function; a kitchen-note type is checked
                            // before the label type, so an article that is both gets the
                            // kitchen-note function.
                            FnNumbers fnNumber = FnNumbers.Item_Buy_ID;
                            if (article.IsKitchenNoteType)
                                fnNumber = FnNumbers.Kitchen_Note_ID;
                            else if (article.IsLabelType)
                                fnNumber = FnNumbers.Label_ID;

                            functionButton.FunctionNumber = fnNumber;
                            // The article id is passed as a string argument for the function to
                            // use.
                            functionButton.FunctionArg1 = article.id.ToString();

                            string extraText = null;
                            if (article.IsLabelType)
                                extraText = StrHelper.JoinNotNOE(" ", article.GroupName, article.plu != null ? $"[{article.plu}]" : null);

                            FastKryptonButton.SetTextAndImage(btn, originalButton.SetOriginalText(article.DisplayName), originalButton.SetOriginalExtraText(extraText), originalButton.SetOriginalImages(article.ImageBitmap, imageToBackground), imageToBackground);
                        }
                        break;
                    case MenuCategories menuCat: {
                            // A stored ARGB int sets both gradient colours to the same value for a
                            // flat fill; with no stored colour the button keeps its current back
                            // colour.
                            if (menuCat.backcolor is int backcolor1) {
                                btn.StateCommon.Back.Color1 = Color.FromArgb(backcolor1);
                                btn.StateCommon.Back.Color2 = btn.StateCommon.Back.Color1;
                            }

                            string extraText = null;
                            // Inactive wins over hidden, so a category that is both shows
                            // "inactive".
                            if (!menuCat.isactive)
                                extraText = "inactive";
                            else if (!menuCat.isvisible)
                                extraText = "hidden";

                            // The extra text goes straight into SetTextAndImage without
                            // SetOriginalExtraText, so only the main text and images are recorded
                            // as originals here.
                            FastKryptonButton.SetTextAndImage(btn, originalButton.SetOriginalText(menuCat.name), extraText, originalButton.SetOriginalImages(menuCat.ImageBitmap, imageToBackground), imageToBackground);
                        }
                        break;
                    case Users user: {
                            // A user button logs that user in by id; SetUserAdditionalFields can
                            // later replace this function with a clock action.
                            functionButton.FunctionNumber = FnNumbers.Login_User_By_ID;
                            functionButton.FunctionArg1 = user.id.ToString();
                            FastKryptonButton.SetTextAndImage(btn, originalButton.SetOriginalText(user.name), null, originalButton.SetOriginalImages(user.ImageBitmap, imageToBackground), imageToBackground);
                        }
                        break;
                    case Desks desk:
                        // Tables, and the cases below that assign OriginalText and
                        // OriginalExtraText directly, set no image and do not call
                        // SetTextAndImage.
                        functionButton.FunctionNumber = FnNumbers.Table_OpenBy_ID;
                        functionButton.FunctionArg1 = desk.id.ToString();
                        originalButton.OriginalText = desk.name;
                        break;
                    case Payments pay: {
                            functionButton.FunctionNumber = FnNumbers.Payment_Add;
                            functionButton.FunctionArg1 = pay.id.ToString();

                            if (pay.backcolor is int backcolor2) {
                                btn.StateCommon.Back.Color1 = Color.FromArgb(backcolor2);
                                btn.StateCommon.Back.Color2 = btn.StateCommon.Back.Color1;
                            }

                            string payExtraText = null;
                            // Only a non-default currency shows extra text: the currency name and
                            // symbol, then on a new line its rate with up to eight decimals, e.g.
                            // "Rate = 1.0825".
                            if (!pay.IsDefaultCurrency) {
                                payExtraText = $"{pay.CurrencyNameWithSymbol}\nRate = {pay.CurrencyRate:0.########}";
                            }
                            FastKryptonButton.SetTextAndImage(btn, originalButton.SetOriginalText(pay.name), originalButton.SetOriginalExtraText(payExtraText), originalButton.SetOriginalImages(pay.ImageBitmap, imageToBackground), imageToBackground);
                        }
                        break;
                    case PriceLevels priceLevel:
                        if (priceLevel.backcolor is int backcolor3) {
                            btn.StateCommon.Back.Color1 = Color.FromArgb(backcolor3);
                            btn.StateCommon.Back.Color2 = btn.StateCommon.Back.Color1;
                        }

                        originalButton.OriginalText = priceLevel.name;
                        // Builds up to two lines: "Card Required" and a customer line; with both
                        // customer flags set the second line reads "Customer Prompt && Required",
                        // with one flag just that word.
                        originalButton.OriginalExtraText = StrHelper.JoinNotNOE("\n", priceLevel.IsVipCardAndRequired ? "Card Required" : null, priceLevel.isaskcustomer || priceLevel.iscustomerrequired ? "Customer " + StrHelper.JoinNotNOE(" && ", priceLevel.isaskcustomer ? "Prompt" : null, priceLevel.iscustomerrequired ? "Required" : null) : null);
                        break;
                    case DeleteCodes deleteCode:
                        if (deleteCode.backcolor is int backcolor4) {
                            btn.StateCommon.Back.Color1 = Color.FromArgb(backcolor4);
                            btn.StateCommon.Back.Color2 = btn.StateCommon.Back.Color1;
                        }

                        originalButton.OriginalText = deleteCode.name;
                        // A delete code that is not consumed gets an empty string instead of null
                        // for its extra text.
                        originalButton.OriginalExtraText = deleteCode.isconsumed ? "CONSUMED" : "";
                        break;
                    case Discounts discount: {
                            // Minimum and maximum limits are joined with a comma, e.g. "min 5, max
                            // 20"; either can be missing.
                            var priceLimitText = StrHelper.JoinNotNOE(", ", discount.minvalue != null ? $"min {discount.MinValueDisplay}" : null, discount.maxvalue != null ? $"max {discount.MaxValueDisplay}" : null);

                            originalButton.OriginalText = discount.name;
                            // Same card and customer lines as price levels, placed below the limit
                            // line.
                            originalButton.OriginalExtraText = StrHelper.JoinNotNOE("\n", priceLimitText, discount.IsVipCardAndRequired ? "Card Required" : null, discount.isaskcustomer || discount.iscustomerrequired ? "Customer " + StrHelper.JoinNotNOE(" && ", discount.isaskcustomer ? "Prompt" : null, discount.iscustomerrequired ? "Required" : null) : null);
                        }
                        break;
                    case Gratuities gratuity: {
                            string priceLimitText = null;
                            // Builds the same "min …, max …" text as the discount case, using
                            // explicit branches.
                            if (gratuity.minvalue != null && gratuity.maxvalue != null)
                                priceLimitText = $"min {gratuity.MinValueDisplay}, max {gratuity.MaxValueDisplay}";
                            else if (gratuity.minvalue != null)
                                priceLimitText = $"min {gratuity.MinValueDisplay}";
                            else if (gratuity.maxvalue != null)
                                priceLimitText = $"max {gratuity.MaxValueDisplay}";

                            originalButton.OriginalText = gratuity.name;
                            originalButton.OriginalExtraText = priceLimitText;
                        }
                        break;
                    case OrderStates orderState: {
                            if (orderState.backcolor is int backcolor5) {
                                btn.StateCommon.Back.Color1 = Color.FromArgb(backcolor5);
                                btn.StateCommon.Back.Color2 = btn.StateCommon.Back.Color1;
                            }

                            // The displayed name depends on the receipt price level passed in, so
                            // the same order state can read differently per level.
                            originalButton.OriginalText = orderState.GetNameByPriceLevel(receiptPriceLevel);
                        }
                        break;
                    case Addresses deliveryAddress:
                        originalButton.OriginalText = deliveryAddress.DeliveryAddressReceiptFormat;
                        originalButton.OriginalExtraText = deliveryAddress.name;
                        break;
                    case RPayments payment: {
                            // Colour rules in priority order: inactive is red; otherwise an
                            // integrated payment is orange while not sent and dark blue once sent;
                            // anything else stays blue.
                            Color backColor = Color.Blue;
                            if (!payment.IsActiveStatus)
                                backColor = Color.Red;
                            else if (payment.integrationtype != null) {
                                if (payment.IsApiStatusPayNotSent)
                                    backColor = Color.Orange;
                                else if (payment.IsApiStatusPaySent)
                                    backColor = Color.DarkBlue;
                            }
                            btn.StateCommon.Back.Color1 = backColor;
                            btn.StateCommon.Back.Color2 = btn.StateCommon.Back.Color1;

                            originalButton.OriginalText = payment.PaymentName;
                            // Extra text is the integration type name followed by the API pay
                            // status, the status only when an integration type is set.
                            originalButton.OriginalExtraText = StrHelper.JoinNotNOE(" ", payment.integrationtypeEnum?.ToString(), payment.integrationtype != null ? payment.ApiStatus_PayDisplay : null);
                        }
                        break;
                    case Quoteline qtLine: {
                            // The quote line's colour is a hex string; when it gives no colour the
                            // back colour is left unchanged.
                            var backColor = CtrlHelper.HexColorToColor(qtLine.color);
                            if (backColor != null) {
                                btn.StateCommon.Back.Color1 = backColor.Value;
                                btn.StateCommon.Back.Color2 = btn.StateCommon.Back.Color1;
                            }

                            originalButton.OriginalText = StrHelper.JoinNotNOE(", ", qtLine.room, qtLine.FullName);
                            // The maximum is added only when it is set and above zero, formatted
                            // as currency with the current culture, e.g. "#1204, Max $150.00".
                            originalButton.OriginalExtraText = StrHelper.JoinNotNOE(", ", $"#{qtLine.folioNo}", qtLine.maximum > (decimal)0 && qtLine.maximum != null ? $"Max {qtLine.maximum:C}" : null);
                        }
                        break;
                    case InhouseLine ihLine:
                        originalButton.OriginalText = StrHelper.JoinNotNOE(", ", ihLine.room, ihLine.surname);
                        originalButton.OriginalExtraText = StrHelper.JoinNotNOE(", ", $"#{ihLine.resno}", ihLine.split);
                        break;
                    case GfMappingItem gfItem: {
                            // A size name is preferred over the item name, then an option name;
                            // the mapped article name or "?" goes below. With no web item or
                            // option nothing is set, yet the method still returns true.
                            if (gfItem.WebItem != null) {
                                if (gfItem.WebSize != null) {
                                    originalButton.OriginalText = gfItem.WebSize.name;
                                    originalButton.OriginalExtraText = gfItem.Article != null ? gfItem.Article.name : "?";
                                }
                                else {
                                    originalButton.OriginalText = gfItem.WebItem.name;
                                    originalButton.OriginalExtraText = gfItem.Article != null ? gfItem.Article.name : "?";
                                }
                            }
                            else if (gfItem.WebOption != null) {
                                originalButton.OriginalText = gfItem.WebOption.name;
                                originalButton.OriginalExtraText = gfItem.Article != null ? gfItem.Article.name : "?";
                            }
                        }
                        break;
                    case Reports rep: {
                            originalButton.OriginalText = rep.name;
                            // Run-point flags show only in edit mode, e.g. "EOD, Cashup".
                            if (originalButton.EditMode)
                                originalButton.OriginalExtraText = StrHelper.JoinNotNOE(", ", rep.RunAtEod ? "EOD" : null, rep.RunAtClockOut ? "Clock Out" : null, rep.RunAtCashup ? "Cashup" : null);
                            // Inactive reports are DarkGray; active ones get Color.Empty, because
                            // SetCustomStyles clears the back colour when no override or stored
                            // colour is given.
                            SetCustomStyles(btn, rep.isactive ? null : (Color?)Color.DarkGray);
                        }
                        break;
                    case RawBaseEntity entity2:
                        originalButton.OriginalText = entity2.name;
                        break;
                    case StandardUtilities.ConfigProfiles entity2: {
                            originalButton.OriginalText = entity2.name;
                            // Shows the database name read from the profile's connection string
                            // and the profile's POS number.
                            originalButton.OriginalExtraText = $"{StandardUtilities.SqlHelper.GetDatabaseName(entity2.connstring)}, POS# {entity2.crnr}";
                        }
                        break;
                    // Int-string pairs arrive boxed as object and match here by value; only the
                    // string part is shown.
                    case KeyValuePair<int, string> entity3:
                        originalButton.OriginalText = entity3.Value;
                        break;
                    default:
                        // Any other entity type leaves the button untouched apart from Tag and
                        // edit mode and reports false.
                        return false;
                }
                return true;
            }
            catch (Exception ex) {
                // Exceptions are logged and turned into a false result instead of being rethrown.
                TraceHelper.Ex(ex, typeof(FunctionButton));
                return false;
            }
            finally {
                // Runs on every exit, including the early returns and the exception path, so
                // colour overrides are always reconciled after Tag or styles change.
                FastKryptonButtonHelper.FixOverrideColors(btn);
            }
        }

        /// <summary>
        /// Applies stored per-entity styling; only non-null arguments change the button, except the
        /// back colour, which is always reset.
        /// </summary>
        private static void SetCustomStyles(KryptonButton btn, Color? overrideBackColor = null, int? backcolor = null, int? bordercolor = null, int? borderwidth = null, int? fontcolor = null, decimal? fontsize = null, int? fontstyle = null, int? extrafontcolor = null, decimal? extrafontsize = null, int? extrafontstyle = null) {
            // An override colour, such as inactive or out-of-stock, beats the entity's stored back
            // colour; the stored int is read as ARGB.
            if (overrideBackColor == null && backcolor != null) {
                overrideBackColor = Color.FromArgb(backcolor.Value);
            }
            // With neither colour, both gradient colours become Color.Empty, so a colour left from
            // a previously bound entity does not carry over.
            btn.StateCommon.Back.Color1 = overrideBackColor ?? Color.Empty;
            btn.StateCommon.Back.Color2 = btn.StateCommon.Back.Color1;

            if (bordercolor != null) {
                btn.StateCommon.Border.Color1 = Color.FromArgb(bordercolor.Value);
                btn.StateCommon.Border.Color2 = btn.StateCommon.Border.Color1;
            }
            if (borderwidth != null) {
                btn.StateCommon.Border.Width = borderwidth.Value;
            }

            if (fontcolor != null) {
                btn.StateCommon.Content.ShortText.Color1 = Color.FromArgb(fontcolor.Value);
            }
            // A new Font is built only when the button already has one, taking any missing size or
            // style from it; e.g. size 14 with no style on a 10pt bold font gives 14pt bold in the
            // same family.
            if (fontsize != null || fontstyle != null) {
                if (btn.StateCommon.Content.ShortText.Font != null) {
                    var fontsizeVal = fontsize != null ? (float?)fontsize : null;
                    var oldButtonTextFontSize = fontsizeVal ?? btn.StateCommon.Content.ShortText.Font.Size;
                    // The stored int is cast straight to the FontStyle flags, so combined values
                    // such as bold plus italic come through as one number.
                    var fontstyleVal = fontstyle != null ? (FontStyle?)fontstyle : null;
                    var oldButtonTextFontStyle = fontstyleVal ?? btn.StateCommon.Content.ShortText.Font.Style;
                    btn.StateCommon.Content.ShortText.Font = new Font(btn.StateCommon.Content.ShortText.Font.FontFamily, oldButtonTextFontSize, oldButtonTextFontStyle);
                }
            }

            if (extrafontcolor != null) {
                btn.StateCommon.Content.LongText.Color1 = Color.FromArgb(extrafontcolor.Value);
            }
            // Same rebuild for the long (extra) text font, which is styled separately from the
            // main caption.
            if (extrafontsize != null || extrafontstyle != null) {
                if (btn.StateCommon.Content.LongText.Font != null) {
                    var extrafontsizeVal = extrafontsize != null ? (float?)extrafontsize : null;
                    var oldButtonExtraTextFontSize = extrafontsizeVal ?? btn.StateCommon.Content.LongText.Font.Size;
                    var extrafontstyleVal = extrafontstyle != null ? (FontStyle?)extrafontstyle : null;
                    var oldButtonExtraTextFontStyle = extrafontstyleVal ?? btn.StateCommon.Content.LongText.Font.Style;
                    btn.StateCommon.Content.LongText.Font = new Font(btn.StateCommon.Content.LongText.Font.FontFamily, oldButtonExtraTextFontSize, oldButtonExtraTextFontStyle);
                }
            }

        }

        /// <summary>
        /// Meant to run after SetFields for a user button; changes its function and colour to match
        /// the user's clock state. Errors are logged and swallowed.
        /// </summary>
        public static void SetUserAdditionalFields(FunctionButton btn, Users user) {
            try {
                // Clocked out is checked first, then on break, then clocked in; if none applies,
                // the function number set earlier (login by id) stays.
                if (user.IsClockedOut) {
                    btn.FunctionNumber = FnNumbers.Clock_In;
                    btn.BgColor = Color.Green;
                }
                else if (user.IsOnBreak) {
                    btn.FunctionNumber = FnNumbers.Clock_Break_Start;
                    btn.BgColor = Color.Red;
                }
                else if (user.IsClockedIn) {
                    btn.FunctionNumber = FnNumbers.Clock_Out;
                    btn.BgColor = Color.Blue;
                }
                // The currently logged-in user's button gets a red border; a null current user
                // skips this.
                if (DbVars.user != null && user.id == DbVars.user.id)
                    btn.StateCommon.Border.Color1 = Color.Red;

                var clockin = user.ActiveClockInOut;
                // With an active clock-in the extra text is replaced by its drawer display,
                // written directly to the button values rather than through the original extra
                // text.
                if (clockin != null)
                    btn.Values.ExtraText = clockin.DrawerPOSDisplay;
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(FunctionButton));
            }
        }
        public string ImageName { get; set; }
    }
}
