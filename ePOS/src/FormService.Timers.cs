using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GUIs.Manager;
using ePOS.GUI.MainPanels;
using StandardDataDb;
using StandardDataDb.Api;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;

namespace ePOS
{
	public partial class FormService : MainForm
	{
		// Each timer's pass holds its locker, so DatabaseClose can wait for a running pass before
		// it stops the timer. The passes that await inside use a semaphore.
		private static readonly SemaphoreSlim lockerUberEats = new SemaphoreSlim(1, 1);
		private static readonly SemaphoreSlim lockerSnapScan = new SemaphoreSlim(1, 1);
		private static readonly SemaphoreSlim lockerSync = new SemaphoreSlim(1, 1);
		private static readonly object lockerOOApi = new object();
		private static readonly object locker60sec = new object();
		private static readonly object lockerAutoUpdate = new object();

		private void timerClock_Tick(object sender, EventArgs e)
		{
			Refresh_StatusClock();
		}

		/// <summary>
		/// SnapScan payments: the completed payments since the oldest one still waiting for its
		/// receipt are fetched, and each one not stored yet becomes a pending out-payment of the
		/// receipt whose id it carries as merchant reference (the payment link sets it).
		/// </summary>
		private async void timerSnapScan_Tick(object sender, EventArgs e)
		{
			try
			{
				timerSnapScan.Stop();

				if (!DbVars.CurrentCfgIsConnected || !ApiSnapScan.IsEnabledAndConfigured) return;

				await lockerSnapScan.WaitAsync();
				try
				{
					var rr = await ApiSnapScan.GetAllPaymentsAsync(AppSetts.SnapScanApiKey, startDateUTC: LastOldestSnapScanPayment?.date, status: ApiSnapScan.SnapPayment.status_completed);
					if (rr.IsNotOk())
					{
						AddToLogs("SnapScan: " + rr.GetResultNameAndText(" - "));
						return;
					}

					var ssPayments = (rr.GetTag() as List<ApiSnapScan.SnapPayment>)?.Where(p => !p.IsError()).ToList();
					if (ssPayments.IsNOE()) return;

					var stored = OutPayments.ListByRawId(null, ssPayments);
					foreach (var ssPayment in ssPayments.Where(p => stored?.Any(o => o.rawid == p.id) != true))
					{
						Receipts receipt = Guid.TryParse(ssPayment.merchantReference, out Guid receiptId) ? Receipts.Get(null, receiptId) : null;
						var outPayment = new OutPayments(OutPayments.OutPaymentType.SnapScan, OutPayments.OutPaymentStatus.Pending, receipt, null, JsonV1Helper.SerializeToJsonNone(ssPayment), "JSON", ssPayment.id)
						{
							total_brutto = ssPayment.totalAmount / 100m,
							tip_brutto = ssPayment.tipAmount / 100m,
						};
						outPayment.Save(null);
						AddToLogs($"SnapScan: payment #{ssPayment.id} of {outPayment.total_brutto:N2} received for order #{receipt?.Number}");
					}

					// The next pass starts at the oldest payment still waiting for its receipt, or
					// at the newest payment of this pass when none waits.
					var oldestPending = OutPayments.ListNotHandledByReceipt(null, OutPayments.OutPaymentType.SnapScan)?.FirstOrDefault();
					LastOldestSnapScanPayment = oldestPending?.SnapScan_Deserialize() ?? ssPayments.OrderBy(p => p.date).Last();
				}
				finally
				{
					lockerSnapScan.Release();
				}
			}
			catch (Exception ex)
			{
				ex.Ex(GetType());
			}
			finally
			{
				timerSnapScan.Start();
			}
		}

		/// <summary>Online ordering API: uploads the menu images when the menus have changed.</summary>
		private void timerOOApi_Tick(object sender, EventArgs e)
		{
			try
			{
				timerOOApi.Stop();

				if (!DbVars.CurrentCfgIsConnected) return;

				lock (lockerOOApi)
				{
					AsyncHelper.RunSync(() => SendOOApiMenusImagesAsync());
				}
			}
			catch (Exception ex)
			{
				ex.Ex(GetType());
			}
			finally
			{
				timerOOApi.Start();
			}
		}

		/// <summary>Multisite: sends the pending syncs to the other sites.</summary>
		private async void timerSync_Tick(object sender, EventArgs e)
		{
			try
			{
				timerSync.Stop();

				if (!DbVars.CurrentCfgIsConnected) return;

				await HandleMultisitePendingSyncs();
			}
			catch (Exception ex)
			{
				ex.Ex(GetType());
			}
			finally
			{
				timerSync.Start();
			}
		}

		/// <summary>The one-minute jobs: the latest database backup is made ready for the terminals.</summary>
		private void timer60sec_Tick(object sender, EventArgs e)
		{
			try
			{
				timer60sec.Stop();

				if (!DbVars.CurrentCfgIsConnected) return;

				lock (locker60sec)
				{
					MainHelper.DownloadLatestBackup_Service();
				}
			}
			catch (Exception ex)
			{
				ex.Ex(GetType());
			}
			finally
			{
				timer60sec.Start();
			}
		}

		/// <summary>Auto update: downloads the latest version of the service when there is one.</summary>
		private void timerAutoUpdate_Tick(object sender, EventArgs e)
		{
			try
			{
				timerAutoUpdate.Stop();
				timerAutoUpdate.Interval = AutoUpdateTimerSeconds_Default * 1000;

				lock (lockerAutoUpdate)
				{
					MainHelper.DownloadLatestUpdate(true);
				}
			}
			catch (Exception ex)
			{
				ex.Ex(GetType());
			}
			finally
			{
				timerAutoUpdate.Start();
			}
		}

		private void MainHelper_AutoUpdateChanged(object sender, MainHelper.AutoUpdate_Args e)
		{
			AddToLogs("Auto Update: " + e?.status);
		}
	}
}
