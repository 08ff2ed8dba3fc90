/*
 * Base class giving an entity a Guid id that subclasses may override.
 */
namespace StandardUtilities {
	using System;

	public class IdEntity {
		public virtual Guid id { get; set; }
	}
}
