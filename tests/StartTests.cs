/*
 * Tests the program's start and the service window's handling of Service Bus messages.
 * Program.CreateMainWindow is called with mode arguments, and the tests check the returned form
 * type and the ArgsHelper mode flags. A full terminal start runs against a freshly installed
 * PostgreSQL database and a config file written under a temporary folder. The message tests share
 * one lazily made FormService and build received messages with ServiceBusModelFactory. Receive
 * calls the window's private handler by reflection, pumps the window's messages and returns its
 * log list, while RecordingReceiver records which messages were completed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Azure.Messaging.ServiceBus;
using ePOS;
using GUIs.Manager;
using Npgsql;
using StandardDataDb;
using StandardDataDb.Provider;
using StandardUtilities;
using Xunit;

namespace Tests
{
    /// <summary>The program's start: the mode argument picks the window.</summary>
    public class StartTests
    {
        [Fact]
        public void Service_argument_opens_the_service_window_and_no_argument_the_terminal()
        {
            // The "service" argument must yield FormService and set the service mode; the using
            // disposes this window before the terminal window is made.
            using (Form form = Program.CreateMainWindow(new[] { "service" }))
            {
                Assert.IsType<FormService>(form);
                Assert.True(ArgsHelper.IsMode_Service);
            }
            // An empty argument array falls back to the terminal, which must report restaurant
            // mode.
            using (Form form = Program.CreateMainWindow(new string[0]))
            {
                Assert.IsType<FormMain>(form);
                Assert.True(ArgsHelper.IsMode_Restaurant);
            }
        }

        /// <summary>
        /// The terminal's start on the install-script database, whose cash register 1 has no licence:
        /// the order screen does not open and the status bar shows the licence check's text.
        /// </summary>
        [Fact]
        public void Terminal_start_without_a_licence_keeps_the_order_screen_shut()
        {
            // The program never runs a service window beside the terminal: the message tests' window, not
            // activated, would close the terminal's database at its ten-second reload, so that is stopped.
            if (Service.IsValueCreated) ((System.Windows.Forms.Timer)typeof(FormService).GetField("timerReloadAll", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Service.Value)).Stop();
            // The database name is appended to this prefix for each connection.
            const string Server = "Host=localhost;Port=5432;Username=postgres;Password=postgres;Database=";
            using (var conn = new NpgsqlConnection(Server + "postgres"))
            {
                conn.Open();
                // The drop runs from the "postgres" database, because PostgreSQL cannot drop the
                // database a session is connected to, so each run installs into an empty database.
                new NpgsqlCommand("DROP DATABASE IF EXISTS epos_starttests", conn).ExecuteNonQuery();
            }
            // The install script is an embedded resource of the data assembly, and the assertion
            // expects CreateDatabase to return null when it succeeds.
            using (var s = typeof(DbFactory).Assembly.GetManifestResourceStream("StandardDataDb.Sql.install_postgresql.sql"))
                Assert.Null(DbSupport.CreateDatabase(Server + "epos_starttests", new StreamReader(s).ReadToEnd()));
            // The start reads the copy of its config file in the application data folder (both named
            // after the running program): a folder of the test's own, with a config file on that database.
            var dir = Path.Combine(Path.GetTempPath(), "epos-starttests");
            Directory.CreateDirectory(Path.Combine(dir, AppHelper.APPNAME));
            // Under Mono the application data folder follows XDG_CONFIG_HOME, so the start finds
            // the config file written below.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
            // The file takes the running config file's name and holds the connection string name
            // the program looks up, plus cash_register 1.
            File.WriteAllText(Path.Combine(dir, AppHelper.APPNAME, Path.GetFileName(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile)),
                $"<configuration><connectionStrings><add name=\"{AppHelper.APPNAME_SHORT}.Properties.Settings.remoteConnectionString\" connectionString=\"{Server}epos_starttests\" /></connectionStrings>" +
                "<appSettings><add key=\"cash_register\" value=\"1\" /></appSettings></configuration>");

            var form = (FormMain)Program.CreateMainWindow(new[] { "restaurant" });
            form.Show();
            // Lets the shown window handle its pending messages before the current main panel is
            // read.
            Application.DoEvents();
            // Kept so that the test can later check that no order screen replaced the floor panel.
            var floor = GuiVars.CurrentMainPanel;
            // Modal dialogs pump messages, so this timer still ticks while a click's dialog is
            // open; leaving the using stops it after both calls.
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                // The messages and questions the clicks open are answered Yes.
                timer.Tick += (s, e) => { foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) f.DialogResult = DialogResult.Yes; };
                timer.Start();
                // Logs in with the code 1234, and the following call then tries to open a new tab.
                floor.CallFunction(null, FnNumbers.Login, "1234");
                floor.CallFunction(null, FnNumbers.Order_Add); // New Tab
            }
            Assert.True(DbVars.IsLoggedIn);
            Assert.Same(floor, GuiVars.CurrentMainPanel);
            Assert.Contains(form.statusStrip.Items.Cast<ToolStripItem>(), i => i.Visible && i.Text == "No licence set.");
            // Shuts the terminal down so that it does not outlive the test.
            form.ExitApp(true);
        }

        // ---- Multisite: the service window's handling of a received Service Bus message ----

        private class RecordingReceiver : ServiceBusReceiver
        {
            /// <summary>
            /// Messages in the order the handler completed them, which lets tests check that
            /// rejected messages are still completed.
            /// </summary>
            public readonly List<ServiceBusReceivedMessage> Completed = new List<ServiceBusReceivedMessage>();

            /// <summary>
            /// Records the message and never contacts a broker.
            /// </summary>
            public override Task CompleteMessageAsync(ServiceBusReceivedMessage message, CancellationToken cancellationToken = default)
            {
                Completed.Add(message);
                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// Defaults describe a single unsplit message (pack 1 of 1), and the "descr" value is the
        /// prefix the asserted log lines carry.
        /// </summary>
        private static ServiceBusReceivedMessage Msg(byte[] body, string contentType, string appver, string sessionId = null, int packTotal = 1, int packNo = 1, bool gzip = false)
        {
            var props = new Dictionary<string, object> { ["from"] = "siteB", ["to"] = "all", ["descr"] = "test sync", ["appver"] = appver, ["pack_total"] = packTotal, ["pack_no"] = packNo };
            // Only compressed bodies carry this property.
            if (gzip) props["content-encoding"] = "gzip";
            return ServiceBusModelFactory.ServiceBusReceivedMessage(body: new BinaryData(body), sessionId: sessionId, contentType: contentType, properties: props, sequenceNumber: 1);
        }

        private static List<string> Receive(FormService service, RecordingReceiver receiver, ServiceBusReceivedMessage msg)
        {
            var handler = typeof(FormService).GetMethod("ServiceBusRecv_ProcessMessageAsync", BindingFlags.Instance | BindingFlags.NonPublic);
            // As in the program: the window's thread owns its controls and pumps the logs the handler's
            // worker threads hand to it (Mono's WinForms fails on a control touched from another thread).
            _ = service.Handle;
            var context = SynchronizationContext.Current;
            // The handler starts with no synchronization context, so its continuations run on pool
            // threads; the caller's context is restored at once.
            SynchronizationContext.SetSynchronizationContext(null);
            var task = (Task)handler.Invoke(service, new object[] { new ProcessMessageEventArgs(msg, receiver, CancellationToken.None) });
            SynchronizationContext.SetSynchronizationContext(context);
            // Pumping instead of blocking lets log entries marshalled to the window thread be
            // processed, so the handler can finish.
            while (!task.IsCompleted)
                Application.DoEvents();
            // Rethrows any handler exception, wrapped in an AggregateException.
            task.Wait();
            // Drains log entries posted just before the task completed.
            Application.DoEvents();
            var lbLogs = (ListBox)typeof(FormService).GetField("lbLogs", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(service);
            return lbLogs.Items.Cast<object>().Select(i => i.ToString()).ToList();
        }

        private static byte[] Gzip(string text)
        {
            using (var ms = new MemoryStream())
            {
                // The inner using disposes the GZipStream first, which writes the gzip footer;
                // ToArray still works after the stream is closed.
                using (var gz = new GZipStream(ms, CompressionMode.Compress))
                {
                    var bytes = Encoding.UTF8.GetBytes(text);
                    gz.Write(bytes, 0, bytes.Length);
                }
                return ms.ToArray();
            }
        }

        /// <summary>One service window for the message tests (Mono's WinForms trips over windows made and destroyed in a row).</summary>
        private static readonly Lazy<FormService> Service = new Lazy<FormService>(() => (FormService)Program.CreateMainWindow(new[] { "service" }));

        [Fact]
        public void Multisite_message_checks_content_type_and_version()
        {
            var service = Service.Value;
            var receiver = new RecordingReceiver();
            // A text/plain body must be logged as rejected and still be completed.
            var wrongType = Msg(Encoding.UTF8.GetBytes("x"), "text/plain", VersionHelper.AppVersionString);
            var logs = Receive(service, receiver, wrongType);
            Assert.Contains(logs, l => l.Contains("invalid ContentType 'text/plain'"));
            Assert.Contains(wrongType, receiver.Completed);

            // The version is picked to differ from the running one: "0.0", or "9.9" when the app
            // itself is 0.0.
            var oldVersion = Msg(Encoding.UTF8.GetBytes("{\"tablename\":\"sites\"}"), "application/json", VersionHelper.AppVersion.Major == 0 && VersionHelper.AppVersion.Minor == 0 ? "9.9" : "0.0");
            logs = Receive(service, receiver, oldVersion);
            Assert.Contains(logs, l => l.Contains("test sync invalid version"));

            // Malformed JSON with a valid type and version must be logged and ignored.
            var badJson = Msg(Encoding.UTF8.GetBytes("{not json"), "application/json", VersionHelper.AppVersionString);
            logs = Receive(service, receiver, badJson);
            Assert.Contains(logs, l => l.Contains("test sync invalid JSON data [message ignored]"));
        }

        [Fact]
        public void Multisite_split_gzip_message_is_joined_from_its_chunks()
        {
            var service = Service.Value;
            var receiver = new RecordingReceiver();
            // A new session id gives the chunks a fresh receive directory on every run.
            string sessionId = Guid.NewGuid().ToString();
            byte[] body = Gzip("{\"tablename\":\"sites\",\"descr\":\"split\"}");
            // Skip takes the rest, so a 41-byte body splits into 20 and 21 bytes.
            int half = body.Length / 2;
            // The content type is left null here; the gzip flag marks both chunks as compressed.
            var first = Msg(body.Take(half).ToArray(), null, VersionHelper.AppVersionString, sessionId, 2, 1, gzip: true);
            var second = Msg(body.Skip(half).ToArray(), null, VersionHelper.AppVersionString, sessionId, 2, 2, gzip: true);

            Receive(service, receiver, first);
            // After only the first chunk, it is cached as 1.bin in the session's directory.
            Assert.True(File.Exists(Path.Combine(CacheHelper.GetMultisiteRecvDirPath(sessionId), "1.bin")));

            var logs = Receive(service, receiver, second);
            Assert.Contains(logs, l => l.Contains("[2/2]: test sync"));
            Assert.DoesNotContain(logs, l => l.Contains("invalid JSON data from 2 chunks"));
            // Any of the three outcomes passes, so this checks the joining of the chunks and not
            // whether syncing is enabled.
            Assert.Contains(logs, l => l.Contains("test sync sync receive disabled") || l.Contains("test sync sync disabled for 'sites'") || l.Contains("test sync returned:"));
        }
    }
}
