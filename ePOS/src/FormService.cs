/*
 * Connects the form to an Azure Service Bus topic shared between sites and imports the table sync
 * messages that other sites send. WcfMultisiteReload stores the namespace, key and subscription
 * name in fields and closes any earlier client, sender and processor through WcfMultisiteClose. It
 * creates the topic and a filtered per-site subscription when they are missing, then starts a
 * single-threaded peek-lock processor. Received payloads may come whole or in numbered chunks
 * joined from a per-session cache directory, and pass version, table, priority and password checks
 * before import. IsDDMultisiteReady reports whether the settings, client and sender are usable.
 */
using Azure.Messaging.ServiceBus.Administration;
using Azure.Messaging.ServiceBus;
using Equin.ApplicationFramework;
using GUIs.Keyboard;
using GUIs.Manager;
using Krypton.Navigator;
using Krypton.Toolkit;
using ePOS.GUI.Controls.Update;
using StandardDataDb;
using static StandardDataDb.Api.ApiSnapScan;
using static StandardDataDb.Api.ApiUberEats;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using System;
using System.Buffers.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using wcf = System.ServiceModel;

namespace ePOS
{
	public partial class FormService : MainForm
	{
		// ----------------------- AZURE MULTISITE FIELDS --------------------------------- //

		private string DD_Namespace;
		private string DD_SharedAccessKey;
		private const string DD_TopicName = "multisite";
		/// <summary>
		/// The subscription name also serves as this site's identity in the subscription filter and
		/// when starting Sites.
		/// </summary>
		private string DD_SubscriptionName;
		private ServiceBusClient Multisite_TopicClient;
		private ServiceBusSender MultisiteSend_Sender;
		private ServiceBusProcessor MultisiteRecv_Processor;
		/// <summary>
		/// Reentrancy flag for WcfMultisiteReload; it is set inside the try and cleared in its
		/// finally, so it is reset even when a reload fails.
		/// </summary>
		private bool _WcfMultisiteIsReloading;

		// ----------------------- TIMERS --------------------------------- //

		private readonly System.Timers.Timer timerPing;
		private readonly System.Timers.Timer timerPingWebV1;
		private readonly System.Timers.Timer timerPingWebV2;
		private readonly System.Timers.Timer timerAutoEod;
		private readonly System.Timers.Timer timerGloriaFood;
		private readonly System.Timers.Timer timerUberEats;
		private readonly System.Timers.Timer timerSnapScan;
		private readonly System.Timers.Timer timerOOApi;
		private readonly System.Timers.Timer timer60sec;
		private readonly System.Timers.Timer timerAutoUpdate;
		private readonly System.Timers.Timer timerSync;

		// ----------------------- STATE FIELDS --------------------------------- //

		private bool IsInitializationError;
		private bool PreviousServiceEnabled;
		private bool IsReloadAll_Running;
		private const int MaxLogsCount = 1000;
		private ServiceHost SvcHostLocalService;
		private const int WcfReloadDelayAfterCrash_ms = 5000;
		private bool WcfLocalServiceIsReloading;
		private Dictionary<ServiceHost, List<ApiAuths>> DictRelaySvcHost;
		private Dictionary<ServiceHost, List<ApiAuths>> DictRelaySvcHost_Failed;
		private string RelayNamespaceDefault;
		private string RelaySharedKeyDefault;
		private bool WcfRelayIsReloading;
		private string RunningConfigConnectionString;
		private const int DirectoryHeartbeatTimerSeconds_Default = 300;
		private const int KeepAliveWebV1TimerSeconds_Default = 30;
		private GetMenu LastUberSendMenu_Uber;
		private Menus LastUberSendMenu_POS;
		private DateTime? LastGetPosStatus;
		private bool UberMenuSyncInProgress;
		private SnapPayment LastOldestSnapScanPayment;
		private bool OOApiMenusImagesSyncInProgress;
		public const int AutoUpdateTimerSeconds_Default = 300;

		// ----------------------- CONTROLS --------------------------------- //

