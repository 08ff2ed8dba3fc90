/*
 * Handles one Service Bus message carrying a sync payload. It reads the routing and control
 * properties, then rebuilds the body either directly or from numbered chunks saved in a directory
 * named after the session id, optionally gunzips it and deserializes a Syncs object. The payload
 * then passes version, table, priority and password checks before Syncs.JsonToEntitiesByTableName
 * writes it to the database. The message is completed at once when its content type is not JSON;
 * otherwise it is completed only if the database result reports ok.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Azure.Messaging.ServiceBus;
using GUIs.Manager;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;

namespace ePOS
{
    public partial class FormService : MainForm
    {
		#region Methods: activity
		
		/// <summary>
		/// Every step runs inside one try, so an exception is traced and logged instead of escaping
		/// the handler.
		/// </summary>
		async Task ServiceBus_ProcessMessageAsync(ProcessMessageEventArgs args)
		{
			try
			{
				# region receive current message
				var msg = args.Message;
				
				var msgBinaryData = msg.Body;
				
				// get message properties
				var msgFrom = ServiceBusHelper.MsgGetStrOrDefault(msg, "from");
				var msgTo = ServiceBusHelper.MsgGetStrOrDefault(msg, "to");
				var msgDescr = ServiceBusHelper.MsgGetStrOrDefault(msg, "descr");
				var msgPriority = ServiceBusHelper.MsgGetIntOrDefault(msg, "priority", 0);
				var msgPassword = ServiceBusHelper.MsgGetStrOrDefault(msg, "password");
				var msgVersion = ServiceBusHelper.MsgGetStrOrDefault(msg, "appver");
				// A message without pack_total or pack_no counts as a single complete part and
				// takes the single-body path below.
				var msgPackTotal = ServiceBusHelper.MsgGetIntOrDefault(msg, "pack_total", 1);
				var msgPackNo = ServiceBusHelper.MsgGetIntOrDefault(msg, "pack_no", 1);
				// Only a content-encoding equal to gzip, in any letter case, marks the body as
				// compressed.
				var msgCompression = String.Equals(ServiceBusHelper.MsgGetStrOrDefault(msg, "content-encoding"), "gzip", StringComparison.OrdinalIgnoreCase);
				
				var msgSizeStr = FileDirHelper.Bytes2String(msgBinaryData.Length);
				
				AddToLogs($"RECEIVED from {msgFrom} to {msgTo} [{msgPackNo}/{msgPackTotal}]: {msgDescr} [seq={msg.SequenceNumber}] [{msgSizeStr}]");
				#endregion
				# region multipart messages
				
				// directory where the multipart messages are stored (to be deleted afterwards)
				string ddRecvDirPath = null;
				
				// default result
				DbRR? dbRR = null;
				
				// content
				Syncs? stream = null;
				
				// multipart transfer
				if (msgPackTotal > 1)
				{
					// ddRecvDirPath is initialized only in multipart transfers
					if (msg.SessionId.IsNotNOE() && IsSingleDirName(msg.SessionId))
					{
						// multiple distinct messages sharing the same SessionId
						ddRecvDirPath = CacheHelper.InitMultisiteRecvDir(msg.SessionId);
						// Each part is saved as "<pack_no>.bin", so a resent part overwrites its
						// copy instead of raising the count. Only files with integer names count,
						// and parts are joined in ascending order once the count equals
						// pack_total. For example, with pack_total 3 and parts arriving 2, 3, 1,
						// the arrival of part 1 joins them as 1, 2, 3.
						StreamHelper.StreamToFile(msgBinaryData.ToStream(), Path.Combine(ddRecvDirPath, $"{msgPackNo}.bin"));
						
						// chunks in the temp directory
						var chunks = FileDirHelper
							.GetFiles(ddRecvDirPath, "*.bin")?
							.Select(f => StrHelper.TryParseNullAs<int>(Path.GetFileNameWithoutExtension(f), int.TryParse))
							.Where(i => i.HasValue)
							.Select(i => i!.Value)
							.ToList();
						
						// deliver if ready
						if (chunks != null && chunks.Count == msgPackTotal)
						{
							// current transfer as byte[], e.g. format gzipped JSON
							var transfer = StreamHelper.CombineByteArrays(chunks.OrderBy(i => i).Select(i => File.ReadAllBytes(Path.Combine(ddRecvDirPath, $"{i}.bin"))).ToArray());

							// current stream
							try
							{
								// If decompressing or parsing fails, stream stays null, so no
								// database write follows.
								var json = !msgCompression
									? transfer
									: CompressionHelper.DecompressBytesGZip(transfer);
								
								stream = BinaryData.FromBytes(json).ToObjectFromJson<Syncs>();
							}
							catch (Exception ex)
							{
								var msgerr = $"{msgDescr} invalid JSON data from {msgPackTotal} chunks [message ignored]";
								AddToLogs(msgerr);
								TraceHelper.Ex($"{msgerr}: {ex}", typeof(FormService));
							}
						}
					}
				}
				// regular message in message.Body
				else
				{
					// required content-type
					if (msg.ContentType == "application/json")
					{
						try
						{
							// Uncompressed bodies are deserialized directly, and compressed ones
							// are gunzipped to bytes first.
							stream = !msgCompression
								? msgBinaryData.ToObjectFromJson<Syncs>()
								: BinaryData.FromBytes(CompressionHelper.DecompressBytesGZip(msgBinaryData.ToArray())).ToObjectFromJson<Syncs>();
						}
						catch (Exception ex)
						{
							var msgerr = $"{msgDescr} invalid JSON data [message ignored]";
							AddToLogs(msgerr);
							TraceHelper.Ex($"{msgerr}: {ex}", typeof(FormService));
						}
					}
					else
					{
						// complete message so that it goes away, NO retry
						await args.CompleteMessageAsync(msg);
						
						// This runs after completion, so the message is already removed and is not
						// redelivered.
						AddToLogs($"{msgDescr} invalid ContentType '{msg.ContentType}' (only application/json allowed) [message ignored]");
						return;
					}
				}
				
				// required version
				if (!msgVersion.IsNOE() && Version.TryParse(msgVersion, out var vm) && vm.Major == VersionHelper.AppVersion.Major && vm.Minor == VersionHelper.AppVersion.Minor)
				{
					// valid content?
					if (stream != null)
					{
						// attach received message
						stream.Msg = msg;
						
						// required tables
						if (!AppSetts.IsMultisiteTableRecv(stream.tablename))
						{
							// These checks form one chain. The first failing test logs and skips
							// the write, which leaves dbRR null.
							AddToLogs($"{msgDescr} sync receive disabled [message ignored]");
						}
						else if (!AppSetts.IsMultisiteReadyForTable(stream.tablename))
						{
							AddToLogs($"{msgDescr} sync disabled for '{stream.tablename}' [message ignored]");
						}
						// priority override for introductions
						else if (msgPriority < DbVars.SitePriority && stream.tablename != Sites.TableName)
						{
							// A sender with lower priority than this site is ignored, except for
							// messages for the Sites table, which pass regardless of priority.
							AddToLogs($"{msgDescr} too low priority (message {msgPriority} < site {DbVars.SitePriority}) [message ignored]");
						}
						// check password
						else if (AppSetts.MultisitePassword.IsNotNOE() && msgPassword != AppSetts.MultisitePassword)
						{
							// The password is compared only when a multisite password is
							// configured.
							AddToLogs($"{msgDescr} incorrect password [message ignored]");
						}
						else
						{
							// store updates in database
							dbRR = Syncs.JsonToEntitiesByTableName(stream);
						}
						
						// log processing message, e.g. success msg
						if (dbRR.GetMessage().IsNotNOE())
							AddToLogs($"{msgDescr} returned: {dbRR.GetMessage()} [{dbRR.GetResult()}]");
					}
				}
				else
				{
					// The major and minor numbers must match the app's. For example, app 2.5
					// accepts "2.5.7" but rejects "2.6.0", and a missing or unparseable appver is
					// rejected.
					AddToLogs($"{msgDescr} invalid version v{msgVersion} (only {VersionHelper.AppVersionMajorMinorStringV} allowed) [message ignored]");
				}
				
				// success: complete now
				if (dbRR.IsOk())
				{
					// multiple distinct messages sharing the same SessionId
					if (stream != null && ddRecvDirPath.IsNotNOE())
						FileDirHelper.DeleteDirectory(ddRecvDirPath, true);
					
					// complete message so that it goes away, successful, no resend
					await args.CompleteMessageAsync(msg);
				}
				#endregion
			}
			catch (Exception ex)
			{
				// On this path the message is not completed.
				TraceHelper.Ex(ex, typeof(FormService));
				
				AddToLogs($"Exception: {ex.Message}");
			}
		}
		
		/// <summary>
		/// True when the name has no invalid file-name characters and is neither "." nor "..", so
		/// the session id names one directory level.
		/// </summary>
		static bool IsSingleDirName(string name)
		{
			return name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
				&& name != "."
				&& name != "..";
		}
		
		#endregion
    }
}
