/*
 * Holds descriptive values about a database server and one database as settable properties, with
 * no logic; each ConfigProfiles instance keeps one.
 */
using System;
using Microsoft.Data.SqlClient;
using StandardPure;

namespace StandardUtilities
{
	public class SqlServerEntity
	{
		public string instancename { get; set; }
		public Guid? instanceid { get; set; }
		public string dbname { get; set; }
		public string dbversion { get; set; }
		public string serverversion { get; set; }
		public string serverlevel { get; set; }
		public string serveredition { get; set; }
	}
}
