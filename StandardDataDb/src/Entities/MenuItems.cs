/*
 * Defines the persisted entity for one button on a POS menu. It holds the button's layout
 * (position, span, page, colours, fonts), a function code with three string arguments, and
 * references to its hosting category, article, link target, modifier template, price level,
 * display group and image. The static constructor fills this class's table metadata, copies it
 * into the BaseEntity<MenuItems> statics and creates the shared Ent instance. Many JSON-ignored
 * helper properties work out effective values by falling back from the item's own fields to its
 * article or linked category. GetPrice, IsVisible and AreEqual build on these helpers, and
 * OnSerializing drops references that fail their ShouldSerialize checks before the base
 * serialization runs.
 */
using Newtonsoft.Json;
using StandardUtilities;
using StandardPure;
using System;
using System.Linq;

namespace StandardDataDb.Entities
{
    /// <summary>
    /// Inherits from BaseEntity closed over itself, so the base's static fields are separate for
    /// each entity type and are filled for this type in the static constructor below.
    /// </summary>
    public class MenuItems : BaseEntity<MenuItems>
    {
        #region Declarations

        // internal use = one value only
        public class Properties   // for partial mappings
        {
            /// <summary>
            /// Each constant's value is spelled exactly like its own name, so callers can name a
            /// mapped member without a bare string literal.
            /// </summary>
            public const string id = "id";
            public const string name = "name";
            public const string extraname = "extraname";
            public const string useentityname = "useentityname";
            public const string useentityimage = "useentityimage";
            public const string fnnr = "fnnr";
            public const string fnarg1 = "fnarg1";
            public const string fnarg2 = "fnarg2";
            public const string fnarg3 = "fnarg3";
            public const string fnyesorno = "fnyesorno";
            public const string linkmode = "linkmode";
            public const string price_brutto = "price_brutto";
            public const string payment_brutto = "payment_brutto";
            public const string qty = "qty";
            public const string ismodif = "ismodif";
            public const string isaddcost = "isaddcost";
            public const string isprint = "isprint";
            public const string iskitchenprint = "iskitchenprint";
            public const string isprintaddcost = "isprintaddcost";
            public const string isoutofstock = "isoutofstock";
            public const string posx = "posx";
            public const string posy = "posy";
            public const string rowspan = "rowspan";
            public const string colspan = "colspan";
            public const string page = "page";
            public const string displayweight = "displayweight";
            public const string isactive = "isactive";
            public const string backcolor = "backcolor";
            public const string bordercolor = "bordercolor";
            public const string borderwidth = "borderwidth";
            public const string fontcolor = "fontcolor";
            public const string fontsize = "fontsize";
            public const string fontstyle = "fontstyle";
            public const string extrafontcolor = "extrafontcolor";
            public const string extrafontsize = "extrafontsize";
            public const string extrafontstyle = "extrafontstyle";
            public const string menucat = "menucat";
            public const string article = "article";
            public const string linkmenucat = "linkmenucat";
            public const string modiftemplate = "modiftemplate";
            public const string pricelvl = "pricelvl";
            public const string displaygroup = "displaygroup";
            public const string image = "image";
        }

        /// <summary>
        /// Stored as a plain int in linkmode, so the explicit numbers are what gets persisted and
        /// what linkmodeEnum casts back.
        /// </summary>
        public enum LinkMode
        {
            GoTo = 0,
            Embed = 10,
            ComboPopups = 50
        }
        #endregion //Declarations

        #region static fields
        /// <summary>
        /// These statics are set once in the static constructor and mirrored into the same-named
        /// BaseEntity&lt;MenuItems&gt; statics.
        /// </summary>
        public static string TableName;
        public static string[] VidTableNames;
        public static string ClassName;
        public static DbFactory.EntityValueType EntityType;
        #endregion // static fields


        #region initializer