		private IContainer components;
		private Label lLocalIPs;
		private Label lHostname;
		private Label label4;
		private Label label1;
		private KryptonNavigator tabMain;
		private KryptonPanel kryptonPanel1;
		private KryptonPage kryptonPage1;
		private NotifyIcon notifyIcon;
		private ContextMenuStrip cmsNotifyIcon;
		private ToolStripMenuItem tsmiCloseApp;
		private StatusStrip statusStrip;
		private ToolStripStatusLabel tsWcf;
		private ToolStripStatusLabel tsDatabase;
		private ToolStripStatusLabel tsClock;
		private KryptonPanel kryptonPanel2;
		private KryptonPanel kryptonPanel5;
		private System.Windows.Forms.Timer timerClock;
		private KryptonListBox lbLogs;
		private KryptonPanel kryptonPanel4;
		private KryptonButton btnClearLogs;
		private ToolStripStatusLabel tsVersion;
		private ToolStripStatusLabel tsError;
		public KryptonCustomPaletteBase ourKryptonPalette;
		public KryptonManager ourKryptonManager;
		private KryptonPage kryptonPage2;
		private TableLayoutPanel tableLayoutPanel1;
		private Label label3;
		private Label label2;
		private Label label5;
		private TableLayoutPanel tableLayoutPanel2;
		private KryptonButton btnRemoteTest;
		private PictureBox pbRemoteTest;
		private Label lRemoteConnString;
		private Label lRemoteInfo;
		private Label lAD;
		private TableLayoutPanel tableAD;
		private KryptonButton btnDeactivateService;
		private KryptonButton btnActivateService;
		private Label lRemember;
		private System.Windows.Forms.Timer timerReloadAll;
		private Label lWarnService;
		private KryptonCheckBox bAutoScroll;
		private KryptonPage kryptonPage3;
		private KryptonPanel kryptonPanel3;
		private TableLayoutPanel tableLayoutPanel3;
		private AutoUpdatePanel autoUpdatePanel1;
		private TableLayoutPanel tableLayoutPanel4;
		private NumericTextBoxKB tbUpdateLastRows;
		private KryptonLabel kryptonLabel1;

		// ----------------------- AZURE MULTISITE METHODS --------------------------------- //

