/*
 * Maps a staff row through BaseEntity<Users> and derives clock-in, break, job and security profile
 * from whichever clockins rows are loaded. Users are looked up by hashed PIN or hashed API
 * credentials, either in the database or in a static cache. ReloadCache first fills a staging list
 * and then, when asked, copies it into CachedList, which GetCached and GetCachedByPassword read.
 * The clock state properties are only meaningful after clockins has been filled, either by
 * ReloadActiveClockins or by eager fetching; until then the user reads as clocked out and not on
 * break.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using NHibernate;
using NHibernate.Criterion;
using Newtonsoft.Json;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;

namespace StandardDataDb.Entities
{
    /// <summary>
    /// Staff member. The PIN is kept as an MD5 hash (passtype 0) and the API password as a SHA-256
    /// hash. A user holds two security profiles: secprofile_in applies while clocked in and
    /// secprofile_out otherwise.
    /// </summary>
    public class Users : BaseEntity<Users>
    {
        public static string TableName = "users";
        public static string[] VidTableNames = [TableName];
        public static string ClassName = nameof(Users);
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.Users;
        /// <summary>
        /// Copied into BaseEntity&lt;Users&gt;.DataSync by the static constructor, alongside the
        /// table and class values.
        /// </summary>
        public static bool DataSync = true;

        #region static known ids

        /// <summary>
        /// Fixed ids let code recognise built-in accounts by id rather than by name. IsSuperUser
        /// compares against SuperUserId.
        /// </summary>
        public static readonly Guid SuperUserId = new Guid("5B4C0E6A-3D1F-4A51-9C2E-7E0D11A3B001");
        public static readonly Guid AutoPrintUserId = new Guid("5B4C0E6A-3D1F-4A51-9C2E-7E0D11A3B002");
        public static readonly Guid AutoEodUserId = new Guid("5B4C0E6A-3D1F-4A51-9C2E-7E0D11A3B003");
        public static readonly Guid ZapperUserId = new Guid("5B4C0E6A-3D1F-4A51-9C2E-7E0D11A3B004");
        public static readonly Guid UberEatsUserId = new Guid("5B4C0E6A-3D1F-4A51-9C2E-7E0D11A3B005");
        #endregion

        /// <summary>
        /// What an API user may do through the web service.
        /// </summary>
        public enum WebService_SecurLevels
        {
            ReadReports,
            WritePricesAll,
        }

        #region Static cache

        /// <summary>
        /// CachedList is what the cached lookups read. PreCachedList is a staging copy that
        /// ReloadCache fills and later moves into CachedList. Both vids start at -65535, so the
        /// first comparison with a real remote vid differs and forces a load.
        /// </summary>
        public static ObservableRangeCollection<Users> CachedList = new();
        public static CacheVid CachedListVid = new(-65535L, default(Guid));
        private static IList<Users> PreCachedList = null;
        public static CacheVid PreCachedListVid = new(-65535L, default(Guid));
        #endregion

        #region Constructors

        static Users()
        {
            BaseEntity<Users>.Ent = new Users();
            BaseEntity<Users>.TableName = TableName;
            BaseEntity<Users>.VidTableNames = VidTableNames;
            BaseEntity<Users>.ClassName = ClassName;
            BaseEntity<Users>.EntityType = EntityType;
            BaseEntity<Users>.DataSync = DataSync;
        }

        /// <summary>
        /// New users start active with PIN sign-in on. GetByPassword and GetCachedByPassword
        /// require both flags.
        /// </summary>
        public Users()
        {
            isactive = true;
            ispass = true;
        }
        #endregion

        #region Columns

        public virtual int nr { get; set; }
        public virtual string surname { get; set; }
        public virtual string reportname { get; set; }
        public virtual string descr { get; set; }
        /// <summary>
        /// Holds the hashed PIN, not the PIN itself. GetByPassword and IsPinUnique_Clean hash their
        /// input before comparing it with this column.
        /// </summary>
        public virtual string pass { get; set; }
        public virtual int passtype { get; set; }
        /// <summary>
        /// When false, the user cannot be found by PIN even if the hash matches.
        /// </summary>
        public virtual bool ispass { get; set; }
        public virtual bool isactive { get; set; }
        public virtual bool isfinger { get; set; }
        public virtual byte[] fingerdata { get; set; }
        public virtual bool isalldesks { get; set; }
        public virtual bool isallowalldesks { get; set; }
        public virtual bool isallowalltabs { get; set; }
        public virtual decimal? comm_rate { get; set; }
        public virtual int comm_prio { get; set; }
        /// <summary>
        /// GetByApiCredentialsAsync matches only rows with this set. api_password is compared
        /// against a SHA-256 hash of the given password.
        /// </summary>
        public virtual bool isapi { get; set; }
        public virtual string api_username { get; set; }
        public virtual string api_password { get; set; }

        /// <summary>
        /// GetCurrentSecProfile picks secprofile_in while the user is clocked in and secprofile_out
        /// otherwise.
        /// </summary>
        public virtual SecProfiles secprofile_in { get; set; }
        public virtual SecProfiles secprofile_out { get; set; }
        public virtual MenuCategories menucat { get; set; }
        public virtual Images image { get; set; }

        /// <summary>
        /// The sets start empty, so a new unsaved user has usable collections. EagerLoad fetches
        /// them when they are requested.
        /// </summary>
        public virtual ISet<Desks> desks { get; set; } = new HashSet<Desks>();
        public virtual ISet<UserJobs> userjobs { get; set; } = new HashSet<UserJobs>();
        public virtual ISet<Clockins> clockins { get; set; } = new HashSet<Clockins>();
        #endregion

        #region Props

        /// <summary>
        /// These names are the keys that EagerLoad, TruncateSaveOrUpdate and ValidateSaveOrUpdate
        /// switch on. name is written as a literal because the property is declared on the base
        /// class.
        /// </summary>
        public class Properties
        {
            public const string id = "id";
            public const string name = "name";
            public const string nr = nameof(nr);
            public const string surname = nameof(surname);
            public const string reportname = nameof(reportname);
            public const string descr = nameof(descr);
            public const string pass = nameof(pass);
            public const string api_username = nameof(api_username);
            public const string secprofile_in = nameof(secprofile_in);
            public const string secprofile_out = nameof(secprofile_out);
            public const string menucat = nameof(menucat);
            public const string image = nameof(image);
            public const string desks = nameof(desks);
            public const string userjobs = nameof(userjobs);
            public const string clockins = nameof(clockins);
        }
        #endregion

        #region Not stored

        /// <summary>
        /// The open clock-in row among the user's clockins (the clock-in/out jobs keep that set to
        /// the open rows).
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Clockins ActiveClockInOut => !EntityHelper.IsInit(clockins) ? null : clockins.FirstOrDefault(c => c.IsClockInOutType && c.ended == null);

        /// <summary>
        /// The open break row among the user's clockins.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Clockins ActiveBreakStartEnd => !EntityHelper.IsInit(clockins) ? null : clockins.FirstOrDefault(c => c.IsBreakType && c.ended == null);

        /// <summary>
        /// IsClockedIn and IsClockedOut both depend on ActiveClockInOut. When clockins is not
        /// initialised that property is null, so the user reads as clocked out.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsClockedIn => ActiveClockInOut != null;

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsClockedOut => ActiveClockInOut == null;

        /// <summary>
        /// Checked separately from the clock-in row, so it depends only on an open break row
        /// existing.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsOnBreak => ActiveBreakStartEnd != null;

        /// <summary>
        /// Null when there is no open clock-in or that row has no job.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual UserJobs ActiveUserJob => ActiveClockInOut?.userjob;

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid? ActiveUserJobId => EntityHelper.GetIdNullable(ActiveUserJob);

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsSuperUser => id == SuperUserId;

        /// <summary>
        /// The report name when set, else the name.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ReportName => reportname.IsNotNOE() ? reportname : name;

        /// <summary>
        /// The weight of the profile that applies now, 0 without one.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int SecurityLevel => GetCurrentSecProfile()?.displayweight ?? 0;

        /// <summary>
        /// The small picture of the user's image, or null without one.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual object ImageBitmap => !EntityHelper.IsInit(image) ? null : image.GetImageBitmapSmall();

        /// <summary>
        /// The start menu category of the user.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual MenuCategories MenuCatExe => menucat;

        /// <summary>
        /// secprofile_in while clocked in, secprofile_out otherwise.
        /// </summary>
        public virtual SecProfiles GetCurrentSecProfile()
        {
            // If clockins was never loaded, IsClockedIn is false, so secprofile_out applies even
            // for a user who is actually clocked in.
            return IsClockedIn ? secprofile_in : secprofile_out;
        }

        /// <summary>
        /// Reads the user's open clock-in and break rows from the database into clockins. Returns
        /// true when the user is clocked in.
        /// </summary>
        public virtual bool ReloadActiveClockins(DbScope dbScope)
        {
            // Replaces the whole set with only the not-ended rows. A null result becomes an empty
            // set, so the user then reads as clocked out and not on break.
            clockins = new HashSet<Clockins>(Clockins.ListNotEndedForUser(dbScope, this, "@") ?? new List<Clockins>());
            return ActiveClockInOut != null;
        }
        #endregion

        #region Eager and Truncate

        public override bool EagerLoad(IQueryOver<Users, Users> cri, bool isTransformToRoot, params string[] eagerProperties)
        {
            #region join to-many's
            if (eagerProperties.IsEagerProperty("*", Properties.desks))
            {
                // A to-many fetch returns one joined row per child, so isTransformToRoot is set to
                // true and handed on to the base call.
                isTransformToRoot = true;
                cri.Fetch(SelectMode.Fetch, u => u.desks);
            }
            if (eagerProperties.IsEagerProperty("*", Properties.userjobs))
            {
                isTransformToRoot = true;
                cri.Fetch(SelectMode.Fetch, u => u.userjobs);
            }
            if (eagerProperties.IsEagerProperty("*", Properties.clockins))
            {
                isTransformToRoot = true;
                cri.Fetch(SelectMode.Fetch, u => u.clockins);
            }
            #endregion

            #region join to-one's
            if (eagerProperties.IsEagerProperty("@", Properties.secprofile_in))
                cri.Fetch(SelectMode.Fetch, u => u.secprofile_in);
            if (eagerProperties.IsEagerProperty("@", Properties.secprofile_out))
                cri.Fetch(SelectMode.Fetch, u => u.secprofile_out);
            if (eagerProperties.IsEagerProperty("@", Properties.menucat))
                cri.Fetch(SelectMode.Fetch, u => u.menucat);
            if (eagerProperties.IsEagerProperty("@", Properties.image))
                cri.Fetch(SelectMode.Fetch, u => u.image);
            #endregion

            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
        }

        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
            switch (propertyName)
            {
                // Clips each text column to its column width (128, or 256 for descr) just before
                // writing. A null value stays null, and other properties pass straight to the
                // base.
                case Properties.name: fields[idx] = this.name?.Truncate(128); break;
                case Properties.surname: fields[idx] = this.surname?.Truncate(128); break;
                case Properties.reportname: fields[idx] = this.reportname?.Truncate(128); break;
                case Properties.descr: fields[idx] = this.descr?.Truncate(256); break;
                case Properties.api_username: fields[idx] = this.api_username?.Truncate(128); break;
            }

            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }
        #endregion

        #region Validation

        /// <summary>
        /// A user needs a name.
        /// </summary>
        public override DbRR ValidateSaveOrUpdate(DbScope dbScope, string propertyName, object formattedValue)
        {
            // A null propertyName means the whole entity is being validated. A null formattedValue
            // falls back to the current name, and a non-string value becomes null through "as" and
            // fails the check.
            if (propertyName == null || propertyName == Properties.name)
            {
                string nameVal = formattedValue == null ? this.name : formattedValue as string;
                if (nameVal.IsNOE())
                    return new DbRR(this, "Name must be set!", DbRR.DbResult.ERROR_INVALID);
            }

            return base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue);
        }
        #endregion

        #region Query Helpers

        /// <summary>
        /// Active users ordered by nr. isClockedIn true keeps only users with an open clock-in,
        /// false only those without; isFinger true keeps only users who sign in by fingerprint.
        /// A null filter is not applied.
        /// </summary>
        public static IList<Users> List(DbScope dbScope, bool? isClockedIn, bool? isFinger, params string[] eagerProperties)
        {
            // Built only when the clock filter is used. It collects open ClockInOut rows and keeps
            // distinct user ids, so a user with two open rows gives one id.
            object[] clockedInIds = isClockedIn == null ? null
                : Clockins.ListWhere(dbScope, c => c.ended == null && c.type == (int)Clockins.ClockinType.ClockInOut)
                    .Where(c => c.user != null).Select(c => (object)c.user.id).Distinct().ToArray();

            return ListWhereX(dbScope, false, null,
                new List<Expression<Func<Users, bool>>>
                {
                    u => u.isactive,
                    isClockedIn == null ? null
                        : isClockedIn.Value
                            ? (Expression<Func<Users, bool>>)(u => u.id.IsIn(clockedInIds))
                            : u => !u.id.IsIn(clockedInIds),
                    isFinger == null ? null : u => u.isfinger == isFinger.Value,
                },
                u => u.nr, null, true, null, null, null, false, eagerProperties);
        }

        /// <summary>
        /// The active user whose PIN is the given one, or null. Empty PINs match nobody.
        /// </summary>
        public static Users GetByPassword(DbScope dbScope, string password, params string[] eagerProperties)
        {
            if (password.IsNOE())
                return null;

            // The PIN is hashed the same way as pass, so the query compares hashes.
            string hashed = HashHelper.MD5Hash(password);
            return GetWhere(dbScope, u => u.pass == hashed && u.ispass && u.isactive, false, eagerProperties);
        }

        /// <summary>
        /// The API user with this user name and password, or null. Only users marked isapi match.
        /// </summary>
        public static async Task<Users> GetByApiCredentialsAsync(DbScope dbScope, string username, string password, params string[] eagerProperties)
        {
            if (username.IsNOE() || password.IsNOE())
                return null;

            // The user name is trimmed before the match, but the password is hashed exactly as
            // given.
            string uname = username.Trim();
            string hashed = HashHelper.SHA256Hash(password);
            return await GetWhereAsync(dbScope, u => u.isapi && u.api_username == uname && u.api_password == hashed, false, eagerProperties);
        }

        /// <summary>
        /// True when no other active user has this PIN. omitUserId is left out, so a user keeps
        /// its own PIN.
        /// </summary>
        public static bool IsPinUnique_Clean(DbScope dbScope, string pin, Guid omitUserId)
        {
            // An empty PIN is reported as unique, so it never blocks a save.
            if (pin.IsNOE())
                return true;

            string hashed = HashHelper.MD5Hash(pin.Trim());
            // Only active users count here, so an inactive user with the same PIN does not make it
            // taken.
            return !IsAnyWhere(dbScope, u => u.pass == hashed && u.id != omitUserId && u.isactive);
        }

        public static Users GetCached(Guid userId)
        {
            // Reads only CachedList, so it returns null until ReloadCache has applied a list with
            // applyPreCache.
            return CachedList.FirstOrDefault(u => u.id == userId);
        }

        /// <summary>
        /// The cached active user whose PIN is the given one, or null.
        /// </summary>
        public static Users GetCachedByPassword(string password)
        {
            if (password.IsNOE())
                return null;

            string hashed = HashHelper.MD5Hash(password);
            // Applies the same conditions as GetByPassword but in memory, so changes in the
            // database show up only after the next applied reload.
            return CachedList.FirstOrDefault(u => u.pass == hashed && u.ispass && u.isactive);
        }

        /// <summary>
        /// Loads the list into a pre-cache and, with applyPreCache, swaps it into CachedList, as
        /// the other cached entities do. Returns false only when an exception was caught and
        /// logged.
        /// </summary>
        public static bool ReloadCache(DbScope dbScope, CacheVid remoteVid, bool applyPreCache)
        {
            try
            {
                // Example: remote vid 12, staging vid 11, cached vid 10. The staging list reloads
                // and its vid becomes 12. With applyPreCache, 12 differs from 10, so CachedList is
                // reset, both vids become 12 and the staging list is cleared. A later call with
                // vid 12 then loads nothing and applies nothing.
                bool noRemoteVidPassed = remoteVid == null;
                if (remoteVid == null)
                    remoteVid = RefreshLastRemoteVid(dbScope);
                if (noRemoteVidPassed || PreCachedListVid.NotEq(remoteVid))
                {
                    // The filter is null, so inactive users are included too. This is why
                    // GetCachedByPassword checks isactive itself.
                    PreCachedList = ListWhere(dbScope, null, u => u.nr, null, true, null, null, false, "@", Properties.desks, Properties.userjobs);
                    // The vid is stored only after the list has loaded, so a load that throws is
                    // retried on the next call.
                    PreCachedListVid.Update(remoteVid);
                }
                // Without applyPreCache, the loaded list stays staged until a later call with
                // applyPreCache true moves it in.
                if (applyPreCache && PreCachedList != null && PreCachedListVid.NotEq(CachedListVid))
                {
                    CachedList.ResetRange(PreCachedList);
                    CachedListVid.Update(remoteVid);
                    PreCachedList = null;
                    PreCachedListVid.Update(remoteVid);
                }
                return true;
            }
            catch (Exception ex)
            {
                // The exception is logged and false is returned. Whatever the cache held before
                // the failing step is kept.
                TraceHelper.Ex(ex, typeof(Users));
            }
            return false;
        }

        public class SearchOptions : BaseSearchOptions
        {
            public string simpleInput;

            public bool IsEmpty()
            {
                return simpleInput.IsNOE();
            }

            /// <summary>
            /// The simple input is looked for in the name, surname, report name and number.
            /// </summary>
            public bool DoFilter(Users u)
            {
                try
                {
                    if (simpleInput.IsNOE())
                        return true;

                    string s = simpleInput.Trim();
                    // Name fields match case-insensitively on any substring, but the number must
                    // match the whole trimmed input. Example: "7" matches nr 7 but not nr 17, and
                    // it matches any name containing 7.
                    return (u.name?.IndexOf(s, StringComparison.OrdinalIgnoreCase) ?? -1) >= 0
                        || (u.surname?.IndexOf(s, StringComparison.OrdinalIgnoreCase) ?? -1) >= 0
                        || (u.reportname?.IndexOf(s, StringComparison.OrdinalIgnoreCase) ?? -1) >= 0
                        || u.nr.ToString() == s;
                }
                catch (Exception ex)
                {
                    TraceHelper.Ex(ex, typeof(SearchOptions), false, false);
                    // On an exception the user is kept in the results rather than filtered out.
                    return true;
                }
            }
        }
        #endregion
    }
}
