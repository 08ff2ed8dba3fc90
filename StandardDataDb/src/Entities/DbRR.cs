/*
 * Carries the outcome of a database operation: a result code, a message, an optional tag and the
 * entity concerned. The helper extensions treat a null DbRR as success, so OK can be returned as
 * null.
 */
using StandardPure;
using StandardUtilities;

namespace StandardDataDb.Entities
{
    public class DbRR
    {
        public enum DbResult
        {
            OK = 0,
            WAS_REMOVED = 1,
            ERROR_DB = 2,
            ERROR_INVALID = 3,
            ERROR_NOT_FOUND = 4,
        }
        public DbResult Result { get; set; }
        public string Message { get; set; }
        public object Tag { get; set; }
        public RawBaseEntity Entity { get; set; }

        public DbRR(RawBaseEntity ent, string msg,
                    DbResult result = DbResult.OK, object tag = null)
        {
            Message = msg; Result = result; Tag = tag; Entity = ent;
        }

        /// <summary>
        /// For example, gives "Rate cannot be zero! (ERROR_INVALID)", or just "OK" when the message
        /// is empty.
        /// </summary>
        public string ToString()
        {
            return Message.IsNotNOE() ?
                      $"{Message} ({Result})" : $"{Result}";
        }
    }

    /// <summary>
    /// Every helper here accepts null: IsOk and GetResult treat null as OK, and GetMessage and
    /// GetTag return null.
    /// </summary>
    public static class DbRRHelper
    {
        public static bool IsOk(this DbRR rr)
        {
            return (rr == null || rr.Result == DbRR.DbResult.OK);
        }

        public static bool IsNotOk(this DbRR rr)
        {
            return (rr != null && rr.Result != DbRR.DbResult.OK);
        }

        public static DbRR.DbResult GetResult(this DbRR rr)
        {
            return (rr == null ? DbRR.DbResult.OK : rr.Result);
        }
        
        public static string GetMessage(this DbRR rr)
        {
            return rr?.Message;
        }

        public static object GetTag(this DbRR rr)
        {
            return rr?.Tag;
        }
    }
}
