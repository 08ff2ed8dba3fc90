/*
 * Plain holder of one named column's header, property and value for an entity identified by entid.
 */
using System;

namespace StandardDataDb.EntitiesExt
{
	public class DynamicEntity
	{
        public DynamicEntity()
        {

        }

        public virtual Guid entid { get; set; }
        public virtual string col_name { get; set; }
        public virtual string col_header { get; set; }
        public virtual string col_property { get; set; }
        public virtual string col_value { get; set; }

    }
}
