/*
 * Maps the link between a modifier item (ModifItems) and an optional modifier action
 * (ModifActions), carrying per-link overrides for quantity, price, name and print flags. The
 * static constructor publishes this type's table name, class name, entity type and a prototype
 * instance into the BaseEntity<ModifItemActs> statics. Most non-mapped getters resolve an
 * effective value by preferring the act's own nullable field, then the linked item (and through it
 * the article or category), reading the item only after EntityHelper.IsInit accepts it. GetPrice
 * assembles a modifier price from the article's price for a level, overridden by a fixed brutto,
 * and AddCostTotalBrutto scales that price by Quantity.
 */
using System;
using System.Linq;

using StandardPure;
using StandardUtilities;

using NHibernate;
using NHibernate.Linq;

using Newtonsoft.Json;
using DbFactory = StandardDataDb.DbFactory;

namespace StandardDataDb.Entities
{
    public class ModifItemActs : BaseEntity<ModifItemActs>
    {
        #region Overrides and Declarations

        /// <summary>
        /// These statics hide the base ones; the static constructor copies each into
        /// BaseEntity&lt;ModifItemActs&gt;, so both sets hold the same values.
        /// </summary>
        public static new string TableName;
        public static new string[] VidTableNames;
        public static new string ClassName;
        public static new DbFactory.EntityValueType EntityType;

        /// <summary>
        /// With these defaults a new act is active, takes its name from the item, and adds no cost
        /// until isaddcost is set.
        /// </summary>
        public ModifItemActs() : base()
        {
            isaddcost = false;
            isprintaddcost = true;

            isselected = false;
            useitemname = true;
            isopenqty = false;

            isactive = true;
        }

        /// <summary>
        /// The local statics are assigned before being copied into the base statics, so the copies
        /// never read unassigned values.
        /// </summary>
        static ModifItemActs()
        {
            TableName = "modifitemacts";
            VidTableNames = new string[] { TableName };
            ClassName = "ModifItemActs";
            EntityType = DbFactory.EntityValueType.ModifItemActs;

            BaseEntity<ModifItemActs>.Ent = new ModifItemActs();

            BaseEntity<ModifItemActs>.TableName = TableName;
            BaseEntity<ModifItemActs>.VidTableNames = VidTableNames;
            BaseEntity<ModifItemActs>.ClassName = ClassName;
            BaseEntity<ModifItemActs>.EntityType = EntityType;
        }

        /// <summary>
        /// These constants equal the mapped property names and are compared against propertyName,
        /// as in TruncateSaveOrUpdate.
        /// </summary>
        public new class Properties
        {
            public const string id = "id";
            public const string qty = "qty";
            public const string brutto = "brutto";
            public const string isaddcost = "isaddcost";
            public const string isprintaddcost = "isprintaddcost";
            public const string isprint = "isprint";
            public const string iskitchenprint = "iskitchenprint";
            public const string isdisplayprint = "isdisplayprint";
            public const string isselected = "isselected";
            public const string name = "name";
            public const string useitemname = "useitemname";
            public const string isopenqty = "isopenqty";
            public const string isactive = "isactive";
            public const string modifitem = "modifitem";
            public const string modifaction = "modifaction";
        }

        #endregion Overrides and Declarations

        #region Fields

        /// <summary>
        /// A null qty makes Quantity fall back to the action's qty, then to 1.
        /// </summary>
        public virtual decimal? qty { get; set; }
        /// <summary>
        /// Used by GetPrice only when the category has no fixed brutto.
        /// </summary>
        public virtual decimal? brutto { get; set; }

        public virtual bool isaddcost { get; set; }
        public virtual bool isprintaddcost { get; set; }
        /// <summary>
        /// A null flag defers to the modifier item through IsPrint, IsKitchenPrint and
        /// IsDisplayPrint.
        /// </summary>
        public virtual bool? isprint { get; set; }
        public virtual bool? iskitchenprint { get; set; }
        public virtual bool? isdisplayprint { get; set; }
        public virtual bool isselected { get; set; }
        public virtual bool useitemname { get; set; }
        public virtual bool isopenqty { get; set; }
        public virtual bool isactive { get; set; }

