/*
 * Manages the lifecycle of two things: the Azure Service Bus WCF relay hosts that expose
 * ApiPosServer, and the database connection with its service timers. WcfRelayReload builds one
 * ServiceHost per relay namespace from the ApiAuths rows listed for the Remote connection type. It
 * opens each host and records it in DictRelaySvcHost, or in DictRelaySvcHost_Failed if opening
 * throws. WcfRelayClose tears hosts down, either all of them or only faulted ones, and returns
 * what it closed so a faulty-only reload can rebuild from that. The host event handlers map a
 * sender back to its namespace through those two dictionaries. DatabaseReload and DatabaseClose
 * swap DbVars.cfg and start or stop the timers under their lockers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading.Tasks;
using System.Web.UI;
using System.Windows.Forms;
using DPUruNet;
using DataDb.Api;
using ePOS.GUI;
using ePOS.GUI.MainPanels;
using GUIs;
using GUIs.Manager;
using Krypton.Navigator;
using Krypton.Toolkit;
using Microsoft.AspNet.SignalR.Client;
using Microsoft.Data.SqlClient;
using Microsoft.Reporting.WinForms;
using Microsoft.ServiceBus;
using Newtonsoft.Json;
using ReportDb;
using StandardDataDb;
using StandardDataDb.Api;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using Utilities;
using ePOS.Api.Json;
using System.ServiceModel.Channels;
using ePOS.Api.Cors;
using ePOS.Api;


namespace ePOS
{
	public partial class FormService : MainForm
	{
		/// <summary>
		/// Returns false if a reload is already running, if no auths are found, or on an outer
		/// failure. Otherwise it returns true, even when some hosts failed to open; those sit in
		/// DictRelaySvcHost_Failed. With reloadFaultyOnly, only faulted hosts are rebuilt, and the
		/// defaults and dictionaries are kept.
		/// </summary>
		private bool WcfRelayReload(string azureNamespaceDefault, string azureSharedKeyDefault, bool reloadFaultyOnly = false)
		{
			// A second call made while one is running returns false at once. The finally block
			// clears the flag on every exit path.
			if (WcfRelayIsReloading)
			{
				return false;
			}
			try
			{
				WcfRelayIsReloading = true;
				IList<ApiAuths> wcfAuths = null;
				if (!reloadFaultyOnly)
				{
					// WcfRelayClose(false) nulls both dictionaries and both defaults, so the new
					// defaults must be assigned after it.
					WcfRelayClose(false);
					RelayNamespaceDefault = azureNamespaceDefault;
					RelaySharedKeyDefault = azureSharedKeyDefault;
					RelayApiAuthsVid.Update(ApiAuths.LastRemoteVid);
					wcfAuths = ApiAuths.List(null, new ApiAuths.ConnType?(ApiAuths.ConnType.Remote), new bool?(true), Array.Empty<string>());
					// With no auths, the call returns false. The dictionaries stay null and the
					// ping timers stay stopped.
					if (wcfAuths.IsNOE())
					{
						return false;
					}
					// Fresh dictionaries are created only on a full reload; a faulty-only reload
					// keeps the healthy hosts already in them.
					DictRelaySvcHost = new Dictionary<ServiceHost, List<ApiAuths>>();
					DictRelaySvcHost_Failed = new Dictionary<ServiceHost, List<ApiAuths>>();
				}
				else
				{
					// Only hosts in the Faulted state are closed and removed, and their auth lists
					// are returned. Flattening those lists gives the endpoints to rebuild. A null
					// result, meaning no hosts or a failure, ends the call with false.
					var _closedFaultySvcHosts = WcfRelayClose(true);
					wcfAuths = _closedFaultySvcHosts?.SelectMany((KeyValuePair<ServiceHost, List<ApiAuths>> kv) => kv.Value).ToList();
					if (wcfAuths.IsNOE())
					{
						return false;
					}
				}
				// Grouping happens before defaults are filled in. Example: A(ns "x"), B(ns ""),
				// C(ns "x") gives two hosts, one for A and C and one for B, and B then takes
				// RelayNamespaceDefault. Failed hosts stay in DictRelaySvcHost_Failed and are not
				// retried by a faulty-only reload.
				IEnumerable<IGrouping<string, ApiAuths>> wcfAuthsByNamespace = wcfAuths.GroupBy((ApiAuths a) => a.azurenamespace);
				foreach (IGrouping<string, ApiAuths> authsPerNamespace in wcfAuthsByNamespace)
				{
					// Sorting by name makes endpoints get added and logged in a stable order.
					List<ApiAuths> authsToLoad = (from a in authsPerNamespace
												  orderby a.name
												  select a).ToList<ApiAuths>();
					// No base addresses are given; each endpoint receives an absolute relay URI.
					ServiceHost svcHostRelay = new ServiceHost(typeof(ePOS.Api.ApiPosServer), Array.Empty<Uri>());
					// The handlers are attached before Open so that Opening and Opened are
					// reported too.
					svcHostRelay.Opened += this.svcHostRelay_Opened;
					svcHostRelay.Opening += this.svcHostRelay_Opening;
					svcHostRelay.Closed += this.svcHostRelay_Closed;
					svcHostRelay.Closing += this.svcHostRelay_Closing;
					svcHostRelay.Faulted += this.svcHostRelay_Faulted;
					svcHostRelay.UnknownMessageReceived += this.svcHostRelay_UnknownMessageReceived;
					// Switches off the HTTP help page and exception details in faults on the debug
					// behavior ServiceHost adds by default.
					ServiceDebugBehavior debugBehavior = svcHostRelay.Description.Behaviors.Find<ServiceDebugBehavior>();
					if (debugBehavior != null)
					{
						debugBehavior.HttpHelpPageEnabled = false;
						debugBehavior.IncludeExceptionDetailInFaults = false;
					}
					// One metadata behavior is added per host if any SOAP endpoint asks for WSDL.
					if (authsToLoad.Any((ApiAuths a) => a.IsConnProtocolSOAP && a.isconnsoapwsdl))
					{
						ServiceMetadataBehavior serviceMetadataBehavior = new ServiceMetadataBehavior
						{
							HttpGetEnabled = true
						};
						svcHostRelay.Description.Behaviors.Add(serviceMetadataBehavior);
					}
					List<ApiAuths> addedAuths = new List<ApiAuths>();
					foreach (ApiAuths authToLoad in authsToLoad)
					{
						try
						{
							// The defaults are written into the auth object itself, so a later
							// faulty-only reload reuses the filled values.
							if (authToLoad.azurenamespace.IsNOE())
							{
								authToLoad.azurenamespace = RelayNamespaceDefault;
							}
							if (authToLoad.azuresharedkey.IsNOE())
							{
								authToLoad.azuresharedkey = RelaySharedKeyDefault;
							}
							AddToLogs("Namespace " + authToLoad.azurenamespace + " [" + authToLoad.ConnTypeDisplay + "]: setting endpoint '" + authToLoad.name + "'...");
							// If either value is still empty after the defaults, the endpoint is
							// logged and skipped, and it never enters addedAuths.
							if (authToLoad.azurenamespace.IsNOE() || authToLoad.azuresharedkey.IsNOE())
							{
								AddToLogs("Error: Invalid settings - endpoint '" + authToLoad.name + "' ignored");
							}
							else
							{
								string relayPath = StandardUtilities.ApiHelper.CleanEndpointPath(authToLoad.endppath);
								// The endpoint stays null if the mode is neither HTTP nor HTTPS or
								// the protocol is neither SOAP nor REST; such an auth is dropped
								// without a log line.
								ServiceEndpoint endpoint = null;
								if (authToLoad.IsConnModeHTTP)
								{
									if (authToLoad.IsConnProtocolSOAP)
									{
										// Plain HTTP SOAP uses no end-to-end security and no relay
										// client authentication, so callers need no relay token.
										// Messages are streamed, capped at 1,048,576,000 bytes
										// (1000 × 1 MiB), with a 1 MiB buffer and 30-minute send
										// and receive timeouts.
										endpoint = svcHostRelay.AddServiceEndpoint(typeof(IAPIv1), new BasicHttpRelayBinding
										{
											Security = 
										{
											Mode = EndToEndBasicHttpSecurityMode.None,
											RelayClientAuthenticationType = RelayClientAuthenticationType.None
										},
											TransferMode = TransferMode.Streamed,
											OpenTimeout = TimeSpan.FromMinutes(1.0),
											CloseTimeout = TimeSpan.FromMinutes(1.0),
											SendTimeout = TimeSpan.FromMinutes(30.0),
											ReceiveTimeout = TimeSpan.FromMinutes(30.0),
											MaxBufferPoolSize = 1048576L,
											MaxReceivedMessageSize = 1048576000L,
											MaxBufferSize = 1048576
										}, ServiceBusEnvironment.CreateServiceUri("http", authToLoad.azurenamespace, relayPath));
									}
									else if (authToLoad.IsConnProtocolREST)
									{
										// REST over plain HTTP uses WebHttpRelayBinding with the
										// same limits and timeouts as the SOAP binding above.
										endpoint = svcHostRelay.AddServiceEndpoint(typeof(IAPIv1), new WebHttpRelayBinding
										{
											Security = 
										{
											Mode = EndToEndWebHttpSecurityMode.None,
											RelayClientAuthenticationType = RelayClientAuthenticationType.None
										},
											TransferMode = TransferMode.Streamed,
											OpenTimeout = TimeSpan.FromMinutes(1.0),
											CloseTimeout = TimeSpan.FromMinutes(1.0),
											SendTimeout = TimeSpan.FromMinutes(30.0),
											ReceiveTimeout = TimeSpan.FromMinutes(30.0),
											MaxBufferPoolSize = 1048576L,
											MaxReceivedMessageSize = 1048576000L,
											MaxBufferSize = 1048576
										}, ServiceBusEnvironment.CreateServiceUri("http", authToLoad.azurenamespace, relayPath));
									}
								}
								else if (authToLoad.IsConnModeHTTPS)
								{
									// The HTTPS variants differ only in Transport security and the
									// "https" URI scheme.
									if (authToLoad.IsConnProtocolSOAP)
									{
										endpoint = svcHostRelay.AddServiceEndpoint(typeof(IAPIv1), new BasicHttpRelayBinding
										{
											Security = 
										{
											Mode = EndToEndBasicHttpSecurityMode.Transport,
											RelayClientAuthenticationType = RelayClientAuthenticationType.None
										},
											TransferMode = TransferMode.Streamed,
											OpenTimeout = TimeSpan.FromMinutes(1.0),
											CloseTimeout = TimeSpan.FromMinutes(1.0),
											SendTimeout = TimeSpan.FromMinutes(30.0),
											ReceiveTimeout = TimeSpan.FromMinutes(30.0),
											MaxBufferPoolSize = 1048576L,
											MaxReceivedMessageSize = 1048576000L,
											MaxBufferSize = 1048576
										}, ServiceBusEnvironment.CreateServiceUri("https", authToLoad.azurenamespace, relayPath));
									}
									else if (authToLoad.IsConnProtocolREST)
									{
										endpoint = svcHostRelay.AddServiceEndpoint(typeof(IAPIv1), new WebHttpRelayBinding
										{
											Security = 
										{
											Mode = EndToEndWebHttpSecurityMode.Transport,
											RelayClientAuthenticationType = RelayClientAuthenticationType.None
										},
											TransferMode = TransferMode.Streamed,
											OpenTimeout = TimeSpan.FromMinutes(1.0),
											CloseTimeout = TimeSpan.FromMinutes(1.0),
											SendTimeout = TimeSpan.FromMinutes(30.0),
											ReceiveTimeout = TimeSpan.FromMinutes(30.0),
											MaxBufferPoolSize = 1048576L,
											MaxReceivedMessageSize = 1048576000L,
											MaxBufferSize = 1048576
										}, ServiceBusEnvironment.CreateServiceUri("https", authToLoad.azurenamespace, relayPath));
									}
								}
								if (endpoint != null)
								{
									// REST endpoints get Newtonsoft serialization, a raw content
									// type mapper and CORS handling. The cast holds because REST
									// endpoints are always built with WebHttpRelayBinding above.
									if (authToLoad.IsConnProtocolREST)
									{
										endpoint.Behaviors.Add(new NewtonsoftWebHttpBehavior());
										((WebHttpRelayBinding)endpoint.Binding).ContentTypeMapper = new RawContentTypeMapper();
										endpoint.Behaviors.Add(new CorsEnabledBehavior());
									}
									// Every endpoint signs its listener into the relay with a
									// shared access signature built from the key name
									// "RootManageSharedAccessKey" and the auth's shared key.
									endpoint.Behaviors.Add(new TransportClientEndpointBehavior
									{
										TokenProvider = TokenProvider.CreateSharedAccessSignatureTokenProvider("RootManageSharedAccessKey", authToLoad.azuresharedkey)
									});
									// Only endpoints that were actually added are recorded. An
									// exception on one auth is logged, and the loop moves on to
									// the next.
									addedAuths.Add(authToLoad);
								}
							}
						}
						catch (Exception ie)
						{
							ie.Ex(typeof(FormService), false, false);
							AddToLogs(string.Format("WCF Relay init error: endpoint '{0}': {1}", authToLoad.name, ie));
						}
					}
					try
					{
						// The host is added before Open because the Opening and Opened handlers
						// look up its namespace in DictRelaySvcHost. On failure it moves to
						// DictRelaySvcHost_Failed, so later events can still resolve the
						// namespace.
						DictRelaySvcHost.Add(svcHostRelay, addedAuths);
						svcHostRelay.Open();
					}
					catch (Exception oe)
					{
						DictRelaySvcHost.Remove(svcHostRelay);
						DictRelaySvcHost_Failed.Add(svcHostRelay, addedAuths);
						oe.Ex(typeof(FormService), false, false);
						string namesOfEndpointsWithError = StrHelper.JoinNotNOE(", ", addedAuths.Select((ApiAuths a) => a.name));
						AddToLogs("WCF Relay init error for: " + namesOfEndpointsWithError);
					}
				}
				// The ping timers start only on a full reload; a faulty-only reload never stopped
				// them.
				if (!reloadFaultyOnly)
				{
					timerPingWebV2.Start();
					timerPingWebV1.Start();
				}
				return true;
			}
			catch (Exception e)
			{
				e.Ex(typeof(FormService), false, false);
				AddToLogs(string.Format("WCF Relay init error: {0}", e));
				// An outer failure on a full reload tears everything down, while a faulty-only
				// reload leaves the remaining hosts running.
				if (!reloadFaultyOnly)
				{
					WcfRelayClose(false);
				}
				return false;
			}
			finally
			{
				WcfRelayIsReloading = false;
			}
		}

		/// <returns>Closed WCF Relay Service Hosts</returns>
		private Dictionary<ServiceHost, List<ApiAuths>> WcfRelayClose(bool closeFaultyOnly = false)
		{
			// With closeFaultyOnly false, every host is closed, the ping timers stop, and the
			// finally block nulls both dictionaries and defaults. With true, only Faulted hosts
			// are closed and removed, and DictRelaySvcHost_Failed is left untouched. Returns null
			// when there are no hosts or on failure.
			try
			{
				Dictionary<ServiceHost, List<ApiAuths>> closedSvcHostsAuths = null;

				if (DictRelaySvcHost.IsNotNOE())
				{
					closedSvcHostsAuths = new Dictionary<ServiceHost, List<ApiAuths>>();
					// The snapshot is needed because the loop removes entries from
					// DictRelaySvcHost as it goes.
					foreach (KeyValuePair<ServiceHost, List<ApiAuths>> dictSvcAuths in DictRelaySvcHost.Where((KeyValuePair<ServiceHost, List<ApiAuths>> kv) => !closeFaultyOnly || kv.Key.State == CommunicationState.Faulted).ToList())
					{
						ServiceHost svcHost = dictSvcAuths.Key;
						try
						{
							// The namespace is read while the host is still in the dictionary; the
							// Closing and Closed handlers fired during Close rely on that too.
							string svcHostAzureNamespace = GetAzureNamespaceFromRelaySvcHost(svcHost);
							AddToLogs(string.Format("Closing: WCF Relay Service '{0}' [{1}]...", svcHostAzureNamespace, svcHost.State));
							// Closing a faulted WCF communication object throws, so faulted hosts
							// are aborted instead.
							if (svcHost.State == CommunicationState.Faulted)
							{
								svcHost.Abort();
							}
							else
							{
								svcHost.Close();
							}
							AddToLogs(string.Format("Closed: WCF Relay Service '{0}' [{1}]...", svcHostAzureNamespace, svcHost.State));
						}
						catch (Exception e)
						{
							e.Ex(typeof(FormService), false, false);
						}
						finally
						{
							// Recording and removal happen even if Close threw, so the returned
							// map still lists that host's auths for rebuilding.
							closedSvcHostsAuths.Add(svcHost, dictSvcAuths.Value);
							DictRelaySvcHost?.Remove(svcHost);
						}
					}
				}
				if (!closeFaultyOnly)
				{
					timerPingWebV2?.Stop();
					timerPingWebV1?.Stop();
				}
				return closedSvcHostsAuths;
			}
			catch (Exception e2)
			{
				e2.Ex(typeof(FormService), false, false);
				return null;
			}
			finally
			{
				if (!closeFaultyOnly)
				{
					// Hosts in DictRelaySvcHost_Failed are not closed here; the reference to them
					// is simply dropped.
					DictRelaySvcHost = null;
					DictRelaySvcHost_Failed = null;
					RelayNamespaceDefault = null;
					RelaySharedKeyDefault = null;
				}
			}
		}

		/// <summary>
		/// Checks the active dictionary first, then the failed one, and uses the first auth's
		/// namespace. All auths of a host share one namespace through the grouping in
		/// WcfRelayReload. Returns null for a null host, for two empty dictionaries, for an unknown
		/// host or a host with no auths, or when an exception is caught.
		/// </summary>
		private string GetAzureNamespaceFromRelaySvcHost(ServiceHost relaySvcHost)
		{
			try
			{
				return (relaySvcHost == null || (DictRelaySvcHost.IsNOE() && DictRelaySvcHost_Failed.IsNOE())) ? null : DictRelaySvcHost.TryGetValueOrDefault(relaySvcHost, null)?.FirstOrDefault()?.azurenamespace ?? DictRelaySvcHost_Failed.TryGetValueOrDefault(relaySvcHost, null)?.FirstOrDefault()?.azurenamespace;
			}
			catch (Exception e)
			{
				e.Ex(typeof(FormService), false, false);
				return null;
			}
		}

		/// <summary>
		/// Lifecycle handlers can be raised off the UI thread. The namespace is resolved first on
		/// the raising thread, then the log line and the tsWcf status text are marshalled to the
		/// UI.
		/// </summary>
		private void svcHostRelay_Faulted(object sender, EventArgs e)
		{
			try
			{
				string apiAzureNamespace = this.GetAzureNamespaceFromRelaySvcHost(sender as ServiceHost);
				this.BeginInvokeIfRequired(delegate
				{
					AddToLogs("Namespace '" + apiAzureNamespace + "': WCF Relay service host has faulted");
					this.tsWcf.Text = "WCF Relay faulted";
				});
			}
			catch (Exception e2)
			{
				e2.Ex(typeof(FormService), false, false);
			}
		}

		/// <summary>
		/// The unknown WCF message is formatted into the log line through its string form.
		/// </summary>
		private void svcHostRelay_UnknownMessageReceived(object sender, UnknownMessageReceivedEventArgs e)
		{
			try
			{
				string apiAzureNamespace = this.GetAzureNamespaceFromRelaySvcHost(sender as ServiceHost);
				this.BeginInvokeIfRequired(delegate
				{
					AddToLogs(string.Format("Namespace '{0}': WCF Relay service host has received unknown message: {1}", apiAzureNamespace, e.Message));
				});
			}
			catch (Exception e2)
			{
				e2.Ex(typeof(FormService), false, false);
			}
		}

		private void svcHostRelay_Closing(object sender, EventArgs e)
		{
			try
			{
				string apiAzureNamespace = this.GetAzureNamespaceFromRelaySvcHost(sender as ServiceHost);
				this.BeginInvokeIfRequired(delegate
				{
					AddToLogs("Namespace '" + apiAzureNamespace + "': WCF Relay service host is closing...");
					this.tsWcf.Text = "WCF Relay closing";
				});
			}
			catch (Exception e2)
			{
				e2.Ex(typeof(FormService), false, false);
			}
		}

		private void svcHostRelay_Closed(object sender, EventArgs e)
		{
			try
			{
				string apiAzureNamespace = this.GetAzureNamespaceFromRelaySvcHost(sender as ServiceHost);
				this.BeginInvokeIfRequired(delegate
				{
					AddToLogs("Namespace '" + apiAzureNamespace + "': WCF Relay service host has been closed");
					this.tsWcf.Text = "WCF Relay closed";
				});
			}
			catch (Exception e2)
			{
				e2.Ex(typeof(FormService), false, false);
			}
		}

		private void svcHostRelay_Opening(object sender, EventArgs e)
		{
			try
			{
				string apiAzureNamespace = this.GetAzureNamespaceFromRelaySvcHost(sender as ServiceHost);
				this.BeginInvokeIfRequired(delegate
				{
					AddToLogs("Namespace '" + apiAzureNamespace + "': WCF Relay service host is opening...");
					this.tsWcf.Text = "WCF Relay opening";
				});
			}
			catch (Exception e2)
			{
				e2.Ex(typeof(FormService), false, false);
			}
		}

		private void svcHostRelay_Opened(object sender, EventArgs e)
		{
			try
			{
				string apiAzureNamespace = this.GetAzureNamespaceFromRelaySvcHost(sender as ServiceHost);
				this.BeginInvokeIfRequired(delegate
				{
					AddToLogs("Namespace '" + apiAzureNamespace + "': WCF Relay service host has been opened");
					this.tsWcf.Text = "WCF Relay opened";
				});
			}
			catch (Exception e2)
			{
				e2.Ex(typeof(FormService), false, false);
			}
		}

		/// <summary>
		/// Closes first, which stops the timers and nulls DbVars.cfg. The new cfg is published only
		/// when it connects and its version is valid. Returns false if it is not published or the
		/// cash register fails to initialize; on an exception it closes again.
		/// </summary>
		private bool DatabaseReload(string connectionString)
		{
			try
			{
				DatabaseClose();
				RunningConfigConnectionString = connectionString;
				CfgFactory cfg = new CfgFactory(AppHelper.CurrentCfgProfile)
				{
					CpConnectionString = RunningConfigConnectionString
				};

				SqlConnectionStringBuilder cpSqlConnectionStringBuilder = cfg.GetSqlConnectionStringBuilder();
				AddToLogs("Connecting to '" + cpSqlConnectionStringBuilder.InitialCatalog + "' on '" + cpSqlConnectionStringBuilder.DataSource + "'...");
				cfg.CheckConnection();
				// CheckAndWarnDatabase runs only after a successful connection and may itself set
				// LastConnectionError, hence the second check below.
				if (cfg.LastConnectionError == null)
				{
					CheckAndWarnDatabase(cfg, cpSqlConnectionStringBuilder);
				}
				if (cfg.LastConnectionError != null)
				{
					string text = "Unable to connect to database '" + cpSqlConnectionStringBuilder.InitialCatalog + "' on '" + cpSqlConnectionStringBuilder.DataSource + "'!\n\nDetails:\n" + cfg.LastConnectionError;
					AddToLogs(text);
					TraceHelper.Ex(text, typeof(FormService), false, false);
				}
				else if (!cfg.IsDbVersionValid)
				{
					// An invalid database version discards cfg without a log line here.
					cfg = null;
				}
				if (cfg != null && cfg.LastConnectionError == null && cfg.IsDbVersionValid)
				{
					DbVars.cfg = cfg;
				}
				// DatabaseClose nulled DbVars.cfg at the start, so null here means this attempt
				// failed.
				if (DbVars.cfg == null)
				{
					return false;
				}
				// On this failure DbVars.cfg stays set but no timer is started.
				if (!InitCashRegisterAndValidateHostName_RAW())
				{
					return false;
				}
				PingAndClockAndPreCache();
				// The settings read below, Database_AutoClose_Off and ignore_invalid_ssl_certs,
				// come from this reloaded cache.
				AppSetts.ReloadCache(null, AppSetts.PreCachedListVid, true);
				PriceLevels.ReloadCache(null, PriceLevels.PreCachedListVid, true);
				Currencies.ReloadCache(null, Currencies.PreCachedListVid, true);
				if (AppSetts.Database_AutoClose_Off)
				{
					DbSupport.DisableAutoClose(DbVars.CurrentCfgConnectionString);
				}
				FirewallHelper.AcceptAllSSLCertifcates(AppSetts.GetCachedBool("ignore_invalid_ssl_certs", false, null, null, null));
				// The relay ping timers are also started here, though WcfRelayClose is what stops
				// them. timer60sec and timerAutoUpdate are not started; their tick handlers run
				// once in the background task instead.
				timerPing.Start();
				timerPingWebV2.Start();
				timerPingWebV1.Start();
				timerAutoEod.Start();
				timerGloriaFood.Start();
				timerUberEats.Start();
				timerSnapScan.Start();
				timerOOApi.Start();
				timerSync.Start();
				// Runs without being awaited, so image generation and the first ticks do not delay
				// the return; exceptions inside it are not observed here.
				Task.Run(delegate
				{
					MainHelper.GenerateMissingSmallImages(null, new Action<string>(AddToLogs), false);
					timer60sec_Tick(this, null);
					timerAutoUpdate_Tick(this, null);
				});
				return true;
			}
			catch (Exception e)
			{
				e.Ex(typeof(FormService), false, false);
				AddToLogs(e.Message);
				DatabaseClose();
				return false;
			}
		}

		/// <summary>
		/// A profile with no register number passes -1. A changed hostname only shows a warning and
		/// still returns true. Example: stored "TILL1" and running "TILL2" shows the label; if
		/// either is empty, the comparison is skipped and the label is cleared.
		/// </summary>
		private bool InitCashRegisterAndValidateHostName_RAW()
		{
			string runningHostName = IpHelper.GetHostName();
			int crNrNull = AppHelper.CurrentConfigProfile_CRNR.GetValueOrDefault(-1);
			CashRegisters crCurrent;
			if (!CashRegisters.Startup(null, crNrNull, true, out crCurrent) || DbVars.cashregister == null)
			{
				TraceHelper.Ex("Unable to initialize Service POS Terminal in database!", typeof(FormService), true, false);
				return false;
			}
			if (crCurrent != null && crCurrent.hostname.IsNotNOE() && runningHostName.IsNotNOE() && crCurrent.hostname != runningHostName)
			{
				string msg = string.Concat(new string[]
				{
					"WARNING: ",
					AppHelper.APPNAME_LONG,
					" hostname changed from '",
					crCurrent.hostname,
					"' -> '",
					runningHostName,
					"'"
				});
				this.BeginInvokeIfRequired(delegate
				{
					this.lWarnService.Text = msg;
					this.lWarnService.Visible = true;
				});
				AddToLogs(msg);
				TraceHelper.Ex(msg, typeof(FormService), false, false);
			}
			else
			{
				this.BeginInvokeIfRequired(delegate
				{
					this.lWarnService.Text = null;
					this.lWarnService.Visible = false;
				});
			}
			return true;
		}

		private void DatabaseClose()
		{
			// Each timer is stopped while its own locker is held. The lockers are taken in one
			// fixed nested order, from ping down to AutoUpdate, and released in reverse. The call
			// therefore waits until every holder of those lockers lets go. The Wait/Release
			// lockers are released in finally blocks so a throw cannot leave them taken.
			try
			{
				// Logging only when cfg is set keeps a close with nothing open quiet.
				if (DbVars.cfg != null)
				{
					AddToLogs("Closing: Service Timers...");
				}
				lock (lockerPing)
				{
					timerPing?.Stop();
					lock (lockerAutoEod)
					{
						timerAutoEod?.Stop();
						lock (lockerGloriaFood)
						{
							timerGloriaFood?.Stop();
							lockerUberEats.Wait();
							try
							{
								timerUberEats?.Stop();
								lockerSnapScan.Wait();
								try
								{
									timerSnapScan?.Stop();
									lock (lockerOOApi)
									{
										timerOOApi?.Stop();
										lockerSync.Wait();
										try
										{
											timerSync?.Stop();
											lock (locker60sec)
											{
												timer60sec?.Stop();
												lock (lockerAutoUpdate)
												{
													timerAutoUpdate?.Stop();
												}
											}
										}
										finally
										{
											lockerSync.Release();
										}
									}
								}
								finally
								{
									lockerSnapScan.Release();
								}
							}
							finally
							{
								lockerUberEats.Release();
							}
						}
					}
				}
				if (DbVars.cfg != null)
				{
					AddToLogs("Closed: Service Timers...");
				}
			}
			catch (Exception e)
			{
				e.Ex(typeof(FormService), false, false);
			}
			finally
			{
				// These are cleared even if stopping threw, so DbVars.cfg is always null after a
				// close.
				DbVars.cfg = null;
				RunningConfigConnectionString = null;
			}
		}

		/// <summary>
		/// Only logs the loss; it neither closes nor reloads the database.
		/// </summary>
		private void DbEvents_ConnectionFailure(object sender, EventArgs e)
		{
			try
			{
				AddToLogs("Connection to the database has been lost!");
			}
			catch (Exception e2)
			{
				e2.Ex(typeof(FormService), false, false);
			}
		}
	}
}
