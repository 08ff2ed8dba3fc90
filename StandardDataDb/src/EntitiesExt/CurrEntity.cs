/*
 * Builds an environment snapshot. The constructor copies company details from cached application
 * settings into the inherited EnvEntity fields and collects the license setting of each cash
 * register. The remaining properties read configuration, version, clock and machine values fresh
 * on every access. InitEnvEntity can also be called on its own to fill any EnvEntity, or a new
 * one, with the same company fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StandardDataDb.Entities;
using StandardUtilities;

namespace StandardDataDb.EntitiesExt
{
	public class CurrEntity : EnvEntity
	{
		public CurrEntity() : base()
		{
            // Passes this instance so the inherited company fields are filled on the object being
            // built rather than on a separate EnvEntity.
            InitEnvEntity(this);                     // base Properties

            var s = AppSetts.CachedList;
            // get all POS licenses, becasue "PMS" needs it to operations with different terminals
            this.LicensePOS_All = s?
                .Where(f => f.IsCashRegisterSetting && f.name == "license")
                .Select(f => new CurrEntity_License() {
                    crid = f.cashregister.id,
                    crnr = f.cashregister.nr,
                    license_base64 = f.valuestr
                }).ToList();
        }


        /// <summary>
        /// With no argument a plain EnvEntity is created and returned, not a CurrEntity. When an
        /// instance is given, it is filled in place and the same reference is returned.
        /// </summary>
        public static EnvEntity InitEnvEntity(EnvEntity envEnt = null)
        {
            if (envEnt == null)
                envEnt = new EnvEntity();

            envEnt.CompanyName = AppSetts.GetCachedStr("company_name");
            envEnt.CompanyTaxID = AppSetts.GetCachedStr("company_nip");
            envEnt.CompanyCountry = AppSetts.GetCachedStr("company_country");
            envEnt.CompanyCity = AppSetts.GetCachedStr("company_city");
            envEnt.CompanyZip = AppSetts.GetCachedStr("company_zip");
            envEnt.CompanyStreet = AppSetts.GetCachedStr("company_street");
            envEnt.CompanyStreetnumber = AppSetts.GetCachedStr("company_streetnumber");
            envEnt.CompanyTel = AppSetts.GetCachedStr("company_tel");
            envEnt.CompanyFax = AppSetts.GetCachedStr("company_fax");
            envEnt.CompanyWWW = AppSetts.GetCachedStr("company_www");
            envEnt.CompanyEmail = AppSetts.GetCachedStr("company_email");
            envEnt.CompanyBankNr = AppSetts.GetCachedStr("company_banknr");

            return envEnt;
        }




        public List<CurrEntity_License> LicensePOS_All { get; set; }       // all POS licenses, becasue "PMS" needs it to operations with different terminals






        // all from config file
        public int? CfgFile_CRNR { get { return ConfigHelper.CfgFile_CRNR; } }
        public string CfgFile_ConnectionString { get { return ConfigHelper.CfgFile_ConnectionString; } }





        // misc
        public string AppName { get { return AppHelper.APPNAME; } }
        public string AppVersionStringV { get { return VersionHelper.AppVersionStringV; } }
        public string AppMode { get { return ArgsHelper.ApplicationMode.ToString(); } }
        public DateTime Clock { get { return ClockHelper.Clock; } }
        public DateTime ClockUTC { get { return ClockHelper.ClockUTC; } }
        /// <summary>
        /// Gives the offset of the local zone at the current moment, so the value follows
        /// daylight-saving changes between reads.
        /// </summary>
        public TimeSpan ClockTimeZone { get { return TimeZoneInfo.Local.GetUtcOffset(DateTime.Now); } }
        public string MachineName { get { return Environment.MachineName; } }
        public string MachineUserName { get { return Environment.UserName; } }
        public string MachineOSVersion { get { return Environment.OSVersion.ToString(); } }



    }

    public class CurrEntity_License
    {
        public int crnr { get; set; }
        public Guid crid { get; set; }
        public string license_base64 { get; set; }
    }



}