        #endregion Fields

        #region Relationships

        public virtual ModifItems modifitem { get; set; }
        public virtual ModifActions modifaction { get; set; }
        #endregion Relationships

        #region Non-Mapped Properties

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string DisplayName
        {
            get
            {
                // modifitem is read without a check here, so it must be set whenever useitemname
                // is true; with an action named "Extra" and an item "Cheese" the result is "Extra
                // Cheese".
                if (useitemname == true)
                    return modifaction == null ? modifitem.DisplayName : modifaction.name + " " + modifitem.DisplayName;
                else
                    return name;
            }
        }
        

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string ReceiptName
        {
            get
            {
                // Same shape as DisplayName but built from the item's ReceiptName, which may carry
                // a category prefix.
                if (useitemname == true)
                    return modifaction == null ? modifitem.ReceiptName : modifaction.name + " " + modifitem.ReceiptName;
                else
                    return name;
            }
        }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string PathText
        {
            get
            {
                // String.Join turns null parts into empty strings, so template "T" and category
                // "C" give "T -> C", and an act without a loaded item gives " -> ".
                return String.Join(" -> ", ModifTemplateName, ModifCatName);
            }
        }

        /// <summary>
        /// Precedence is own qty, then the action's qty, then 1; qty null with an action qty of 2
        /// gives 2, and with no action gives 1.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal Quantity => qty ?? modifaction?.qty ?? 1;

        /// <summary>
        /// An open-quantity act always reports 1, whatever qty or the action holds.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal Quantity1WhenOpenQty => isopenqty == true ? 1 : Quantity;

        /// <summary>
        /// Null when the item is not initialized; GetPrice relies on this through its
        /// null-conditional call.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual Articles ModifItemArticle => EntityHelper.IsInit(modifitem) ? modifitem.article : null;

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual ModifCategories ModifItemCat => EntityHelper.IsInit(modifitem) ? modifitem.modifcat : null;

        /// <summary>
        /// The own flag wins; if null the item decides, and if the item is not initialized the
        /// result is true.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsPrint => isprint ?? ModifItemIsPrint;

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool ModifItemIsPrint => !EntityHelper.IsInit(modifitem) || modifitem.IsPrint;

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsKitchenPrint => iskitchenprint ?? ModifItemIsKitchenPrint;

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool ModifItemIsKitchenPrint => !EntityHelper.IsInit(modifitem) || modifitem.IsKitchenPrint;

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsDisplayPrint => isdisplayprint ?? ModifItemIsDisplayPrint;

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool ModifItemIsDisplayPrint => !EntityHelper.IsInit(modifitem) || modifitem.IsDisplayPrint;

        /// <summary>
        /// Guid.Empty, -1 and null below stand for "no initialized item" in the category and
        /// template getters.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid ModifTemplateId => EntityHelper.IsInit(modifitem) ? modifitem.ModifTemplateId : Guid.Empty;

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string ModifTemplateName => EntityHelper.IsInit(modifitem) ? modifitem.ModifTemplateName : null;

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid ModifCatId => EntityHelper.IsInit(modifitem) ? modifitem.ModifCatId : Guid.Empty;

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual int ModifCatDisplayWeight => EntityHelper.IsInit(modifitem) ? modifitem.ModifCatDisplayWeight : -1;

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string ModifCatName => EntityHelper.IsInit(modifitem) ? modifitem.ModifCatName : null;

        /// <summary>
        /// When not null this value takes precedence over the act's own brutto in GetPrice.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal? ModifCatFixedOneBrutto => EntityHelper.IsInit(modifitem) ? modifitem.ModifCatFixedOneBrutto : default(decimal?);

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid? ModifActionId => EntityHelper.GetIdNullable(modifaction);

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual int? ModifActionIdx => EntityHelper.IsInit(modifaction) ? modifaction.idx : default(int?);

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string ModifActionName => EntityHelper.GetNameInit(modifaction);

        /// <summary>
        /// An act without an action is the item's base act; ModifItems.BaseModifItemAct picks it by
        /// the same test.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsBaseNullModifAction => modifaction == null;