		private async Task<bool> WcfMultisiteReload(string azureNamespace, string azureSharedAccessKey, string azureTopicSubscriptionName)
		{
			// A reload already in progress makes this call return false at once rather than wait
			// for it.
			if (_WcfMultisiteIsReloading)
			{
				return false;
			}

			try
			{
				_WcfMultisiteIsReloading = true;
				// Closing comes first because its finally block nulls the three settings fields,
				// so they must be assigned after it.
				await WcfMultisiteClose();

				DD_Namespace = azureNamespace;
				DD_SharedAccessKey = azureSharedAccessKey;
				DD_SubscriptionName = azureTopicSubscriptionName;
				AddToLogs($"Reloading WCF Multisite Service {DD_SubscriptionName} (namespace: {DD_Namespace})...");

				// If any setting is empty the method returns false with everything already closed
				// by the step above.
				if (!DD_Namespace.IsNotNOE() || !DD_SharedAccessKey.IsNotNOE() || !DD_SubscriptionName.IsNotNOE())
				{
					AddToLogs("Error: Azure Multisite settings not set");
					return false;
				}

				var azQueueAdminClient = ServiceBusHelper.CreateAdminClient(DD_Namespace, DD_SharedAccessKey);
				// The topic options apply only when the topic is created here; an existing topic
				// is used as it is.
				if (!await azQueueAdminClient.TopicExistsAsync(DD_TopicName))
				{
					var topicOptions = new CreateTopicOptions(DD_TopicName)
					{
						DefaultMessageTimeToLive = TimeSpan.FromDays(14),
						MaxSizeInMegabytes = 1024,
						EnablePartitioning = false,
						SupportOrdering = true
					};
					await azQueueAdminClient.CreateTopicAsync(topicOptions);
					AddToLogs($"WCF Multisite Service: new Topic {DD_TopicName} created (namespace: {DD_Namespace})");
				}

				if (!await azQueueAdminClient.SubscriptionExistsAsync(DD_TopicName, DD_SubscriptionName))
				{
					var subscriptionOptions = new CreateSubscriptionOptions(DD_TopicName, DD_SubscriptionName)
					{
						DefaultMessageTimeToLive = TimeSpan.FromDays(14),
						LockDuration = TimeSpan.FromSeconds(30),
						MaxDeliveryCount = 10,
						EnableDeadLetteringOnFilterEvaluationExceptions = true,
						DeadLetteringOnMessageExpiration = true
					};

					// For subscription "siteA", a message with from='siteB' and to='all' or
					// to='siteA' is delivered, while anything from 'siteA' itself is never
					// received back.
					string filter = $"from != '{DD_SubscriptionName}' AND (to = 'all' OR to = '{DD_SubscriptionName}')";
					// Naming the rule $Default makes this filter the subscription's rule in place
					// of the usual match-all rule.
					var options = new CreateRuleOptions() { Filter = new SqlRuleFilter(filter), Name = "$Default" };
					await azQueueAdminClient.CreateSubscriptionAsync(subscriptionOptions, options);
					AddToLogs($"WCF Multisite Service: new Subscription {DD_SubscriptionName} created (namespace: {DD_Namespace})");
				}

				Multisite_TopicClient = ServiceBusHelper.CreateClient(DD_Namespace, DD_SharedAccessKey);
				MultisiteSend_Sender = Multisite_TopicClient.CreateSender(DD_TopicName);

				// With auto-complete off, the handler must complete each message itself; one
				// concurrent call means chunk files and imports are never handled in parallel.
				var processorOptions = new ServiceBusProcessorOptions()
				{
					AutoCompleteMessages = false,
					MaxConcurrentCalls = 1,
					ReceiveMode = ServiceBusReceiveMode.PeekLock
				};
				MultisiteRecv_Processor = Multisite_TopicClient.CreateProcessor(DD_TopicName, DD_SubscriptionName, processorOptions);

				// Both handlers are attached before StartProcessingAsync, which the processor
				// requires.
				MultisiteRecv_Processor.ProcessMessageAsync += ServiceBusRecv_ProcessMessageAsync;
				MultisiteRecv_Processor.ProcessErrorAsync += ServiceBusRecv_ProcessErrorAsync;
				await MultisiteRecv_Processor.StartProcessingAsync();

				Sites.Startup(null, DD_SubscriptionName);
				AddToLogs($"Multisite Service is running {DD_SubscriptionName} (namespace: {DD_Namespace})...");
				return true;
			}
			catch (Exception ex)
			{
				// Any failure part-way tears down whatever was already created so no half-open
				// client, sender or processor stays in the fields.
				TraceHelper.Ex(ex);
				AddToLogs($"Multisite init error: {ex}");
				await WcfMultisiteClose();
				return false;
			}
			finally
			{
				_WcfMultisiteIsReloading = false;
			}
		}

