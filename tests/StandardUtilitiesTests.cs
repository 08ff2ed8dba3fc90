/*
 * Checks the shared helpers, mostly with values built in memory; the last test runs scripts on a
 * local PostgreSQL server. Results travel as RR objects, and a null RR counts as success.
 * ArgsHelper keeps its start-up state in statics, so its test saves that state and restores it
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using StandardPure;
using StandardUtilities;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 002 StandardUtilities and StandardPure: results (RR), text/number/date conversions, version
    /// checks, start-mode parsing, the licence refusal and the SQL script runner on PostgreSQL.
    /// </summary>
    public class StandardUtilitiesTests
    {
        [Fact]
        public void Results_null_is_ok_errors_carry_text_and_tag()
        {
            // Calling IsOk and GetText on a null reference works only because they are extension
            // methods. A null RR counts as success with no text.
            RR none = null;
            Assert.True(none.IsOk());
            Assert.Null(none.GetText());
            var ex = new InvalidOperationException("boom");
            // An exception becomes a failed result: its text is the exception's message and its
            // tag is the exception itself.
            RR fail = new RR(ex);
            Assert.True(fail.IsNotOk());
            Assert.Equal("boom", fail.GetText());
            Assert.Same(ex, fail.GetTag());
            // A text with the "@orders@: " prefix can be searched as an error, and GetXApiText
            // strips the prefix off.
            Assert.True(new RR("@orders@: Request: - Invalid API Key!", true).IsErrorContains("Invalid API Key"));
            Assert.Equal("Request: - Invalid API Key!", new RR("@orders@: Request: - Invalid API Key!", true).GetXApiText());
            // The second constructor argument is the error flag, so a text with false is a
            // success. A text on its own counts as an error.
            Assert.True(new RR("Created", false, 5).IsOk());
            Assert.True(new RR("Order is not set!").IsNotOk());
            // With no arguments the result is a success; true on its own makes it a failure.
            Assert.True(new RR().IsOk() && new RR(true).IsNotOk());
            // A failed entity result holds no entity.
            var entity = new RR_Entity<List<int>>(null, "You must be logged in!", true);
            Assert.True(entity.IsNotOk());
            Assert.Null(entity.Entity);
        }

        [Fact]
        public void Email_without_smtp_settings_is_refused_and_addresses_are_validated()
        {
            // With a null SMTP password the send is refused with the text below. .Result blocks
            // until the returned task completes.
            RR rr = EmailHelper.SendEmail(new[] { "a@b.example" }, "Subject", "<p>x</p>", smtpPassword: null).Result;
            Assert.Equal("Email not configured!", rr.GetText());
            Assert.True(rr.IsNotOk());
            // Both ';' and ',' separate addresses, spaces are trimmed, and "bad" is dropped as
            // invalid.
            Assert.Equal(new List<string> { "a@b.example", "c@d.example" }, EmailHelper.Emails2EmailList("a@b.example; bad, c@d.example"));
            // Whitespace-only input gives null, not an empty list.
            Assert.Null(EmailHelper.Emails2EmailList(" "));
        }

        [Fact]
        public void Text_rules()
        {
            // Street and number are joined by a space, and the city follows after a comma.
            var env = new EnvEntity { CompanyStreet = "Main St", CompanyStreetnumber = "5", CompanyCity = "Town" };
            Assert.Equal("Main St 5, Town", env.CompanyAdressInfo);
            // Null and empty parts are skipped; when nothing is left, the join returns null
            // instead of "".
            Assert.Null(StrHelper.JoinNotNOE(", ", null, ""));
            // A space goes before each word's capital, but a run of capitals such as URL stays
            // whole.
            Assert.Equal("Order State Name", "OrderStateName".SpaceULcase());
            Assert.Equal("Api URL Host", "ApiURLHost".SpaceULcase());
            // The cut keeps the total length at 10: 7 letters plus the 3-character ellipsis. A
            // shorter text is left as it is.
            Assert.Equal("abcdefg...", "abcdefghijklmno".Truncate(10, false, "..."));
            Assert.Equal("abc", "abc".Truncate(10, false, "..."));
            // Wraps any TryParse delegate and gives null where parsing fails.
            Assert.Equal(42, StrHelper.TryParseNullAs<int>("42", int.TryParse));
            Assert.Null(StrHelper.TryParseNullAs<int>("x", int.TryParse));
            Assert.Equal(1.5m, "1.5".TryParseNullAsInvariantDecimal());
            // Like matches a substring ignoring case, while Is compares with case.
            Assert.True("Chicken Wings".Like("wING"));
            Assert.False(StrHelper.Is("Key", "key"));
            // Both CRLF and a bare LF become the replacement.
            Assert.Equal("a<br/>b<br/>c", "a\r\nb\nc".ReplaceNewLine("<br/>"));
            Assert.Null(" ".TrimEmpty2Null());
        }

        [Fact]
        public void Number_rules()
        {
            // Money as whole hundredths: 12.34 ↔ 1234.
            Assert.Equal(1234, 12.34m.DecimalToInt100());
            Assert.Equal(12.34m, 1234.Int100ToDecimal());
            // Rounding to steps of 0.05: 10.125 / 0.05 = 202.5 steps, and the even neighbour 202
            // gives 10.10. With the extra true flag, 10.149 is 202.98 steps yet still gives 202,
            // so that mode rounds down.
            Assert.Equal(10.10m, MathHelper.RoundBankers(10.125m, 0.05m));
            Assert.Equal(10.10m, MathHelper.RoundBankers(10.149m, 0.05m, true));
            // Plain Round sends a midpoint away from zero: 0.125 becomes 0.13, where banker's
            // rounding would give 0.12.
            Assert.Equal(0.13m, 0.125m.Round(2));
            // Zero is replaced by 1.
            Assert.Equal(1, 0.Return1When0());
            Assert.Equal(1.5m, ObjHelper.Object2DecimalInvariant("1.5"));
            // Text that cannot be parsed gives null instead of throwing.
            Assert.Null(ObjHelper.Object2Int("abc"));
            // With the default formats, this code yields PLU 123 and price 123.45, with no weight.
            Assert.Equal(123, BarcodeHelper.DecodePluWeightPriceBarcode("2012300123455", BarcodeHelper.DefaultCustomFormats, out decimal? price, out decimal? weight));
            Assert.Equal(123.45m, price);
            Assert.Null(weight);
            // This code differs from the previous one only in its last EAN-13 check digit. For the
            // first twelve digits the weighted sum is 2+1+3+0+2+4 + 3×(0+2+0+1+3+5) = 45, so the
            // check digit is 5, and the code ending in 4 returns null.
            Assert.Null(BarcodeHelper.DecodePluWeightPriceBarcode("2012300123454", BarcodeHelper.DefaultCustomFormats, out _, out _));
            // An EAN-13 stored as a number loses its leading zero and still prints.
            Assert.Equal(BarcodeHelper.EAN13_ttf("0123456789012"), BarcodeHelper.EAN_ttf(123456789012L));
            Assert.NotEmpty(BarcodeHelper.EAN_ttf(123456789012L));
        }

        [Fact]
        public void Date_rules()
        {
            // One day after the Unix epoch is 86400 seconds.
            Assert.Equal(86400UL, new DateTime(1970, 1, 2, 0, 0, 0, DateTimeKind.Utc).UtcToUnixTime());
            // Seconds are dropped, not rounded: 10:15:59 becomes 10:15.
            Assert.Equal(new DateTime(2020, 1, 1, 10, 15, 0), new DateTime(2020, 1, 1, 10, 15, 59).TruncateToMinutes());
            // 2023 has no 29 February, while 2024 is a leap year.
            Assert.False(DateHelper.IsValidDate(2023, 2, 29));
            Assert.True(DateHelper.IsValidDate(2024, 2, 29));
            // DateTime.MinValue is raised to the smallest value SQL Server's datetime type
            // accepts.
            Assert.Equal(System.Data.SqlTypes.SqlDateTime.MinValue.Value, DateTime.MinValue.ValidateSqlMinMax());
        }

        [Fact]
        public void Hashes_keep_ascii_and_tell_other_letters_apart()
        {
            // Each digest is an uppercase hex string; these asserts pin the exact output for ASCII
            // input.
            Assert.Equal("81DC9BDB52D04DC20036DBD8313ED055", HashHelper.MD5Hash("1234"));
            Assert.Equal("03AC674216F3E15C761EE1A5E255F067953623C8B388B4459E13F978D7C846F4", HashHelper.SHA256Hash("1234"));
            // Two names that differ only in a non-ASCII letter must give different digests under
            // each algorithm.
            Assert.NotEqual(HashHelper.MD5Hash("Müller"), HashHelper.MD5Hash("Möller"));
            Assert.NotEqual(HashHelper.SHA256Hash("Müller"), HashHelper.SHA256Hash("Möller"));
            Assert.NotEqual(HashHelper.SHA384Hash("Müller"), HashHelper.SHA384Hash("Möller"));
            Assert.NotEqual(HashHelper.SHA512Hash("Müller"), HashHelper.SHA512Hash("Möller"));
        }

        [Fact]
        public void Versions_match_on_major_and_minor()
        {
            // The v prefix is optional, and a two-part version prints only two parts.
            Assert.Equal("v1.2.3", new Version(1, 2, 3).Version2String(addVprefix: true));
            Assert.Equal("1.2", new Version(1, 2).Version2String());
            var app = VersionHelper.AppVersion;
            // Only major and minor are compared: any build of the running version passes, and a
            // higher major fails.
            Assert.True(VersionHelper.IsValidMajorAndMinor(new Version(app.Major, app.Minor, 99)));
            Assert.False(VersionHelper.IsValidMajorAndMinor(new Version(app.Major + 1, app.Minor)));
        }

        [Fact]
        public void Start_arguments_pick_the_mode()
        {
            // Saved here and put back in finally, so the static state is restored even when an
            // assert fails.
            var mode = ArgsHelper.ApplicationMode; var extra = ArgsHelper.ApplicationModeExtra; var profile = ArgsHelper.ApplicationConfigProfileName; var args = ArgsHelper.ApplicationArgs;
            try
            {
                // "KDS" picks the KDS mode, which also counts as terminal mode. "nomutex" sets an
                // extra flag, and the third argument becomes the config profile name.
                ArgsHelper.InitializeArgs(new[] { "KDS", "nomutex", "Shop 2" }, ArgsHelper.AppMode.restaurant);
                Assert.True(ArgsHelper.IsMode_Kds && ArgsHelper.IsMode_Terminal && ArgsHelper.IsModeExtra_NoMutex);
                Assert.Equal("Shop 2", ArgsHelper.ApplicationConfigProfileName);
                // The inline form wraps each argument in quotes and joins them with spaces.
                Assert.Equal("\"KDS\" \"nomutex\" \"Shop 2\"", ArgsHelper.ApplicationArgsInline);
                // An unknown argument leaves the default mode that was passed in.
                ArgsHelper.InitializeArgs(new[] { "unknown" }, ArgsHelper.AppMode.service);
                Assert.True(ArgsHelper.IsMode_Service);
                // Null arguments also give the default mode, and no inline text.
                ArgsHelper.InitializeArgs(null, ArgsHelper.AppMode.restaurant);
                Assert.True(ArgsHelper.IsMode_Restaurant);
                Assert.Null(ArgsHelper.ApplicationArgsInline);
            }
            finally
            {
                ArgsHelper.ApplicationMode = mode; ArgsHelper.ApplicationModeExtra = extra; ArgsHelper.ApplicationConfigProfileName = profile; ArgsHelper.ApplicationArgs = args;
            }
        }

        [Fact]
        public void No_licence_passes()
        {
            // The sample string is refused both with full company details and with none, and no
            // fields can be extracted from it.
            Assert.True(LicenseHelper.VerifyLicense("QUJD", true, "Co", "VAT", DateTime.Now, 1, null).IsNotOk());
            Assert.True(LicenseHelper.VerifyLicense(null, false).IsNotOk());
            Assert.Null(LicenseHelper.ExtractFields("QUJD"));
        }

        [Fact]
        public void Profiles_and_json_survive_a_gzip_round_trip()
        {
            // The true flag packs the XML on the way out, and it must be passed again to unpack
            // it.
            var profiles = new List<ConfigProfiles> { new ConfigProfiles(false, "Shop 2", "Host=localhost;Database=x", 3) };
            string packed = XmlHelper.SerializeToXml(profiles, true);
            Assert.Equal("Shop 2", XmlHelper.DeserializeFromXml<List<ConfigProfiles>>(packed, true)[0].name);
            // JSON is compressed into base64 and read back with the matching flag.
            Assert.Equal(3, "{\"a\":3}".TryCompressStringGZipInBase64().DeserializeFromJson<Dictionary<string, int>>(true)["a"]);
            // Text that isn't JSON gives null rather than an exception.
            Assert.Null("not json".DeserializeFromJson<Dictionary<string, int>>());
        }

        [Fact]
        public void Connection_strings_pick_the_server_and_scripts_run_in_one_transaction()
        {
            // Needs a local PostgreSQL server that accepts these credentials.
            const string pg = "Host=localhost;Port=5432;Database=postgres;Username=postgres;Password=postgres";
            // The server type and database name are read from the connection string alone; the SQL
            // Server style string is not taken as PostgreSQL.
            Assert.True(SqlHelper.IsPostgreSql(pg));
            Assert.False(SqlHelper.IsPostgreSql("Data Source=.;Initial Catalog=ePOS_New;Integrated Security=true"));
            Assert.Equal("ePOS_New", SqlHelper.GetDatabaseName("Data Source=.;Initial Catalog=ePOS_New;Integrated Security=true"));
            // A valid string comes back unchanged.
            Assert.Equal(pg, SqlHelper.ValidateConnectionString(pg));
            // A fresh table name on each run, so a table left by an earlier run cannot interfere.
            string t = "su_test_" + Guid.NewGuid().ToString("N");
            // The script creates the table and then fails, and a non-null result means failure.
            // The next script cannot find the table, which shows the create was rolled back
            // together with the failing statement.
            Assert.NotNull(SqlHelper.SqlTransaction_BulkScript(pg, $"CREATE TABLE {t} (id int); SELECT * FROM {t}_missing;"));
            Assert.NotNull(SqlHelper.SqlTransaction_BulkScript(pg, $"SELECT 1 FROM {t};"));
            // A TEMP table lasts only for its session, so this successful run leaves nothing
            // behind; null means success.
            Assert.Null(SqlHelper.SqlTransaction_BulkScript(pg, $"CREATE TEMP TABLE {t} (id int); INSERT INTO {t} VALUES (1);"));
        }
    }
}
