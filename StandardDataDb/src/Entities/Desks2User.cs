/*
 * Defines the link entity that pairs a user with a desk and registers its table settings with the
 * generic base; soft delete is not set here. Properties lists both the userid/deskid column names
 * and the user/desk reference names. Before serialization, a user or desk reference that
 * EntityHelper.IsInit does not accept is cleared on the entity so it is not written.
 */
using NHibernate.Linq;
using System.Linq.Expressions;
using StandardUtilities;
using StandardPure;
using Newtonsoft.Json;
using System.Text.Json.Serialization;

namespace StandardDataDb.Entities
{
    public class Desks2User : BaseEntity<Desks2User>
    {
        #region Consts and Statics
        public static string TableName = "desks2user";
        public static string[] VidTableNames = new string[] { TableName };
        public static string ClassName = typeof(Desks2User).Name;
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.Desks2User;

        static Desks2User()
        {
            BaseEntity<Desks2User>.Ent = new Desks2User();
            BaseEntity<Desks2User>.TableName = TableName;
            BaseEntity<Desks2User>.VidTableNames = VidTableNames;
            BaseEntity<Desks2User>.ClassName = ClassName;
            BaseEntity<Desks2User>.EntityType = EntityType;
        }
        #endregion


		#region Fields
        public virtual Users user { get; set; }
		public virtual Desks desk { get; set; }		
        #endregion

        #region Eager and Truncate
        public class Properties
        {
            public const string id = "id";
            public const string userid = "userid";
            public const string deskid = "deskid";
            public const string user = "user";
            public const string desk = "desk";
        }

        public virtual bool ShouldSerializeuser()
        {
            return EntityHelper.IsInit(this.user);
        }

        public virtual bool ShouldSerializedesk()
        {
            return EntityHelper.IsInit(this.desk);
        }

        /// <summary>
        /// Both references are nulled on this object itself before the base serialization step
        /// runs.
        /// </summary>
        public override void OnSerializing()
        {
            if (!this.ShouldSerializeuser()) { user = null; }
            if (!this.ShouldSerializedesk()) { desk = null; }
            base.OnSerializing();
        }
        #endregion
    }
}