        /// <summary>
        /// A new item starts as a 1x1 button at position 0,0 on page 0, active, in GoTo link mode,
        /// and takes its name and image from the linked entity. The font sizes are read from
        /// AppSetts when the item is constructed, so later settings changes do not affect existing
        /// items.
        /// </summary>
        public MenuItems()
        {   // Ctor
            // init values
            fnnr = 0;
            useentityname = true;
            useentityimage = true;
            // show in pos: 
            posx = 0;
            posy = 0;
            rowspan = 1;
            colspan = 1;
            page = 0;
            linkmodeEnum = LinkMode.GoTo;
            isaddcost = false;
            isprintaddcost = true;
            fontsize = AppSetts.MenuItemDefaultFontSize;
            extrafontsize = AppSetts.MenuItemDefaultExtraFontSize;
            isactive = true;
        }
        #endregion  //Initializer


        #region static construtor

        /// <summary>
        /// Runs once per AppDomain, before the first use of MenuItems. The class statics are
        /// assigned first, then Ent is created, then the values are copied into the base class's
        /// statics.
        /// </summary>
        static MenuItems()
        {
            TableName = "menuitems";
            VidTableNames = new[] { TableName };
            ClassName = "MenuItems";
            EntityType = DbFactory.EntityValueType.MenuItems;

            // Creating Ent runs the instance constructor above, so this prototype also carries the
            // AppSetts font-size defaults.
            Ent = new MenuItems();

            BaseEntity<MenuItems>.TableName = TableName;
            BaseEntity<MenuItems>.VidTableNames = VidTableNames;
            BaseEntity<MenuItems>.ClassName = ClassName;
            BaseEntity<MenuItems>.EntityType = EntityType;
        }

        #endregion static construtor


        #region propteties virtual

        /// <summary>
        /// When true, DisplayName, ReceiptName take their name from the article or link category.
        /// </summary>
        public virtual bool useentityname { get; set; } // erlaubt, den Namen aus der Artikel-Entity zu verwenden, false um eine spezielle Beleuchtung zu nutzen, nur verwendbar für Artikel, nicht für Funktionen
        /// <summary>
        /// When true, ImageEntity takes its image from the article or link category.
        /// </summary>
        public virtual bool useentityimage { get; set; } // erlaubt, das Bild aus der Artikel-Entity zu verwenden, false um eine spezielle Beleuchtung zu nutzen, nur verwendbar für Artikel, nicht für Funktionen
        public virtual string extraname { get; set; } // Zulatz-String für Funktion Sofort-Artikel
        /// <summary>
        /// Only this int is serialized; fnnrEnum is a typed view over it.
        /// </summary>
        public virtual int fnnr { get; set; } // FnNr
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual FnNumbers fnnrEnum
        {
            get
            {
                try
                {
                    return (FnNumbers)(Enum.IsDefined(typeof(FnNumbers), fnnr) ? fnnr : 0);
                }
                catch (Exception e) // e.g. on serializing
                {
                    TraceHelper.Ex(e, typeof(MenuItems), false, false);
                    return default(FnNumbers);
                }
            }
            // Stores the raw int with no check, so any enum value, defined or not, is written
            // unchanged.
            set { fnnr = (int)value; }
        }

