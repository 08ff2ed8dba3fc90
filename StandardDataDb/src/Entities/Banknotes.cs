/*
 * Maps a denomination that has a conversion rate, a coin flag and an active flag. New instances
 * start with rate 1, coin and active all set. Validation either checks the whole entity, when no
 * property name is given, or checks one property against a proposed value, and returns the first
 * failure as a DbRR. Before saving, a rate of zero or less is replaced by 1. When fields are
 * written, the name is shortened to 128 characters. List returns every row ordered by rate.
 */
using System.Collections.Generic;
using NHibernate;
using StandardPure;
using StandardUtilities;
using static StandardDataDb.DbFactory;

namespace StandardDataDb.Entities
{
    public class Banknotes : BaseEntity<Banknotes>
    {
        public static string TableName = "banknotes";
        public static string[] VidTableNames = new[] { TableName };
        public static string ClassName = "Banknotes";
        public static EntityValueType EntityType = EntityValueType.Banknotes;

        public Banknotes()
        {
            this.rate = 1;
            iscoin = true;
            isactive = true;
        }
        
        static Banknotes()
        {
            Ent = new Banknotes();
            
            BaseEntity<Banknotes>.TableName = TableName;

            BaseEntity<Banknotes>.VidTableNames = VidTableNames;
            BaseEntity<Banknotes>.ClassName = ClassName;
            BaseEntity<Banknotes>.EntityType = EntityType;
        }

        #region Properties
        public virtual decimal rate { get; set; }
        public virtual bool iscoin { get; set; }
        public virtual bool isactive { get; set; }

        #endregion // Properties

        /// <summary>
        /// fields[idx] holds the value about to be persisted for propertyName; only the name slot
        /// is replaced. A null name stays null, and a name of 128 characters or fewer is kept as it
        /// is.
        /// </summary>
        public override void TruncateSaveOrUpdate(string propertyName,
                                                object[] fields, int idx)
        {
            if (propertyName == Properties.name)
            {
                fields[idx] = name?.Truncate(128);
            }
            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }

        /// <summary>
        /// Passes no filter and orders ascending by rate.
        /// </summary>
        public static IList<Banknotes> List(DbScope dbScope)
        {
            return ListWhere(dbScope, null, b => b.rate);
        }

        #region Validation

        /// <summary>
        /// When propertyName is null, the name check runs first and then the rate check, and the
        /// first failure is returned. Without formattedValue, the entity's current values are
        /// checked; with it, the proposed value is checked instead.
        /// </summary>
        public override DbRR ValidateSaveOrUpdate(DbScope dbScope,
                                                  string propertyName,
                                                  object formattedValue)
        {
            if (propertyName == null || propertyName == Properties.name)
            {
                // Name:
                string name = (formattedValue == null) ? this.name :
                               formattedValue as string;
                if (string.IsNullOrEmpty(name))
                {
                    DbRR rr = new DbRR(this, "Name cannot be empty!",
                                       DbRR.DbResult.ERROR_INVALID);
                    return rr;
                }
            }
            if (propertyName == null || propertyName == Properties.rate)
            {
                // Rate:
                decimal? rate = (formattedValue == null) ? this.rate :
                                 formattedValue.Object2Decimal();
                if (rate == null)
                {
                    DbRR rr = new DbRR(this, "Rate must be set!",
                                       DbRR.DbResult.ERROR_INVALID);
                    return rr;
                }
                // Only zero is rejected here; a negative rate passes validation and is changed
                // later by PreSaveOrUpdateActions.
                if (rate == 0)
                {
                    DbRR rr = new DbRR(this, "Rate cannot be zero!",
                                       DbRR.DbResult.ERROR_INVALID);
                    return rr;
                }
            }

            return base.ValidateSaveOrUpdate(dbScope,
                                propertyName, formattedValue);
        }

        public override void PreSaveOrUpdateActions(DbScope dbScope)
        {
            // For example, a rate of -5 or 0 is stored as 1. This runs before the base pre-save
            // actions.
            if (rate <= 0) { rate = 1; } // Setter validation!
            base.PreSaveOrUpdateActions(dbScope);
        }

        #endregion // Validation

        public class Properties
        {
            public const string id = "id";
            public const string name = "name";

            public const string rate = "rate";
            public const string iscoin = "iscoin";
            public const string isactive = "isactive";
        }
    }
}
