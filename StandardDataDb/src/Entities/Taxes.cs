/*
 * Tax-rate entity whose display name is derived from its rate, with helpers that list rates in
 * ascending order and look up a row by its exact rate.
 */
using NHibernate;
using NHibernate.Linq;
using Newtonsoft.Json;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.Json.Serialization;

namespace StandardDataDb.Entities
{
    public class Taxes : BaseEntity<Taxes>
    {
        public static String TableName = "taxes";
        public static String[] VidTableNames = new String[] { TableName };
        public static String ClassName = "Taxes";
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.Taxes;

        static Taxes()
        {
            Ent = new Taxes();
            BaseEntity<Taxes>.TableName = TableName;
            BaseEntity<Taxes>.VidTableNames = VidTableNames;
            BaseEntity<Taxes>.ClassName = ClassName;
            BaseEntity<Taxes>.EntityType = EntityType;
        }

        public Taxes() { }


        #region Json

        /// <summary>
        /// name is computed, not stored. The % format multiplies by 100 and # drops trailing zeros,
        /// so rate 0.0825 shows as "8.25%" and 0.07 as "7%", using the current culture's
        /// separators. Both JSON serializers ignore it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] //NEWTONSOFT
        [System.Text.Json.Serialization.JsonIgnore] //SYSTEM.TEXT
        public override String name { get { return this.rate.ToString("0.###%"); } }

        #endregion



        #region Columns

        public virtual decimal rate { get; set; }
        public virtual string descr { get; set; }

        #endregion



        #region Props

        public class Properties
        {
            public const String id = "id";
            public const String rate = "rate";
            public const String descr = "descr";
        }

        #endregion



        /// <summary>
        /// descr is limited to 128 characters by Truncate and null stays null; every property still
        /// goes on to the base.
        /// </summary>
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
            switch (propertyName)
            {
                case Properties.descr: fields[idx] = this.descr?.Truncate(128); break;
            }

            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }



        #region Query Helpers

        /// <summary>
        /// Returns all taxes with no filter, ordered by rate from lowest to highest.
        /// </summary>
        public static IList<Taxes> List(DbScope dbScope)
        {
            return (ListWhere(dbScope,
                            null,
                            t => t.rate,
                            orderByAscending: true
                        ));
        }

        /// <summary>
        /// Matches on exact decimal equality. Take(1) keeps SingleOrDefault from failing when
        /// several rows share a rate, and no match returns null.
        /// </summary>
        public static Taxes GetByRate(DbScope dbScope, decimal taxRate)
        {
            dbScope = new DbScope(dbScope, false);
            return (dbScope.RunBody((dbs) =>
                dbs.QueryOver<Taxes>().Where(t => t.rate == taxRate).Take(1).SingleOrDefault(),
                typeof(Taxes)));
        }

        #endregion

    }


	
}
