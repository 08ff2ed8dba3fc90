/*
 * Opens Windows inbound firewall ports and HTTP.SYS URL reservations by running netsh.exe commands
 * in a hidden process, and can switch process-wide acceptance of any server TLS certificate on or
 * off. AddDefaultFirewallRules runs its commands strictly one after another through
 * ProcessHelper.StartWaitHidden. For each port rule and reservation it deletes the existing one by
 * name or URL and then adds it again, so running the method again replaces those entries instead
 * of piling up copies. Every command string is kept with the output netsh printed, so callers can
 * see what happened to each step. AcceptAllSSLCertifcates edits the ServicePointManager validation
 * callback, which is static state shared by the whole process.
 */
namespace StandardUtilities {
	using StandardPure;
	using System;
	using System.Collections.Generic;
	using System.Net;

	public static class FirewallHelper {
		/// <summary>
		/// Given by file name only, so Windows finds netsh.exe through its normal executable search
		/// path.
		/// </summary>
		private const string NETSH = "netsh.exe";

		/// <summary>
		/// Enable a list of ports and UDP in Firewall. Returns the netsh commands with their output.
		/// </summary>
		/// <param name="ruleName"></param>
		/// <returns></returns>
		public static List<(string netshcmd, string netshout)> AddDefaultFirewallRules(string ruleName, string exeFilePath = null) {
			// The whole sequence sits in one try block: if any call throws, the exception is
			// logged and null is returned. Rules and reservations changed by earlier commands stay
			// as they are.
			try {
				List<(string netshcmd, string netshout)> res = new List<(string netshcmd, string netshout)>();
				// args and output are reused for every command. Each pair is copied into res right
				// after its call, before the next command overwrites them.
				string args = null;
				string output = null;

				/////////////////////////////////////////////////////////////////
				// Set Firewall Exception
				/////////////////////////////////////////////////////////////////
				// http://stackoverflow.com/questions/3632190/how-can-i-add-an-exception-allowed-programs-to-windows-firewall-on-windows-7

				// advfirewall firewall add rule name="HelloWorldApp" dir=in action=allow program="HelloWorldApp.exe" enable=yes
				// netsh advfirewall firewall add rule name="Exception" dir=in program="C:\Path\To\Exception.exe" action=allow


				// Remove existing rules
				args = "advfirewall firewall delete rule name=\"" + ruleName + "_TCP1433\"";
				// Nothing here checks whether netsh succeeded. A delete for a rule that does not
				// exist only leaves netsh's message in output, and the sequence carries on to the
				// add.
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "advfirewall firewall delete rule name=\"" + ruleName + "_UDP1434\"";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				// TCP 1433
				args = "advfirewall firewall add rule name=\"" + ruleName + "_TCP1433\" dir=in action=allow protocol=TCP localport=1433";
				// Deleting the same name first leaves one rule with this name after each run,
				// because netsh add rule does not replace an existing rule of the same name.
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				// UDP 1434
				args = "advfirewall firewall add rule name=\"" + ruleName + "_UDP1434\" dir=in action=allow protocol=UDP localport=1434";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				// The program rule is added only when a path is given, and no delete of
				// ruleName_APP comes before it, unlike the port rules.
				if (StrHelper.IsNotNOE(exeFilePath)) {
					// EXE
					args = "advfirewall firewall add rule name=\"" + ruleName + "_APP\" dir=in program=\"" + exeFilePath + "\" security=authnoencap action=allow";
					// security=authnoencap makes this allow rule match only connections
					// authenticated through IPsec, without requiring them to be encrypted.
					ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
					res.Add((args, output));
				}

				/////////////////////////////////////////////////////////////////
				// Remove Firewall Exception setting (Not used for Firewall on Windows Server 2012 R2)
				/////////////////////////////////////////////////////////////////

				// http://stackoverflow.com/questions/21150636/lightweight-net-http-self-hosted-windows-service-not-working-how-to-test
				// http add urlacl http://+:9393/ user=Everyone 

				// https://msdn.microsoft.com/en-us/library/ms733768.aspx
				// netsh http add urlacl url=http://+:8080/MyUri user=DomainName\user

				// Remove existing rules
				args = "advfirewall firewall delete rule name=\"" + ruleName + "_TCP3928\"";
				// The ten TCP ports, 3928, 3929, 3938, 3939, 13928, 13929, 23928, 23929, 33928 and
				// 33929, are handled in two passes: all ten deletes first, then all ten adds. Each
				// rule is named ruleName_TCP followed by its port.
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "advfirewall firewall delete rule name=\"" + ruleName + "_TCP3929\"";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "advfirewall firewall delete rule name=\"" + ruleName + "_TCP3938\"";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "advfirewall firewall delete rule name=\"" + ruleName + "_TCP3939\"";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "advfirewall firewall delete rule name=\"" + ruleName + "_TCP13928\"";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "advfirewall firewall delete rule name=\"" + ruleName + "_TCP13929\"";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "advfirewall firewall delete rule name=\"" + ruleName + "_TCP23928\"";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "advfirewall firewall delete rule name=\"" + ruleName + "_TCP23929\"";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "advfirewall firewall delete rule name=\"" + ruleName + "_TCP33928\"";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "advfirewall firewall delete rule name=\"" + ruleName + "_TCP33929\"";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				// Add Firewall rules
				// http://technet.microsoft.com/en-us/library/cc771297%28WS.10%29.aspx
				// (Use special characters for the remote address instead of the destination port.) 

				// localport=80,8080 don't mean both 80 and 8080

				// TCP 3928
				args = "advfirewall firewall add rule name=\"" + ruleName + "_TCP3928\" dir=in action=allow protocol=TCP localport=3928";
				// Each port gets its own rule, because one localport list would not mean each port
				// separately. The name suffix must match the delete above so that the next run
				// removes this rule.
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "advfirewall firewall add rule name=\"" + ruleName + "_TCP3929\" dir=in action=allow protocol=TCP localport=3929";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				// New API Port
				args = "advfirewall firewall add rule name=\"" + ruleName + "_TCP3938\" dir=in action=allow protocol=TCP localport=3938";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "advfirewall firewall add rule name=\"" + ruleName + "_TCP3939\" dir=in action=allow protocol=TCP localport=3939";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "advfirewall firewall add rule name=\"" + ruleName + "_TCP13928\" dir=in action=allow protocol=TCP localport=13928";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "advfirewall firewall add rule name=\"" + ruleName + "_TCP13929\" dir=in action=allow protocol=TCP localport=13929";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "advfirewall firewall add rule name=\"" + ruleName + "_TCP23928\" dir=in action=allow protocol=TCP localport=23928";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "advfirewall firewall add rule name=\"" + ruleName + "_TCP23929\" dir=in action=allow protocol=TCP localport=23929";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "advfirewall firewall add rule name=\"" + ruleName + "_TCP33928\" dir=in action=allow protocol=TCP localport=33928";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "advfirewall firewall add rule name=\"" + ruleName + "_TCP33929\" dir=in action=allow protocol=TCP localport=33929";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				// http://msdn.microsoft.com/en-GB/library/aa364687.aspx
				// The namespace reservation (and hence the port) cannot be any of the following reserved ports: port 80, port 443, port 808, port 991, port 2525, ports 49152 to 65535.
				// For information about registry entries, see HTTP.SYS Registry Settings ( http://msdn.microsoft.com/en-us/library/cc307347.aspx )

				// Remove HTTP URL reservation
				args = "http delete urlacl url=http://+:3928/apiv1http";
				// The URL reservations don't use ruleName. The path apiv1http is deleted and
				// re-added on the same ten ports as the firewall rules. The + wildcard matches any
				// host name sent to that port.
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "http delete urlacl url=http://+:3929/apiv1http";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				// New Api port
				args = "http delete urlacl url=http://+:3938/apiv1http";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "http delete urlacl url=http://+:3939/apiv1http";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "http delete urlacl url=http://+:13928/apiv1http";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "http delete urlacl url=http://+:13929/apiv1http";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "http delete urlacl url=http://+:23928/apiv1http";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "http delete urlacl url=http://+:23929/apiv1http";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "http delete urlacl url=http://+:33928/apiv1http";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "http delete urlacl url=http://+:33929/apiv1http";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				// Add HTTP URL reservation
				args = "http add urlacl url=http://+:3928/apiv1http user=Everyone";
				// user=Everyone lets processes running under any account register listeners on
				// these URLs.
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "http add urlacl url=http://+:3929/apiv1http user=Everyone";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				// New API port
				args = "http add urlacl url=http://+:3938/apiv1http user=Everyone";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "http add urlacl url=http://+:3939/apiv1http user=Everyone";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "http add urlacl url=http://+:13928/apiv1http user=Everyone";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "http add urlacl url=http://+:13929/apiv1http user=Everyone";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "http add urlacl url=http://+:23928/apiv1http user=Everyone";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "http add urlacl url=http://+:23929/apiv1http user=Everyone";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "http add urlacl url=http://+:33928/apiv1http user=Everyone";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				args = "http add urlacl url=http://+:33929/apiv1http user=Everyone";
				ProcessHelper.StartWaitHidden(NETSH, args, true, 2000, out output);
				res.Add((args, output));

				// Entries are in the order the commands ran: 4 for the first two ports, 1 more
				// when exeFilePath is given, 20 for the TCP rules and 20 for the reservations.
				// That makes 44 entries, or 45 with a program path.
				return res;
			} catch (Exception ex) {
				// The null return lets callers tell a thrown exception apart from a completed run
				// whose netsh output reports errors.
				TraceHelper.Ex(ex, typeof(FirewallHelper), false, false);
				return null;
			}
		}

		public static void AcceptAllSSLCertifcates(bool isAcceptAll) {
			try {
				// The handler is removed before it may be added, so repeated calls with true
				// attach it only once and a call with false detaches it. Removing a handler that
				// is not attached does nothing.
				ServicePointManager.ServerCertificateValidationCallback -= OnServerCertificateValidation_AcceptAllCallback;
				if (isAcceptAll) {
					ServicePointManager.ServerCertificateValidationCallback += OnServerCertificateValidation_AcceptAllCallback;
				}
			} catch (Exception ex) {
				TraceHelper.Ex(ex, typeof(FirewallHelper), false, false);
			}
		}

		/// <summary>
		/// Returns true whatever sslPolicyErrors holds, so while it is attached no certificate
		/// error stops a connection.
		/// </summary>
		private static bool OnServerCertificateValidation_AcceptAllCallback(System.Object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) {
			return true;
		}
	}
}