        /// <summary>
        /// Substitutes the static ModifActions.BaseAction for the base act's null action.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual ModifActions ModifActionOrBaseAction => modifaction ?? ModifActions.BaseAction;

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual Object ModifItemImageBitmap => EntityHelper.IsInit(modifitem)  ? modifitem.ImageBitmap : null; 
        #endregion Non-Mapped Properties

        #region Validate/Truncate Saves

        /// <summary>
        /// Usually Good sizemax = schemamax or schemamax-3.  Ensure a min of 2 characters are possible. E.g. myVar = myVar+"..."; //9 Characters are always right to be safe.
        /// </summary>
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
            // Only name is shortened to 128 characters in the outgoing fields array; every
            // property, including name, still goes through the base method.
            if (propertyName == Properties.name)
                fields[idx] = name?.Truncate(128);
            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }
        #endregion Validate/Truncate Saves

        #region Other

        #region Eager Loading

         /// <summary>
        /// !IMPORTANT: Make it a habit to BOTH: (a.Fetch & b.eagerProperties.Add), when usinging Eager Loading!   Otherwise you may not get what you intent or suffer strange by-product problems.
        /// !IMPORTANT: This and all other Eager Loading Methods must be maintained in the same order -> from the NHib mapping.  (for easier maintanance)
        /// </summary>
        public override bool EagerLoad(IQueryOver<ModifItemActs, ModifItemActs> cri, bool isTransformToRoot, params string[] eagerProperties)
        {
            // The "*" request fetches item, article, its prices, category, template and action in
            // one query; prices is a collection join that repeats root rows, so isTransformToRoot
            // is forced to true.
            if (eagerProperties.IsEagerProperty("*"))
            {
                isTransformToRoot = true;
                cri = cri.Fetch(SelectMode.Fetch, a => a.modifitem)/**/.Fetch(SelectMode.Fetch, a => a.modifitem.article)/**/.Fetch(SelectMode.Fetch, a => a.modifitem.article.prices)
                                                            /**/.Fetch(SelectMode.Fetch, a => a.modifitem.modifcat)/**/.Fetch(SelectMode.Fetch, a => a.modifitem.modifcat.modiftemplate)
                         .Fetch(SelectMode.Fetch, a => a.modifaction);
            }

            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
        }
        #endregion Eager Loading

        /// <summary>
        /// Null when GetPrice returns null or its brutto is null; a brutto of 1.50 with Quantity 2
        /// gives 3.00.
        /// </summary>
        public virtual decimal? AddCostTotalBrutto(PriceLevels pl) => GetPrice(pl)?.brutto * Quantity;

        public virtual Prices GetPrice(PriceLevels pl)
        {
            // An act that adds no cost has no price at all, not a zero price.
            if (isaddcost == false)
                return null;

            // Takes the article's modifier price for the level, or a blank Prices when there is no
            // article or no price.
            var subPrice = ModifItemArticle?.GetPrice(pl, getModifierPrice: true) ?? new Prices();

            // The category's fixed brutto beats the act's brutto; with 0.50 on the category and
            // 1.00 on the act the price is 0.50, and setting either also clears isopenprice.
            var fixedBrutto = ModifCatFixedOneBrutto ?? brutto;
            if (fixedBrutto != null)
            {
                subPrice.brutto = fixedBrutto;
                subPrice.isopenprice = false;
            }

            // A price without a tax rate gets AppSetts.DefaultTax.
            if (subPrice.TaxRate == null)
                subPrice.tax = AppSetts.DefaultTax;

            return subPrice;
        }

        /// <summary>
        /// Json.NET calls ShouldSerialize methods named after a property; OnSerializing uses it as
        /// well.
        /// </summary>
        public virtual bool ShouldSerializemodifaction() => EntityHelper.IsInit(modifaction);

        public override void OnSerializing()
        {
            // This nulls the uninitialized action on the instance itself before base
            // serialization, and it is not restored here.
            if (!ShouldSerializemodifaction())
                this.modifaction = null;

            base.OnSerializing();
        }

        #endregion Other
    }
}
