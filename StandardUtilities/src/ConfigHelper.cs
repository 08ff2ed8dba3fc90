/*
 * Reads and writes application settings in a copy of the app config file kept in the app data
 * folder, and stores connection profiles in an XML file in that same folder. Initialize must run
 * first. It copies the supplied config when no copy exists, points APPCONFIG_FILEPATH at the copy,
 * and builds the current profile from the stored connection string and "cash_register" value. The
 * CfgFile_ properties then read and write single keys in that copy through AppReadSetting and
 * AppWriteSetting, storing flags as "yes" or "no".
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using StandardPure;

namespace StandardUtilities
{
	/// <summary>
	/// Classe che contiene metodi per operare sui file di configurazione.
	/// </summary>
	public static class ConfigHelper
	{
		public const string APPCONFIG_PROFILES_FILENAME = "config_profiles.xml";
		/// <summary>
		/// Holds the supplied path only until Initialize replaces it with the copy's path; every
		/// CfgFile_ property reads and writes the file named here.
		/// </summary>
		public static string APPCONFIG_FILEPATH { get; set; }
		public static string APPCONFIG_FILENAME => Path.GetFileName(APPCONFIG_FILEPATH);
		public static string APPCONFIG_PROFILES_FILEPATH => Path.Combine(AppHelper.GetExistingAppDataFolder(), APPCONFIG_PROFILES_FILENAME);

		private static readonly string remoteConnectionStringName = AppHelper.APPNAME_SHORT + ".Properties.Settings.remoteConnectionString";

		private const string AppSettingsSectionName = "appSettings";
		///<summary>
		/// Inizializza alcuni parametri statici applicativi leggendo un config file.<br/> 
		///</summary>
		public static bool Initialize(string appConfigFilePath)
		{
			try
			{
				// Assigned first because APPCONFIG_FILENAME, used on the next line, is derived
				// from this path.
				APPCONFIG_FILEPATH = appConfigFilePath;

				// Copia system.configuration app config
				var destFilePath = Path.Combine(AppHelper.GetExistingAppDataFolder(), APPCONFIG_FILENAME);

				// An existing copy is never overwritten, so values saved to it persist across
				// runs. If neither file exists, File.Copy throws and Initialize returns false.
				if (!File.Exists(destFilePath))
				{
					File.Copy(APPCONFIG_FILEPATH, destFilePath);
				}

				// From here on, every setting read and write targets the app data copy, not the
				// supplied file.
				APPCONFIG_FILEPATH = destFilePath;

				if (!File.Exists(APPCONFIG_FILEPATH))
				{
					TraceHelper.Ex("Configuration file '" + APPCONFIG_FILEPATH + "' not exist", typeof(ConfigHelper), true, false);
					return false;
				}

				// The connection string and register number are read from the copy, so this step
				// must follow the path switch above.
				AppHelper.CurrentCfgProfile = new ConfigProfiles(true, ConfigProfiles.DEFAULT_NAME, CfgFile_ConnectionString, CfgFile_CRNR);

				// When DebugHelper.IsDebug is false, the file's trace_show_all_messages value sets
				// the flag and a popup announces when it is on; otherwise the flag is left
				// untouched.
				if (!DebugHelper.IsDebug)
				{
					DebugHelper.ForceShowAllTraceMessages = CfgFile_TraceShowAllMessages;
					
					if (DebugHelper.ForceShowAllTraceMessages)
					{
						TraceHelper.ShowExceptionPopup("Show DEBUG Messages is enabled", false);
					}
				}

				FileDirHelper.CreateDirNotExist(AppHelper.TMP_DIRPATH);

				return true;
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(ConfigHelper), false, false);
				return false;
			}
		}

		public static List<ConfigProfiles> GetConfigProfiles(string filePath = null, bool onlyActive = false)
		{
			try
			{
				// Both profile methods default to APPCONFIG_PROFILES_FILEPATH. Here a missing
				// file, or a read or parse error, gives null rather than an empty list.
				if (filePath is null)
				{
					filePath = APPCONFIG_PROFILES_FILEPATH;
				}

				if (!File.Exists(filePath))
				{
					return null;
				}

				var configProfiles = XmlHelper.DeserializeFromXml<List<ConfigProfiles>>(File.ReadAllText(filePath));

				// The filter only runs when configProfiles.IsNotNOE() is true, and it keeps the
				// profiles with isactive set.
				if (onlyActive && configProfiles.IsNotNOE())
				{
					configProfiles = configProfiles.Where(c => c.isactive).ToList();
				}
				
				return configProfiles;
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(ConfigHelper), false, false);
				return null;
			}
		}
		
		public static bool SaveConfigProfiles(List<ConfigProfiles> configProfiles, string filePath = null)
		{
			try
			{
				if (filePath is null)
				{
					filePath = APPCONFIG_PROFILES_FILEPATH;
				}

				var xmlText = XmlHelper.SerializeToXml(configProfiles);
				// Replaces the whole file with the serialized list.
				File.WriteAllText(filePath, xmlText);
				
				return true;
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(ConfigHelper), false, false);
				return false;
			}
		}

		/// CR

		public static int? CfgFile_CRNR
		{
			get
			{
				// A missing key, or a value that is not an integer, reads as null; assigning null
				// passes null as the stored value.
				var v = AppReadSetting(APPCONFIG_FILEPATH, "cash_register", null);
				
				if (!int.TryParse(v, out int i))
				{
					return null;
				}
				
				return i;
			}

			set => AppWriteSetting(APPCONFIG_FILEPATH, "cash_register", value.HasValue ? value.ToString() : null);
		}

		public static string CfgFile_ConnectionString
		{
			// Read from the connection strings section. When the entry is absent, the default
			// points to the local SQLEXPRESS instance with the startup database and integrated
			// security.
			get => AppReadSetting(APPCONFIG_FILEPATH, remoteConnectionStringName,
				"Data Source=(local)\\SQLEXPRESS;Initial Catalog=" + AppHelper.GetStartupDatabaseName() +
				";Integrated Security=True", true);
			set => AppWriteSetting(APPCONFIG_FILEPATH, remoteConnectionStringName, value, true);
		}

		public static bool CfgFile_TraceShowAllMessages
		{
			// Flags are true only when the stored text is exactly "yes". The default differs per
			// key, so a missing show_timezone_error or service_allowed reads true while the other
			// flags read false.
			get => AppReadSetting(APPCONFIG_FILEPATH, "trace_show_all_messages", "no") == "yes";
			set => AppWriteSetting(APPCONFIG_FILEPATH, "trace_show_all_messages", value ? "yes" : "no");
		}


		public static string CfgFile_LastConnectedDbVersion
		{
			get => AppReadSetting(APPCONFIG_FILEPATH, "last_db_version", null);
			set => AppWriteSetting(APPCONFIG_FILEPATH, "last_db_version", value);
		}

		public static bool CfgFile_ShowTimeZoneError
		{
			get => AppReadSetting(APPCONFIG_FILEPATH, "show_timezone_error", "yes") == "yes";
			set => AppWriteSetting(APPCONFIG_FILEPATH, "show_timezone_error", value ? "yes" : "no");
		}

		public static bool CfgFile_ServiceEnabled
		{
			get => AppReadSetting(APPCONFIG_FILEPATH, "service_enabled", "no") == "yes";
			set => AppWriteSetting(APPCONFIG_FILEPATH, "service_enabled", value ? "yes" : "no");
		}

		public static bool CfgFile_ServiceAllowed
		{
			get => AppReadSetting(APPCONFIG_FILEPATH, "service_allowed", "yes") == "yes";
			set => AppWriteSetting(APPCONFIG_FILEPATH, "service_allowed", value ? "yes" : "no");
		}

		///<summary>
		/// Metodo per la lettura di un parametro nell'app.config/web.config.<br/>
		/// Es. var appname = AppReadSetting(AppHelper.APPCONFIG_FILEPATH, AppHelper.APPNAME_SHORT);<br/>
		///</summary>
		public static string AppReadSetting(string configFilepath, string key, string defaultValue, bool isConnectionString = false)
		{
			try
			{
				// NOTE: Usando ConfigurationManager.AppSettings non prende i valori attuali nel cfg, ma quelli vecchio in RAM
				var configMap = new ExeConfigurationFileMap {ExeConfigFilename = configFilepath};
				var config = ConfigurationManager.OpenMappedExeConfiguration(configMap, ConfigurationUserLevel.None);

				if (isConnectionString)
				{
					// A missing entry makes the indexer return null; the exception from reading
					// ConnectionString is caught below and gives defaultValue.
					return config.ConnectionStrings.ConnectionStrings[key].ConnectionString;
				}

				// A value is returned only for an exact, case-sensitive key match; otherwise the
				// result is defaultValue.
				return config.AppSettings.Settings.AllKeys.Any(allKey => allKey == key) ? config.AppSettings.Settings[key].Value : defaultValue;
			}
			catch
			{
				return defaultValue;
			}
		}

		///<summary>
		/// Metodo per la scrittura di un parametro nell'app.config/web.config<br/>
		/// Es. AppWriteSetting(AppHelper.APPCONFIG_FILEPATH, AppHelper.APPNAME_SHORT, AppHelper.VERSION_SHORT);<br/>
		///</summary>
		public static bool AppWriteSetting(string configFilepath, string key, string value, bool isConnectionString = false)
		{
			try
			{
				// OpenMappedExeConfiguration.ConnectionStrings (`remoteConnectionString`)
				if (isConnectionString)
				{
					var configMap = new ExeConfigurationFileMap {ExeConfigFilename = configFilepath};
					var config = ConfigurationManager.OpenMappedExeConfiguration(configMap, ConfigurationUserLevel.None);

					try
					{
						// A missing entry makes this line throw, and the catch adds a new entry
						// instead; Save with Modified writes only the changed settings.
						config.ConnectionStrings.ConnectionStrings[key].ConnectionString = value;
					}
					catch
					{
						config.ConnectionStrings.ConnectionStrings.Add(new ConnectionStringSettings(key, value));
					}

					config.Save(ConfigurationSaveMode.Modified);
					return true;
				}

				var xml = new System.Xml.XmlDocument();
				// Clearing the resolver keeps Load from fetching external DTDs or entities.
				xml.XmlResolver = null;
				xml.Load(configFilepath);

				// App settings are edited as raw XML rather than through the configuration API. A
				// file with no appSettings element throws here, and the method returns false.
				var appSettingsNode = xml.SelectSingleNode("//" + AppSettingsSectionName) ??
									  throw new InvalidOperationException(AppSettingsSectionName + " section not found in config file.");

				// Sets the value of an existing add element with this key, or else appends a new
				// add element under appSettings.
				var elem = (System.Xml.XmlElement) appSettingsNode.SelectSingleNode(string.Format("//add[@key='{0}']", key));
				
				if (elem != null)
				{
					elem.SetAttribute("value", value);
				}
				else
				{
					elem = xml.CreateElement("add");
					elem.SetAttribute("key", key);
					elem.SetAttribute("value", value);
					appSettingsNode.AppendChild(elem);
				}

				// Writes the whole document back as a single string, replacing the file's
				// contents.
				File.WriteAllText(configFilepath, xml.OuterXml);
				
				return true;
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(ConfigHelper), false, false);
				return false;
			}
		}
	}
}
