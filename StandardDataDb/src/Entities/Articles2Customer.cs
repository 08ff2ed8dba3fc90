/*
 * Links a customer to an article with a display weight. The static constructor copies this type's
 * table name, table-name list, class name and entity type into the generic base's static slots,
 * and creates the shared prototype instance. Before serialization, any customer or article
 * reference that NHibernate has not loaded is cleared, so only loaded objects are written out.
 */
using System.Runtime.Serialization;
using NHibernate;
using static StandardDataDb.DbFactory;

namespace StandardDataDb.Entities
{
    public class Articles2Customer : BaseEntity<Articles2Customer>
    {
        public static string TableName = "articles2customer";
        public static string[] VidTableNames = new[] { TableName };
        public static string ClassName = "Articles2Customer";
        public static EntityValueType EntityType = 
                                            EntityValueType.Articles2Customer;

        public Articles2Customer() { }
        public Articles2Customer(Customers customer, Articles article,
                                 int displayWeight) : this()
        {
            this.customer = customer;
            this.article = article;
            this.displayweight = displayWeight;
        }
        
        /// <summary>
        /// Runs once, the first time Articles2Customer itself is used, and fills the statics of
        /// BaseEntity&lt;Articles2Customer&gt;. Ent is the prototype that the generic helpers call,
        /// for example EagerLoad in EntityHelper.
        /// </summary>
        static Articles2Customer()
        {
            Ent = new Articles2Customer();
            
            BaseEntity<Articles2Customer>.TableName = TableName;

            BaseEntity<Articles2Customer>.VidTableNames = VidTableNames;
            BaseEntity<Articles2Customer>.ClassName = ClassName;
            BaseEntity<Articles2Customer>.EntityType = EntityType;
        }

        #region Properties (w/o base AND colls one to Many)
        public virtual Customers customer { get; set; }
        public virtual Articles article { get; set; }
        #endregion // Properties
        
        /// <summary>
        /// These follow the ShouldSerialize{Property} naming convention that serializers such as
        /// Json.NET pick up. They report false for a null reference and for an unloaded lazy proxy.
        /// </summary>
        public virtual bool ShouldSerializecustomer()
        {
            return EntityHelper.IsInit(customer);
        }
        public virtual bool ShouldSerializearticle()
        {
            return EntityHelper.IsInit(article);
        }
        
        /// <summary>
        /// This changes the entity itself: after serialization, an unloaded customer or article is
        /// null instead of a proxy.
        /// </summary>
        public override void OnSerializing()
        {
            if (!ShouldSerializecustomer()) { customer = null; }
            if (!ShouldSerializearticle()) { article = null; }
            base.OnSerializing();
        }
        /// <summary>
        /// Holds the names of the mapped properties and columns; customerid and articleid sit
        /// alongside the customer and article reference names.
        /// </summary>
        public class Properties
        {
            public const string id = "id";
            public const string customerid = "customerid";
            public const string articleid = "articleid";

            public const string displayweight = "displayweight";

            public const string customer = "customer";
            public const string article = "article";
        }
    }
}
