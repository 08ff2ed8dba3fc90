/*
 * Holds one gross total per payment within a cash-up, linking a Cashups row to a Payments row. The
 * static constructor copies this class's table, class and entity-type values into the generic
 * base's statics and sets Ent to a blank instance. PaymentName and PaymentId read the linked
 * payment through EntityHelper. Before serializing, references that EntityHelper.IsInit reports as
 * not initialized are set to null.
 */
using Newtonsoft.Json;
using NHibernate;
using StandardPure;
using StandardUtilities;
using System;
using static StandardDataDb.DbFactory;

namespace StandardDataDb.Entities
{
    public class CashupPayments : BaseEntity<CashupPayments>
    {
        public static String TableName = "cashuppayments";
        public static String[] VidTableNames = new String[] { TableName };
        public static String ClassName = "CashupPayments";
        public static EntityValueType EntityType = EntityValueType.CashupPayments;

        static CashupPayments()
        {
            Ent = new CashupPayments();
            BaseEntity<CashupPayments>.TableName = TableName;
            BaseEntity<CashupPayments>.VidTableNames = VidTableNames;
            BaseEntity<CashupPayments>.ClassName = ClassName;
            BaseEntity<CashupPayments>.EntityType = EntityType;
        }

        public class Properties
        {
            public const string id = "id";
            public const string total_brutto = "total_brutto";
            public const string cashup = "cashup";
            public const string payment = "payment";
        }

        #region Constructors

        public CashupPayments() { }

        /// <summary>
        /// Only sets the three mapped values; unlike CashupLogs, there is no number and no session
        /// or clock-in.
        /// </summary>
        public CashupPayments(Cashups cashUp, Payments payment, Decimal totalBrutto)
            : this()
        {
            cashup = cashUp;
            this.payment = payment;
            total_brutto = totalBrutto;
        }

        #endregion

        #region Database Columns

        public virtual Decimal total_brutto { get; set; }

        public virtual Cashups cashup { get; set; }

        public virtual Payments payment { get; set; }

        #endregion

        #region Custom Properties

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual String PaymentName { get { return EntityHelper.GetNameInit(payment); } }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid PaymentId { get { return EntityHelper.GetId(payment); } }

        #endregion

        #region JsonProcessor

        public virtual Boolean ShouldSerializecashup() { return EntityHelper.IsInit(cashup); }
        public virtual Boolean ShouldSerializepayment() { return EntityHelper.IsInit(payment); }

        /// <summary>
        /// Changes the entity itself: uninitialized cashup or payment is set to null before
        /// base.OnSerializing runs.
        /// </summary>
        public override void OnSerializing()
        {
            if (!ShouldSerializecashup()) cashup = null;
            if (!ShouldSerializepayment()) payment = null;
            base.OnSerializing();
        }

        #endregion
    }
}
