/*
 * Holds one named connection profile, with an active flag, a connection string and an optional
 * register number, which ConfigHelper reads and writes as XML; IsDefault is not written.
 */
using System.Xml.Serialization;

namespace StandardUtilities
{
	public class ConfigProfiles
	{
		/// <summary>
		/// Defaults used for deserialization and chained by the other constructor: the profile is
		/// active and uses a local SQLEXPRESS connection string.
		/// </summary>
		public ConfigProfiles()
		{
			isactive = true;
			connstring = "Data Source=(local)\\SQLEXPRESS;Integrated Security=True";
		}

		public ConfigProfiles(bool cpIsActive, string cpName, string cpConnString, int? cpCrNr = null) : this()
		{
			isactive = cpIsActive;
			name = cpName;
			connstring = cpConnString;
			crnr = cpCrNr;
		}

		public bool isactive { get; set; }
		public string name { get; set; }
		public string connstring { get; set; }
		public int? crnr { get; set; }

		[XmlIgnore]
		public bool IsDefault => name == DEFAULT_NAME;
		
		public const string DEFAULT_NAME = "<DEFAULT>";

		public readonly SqlServerEntity SqlEntity = new SqlServerEntity();
	}
}
