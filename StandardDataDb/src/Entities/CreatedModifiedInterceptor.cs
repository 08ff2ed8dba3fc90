/*
 * An NHibernate interceptor that stamps audit times, raises vid by one and shortens string columns
 * for every RawBaseEntity that is inserted or flushed dirty. OnSave handles inserts and sets both
 * created and modified, while OnFlushDirty handles updates and sets only modified. Both edit the
 * state array that NHibernate writes and return true; other entities are left alone and give
 * false.
 */
using System;
using NHibernate;
using NHibernate.Type;
using StandardUtilities;

namespace StandardDataDb.Entities
{
    public class CreatedModifiedInterceptor : EmptyInterceptor
    {
        public override bool OnSave(object entity, object id, object[] state, string[] propertyNames, IType[] types)
        {
            RawBaseEntity rawBaseEntity = entity as RawBaseEntity;

            if (rawBaseEntity == null)
                return false;

            // The clock is read once, so created and modified get the same value on insert.
            var now = ClockHelper.ClockSqlUTC;

            for (int i = 0; i < propertyNames.Length; i++)
            {
                string name = propertyNames[i];
                if ("created".Equals(name) || "modified".Equals(name))
                    state[i] = now;

                else if ("vid".Equals(name))
                    state[i] = rawBaseEntity.vid + 1;

                else if (types[i] == NHibernateUtil.String)
                    rawBaseEntity.TruncateSaveOrUpdate(name, state, i);
            }
            // True tells NHibernate that the state array was changed.
            return true;
        }

        public override bool OnFlushDirty(object entity, object id, object[] currentState, object[] previousState, string[] propertyNames, IType[] types)
        {
            RawBaseEntity rawBaseEntity = entity as RawBaseEntity;

            if (rawBaseEntity == null)
                return false;

            var now = ClockHelper.ClockSqlUTC;

            for (int i = 0; i < propertyNames.Length; i++)
            {
                string name = propertyNames[i];
                // created is not touched on updates, so it keeps its insert time.
                if ("modified".Equals(name))
                    currentState[i] = now;

                else if ("vid".Equals(name))
                    currentState[i] = rawBaseEntity.vid + 1;

                else if (types[i] == NHibernateUtil.String)
                    rawBaseEntity.TruncateSaveOrUpdate(name, currentState, i);
            }
            return true;
        }
    }

}
