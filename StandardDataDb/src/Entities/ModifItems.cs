/*
 * Maps a selectable modifier item inside a modifier category, optionally backed by an article,
 * with layout, font and color settings, print overrides and a set of ModifItemActs that link it to
 * modifier actions. Name, receipt name, image and print flags come from the article when the item
 * is configured to use it and the article is initialized, otherwise from the item's own fields.
 * The constructors set defaults and an empty act set, and can add a base act whose back reference
 * points at the new item. ShallowCopyNoId copies the acts along with the item, and the truncate,
 * validate and serialization overrides check or trim values and prune relations before base
 * processing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using StandardPure;
using StandardUtilities;

using NHibernate;
using NHibernate.Linq;

using Newtonsoft.Json;
using DbFactory = StandardDataDb.DbFactory;

namespace StandardDataDb.Entities
{
    /// <summary>
    /// Lets DataContract serializers accept HashSet&lt;ModifItemActs&gt; as the runtime type behind
    /// the ISet property.
    /// </summary>
    [KnownType(typeof(HashSet<ModifItemActs>))]
    public class ModifItems : BaseEntity<ModifItems>
    {
        #region Overrides and Declarations

        public static new string TableName;
        public static new string[] VidTableNames;
        public static new string ClassName;
        public static new DbFactory.EntityValueType EntityType;

        /// <summary>
        /// Creates the 2nd Level Object Containers used
        /// </summary>
        public ModifItems() : base()
        {
            // A new item takes its name and image from the article by default and uses font sizes
            // from AppSetts.
            usearticlename = true;
            usearticleimage = true;

            posx = 0;
            posy = 0;
            isadd_ifmin = false;
            ismodifcat_total_brutto_max = false;
            ismodifcat_total_brutto_min = false;

            usefreeweight = true;
            fontsize = AppSetts.ModifItemDefaultFontSize;
            extrafontsize = AppSetts.ModifItemDefaultExtraFontSize;
            isactive = true;

            // Starting with an empty set lets the createItemAct constructor and ShallowCopyNoId
            // add to it without a null check.
            modifitemacts = new HashSet<ModifItemActs>();
        }

        /// <summary>
        /// The added act has no modifaction, which makes it the one BaseModifItemAct returns; its
        /// modifitem is set to this item.
        /// </summary>
        public ModifItems(bool createItemAct) : this()
        {
            if (createItemAct)
                modifitemacts.Add(new ModifItemActs { modifitem = this });
        }

        /// <summary>
        /// Same registration as in ModifItemActs: local statics first, then the prototype and
        /// copies into BaseEntity&lt;ModifItems&gt;.
        /// </summary>
        static ModifItems()
        {
            TableName = "modifitems";
            VidTableNames = new string[] { TableName };
            ClassName = "ModifItems";
            EntityType = DbFactory.EntityValueType.ModifItems;

            BaseEntity<ModifItems>.Ent = new ModifItems();

            BaseEntity<ModifItems>.TableName = TableName;
            BaseEntity<ModifItems>.VidTableNames = VidTableNames;
            BaseEntity<ModifItems>.ClassName = ClassName;
            BaseEntity<ModifItems>.EntityType = EntityType;
        }

        /// <summary>
        /// The copy gets a fresh set filled with id-less copies of each act, each repointed to the
        /// copy; a null set on this item yields an empty set on the copy.
        /// </summary>
        public override ModifItems ShallowCopyNoId()
        {
            var copy = base.ShallowCopyNoId();
            copy.modifitemacts = new HashSet<ModifItemActs>();
            if (modifitemacts != null)
                foreach (var entity in modifitemacts)
                {
                    var actCopy = entity.ShallowCopyNoId();
                    actCopy.modifitem = copy;
                    copy.modifitemacts.Add(actCopy);
                }

            return copy;
        }

        public new class Properties
        {
            public const string id = "id";
            public const string name = "name";
            public const string extraname = "extraname";
            public const string usearticlename = "usearticlename";
            public const string usearticleimage = "usearticleimage";
            public const string isprint = "isprint";
            public const string iskitchenprint = "iskitchenprint";
            public const string isdisplayprint = "isdisplayprint";
            public const string posx = "posx";
            public const string posy = "posy";
            public const string isadd_ifmin = "isadd_ifmin";
            public const string ismodifcat_total_brutto_max = "ismodifcat_total_brutto_max";
            public const string ismodifcat_total_brutto_min = "ismodifcat_total_brutto_min";
            public const string freeweight = "freeweight";
            public const string usefreeweight = "usefreeweight";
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
            public const string modifcategory = "modifcategory";
            public const string article = "article";
            public const string image = "image";
            public const string modifitemacts = "modifitemacts";
        }
        #endregion Overrides and Declarations

        #region Fields

        public virtual bool usearticlename { get; set; }
        public virtual bool usearticleimage { get; set; }
        public virtual string extraname { get; set; }
        /// <summary>
        /// A null flag inherits from the article via IsPrint, IsKitchenPrint and IsDisplayPrint.
        /// </summary>
        public virtual bool? isprint { get; set; }
        public virtual bool? iskitchenprint { get; set; }
        public virtual bool? isdisplayprint { get; set; }
        public virtual int posx { get; set; }
        public virtual int posy { get; set; }
        public virtual bool isadd_ifmin { get; set; }
        public virtual bool ismodifcat_total_brutto_max { get; set; }
        public virtual bool ismodifcat_total_brutto_min { get; set; }
        public virtual int? freeweight { get; set; }
        public virtual bool usefreeweight { get; set; }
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


        #endregion Fields

        #region Relationships

        public virtual ModifCategories modifcat { get; set; }
        public virtual Articles article { get; set; }
        public virtual Images image { get; set; }
        /// <summary>
        /// Each act in this set is expected to point back to this item, as both the createItemAct
        /// constructor and ShallowCopyNoId arrange.
        /// </summary>
        public virtual ISet<ModifItemActs> modifitemacts { get; set; }
        #endregion Relationships

        #region Non-Mapped Properties

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string DisplayName
        {
            get
            {
                // The article's name is used only when usearticlename is set and the article is
                // initialized; otherwise the item's own name is returned, even if null.
                if (usearticlename == true && EntityHelper.IsInit(article))
                    return article.DisplayName;
                else
                    return name;
            }
        }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string ReceiptName
        {
            get
            {
                // The local name hides the property, hence this.name; with a category "Sauce" that
                // has isprintname set and item "Ketchup" the result is "Sauce: Ketchup".
                var name = usearticlename == true && EntityHelper.IsInit(article) ? article.ReceiptName : this.name;
                return EntityHelper.IsInit(modifcat) && modifcat.isprintname == true ? modifcat.name + ": " + name : name;
            }
        }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid? ArticleId => EntityHelper.GetIdNullable(article);

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? ArticleModified => EntityHelper.IsInit(article) ? article.modified : default(DateTime?);

        /// <summary>
        /// False when the article is not initialized.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool ArticleIsOutOfStock => EntityHelper.IsInit(article) && article.IsOutOfStock;

        /// <summary>
        /// Combined with ModifItemActs.IsPrint the chain is act flag, item flag, article flag, and
        /// true when no article is initialized.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsPrint => isprint ?? ArticleIsPrint;


        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool ArticleIsPrint => !EntityHelper.IsInit(article) || article.IsPrint;

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsKitchenPrint => iskitchenprint ?? ArticleIsKitchenPrint;

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool ArticleIsKitchenPrint => !EntityHelper.IsInit(article) || article.IsKitchenPrint;

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsDisplayPrint => isdisplayprint ?? ArticleIsDisplayPrint;

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool ArticleIsDisplayPrint => !EntityHelper.IsInit(article) || article.IsDisplayPrint;


        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid ModifCatId => EntityHelper.GetId(modifcat);

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string ModifCatName => EntityHelper.GetNameInit(modifcat);

        /// <summary>
        /// Read by ModifItemActs.GetPrice, where it overrides both the article price and the act's
        /// brutto.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal? ModifCatFixedOneBrutto => EntityHelper.IsInit(modifcat) ? modifcat.fixed_one_brutto : default(decimal?);

        /// <summary>
        /// -1 when the category is not initialized.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual int ModifCatDisplayWeight => EntityHelper.IsInit(modifcat) ? modifcat.displayweight : -1;

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid ModifTemplateId => EntityHelper.IsInit(modifcat) ? modifcat.ModifTemplateId : Guid.Empty;

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string ModifTemplateName => EntityHelper.IsInit(modifcat) ? modifcat.ModifTemplateName : null;

        /// <summary>
        /// With usearticleimage set and an initialized article this returns the article's image
        /// even if that is null, without falling back to the item's own image.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual Images ImageEntity => (usearticleimage == true && EntityHelper.IsInit(article)) ? article.image : image;

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual Object ImageBitmap
        {
            get
            {
                var imgEntity = ImageEntity;
                // Only the small bitmap is produced; null when the chosen image is not
                // initialized.
                return EntityHelper.IsInit(imgEntity) ? imgEntity.GetImageBitmapSmall() : null;
            }
        }

        /// <summary>
        /// The first act without an action; null if the set is null or has none, and with several
        /// such acts the HashSet order decides.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual ModifItemActs BaseModifItemAct => modifitemacts?.FirstOrDefault(a => a.modifaction == null);

        #endregion Non-Mapped Properties

        #region Validate/Truncate Saves

        /// <summary>
        /// Usually Good sizemax = schemamax or schemamax-3.  Ensure a min of 2 characters are possible. E.g. myVar = myVar+"..."; //9 Characters are always right to be safe.
        /// </summary>
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
            // name and extraname are cut to 128 characters in the outgoing fields array before the
            // base method runs.
            if (propertyName == Properties.name)
                fields[idx] = name?.Truncate(128);
            else if (propertyName == Properties.extraname)
                fields[idx] = extraname?.Truncate(128);
            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }

        public override DbRR ValidateSaveOrUpdate(DbScope dbScope, string propertyName, object formattedValue) //NOTE: formatted value is string.
        {
            // Runs both for whole-entity validation (null propertyName) and for the name property
            // alone.
            if (propertyName == null || propertyName == Properties.name)
            {
                // A null formattedValue checks the current name; otherwise the formatted value is
                // checked, and a non-string value becomes null through as and fails as empty.
                if (String.IsNullOrEmpty(formattedValue == null ? name : formattedValue as string))
                    return new DbRR(this, "Name cannot be empty!", DbRR.DbResult.ERROR_INVALID);
            }

            return base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue);
        }
        #endregion Validate/Truncate Saves

        #region Other

        /// <summary>
        /// Json.NET calls these ShouldSerialize methods by property name; OnSerializing also uses
        /// them to null the relations.
        /// </summary>
        public virtual bool ShouldSerializearticle() => EntityHelper.IsInit(article);
        /// <summary>
        /// The image is serialized only when GetEntityInit yields an entity and the call on it
        /// returns true; a null entity gives false.
        /// </summary>
        public virtual bool ShouldSerializeimage() => EntityHelper.GetEntityInit(image)?.ClearLargeImageDataIfSmallIsSet_ReturnIsInit() ?? false;
        /// <summary>
        /// An empty act set is dropped just like an uninitialized one.
        /// </summary>
        public virtual bool ShouldSerializemodifitemacts() => EntityHelper.IsInitNotEmpty(modifitemacts);

        /// <summary>
        /// The relations are nulled on this instance itself before base serialization, and these
        /// assignments are not undone here.
        /// </summary>
        public override void OnSerializing()
        {
            if (!ShouldSerializearticle())
                this.article = null;
            if (!ShouldSerializeimage())
                this.image = null;
            if (!ShouldSerializemodifitemacts())
                this.modifitemacts = null;

            base.OnSerializing();
        }
        #endregion Other
    }
}
