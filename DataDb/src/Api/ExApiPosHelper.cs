/*
 * Extension methods on ApiPosClient that run a probe call or an action and turn any exception into
 * a false result.
 */
using StandardDataDb;
using StandardPure;
using System;
using System.Linq.Expressions;

namespace DataDb.Api
{
    public static class ExApiPosHelper
    {
        public static bool IsResponding(this ApiPosClient apiPos)
        {
            // A null client or a thrown exception both count as not responding.
            try { return apiPos != null && apiPos.Welcome(false).IsNotNOE(); }
            catch { return false; }
        }//func

        public static bool RunTry(this ApiPosClient apiPos, Action action)
        {
            Exception outEx;
            return RunTryCatch(apiPos, action, out outEx);
        }

        public static bool RunTryCatch(this ApiPosClient apiPos, Action action, out Exception outEx)
        {
            outEx = null;
            try
            {
                // A null client gives false with outEx left null, unlike a failed action.
                if (apiPos == null) return false;
                action();
                return true;
            }
            catch (Exception ex) { outEx = ex; return false; }
        }//func

    }//class
}//ns
