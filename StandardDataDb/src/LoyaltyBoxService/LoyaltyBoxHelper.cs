/*
 * Builds the request pieces a loyalty service client sends for a point-of-sale receipt, and reads
 * values back out of the responses. Receipts feed PrepareStandardHeader, PrepareLineItems and
 * PrepareTenderTypeId. PairDiscountLineItemsWithRItems maps the discounted lines of a redemption
 * response back to receipt items, using the Discount balance from GetDiscountBalance as a gate.
 * The other helpers convert between the service's string formats and local values: eight-digit
 * birthdays, Y/N flags, numeric country codes looked up in CountryCodes, and error checks for each
 * response type. All members are static, and the only state kept is the CountryCodes table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.LoyaltyBoxService;
using StandardPure;
using StandardUtilities;

namespace StandardDataDb.LoyaltyBoxService
{
    public static class LoyaltyBoxHelper
    {
        #region public const members

        /// <summary>
        /// Used for terminalDateTime in request headers; HH gives a 24-hour clock.
        /// </summary>
        public const string DateTimeFormatG = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Balance entries are matched on valueCode against these exact strings using ordinal
        /// string equality.
        /// </summary>
        public const string PointsValueCode = "Points";
        public const string DiscountValueCode = "Discount";
        public const string GenderCodeMale = "M";
        public const string GenderCodeFemale = "F";
        /// <summary>
        /// Fallback key for country parsing. In CountryCodes it maps to South Africa, so
        /// unparseable country text yields that name in Country2Name and 197 in Country2Int.
        /// </summary>
        public const int DefaultCountryInt = 197;

        #endregion

        #region public static bool IsEnabledAndConfigured

        public static bool IsEnabledAndConfigured
        {
            get
            {
                // All five conditions must hold: the enabled flag plus a non-empty client id,
                // location id, username and password. If any one is missing, the check is false.
                return AppSetts.LoyaltyBox_Enabled &&
                      AppSetts.LoyaltyBox_ClientId.IsNotNOE() &&
                      AppSetts.LoyaltyBox_LocationId.IsNotNOE() &&
                      AppSetts.LoyaltyBox_Username.IsNotNOE() &&
                      AppSetts.LoyaltyBox_Password.IsNotNOE();
            }
        }

        #endregion

        #region public static RequestStandardHeaderComponent PrepareStandardHeader

        public static RequestStandardHeaderComponent PrepareStandardHeader(string apiLocationId,
                                                                           string apiClientId,
                                                                           Receipts receipt = null,
                                                                           CashRegisters currentCR = null)
        {
            // receipt and currentCR are optional; when either is null, requestId or terminalId is
            // left null instead of throwing. The terminal time is read from ClockHelper.Clock at
            // call time and formatted with DateTimeFormatG.
            return new()
            {
                systemId           = AppHelper.APPNAME_SHORT,
                locationId         = apiLocationId,
                clientId           = apiClientId,
                requestId          = receipt?.Number,
                terminalId         = currentCR?.nr.ToString(),
                terminalDateTime   = ClockHelper.Clock.ToString(DateTimeFormatG),
            };
        }

        #endregion

        #region public static AccountComponent PrepareAccount

        public static AccountComponent PrepareAccount(string accountCardPhone)
        {
            // The single account identifier field carries whatever was captured, whether a card
            // number or a phone number.
            return new AccountComponent()
            {
                accountId = accountCardPhone
            };
        }

        #endregion

        #region public static LineItem[] PrepareLineItems

        public static LineItem[] PrepareLineItems(Receipts receipt)
        {
            // Returns null rather than an empty array when IsInit reports the item list as
            // uninitialized. An initialized list with no qualifying items gives an empty array.
            if (!receipt.ritems.IsInit())
            {
                return null;
            }
            List<LineItem> retList = new();
            // Only items that pass IsActiveStatusItemTypeHasArticle are sent, in receipt order.
            foreach (RItems rItem in receipt.ritems.Where(i => i.IsActiveStatusItemTypeHasArticle))
            {
                // Amounts are cast from decimal to double and passed through
                // MathHelper.Return0WhenNegative0. categoryCode takes the first non-null of:
                // loyalty code, group name, group number as text, group id as text. For example,
                // an item with no loyalty code and a group name of Drinks sends Drinks.
                retList.Add(new()
                {
                    productCode  = rItem.LbProductCode,
                    description  = rItem.articlename,
                    qty          = MathHelper.Return0WhenNegative0((double)rItem.total_measure),
                    price        = MathHelper.Return0WhenNegative0((double)rItem.total_brutto_no_discount),
                    discountedPrice = MathHelper.Return0WhenNegative0((double)rItem.discount_brutto),
                    categoryCode = rItem.ArticleGroupLoyaltyCode ?? rItem.ArticleGroupName ?? rItem.ArticleGroupNr?.ToString() ?? rItem.ArticleGroupId.ToString(),
                });
            }
            return retList.ToArray();
        }

        #endregion

        #region public static TenderTypeId PrepareTenderTypeId

        public static TenderTypeId PrepareTenderTypeId(Receipts receipt)
        {
            // Cash takes priority over credit card, so a receipt paid partly in cash and partly by
            // card reports Cash. This method only returns Cash, CreditCard or Other; an
            // uninitialized receipt or payment list, or payments of neither kind, give Other.
            TenderTypeId retType = TenderTypeId.Other;
            if (receipt.IsInit() && receipt.rpayments.IsInit())
            {
                if (receipt.rpayments.Any(p => p.IsPaymentTypeCash))
                {
                    return TenderTypeId.Cash;
                }
                if (receipt.rpayments.Any(p => p.IsPaymentTypeCreditCard))
                {
                    return TenderTypeId.CreditCard;
                }
            }
            return retType;
        }

        #endregion

        #region public static List<KeyValuePair<ResponseLineItemComponent, RItems>>? PairDiscountLineItemsWithRItems

        public static List<KeyValuePair<ResponseLineItemComponent, RItems>>? PairDiscountLineItemsWithRItems(LineItemRedemptionResponse? lbDiscount, Receipts receipt)
        {
            try
            {
                // IsError is true for a null response, so a missing response, one with an error
                // message, and one with an empty balance list all return null here.
                if (lbDiscount.IsError() || lbDiscount.balances.IsNOE())
                {
                    return null;
                }
                List<KeyValuePair<ResponseLineItemComponent, RItems>>? retValue = null;
                // GetDiscountBalance returns null when there is no Discount entry or its amount
                // fails to parse, and null > 0M is false. So only a positive discount balance with
                // at least one line item continues; otherwise the result stays null.
                if (GetDiscountBalance(lbDiscount.balances) > 0M && lbDiscount.lineItems.IsNotNOE())
                {
                    retValue = new();
                    // Lines with an empty product code, or with a price or quantity of zero or
                    // less, are skipped.
                    foreach (ResponseLineItemComponent lineItem in lbDiscount.lineItems.Where(l => l.productCode.IsNotNOE() && l.price > 0 && l.qty > 0))
                    {
                        // Takes the first active parent receipt item with the same product code
                        // and a total_measure equal to the line's qty converted to decimal. For
                        // example, a line for code A1 with qty 2 matches an A1 item measuring 2
                        // but not one measuring 1. Two response lines with the same code and qty
                        // both pair with that same first item. Unmatched lines are dropped, so the
                        // list can be empty but is not null here.
                        var rSale = receipt.ritems.FirstOrDefault(i => i.IsActiveStatusItemType && i.IsParent && i.LbProductCode == lineItem.productCode && i.total_measure == (decimal)lineItem.qty);
                        if (rSale != null)
                        {
                            retValue.Add(new(lineItem, rSale));
                        }
                    }
                }
                return retValue;
            }
            catch (Exception ex)
            {
                // Any exception is traced and reported as null, the same result as having no
                // discount.
                TraceHelper.Ex(ex, typeof(LoyaltyBoxHelper), false, false);
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Returns the parsed amount of the first balance whose valueCode is Points. Returns null
        /// when the array is null, has no such entry, or the amount does not parse.
        /// </summary>
        public static decimal? GetPointsBalance(this Balance[]? balances)
        {
            if (balances == null)
            {
                return null;
            }
            Balance? balancePoints = balances.FirstOrDefault(b => b.valueCode == PointsValueCode);
            if (balancePoints == null)
            {
                return null;
            }
            return balancePoints.BalanceAmountToDecimal();
        }

        /// <summary>
        /// Same lookup as GetPointsBalance, keyed on Discount. PairDiscountLineItemsWithRItems
        /// relies on a null result failing its &gt; 0 check.
        /// </summary>
        public static decimal? GetDiscountBalance(this Balance[]? balances)
        {
            if (balances == null)
            {
                return null;
            }
            Balance? balanceDiscount = balances.FirstOrDefault(b => b.valueCode == DiscountValueCode);
            if (balanceDiscount == null)
            {
                return null;
            }
            return balanceDiscount.BalanceAmountToDecimal();
        }

        #region public static decimal? BalanceAmountToDecimal

        /// <summary>
        /// A null balance gives null without reading amount; otherwise the amount is converted by
        /// TryParseNullAsInvariantDecimal.
        /// </summary>
        public static decimal? BalanceAmountToDecimal(this Balance balance)
        {
            if (balance == null)
            {
                return null;
            }
            return balance.amount.TryParseNullAsInvariantDecimal();
        }

        #endregion

        /// <summary>
        /// Produces the single-letter flags used in requests: true becomes Y and false becomes N.
        /// </summary>
        public static string Bool2YN(bool yesNo) => yesNo ? "Y" : "N";

        #region public static bool IsError

        /// <summary>
        /// Each overload counts a null response or any non-null errorMessage as an error. An empty
        /// errorMessage still counts, because only null is checked.
        /// </summary>
        public static bool IsError(this SaleResponse? apiResp) => apiResp == null || apiResp.errorMessage != null;
        public static bool IsError(this LineItemRedemptionResponse? apiResp) => apiResp == null || apiResp.errorMessage != null;
        /// <summary>
        /// Client update and enrollment responses also count as errors when customerInfo is
        /// missing, so callers can read customerInfo whenever IsError is false.
        /// </summary>
        public static bool IsError(this UpdateClientReponse? apiResp) => apiResp == null || apiResp.errorMessage != null || apiResp.customerInfo == null;
        public static bool IsError(this EnrollmentResponse? apiResp) => apiResp == null || apiResp.errorMessage != null || apiResp.customerInfo == null;
        public static bool IsError(this CardDetailsResponse? apiResp) => apiResp == null || apiResp.errorMessage != null;

        #endregion

        /// <summary>
        /// Prefers the transaction id from the response's identification and falls back to the
        /// receipt's lb_foundbyvalue. Returns null when both are missing.
        /// </summary>
        public static string? GetTransactionId(this IdentificationComponent? identification, Receipts? receipt) => identification?.transactionId ?? receipt?.lb_foundbyvalue;

        /// <summary>
        /// Returns null only when customerInfo is null; otherwise the first and last names go to
        /// JoinNotNOE with a space.
        /// </summary>
        public static string? GetFullName(this CustomerInfoComponent? customerInfo) => customerInfo == null ? null : StrHelper.JoinNotNOE(" ", customerInfo.firstName, customerInfo.lastName);

        #region public static string? Birthday2Readable

        /// <param name="b">the birthday as e.g.: 20111031</param>
        public static string? Birthday2Readable(string? b)
        {
            // Splits the value into year, month and day, parses each as an integer, and checks the
            // combination with DateHelper.IsValidDate before building a DateTime. This keeps the
            // constructor from being reached with values that check rejects. For 20111031, the
            // parts are 2011, 10 and 31.
            if (b.IsNOE())
            {
                return null;
            }
            string? year  = Birthday2Year(b);
            string? month = Birthday2Month(b);
            string? day   = Birthday2Day(b);
            if (year.IsNOE() || month.IsNOE() || day.IsNOE())
            {
                return null;
            }
            if (!Int32.TryParse(year, out int nyear))
            {
                return null;
            }
            if (!Int32.TryParse(month, out int nmonth))
            {
                return null;
            }
            if (!Int32.TryParse(day, out int nday))
            {
                return null;
            }
            if (!DateHelper.IsValidDate(nyear, nmonth, nday))
            {
                return null;
            }
            // Format "d" uses the current culture's short date pattern, so this text is for
            // display only. Birthday2Api builds the form the API expects.
            return new DateTime(nyear, nmonth, nday).ToString("d");
        }

        #endregion
        #region public static string? Birthday2Year

        /// <summary>
        /// Extract birtday year from "20110101"
        /// </summary>
        /// <param name="b">the birthday as e.g.: 20111031</param>
        public static string? Birthday2Year(string? b)
        {
            if (b.IsNotNOE())
            {
                // Takes the characters at positions 0 to 3.
                return b.SafeSubstring(0, 4);
            }
            return null;
        }

        #endregion
        #region public static string? Birthday2Month

        /// <summary>
        /// Extract birtday month from "20110101"
        /// </summary>
        /// <param name="b">the birthday as e.g.: 20111031</param>
        public static string? Birthday2Month(string? b)
        {
            if (b.IsNotNOE())
            {
                // Takes the characters at positions 4 and 5.
                return b.SafeSubstring(4, 2);
            }
            return null;
        }

        #endregion
        #region public static string? Birthday2Day

        /// <summary>
        /// Extract birtday day from "20110101"
        /// </summary>
        /// <param name="b">the birthday as e.g.: 20111031</param>
        public static string? Birthday2Day(string? b)
        {
            if (b.IsNotNOE())
            {
                // Takes the characters at positions 6 and 7.
                return b.SafeSubstring(6, 2);
            }
            return null;
        }
        #endregion
        #region public static string? Birthday2Api

        /// <returns>Returns "YYYYMMDD" formated string as it's needed by the API</returns>
        public static string? Birthday2Api(int year, int month, int day)
        {
            // An invalid combination gives null instead of a malformed string.
            if (!DateHelper.IsValidDate(year, month, day))
            {
                return null;
            }
            // Zero-pads the year to four digits and the month and day to two, so month 3 becomes
            // 03 and a four-digit year gives eight digits in total.
            return string.Format("{0:0000}{1:00}{2:00}", year, month, day);
        }

        #endregion

        #region public static string? Country2Name

        public static string? Country2Name(string? c)
        {
            // Null or empty input gives null. Other text is parsed as an integer, and text that
            // does not parse falls back to DefaultCountryInt, so "abc" yields the entry under 197.
            // A number missing from the table is handled by TryGetValueOrDefault rather than a
            // throwing indexer.
            if (c.IsNOE())
            {
                return null;
            }
            return CountryCodes.TryGetValueOrDefault(
                c.TryParseNullAs<int>(Int32.TryParse) ?? DefaultCountryInt);
        }

        #endregion

        #region public static int Country2Int

        public static int Country2Int(string c)
        {
            // Same parsing and fallback as Country2Name but without the empty check, so "80" gives
            // 80 and "xyz" gives 197.
            return c.TryParseNullAs<int>(Int32.TryParse) ?? DefaultCountryInt;
        }

        #endregion

        #region public static Dictionary<int, string> CountryCodes

        /// <summary>
        /// Numeric country codes used by Country2Name and Country2Int. Entries are listed by name,
        /// so the keys are not in numeric order; lookups only go by key. DefaultCountryInt must
        /// remain a key for unparseable input to resolve to a name.
        /// </summary>
        public static Dictionary<int, string> CountryCodes = new()
        {
            {1,"Afghanistan"},
            {204,"Åland Islands"},
            {2,"Albania"},
            {3,"Algeria"},
            {4,"American Samoa"},
            {5,"Andorra"},
            {6,"Angola"},
            {7,"Anguilla"},
            {8,"Antarctica"},
            {9,"Antigua And Barbuda"},
            {10,"Argentina"},
            {11,"Armenia"},
            {12,"Aruba"},
            {202,"Ascension"},
            {13,"Australia"},
            {14,"Austria"},
            {15,"Azerbaijan"},
            {16,"Bahamas"},
            {17,"Bahrain"},
            {18,"Bangladesh"},
            {19,"Barbados"},
            {20,"Belarus"},
            {21,"Belgium"},
            {22,"Belize"},
            {23,"Benin"},
            {24,"Bermuda"},
            {25,"Bhutan"},
            {26,"Bolivia"},
            {27,"Bosnia And Herzegovina"},
            {28,"Botswana"},
            {29,"Bouvet Island"},
            {30,"Brazil"},
            {31,"British Indian Ocean Territory"},
            {32,"Brunei Darussalam"},
            {33,"Bulgaria"},
            {34,"Burkina Faso"},
            {35,"Burundi"},
            {36,"Cambodia"},
            {37,"Cameroon"},
            {38,"Canada"},
            {211,"Canary Islands"},
            {39,"Cape Verde"},
            {40,"Cayman Islands"},
            {41,"Central African Republic"},
            {42,"Chad"},
            {43,"Chile"},
            {44,"China"},
            {45,"Christmas Island"},
            {46,"Cocos (Keeling) Islands"},
            {47,"Colombia"},
            {48,"Comoros"},
            {49,"Congo"},
            {50,"Congo, The Democratic Republic Of The"},
            {51,"Cook Islands"},
            {52,"Costa Rica"},
            {53,"Côte D Ivoire"},
            {54,"Croatia"},
            {55,"Cuba"},
            {56,"Cyprus"},
            {57,"Czech Republic"},
            {58,"Denmark"},
            {206,"Diego Garcia"},
            {59,"Djibouti"},
            {60,"Dominica"},
            {61,"Dominican Republic"},
            {62,"Ecuador"},
            {63,"Egypt"},
            {64,"El Salvador"},
            {65,"Equatorial Guinea"},
            {66,"Eritrea"},
            {67,"Estonia"},
            {68,"Ethiopia"},
            {208,"European Union"},
            {69,"Falkland Islands (Malvinas)"},
            {70,"Faroe Islands"},
            {71,"Fiji"},
            {72,"Finland"},
            {73,"France"},
            {74,"French Guiana"},
            {75,"French Polynesia"},
            {76,"French Southern Territories"},
            {77,"Gabon"},
            {78,"Gambia"},
            {79,"Georgia"},
            {80,"Germany"},
            {81,"Ghana"},
            {82,"Gibraltar"},
            {83,"Greece"},
            {84,"Greenland"},
            {85,"Grenada"},
            {86,"Guadeloupe"},
            {87,"Guam"},
            {88,"Guatemala"},
            {210,"Guernsey"},
            {89,"Guinea"},
            {90,"Guinea-Bissau"},
            {91,"Guyana"},
            {92,"Haiti"},
            {93,"Heard Island And Mcdonald Islands"},
            {94,"Holy See (Vatican City State)"},
            {95,"Honduras"},
            {96,"Hong Kong"},
            {97,"Hungary"},
            {98,"Iceland"},
            {99,"India"},
            {100,"Indonesia"},
            {101,"Iran, Islamic Republic Of"},
            {102,"Iraq"},
            {103,"Ireland"},
            {212,"Isle Of Man"},
            {104,"Israel"},
            {105,"Italy"},
            {106,"Jamaica"},
            {107,"Japan"},
            {213,"Jersey"},
            {108,"Jordan"},
            {109,"Kazakhstan"},
            {110,"Kenya"},
            {111,"Kiribati"},
            {112,"Korea, Democratic Peoples Republic Of"},
            {113,"Korea, Republic Of"},
            {114,"Kuwait"},
            {115,"Kyrgyzstan"},
            {116,"Lao Peoples Democratic Republic"},
            {117,"Latvia"},
            {118,"Lebanon"},
            {119,"Lesotho"},
            {120,"Liberia"},
            {121,"Libyan Arab Jamahiriya"},
            {122,"Liechtenstein"},
            {123,"Lithuania"},
            {124,"Luxembourg"},
            {125,"Macao"},
            {126,"Macedonia"},
            {127,"Madagascar"},
            {128,"Malawi"},
            {129,"Malaysia"},
            {130,"Maldives"},
            {131,"Mali"},
            {132,"Malta"},
            {133,"Marshall Islands"},
            {134,"Martinique"},
            {135,"Mauritania"},
            {136,"Mauritius"},
            {137,"Mayotte"},
            {138,"Mexico"},
            {139,"Micronesia, Federated States Of"},
            {140,"Moldova"},
            {141,"Monaco"},
            {142,"Mongolia"},
            {214,"Montenegro"},
            {143,"Montserrat"},
            {144,"Morocco"},
            {145,"Mozambique"},
            {146,"Myanmar"},
            {147,"Namibia"},
            {148,"Nauru"},
            {149,"Nepal"},
            {150,"Netherlands"},
            {151,"Netherlands Antilles"},
            {152,"New Caledonia"},
            {153,"New Zealand"},
            {154,"Nicaragua"},
            {155,"Niger"},
            {156,"Nigeria"},
            {157,"Niue"},
            {158,"Norfolk Island"},
            {159,"Northern Mariana Islands"},
            {160,"Norway"},
            {161,"Oman"},
            {162,"Pakistan"},
            {163,"Palau"},
            {164,"Palestinian Territory, Occupied"},
            {165,"Panama"},
            {166,"Papua New Guinea"},
            {167,"Paraguay"},
            {168,"Peru"},
            {169,"Philippines"},
            {170,"Pitcairn"},
            {171,"Poland"},
            {172,"Portugal"},
            {173,"Puerto Rico"},
            {174,"Qatar"},
            {175,"Réunion"},
            {176,"Romania"},
            {177,"Russian Federation"},
            {178,"Rwanda"},
            {179,"Saint Helena"},
            {180,"Saint Kitts And Nevis"},
            {181,"Saint Lucia"},
            {182,"Saint Pierre And Miquelon"},
            {183,"Saint Vincent And The Grenadines"},
            {184,"Samoa"},
            {185,"San Marino"},
            {186,"Sao Tome And Principe"},
            {187,"Saudi Arabia"},
            {215,"Saudi–iraqi Neutral Zone"},
            {188,"Senegal"},
            {189,"Serbien Und Montenegro"},
            {190,"Seychelles"},
            {191,"Sierra Leone"},
            {192,"Singapore"},
            {193,"Slovakia"},
            {194,"Slovenia"},
            {195,"Solomon Islands"},
            {196,"Somalia"},
            {197,"South Africa"},
            {198,"South Georgia And The South Sandwich Islands"},
            {219,"Soviet Union"},
            {199,"Spain"},
            {200,"Sri Lanka"},
            {216,"Sudan"},
            {201,"Suriname"},
            {218,"Svalbard And Jan Mayen"},
            {221,"Swaziland"},
            {217,"Sweden"},
            {205,"Switzerland"},
            {220,"Syrian Arab Republic"},
            {235,"Taiwan"},
            {226,"Tajikistan"},
            {236,"Tanzania"},
            {225,"Thailand"},
            {228,"Timor-Leste"},
            {224,"Togo"},
            {227,"Tokelau"},
            {231,"Tonga"},
            {233,"Trinidad And Tobago"},
            {222,"Tristan Da Cunha"},
            {230,"Tunisia"},
            {232,"Turkey"},
            {229,"Turkmenistan"},
            {223,"Turks And Caicos Islands"},
            {234,"Tuvalu"},
            {238,"Uganda"},
            {237,"Ukraine"},
            {203,"United Arab Emirates"},
            {209,"United Kingdom"},
            {239,"United States"},
            {240,"Uruguay"},
            {241,"Uzbekistan"},
            {246,"Vanuatu"},
            {242,"Venezuela"},
            {245,"Viet Nam"},
            {243,"Virgin Islands, British"},
            {244,"Virgin Islands, U.S."},
            {247,"Wallis And Futuna"},
            {207,"Western Sahara"},
            {248,"Yemen"},
            {249,"Zambia"},
            {250,"Zimbabwe"},
        };

        #endregion

        //====================== SUB-ENUMS

        #region enum TransactionTypeId

        public enum TransactionTypeId
        {
            /// <summary>
            /// Explicit values fix each member's number, so reordering the members does not change
            /// their integer values.
            /// </summary>
            CaptureSale         = 1,
            CurrencyRedemption  = 2,
            LoyaltyIssuance     = 3,
            LoyaltyRedemption   = 4,
            PromotionIssuance   = 5,
            PromotionRedemption = 6,
            BalanceEnquiry      = 7,
        }

        #endregion

        #region class AccountEntryType

        public class AccountEntryType
        {
            /// <summary>
            /// These are string constants rather than an enum, so each code is a one-character
            /// string usable anywhere a string is expected.
            /// </summary>
            public const string Default = "K";
            public const string AutomaticallyGenerated = "A";
            public const string Scanner = "S";
            public const string TypedIn = "T";
            public const string Mobile = "M";
            public const string Web = "W";
        }

        #endregion

        #region enum TenderTypeId

        public enum TenderTypeId
        {
            /// <summary>
            /// PrepareTenderTypeId only ever chooses Cash, CreditCard or Other; DebitCard and
            /// Loyalty are never produced there.
            /// </summary>
            Cash = 1,
            CreditCard = 2,
            DebitCard = 3,
            Other = 4,
            Loyalty = 5,
        }

        #endregion

        #region class StandardHeaderInitiatorType

        public class StandardHeaderInitiatorType
        {
            /// <summary>
            /// One-letter string codes like those in AccountEntryType; Web and Mobile use the same
            /// letters, W and M, as in that class.
            /// </summary>
            public const string POS = "P";
            public const string Web = "W";
            public const string Mobile = "M";
            public const string E_Commerce = "E";
            /// <summary>
            /// A registered user
            /// </summary>
            public const string User = "U";
        }

        #endregion
    }
}