		private async Task ServiceBusRecv_ProcessMessageAsync(ProcessMessageEventArgs args)
		{
			// Declared outside the try so the chunk directory can be deleted after a successful
			// import.
			string ddRecvDirPath = null;

			try
			{
				var msg = args.Message;
				var body = msg.Body;

				string from = ServiceBusHelper.MsgGetStrOrDefault(msg, "from");
				string to = ServiceBusHelper.MsgGetStrOrDefault(msg, "to");
				string msgDescr = ServiceBusHelper.MsgGetStrOrDefault(msg, "descr");
				int priority = ServiceBusHelper.MsgGetIntOrDefault(msg, "priority", 0);
				string password = ServiceBusHelper.MsgGetStrOrDefault(msg, "password");
				string appver = ServiceBusHelper.MsgGetStrOrDefault(msg, "appver");
				// pack_total defaults to 1, so a message without chunk properties takes the
				// single-message branch.
				int packTotal = ServiceBusHelper.MsgGetIntOrDefault(msg, "pack_total", 1);
				int packNo = ServiceBusHelper.MsgGetIntOrDefault(msg, "pack_no", 1);
				bool bodyGzip = string.Equals(ServiceBusHelper.MsgGetStrOrDefault(msg, "content-encoding"), "gzip", StringComparison.OrdinalIgnoreCase);
				string size = FileDirHelper.Bytes2String(body.Length);

				AddToLogs($"RECEIVED from {from} to {to} [{packNo}/{packTotal}]: {msgDescr} [seq={msg.SequenceNumber}] [{size}]");

				Syncs syncs = null;

				if (packTotal > 1)
				{
					// Chunked messages without a SessionId leave syncs null, so they are neither
					// imported nor completed.
					if (msg.SessionId.IsNotNOE())
					{
						ddRecvDirPath = CacheHelper.InitMultisiteRecvDir(msg.SessionId);
						// Each chunk is written as "{packNo}.bin" in a directory keyed by session,
						// so a redelivered chunk overwrites its own file.
						StreamHelper.StreamToFile(body.ToStream(), Path.Combine(ddRecvDirPath, $"{packNo}.bin"));

						var files = FileDirHelper.GetFiles(ddRecvDirPath, "*.bin");
						var packs = files?.Select(x => x.ToInt32minus1()).Where(x => x.HasValue).Select(x => x.Value).ToList();
						// Joining happens only when the count of chunk files equals pack_total;
						// with pack_total 3 and chunks 1 and 3 present the count is 2 and nothing
						// is parsed yet.
						if (packs != null && packs.Count == packTotal)
						{
							// Chunks are sorted by number before concatenation, so arrival order
							// does not matter; gzip is undone on the joined bytes, not per chunk.
							var byteArray = packs.OrderBy(x => x).Select(x => File.ReadAllBytes(Path.Combine(ddRecvDirPath, $"{(x + 1).ToString()}.bin"))).ToArray().CombineByteArrays();
							try
							{
								// A parse failure leaves syncs null, so the message is logged but
								// not completed.
								syncs = BinaryData.FromBytes(bodyGzip ? byteArray.DecompressBytesGZip() : byteArray).ToObjectFromJson<Syncs>();
							}
							catch (Exception ex)
							{
								string msg2 = $"{msgDescr} invalid JSON data from {packTotal} chunks [message ignored]";
								AddToLogs(msg2);
								TraceHelper.Ex($"{msg2}: {ex}");
							}
						}
					}
				}
				else
				{
					if (msg.ContentType == "application/json")
					{
						try
						{
							syncs = BinaryData.FromBytes(bodyGzip ? body.ToArray().DecompressBytesGZip() : body.ToArray()).ToObjectFromJson<Syncs>();
						}
						catch (Exception ex)
						{
							string msg2 = $"{msgDescr} invalid JSON data [message ignored]";
							AddToLogs(msg2);
							TraceHelper.Ex($"{msg2}: {ex}");
						}
					}
					else
					{
						// Wrong content types are completed so they are removed from the
						// subscription instead of being redelivered.
						await args.CompleteMessageAsync(msg);
						AddToLogs($"{msgDescr} invalid ContentType '{msg.ContentType}' (only application/json allowed) [message ignored]");
						return;
					}
				}

				DbRR rr = null;

				// Major and minor must match the running app: with app 3.4, appver "3.4.9" passes
				// while "3.5.0", a missing value or an unparsable one is ignored.
				if (appver.IsNOE() || !Version.TryParse(appver, out var versionIn) || versionIn.Major != VersionHelper.AppVersion.Major || versionIn.Minor != VersionHelper.AppVersion.Minor)
				{
					AddToLogs($"{msgDescr} invalid version v{appver} (only {VersionHelper.AppVersionMajorMinorStringV} allowed) [message ignored]");
				}
				else if (syncs != null)
				{
					// The received message is kept on the sync object before import.
					syncs.Msg = msg;

					if (!AppSetts.IsMultisiteTableRecv(syncs.tablename))
					{
						AddToLogs($"{msgDescr} sync receive disabled [message ignored]");
					}
					else if (!AppSetts.IsMultisiteReadyForTable(syncs.tablename))
					{
						AddToLogs($"{msgDescr} sync disabled for '{syncs.tablename}' [message ignored]");
					}
					else if (priority < DbVars.SitePriority && syncs.tablename != Sites.TableName)
					{
						AddToLogs($"{msgDescr} too low priority (message {priority} < site {DbVars.SitePriority}) [message ignored]");
					}
					else if (AppSetts.MultisitePassword.IsNotNOE() && password != AppSetts.MultisitePassword)
					{
						AddToLogs($"{msgDescr} incorrect password [message ignored]");
					}
					else
					{
						// rr stays null whenever a check above rejects the message, so only this
						// branch can lead to completion.
						rr = Syncs.JsonToEntitiesByTableName(syncs);
					}

					if (DbRRHelper.GetMessage(rr).IsNotNOE())
					{
						AddToLogs($"{msgDescr} returned: {DbRRHelper.GetMessage(rr)} [{DbRRHelper.GetResult(rr)}]");
					}
				}

				// Only a successful import completes the message; any other outcome leaves it
				// under peek-lock to be delivered again after the lock expires.
				if (DbRRHelper.IsOk(rr))
				{
					if (syncs != null && ddRecvDirPath.IsNotNOE())
					{
						// The chunk directory is removed only after its joined payload was
						// imported, so chunks survive a failed import.
						FileDirHelper.DeleteDirectory(ddRecvDirPath, true);
					}

					await args.CompleteMessageAsync(msg);
				}
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex);
				AddToLogs($"Exception: {ex.Message}");
			}
		}

