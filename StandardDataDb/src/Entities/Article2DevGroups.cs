/*
 * Link entity between a device group and an article, carrying a display weight. Its hiding static
 * fields are copied into the BaseEntity<Article2DevGroups> statics when the type is first used.
 * The object's own references are emptied just before serialization when they fail
 * EntityHelper.IsInit.
 */
namespace StandardDataDb.Entities
{
    public class Article2DevGroups : BaseEntity<Article2DevGroups>
    {

        public static new string TableName = "article2devgroups";
        public static new string[] VidTableNames = { TableName };
        public static new string ClassName = "Article2DevGroups";
        public static new DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.Article2DevGroups;

        public Article2DevGroups() { }
        /// <summary>
        /// The chained this() call runs the parameterless constructor before the three assignments.
        /// </summary>
        public Article2DevGroups(DevGroups devGroup, Articles article, int displayWeight)
            : this()
        {
            devgroup = devGroup;
            this.article = article;
            displayweight = displayWeight;
        }

        /// <summary>
        /// Runs once, before the first use of the type, so the generic base sees this entity's
        /// table name, class name and entity type. Ent receives a prototype instance.
        /// </summary>
        static Article2DevGroups()
        {
            Ent = new Article2DevGroups();
            BaseEntity<Article2DevGroups>.TableName = TableName;
            BaseEntity<Article2DevGroups>.VidTableNames = VidTableNames;
            BaseEntity<Article2DevGroups>.ClassName = ClassName;
            BaseEntity<Article2DevGroups>.EntityType = EntityType;
        }

        public virtual DevGroups devgroup { get; set; }
        public virtual Articles article { get; set; }

        /// <summary>
        /// Named by the ShouldSerialize&lt;Property&gt; convention, which serializers such as
        /// Json.NET use to decide whether to emit a property.
        /// </summary>
        public virtual bool ShouldSerializedevgroup() => EntityHelper.IsInit(devgroup);
        public virtual bool ShouldSerializearticle() => EntityHelper.IsInit(article);

        public override void OnSerializing()
        {
            // Uninitialized references are set to null here, so serialization writes null rather
            // than an uninitialized object. The entity itself is modified in place.
            if (!ShouldSerializedevgroup())
                devgroup = null;
            if (!ShouldSerializearticle())
                article = null;
            base.OnSerializing();
        }



        /// <summary>
        /// String constants for the entity's property and column names. They let queries avoid
        /// literal strings, and include articleid alongside the article reference.
        /// </summary>
        public class Properties
        {
            public const string id = "id";
            public const string articleid = "articleid";
            public const string displayweight = "displayweight";
            public const string devgroup = "devgroup";
            public const string article = "article";
        }
    }
}