        /// <summary>
        /// fnarg2 also acts as a fallback price; see FnArg2_DecimalNullable.
        /// </summary>
        public virtual string fnarg1 { get; set; } // Parameter 1
        public virtual string fnarg2 { get; set; } // Parameter 2
        public virtual string fnarg3 { get; set; } // Parameter 3
        public virtual bool fnyesorno { get; set; } // Auswahl: Nein / Ja
        public virtual int linkmode { get; set; } // LinkMode
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual LinkMode linkmodeEnum
        {
            // Unlike fnnrEnum this is a plain cast with no IsDefined check, so a stored value such
            // as 20 gives an enum value for which all three IsLinkMode flags are false.
            get { return (LinkMode)linkmode; }
            set { linkmode = (int)value; }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual bool IsLinkModeGoTo => linkmodeEnum == LinkMode.GoTo;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual bool IsLinkModeEmbed => linkmodeEnum == LinkMode.Embed;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual bool IsLinkModeComboPopups => linkmodeEnum == LinkMode.ComboPopups;

        public virtual decimal? price_brutto { get; set; }
        public virtual decimal? payment_brutto { get; set; }
        /// <summary>
        /// Null means one unit; Quantity supplies the 1.
        /// </summary>
        public virtual decimal? qty { get; set; }  // Stueck/Gewicht, i.e. ordered amount integrated into item

        public virtual bool isaddcost { get; set; } // Auswahl (Modifier): Nein / Ja
        /// <summary>
        /// Nullable overrides: null defers to the article through IsPrint and IsKitchenPrint, while
        /// an explicit false or true wins.
        /// </summary>
        public virtual bool? isprint { get; set; } // print article on Bon yes / no
        public virtual bool? iskitchenprint { get; set; } // print article on Service Bon yes / no
        public virtual bool isprintaddcost { get; set; } // Auswahl (Modifier): Wert drucken
        public virtual bool? isoutofstock { get; set; } // out of stock

        public virtual int posx { get; set; }
        public virtual int posy { get; set; }
        public virtual int rowspan { get; set; }
        public virtual int colspan { get; set; }
        public virtual int page { get; set; }
        /// <summary>
        /// Selects which template ModifTempExe returns: true uses modiftemplate, false uses the
        /// article's template.
        /// </summary>
        public virtual bool ismodiftemp { get; set; }
        public virtual bool isactive { get; set; }

        public virtual int? backcolor { get; set; }
        public virtual int? bordercolor { get; set; }
        public virtual int? borderwidth { get; set; }
        public virtual int? fontcolor { get; set; }
        public virtual decimal? fontsize { get; set; }
        public virtual int? fontstyle { get; set; }
        public virtual int? extrafontcolor { get; set; }
        public virtual decimal? extrafontsize { get; set; }
        public virtual int? extrafontstyle { get; set; }


        // references 
        public virtual MenuCategories menucat { get; set; } // hosting menu category
        public virtual Articles article { get; set; }   // a supplier article, i.e. Coca Cola article
        public virtual MenuCategories linkmenucat { get; set; } // target menu category, when the menu item is a navigation menu item user taps to go to this specified menu category
        public virtual ModifTemplates modiftemplate { get; set; } // instead of using a system defined modifier template specify individual modifier template for this menuitem, redundant data  
        public virtual PriceLevels pricelvl { get; set; }
        public virtual DisplayGroups displaygroup { get; set; }
        public virtual Images image { get; set; }

        #region EntityFW Helper Properties

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid? ArticleId => EntityHelper.GetIdNullable(article);
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid? ArticleModifTempId => EntityHelper.GetIdNullable(ArticleModifTemp);
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual ModifTemplates ArticleModifTemp => EntityHelper.IsInit(article) ? article.modiftemplate : null;
        /// <summary>
        /// An explicit isoutofstock on the item wins, even when it is false. Only null falls back
        /// to the article, and with no initialised article the result is false.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool ArticleIsOutOfStock => isoutofstock ?? (EntityHelper.IsInit(article) && article.IsOutOfStock);
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string DisplayGroupName => EntityHelper.GetNameInit(displaygroup);
        /// <summary>
        /// Uses the item's own display group, else the hosting category's group, else null.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DisplayGroups DisplayGroupExe => displaygroup ?? (EntityHelper.IsInit(menucat) ? menucat.displaygroup : null);
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DisplayGroups DisplayGroupExeInitNotEmptyActive
        {
            // Returns the effective group only when it is initialised, active and has a non-empty
            // displayents collection; otherwise null.
            get
            {
                var dg = DisplayGroupExe;
                return EntityHelper.IsInit(dg) && dg.isactive && EntityHelper.IsInitNotEmpty(dg.displayents) ? dg : null;
            }
        }
        /// <summary>
        /// Example: isprint null with no initialised article gives true through ArticleIsPrint;
        /// isprint false gives false whatever the article says.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsPrint => isprint ?? ArticleIsPrint;
        /// <summary>
        /// Defaults to true when there is no initialised article, so printing is on unless
        /// something turns it off.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool ArticleIsPrint => !EntityHelper.IsInit(article) || article.IsPrint;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsKitchenPrint => iskitchenprint ?? ArticleIsKitchenPrint;
        /// <summary>
        /// Same default-true rule as ArticleIsPrint, for the kitchen/service receipt.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool ArticleIsKitchenPrint => !EntityHelper.IsInit(article) || article.IsKitchenPrint;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal? FnArg2_DecimalNullable
        {
            // Parses fnarg2 with Decimal.TryParse, which uses the current culture. The setter
            // writes two decimals with ToString("0.00"), also in the current culture, so 3.5 is
            // stored as "3.50" and reads back as 3.50 under the same culture. Null clears fnarg2.
            get { return fnarg2.TryParseNullAs<decimal>(Decimal.TryParse); }
            set { fnarg2 = value.HasValue ? value.Value.ToString("0.00") : null; }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal? PriceOverrideBrutto => price_brutto ?? FnArg2_DecimalNullable;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal Quantity => qty ?? 1M;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string DisplayName => !useentityname ? name :
                !EntityHelper.IsInit(article) ? (!EntityHelper.IsInit(linkmenucat) ? name : linkmenucat.name) :
                article.DisplayName;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ReceiptName => !useentityname ? name :
                !EntityHelper.IsInit(article) ? (!EntityHelper.IsInit(linkmenucat) ? name : linkmenucat.name) :
                article.ReceiptName;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool fnnrIsItem => fnnrEnum == FnNumbers.Item_Buy_ID;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool fnnrIsModifier => fnnrEnum == FnNumbers.FreeModif_MenuItem_Buy_ID;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool fnnrIsItemOrModifier => fnnrIsItem || fnnrIsModifier;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool fnnrIsModifierEA => fnnrIsModifier && isaddcost;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid MenuCatId => EntityHelper.GetId(menucat);
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string MenuCatName => EntityHelper.GetNameInit(menucat);
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int MenuCatDisplayWeight => !EntityHelper.IsInit(menucat) ? 0 : menucat.displayweight;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid? ModifTempExeId => EntityHelper.GetIdNullable(ModifTempExe);
        /// <summary>
        /// When ismodiftemp is true the own modiftemplate is returned even if it is null; there is
        /// no fallback to the article in that case.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual ModifTemplates ModifTempExe => ismodiftemp ? modiftemplate : ArticleModifTemp;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string PriceLevelName => EntityHelper.GetNameInit(pricelvl);
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Menus.MenuType MenuType => !EntityHelper.IsInit(menucat) || !EntityHelper.IsInit(menucat.menu) ? Menus.MenuType.ItemsMiddle : menucat.menu.typeEnum;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Images ImageEntity => !useentityimage ? image : !EntityHelper.IsInit(article) ? (!EntityHelper.IsInit(linkmenucat) ? image : linkmenucat.image) : article.image;
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual object ImageBitmap => !EntityHelper.IsInit(ImageEntity) ? null : ImageEntity.GetImageBitmapSmall();

        #endregion EntityFW Helper

        #endregion // propteties virtual


        #region methods

        /// <summary>
        /// For the five text columns, it replaces the value at fields[idx] with the property
        /// truncated to 128 characters (names) or 1024 characters (function arguments), keeping
        /// null as null. Base handling then runs for every property, including these five.
        /// </summary>
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
            if (propertyName == "name")
                fields[idx] = name == null ? null : name.Truncate(128, false);
            else if (propertyName == "extraname")
                fields[idx] = extraname == null ? null : extraname.Truncate(128, false);
            else if (propertyName == "fnarg1")
                fields[idx] = fnarg1 == null ? null : fnarg1.Truncate(1024, false);
            else if (propertyName == "fnarg2")
                fields[idx] = fnarg2 == null ? null : fnarg2.Truncate(1024, false);
            else if (propertyName == "fnarg3")
                fields[idx] = fnarg3 == null ? null : fnarg3.Truncate(1024, false);
            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }


        #region methods on item

        /// <summary>
        /// Builds the price in four steps. A modifier without isaddcost returns null. Otherwise it
        /// takes the article's price for pl, or a new Prices when article is null. Unless
        /// ignorePriceOverride is set, a non-null PriceOverrideBrutto replaces brutto and clears
        /// isopenprice. Finally AppSetts.DefaultTax is filled in when TaxRate is null.
        /// </summary>
        public virtual Prices GetPrice(PriceLevels pl, bool ignorePriceOverride = false)
        {   // gibt einen Preis (Prices-Entity) aus dem uebergebenen PriceLevels-Objekt, resp. das ggf. uebersteuerte Preis-Attribut, zurueck
            // auch mit taxEnt, welches, falls leer, ersetzt wir mit AppSetts.DefaultTax

            if (fnnrIsModifier && !isaddcost) // Bei Modifikator Verrechnung bei Bon aus (also bei Haupt-Preis und nicht Aufpreis (isaddcost, Modifier-Artikel)
                return null;

            // The null-conditional only covers a null article; fnnrIsModifier is passed so the
            // article can return its modifier price.
            var price = article?.GetPrice(pl, fnnrIsModifier) ?? new Prices();

            if (!ignorePriceOverride)
            {
                // Example: an article price of 3.00 with price_brutto null and fnarg2 "2.50"
                // returns brutto 2.50 as a fixed price; with ignorePriceOverride true the 3.00 is
                // kept.
                var priceOverrideBrutto = PriceOverrideBrutto;
                if (priceOverrideBrutto != null)
                {
                    price.brutto = priceOverrideBrutto.Value;
                    price.isopenprice = false;
                }
            }

            if (price.TaxRate == null)
                price.tax = AppSetts.DefaultTax;

            return price;
        }
        /// <summary>
        /// Checks only the item's own displaygroup, not the category fallback in DisplayGroupExe.
        /// </summary>
        public virtual bool IsVisible()
        {
            try
            {
                // Collects the current context (cash point, price level, job, user, desk, local
                // time, function mode, login type) that the group's IsAllowed rules are checked
                // against.
                DisplayGroups.GetVarsForIsAllowed(out var cashpointid, out var pricelvl, out var userjob, out var user,
                                                                    out var desk, out var localtime, out var fnmode, out var login_type);

                // Visible when there is no initialised group or the group is inactive; only an
                // active group can hide the item.
                return (!EntityHelper.IsInit(displaygroup) || !displaygroup.isactive ||
                        displaygroup.IsAllowed(cashpointid, pricelvl, userjob, user, desk, localtime, fnmode, login_type));
            }
            catch (Exception e)
            {
                TraceHelper.Ex(e, typeof(MenuItems), false, false);
                // Any exception during the check hides the item rather than showing it.
                return false;
            }
        }

        /// <summary>
        /// Compares stage by stage and returns false at the first difference found. Any exception
        /// is logged and also gives false.
        /// </summary>
        public static bool AreEqual(MenuItems menuItem1, MenuItems menuItem2, bool inclMenuItemEnt = true, bool inclMenuItemChilds = true)
        {
            try
            {
                if (inclMenuItemEnt)
                {
                    bool isInit1, isInit2;
                    if (EntityHelper.NotEqVid(menuItem1, menuItem2, out isInit1, out isInit2))
                        return false;
                    // After the item ids match, this returns true early unless isInit1 is set and
                    // isInit2 is not; only in that case do the child comparisons below run.
                    if (isInit2 || !isInit1)
                        return true;
                }
                if (inclMenuItemChilds)
                {
                    bool isInit1, isInit2;
                    if (EntityHelper.NotEqVid(menuItem1.article, menuItem2.article, out isInit1, out isInit2))
                        return false;
                    // The article's deeper parts (group, prices, device groups) are compared only
                    // when isInit1 is set and isInit2 is not for the articles.
                    if (!isInit2 & isInit1)
                    {
                        if (EntityHelper.NotEqVid(menuItem1.article.group, menuItem2.article.group, out isInit1, out isInit2))
                            return false;
                        bool countEqu;
                        // NotEqCount returning true ends the comparison; the pairwise walk below
                        // runs only when countEqu is set and isInit2 is not.
                        if (EntityHelper.NotEqCount(menuItem1.article.prices, menuItem2.article.prices, out countEqu, out isInit2))
                            return false;
                        if (!isInit2 & countEqu)
                        {
                            // Both sides are sorted by idx, so prices are paired by position in
                            // idx order rather than by collection order.
                            var enum2 = menuItem2.article.prices.OrderBy(c => c.idx).GetEnumerator();
                            foreach (var item1 in menuItem1.article.prices.OrderBy(c => c.idx))
                            {
                                // Stops with false if the second sequence runs out before the
                                // first.
                                if (!enum2.MoveNext())
                                    return false;
                                var item2 = enum2.Current;
                                if (EntityHelper.NotEqVid(item1, item2, out isInit1, out isInit2))
                                    return false;
                                if (!isInit2)
                                {
                                    // isInit1 here comes from the NotEqVid call on this price
                                    // pair, so price levels are compared only for pairs where that
                                    // flag is set and isInit2 is not.
                                    if (isInit1 && (EntityHelper.NotEqVid(item1.pricelvl, item2.pricelvl, out isInit1, out isInit2)))
                                        return false;
                                }
                            }
                        }
                        if (EntityHelper.NotEqCount(menuItem1.article.article2devgroups, menuItem2.article.article2devgroups, out countEqu, out isInit2))
                            return false;
                        if (!isInit2 & countEqu)
                        {
                            // Device-group links are paired by idx in the same way as prices, but
                            // only their own ids are compared.
                            var enum2 = menuItem2.article.article2devgroups.OrderBy(c => c.idx).GetEnumerator();
                            foreach (var item1 in menuItem1.article.article2devgroups.OrderBy(c => c.idx))
                            {
                                if (!enum2.MoveNext())
                                    return false;
                                var item2 = enum2.Current;
                                if (EntityHelper.NotEqVid(item1, item2, out isInit1, out isInit2))
                                    return false;
                            }
                        }
                    }
                    // This comparison and the image comparison below run whenever
                    // inclMenuItemChilds is set, whatever the article flags were.
                    if (!DisplayGroups.AreEqual(menuItem1.displaygroup, menuItem2.displaygroup))
                        return false;
                    // Compares the effective images from ImageEntity, so an own image and an
                    // inherited article image count as equal when they resolve to the same entity.
                    if (EntityHelper.NotEqVid(menuItem1.ImageEntity, menuItem2.ImageEntity, out isInit1, out isInit2))
                        return false;
                }
                return true;
            }
            catch (Exception e)
            {
                TraceHelper.Ex(e, typeof(MenuItems), false, false);
                return false;
            }
        }

        #endregion methods on item

        #region Methods + Events

        /// <summary>
        /// Json.NET calls ShouldSerialize plus the property name to decide whether to write that
        /// property, so uninitialised references are left out.
        /// </summary>
        public virtual bool ShouldSerializearticle() { return EntityHelper.IsInit(article); }
        public virtual bool ShouldSerializemodiftemplate() { return EntityHelper.IsInit(modiftemplate); }
        public virtual bool ShouldSerializepricelvl() { return EntityHelper.IsInit(pricelvl); }
        public virtual bool ShouldSerializedisplaygroup() { return EntityHelper.IsInit(displaygroup); }
        /// <summary>
        /// Has a side effect: for an initialised image it calls
        /// ClearLargeImageDataIfSmallIsSet_ReturnIsInit, which is named to clear the large image
        /// data when a small one is set. A null or uninitialised image gives false.
        /// </summary>
        public virtual bool ShouldSerializeimage() { return EntityHelper.GetEntityInit(image)?.ClearLargeImageDataIfSmallIsSet_ReturnIsInit() ?? false; }


        // VOID return, no property
        public override void OnSerializing()
        {
            // Sets references that fail their checks to null on the entity itself, so serializers
            // that do not call the ShouldSerialize methods also skip them. The entity stays
            // changed after serialization.
            if (!ShouldSerializearticle())
                article = null;
            if (!ShouldSerializemodiftemplate())
                modiftemplate = null;
            if (!ShouldSerializepricelvl())
                pricelvl = null;
            if (!ShouldSerializedisplaygroup())
                displaygroup = null;
            if (!ShouldSerializeimage())
                image = null;
            // The base hook runs last, after the references have been trimmed.
            base.OnSerializing();
        }

        #endregion Methods + Events

        #endregion methods
    }
}