		/// <summary>
		/// Errors from the processor are only traced; returning a completed task lets processing
		/// continue.
		/// </summary>
		private Task ServiceBusRecv_ProcessErrorAsync(ProcessErrorEventArgs args)
		{
			try
			{
				var msg = $"Multisite {args.ErrorSource} exception: Namespace={args.FullyQualifiedNamespace}";
				TraceHelper.Ex($"{msg}, Exception={args.Exception}");
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex);
			}

			return Task.CompletedTask;
		}

		private async Task WcfMultisiteClose()
		{
			try
			{
				// Even this early return runs the finally block, so the settings fields and
				// DbVars.site are cleared each time.
				if (Multisite_TopicClient == null && MultisiteSend_Sender == null && MultisiteRecv_Processor == null)
				{
					return;
				}

				AddToLogs("Closing: Multisite Service...");
				try
				{
					// The processor is stopped before it is closed and disposed so no handler is
					// running while it is torn down.
					if (MultisiteRecv_Processor != null && !MultisiteRecv_Processor.IsClosed)
					{
						await MultisiteRecv_Processor.StopProcessingAsync();
						await MultisiteRecv_Processor.CloseAsync();
						await MultisiteRecv_Processor.DisposeAsync();
					}
				}
				catch (Exception ex)
				{
					TraceHelper.Ex(ex);
				}

				// Each disposal has its own try so a failure in one does not skip the others.
				try
				{
					if (!IsMultisiteSend_SenderNullOrClosed())
					{
						await MultisiteSend_Sender.DisposeAsync();
					}
				}
				catch (Exception ex)
				{
					TraceHelper.Ex(ex);
				}

				try
				{
					if (!IsMultisite_TopicClientNullOrClosed())
					{
						await Multisite_TopicClient.DisposeAsync();
					}
				}
				catch (Exception ex)
				{
					TraceHelper.Ex(ex);
				}

				AddToLogs("Closed: Multisite Service...");
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex);
			}
			finally
			{
				// References are cleared whatever happened above, so IsDDMultisiteReady is false
				// afterwards and a later reload starts from empty state.
				Multisite_TopicClient = null;
				MultisiteSend_Sender = null;
				MultisiteRecv_Processor = null;
				DD_Namespace = null;
				DD_SharedAccessKey = null;
				DD_SubscriptionName = null;
				DbVars.site = null;
			}
		}

		private bool IsDDMultisiteReady()
		{
			// The processor is not checked; readiness depends on the settings plus an open client
			// and sender.
			return DD_Namespace.IsNotNOE() && DD_SharedAccessKey.IsNotNOE() && DD_SubscriptionName.IsNotNOE() && !IsMultisite_TopicClientNullOrClosed() && !IsMultisiteSend_SenderNullOrClosed();
		}

		private bool IsMultisite_TopicClientNullOrClosed() => Multisite_TopicClient == null || Multisite_TopicClient.IsClosed;
		private bool IsMultisiteSend_SenderNullOrClosed() => MultisiteSend_Sender == null || MultisiteSend_Sender.IsClosed;
	}
}
