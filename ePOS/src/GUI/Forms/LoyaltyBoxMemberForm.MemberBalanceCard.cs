/*
 * Runs the loyalty-member operations behind this form: balance reload, enrolling a new member,
 * updating member details, and activating or deactivating a card. Each async handler checks its
 * input and, except for the reload, the "secpro_lb_member_enroll" permission. It then disables its
 * controls and runs the ApiLoyaltyBox call on a worker thread. Every response is serialized into a
 * finished OutOrders record and saved, whether it succeeded or not. Only if the form is still
 * valid does the handler show the outcome, re-enable its controls and return focus to tbSearch.
 * All calls share the Api credentials, ResultFoundByValue, receipt and cashregister.
 */
using ePOS.GUI;
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

using ePOS.GUI.MainPanels;
using StandardDataDb;
using StandardDataDb.LoyaltyBoxService;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using DataDb;
using DataDb.Api;
using GUIs;
using GUIs.Keyboard;
using System.Drawing.Printing;
using Devices;

namespace ePOS.GUI.Forms
{
	internal partial class LoyaltyBoxMemberForm : Form
	{
		/// <summary>
		/// Runs the balance enquiry synchronously on the calling thread, so a call from the UI
		/// thread blocks the form until the service answers.
		/// </summary>
		private StandardDataDb.LoyaltyBoxService.SaleResponse LoadBalance()
		{
			return DataDb.Api.ApiLoyaltyBox.BalanceEnquiry(ApiUsername, ApiPassword, ApiLocationId, ApiClientId, ResultFoundByValue, receipt, cashregister);
		}

		/// <summary>
		/// Issues exactly the same enquiry as LoadBalance.
		/// </summary>
		private StandardDataDb.LoyaltyBoxService.SaleResponse ReloadBalance()
		{
			return DataDb.Api.ApiLoyaltyBox.BalanceEnquiry(ApiUsername, ApiPassword, ApiLocationId, ApiClientId, ResultFoundByValue, receipt, cashregister);
		}

		/// <summary>
		/// Being async void, callers cannot observe its exceptions, so the outer catch traces
		/// everything thrown here, including failures from the API call and from saving.
		/// </summary>
		private async void RefreshMember()
		{
			try
			{
				// Nothing is reloaded until a search has set ResultFoundByValue.
				if (StrHelper.IsNOE(ResultFoundByValue)) { return; }

				// refreshing
				lRefreshStatus.Text = "Reloading...";
				lRefreshStatus.ForeColor = Color.Green;
				// Refresh and print stay disabled while the enquiry runs, so a second click cannot
				// start an overlapping reload or print a balance that is about to change.
				btnMemberRefresh.Enabled = false;
				btnPrintBalance.Enabled = false;

				try
				{
					// The blocking service call runs on the thread pool. The await resumes on the
					// UI thread, which is why the labels below can be set directly.
					var olresponse = await Task.Run(() =>
					{
						return ApiLoyaltyBox.BalanceEnquiry(ApiUsername, ApiPassword, ApiLocationId, ApiClientId, ResultFoundByValue, receipt, cashregister);
					});

					// The transaction id is read with null-conditional access, so a response
					// without identification is still recorded, flagged by IsError.
					var o = new OutOrders(Receipts.ReceiptOrginType.LoyaltyBox, OutOrders.OutOrderStatus.Finished, receipt, XmlHelper.SerializeToXml(olresponse, true), "GZIP_XML", olresponse?.identification?.GetTransactionId(receipt), LoyaltyBoxHelper.IsError(olresponse)).SetResponseName("Balance Enquiry", ClockHelper.ClockSqlUTC);
					// Saved before the form check, so the record is kept even if the form closed
					// during the call.
					o.Save();
					// The form may have been closed while awaiting; its controls are touched only
					// if it is still valid.
					if (CtrlHelper.IsControlValid(this))
					{
						if (!LoyaltyBoxHelper.IsError(olresponse))
						{
							lRefreshStatus.Text = "Success - member " + olresponse?.customerInfo?.GetFullName() + " reloaded!";
							lRefreshStatus.ForeColor = Color.Green;

							Member2UI(true, olresponse, o);
						}
						else
						{
							// Joins the fixed failure text with the service's brief message, if
							// there is one.
							lRefreshStatus.Text = StrHelper.JoinNotNOE(" ", "Failure - member not found!", olresponse?.errorMessage?.briefMessage);
							lRefreshStatus.ForeColor = Color.Red;
						}
						tabControl.SelectedPage = tpMember;
					}
				}
				finally
				{
					// stop refreshing
					if (CtrlHelper.IsControlValid(this))
					{
						// The finally block restores the buttons even when the API call or the
						// save throws; the exception then reaches the outer catch.
						btnMemberRefresh.Enabled = true;
						btnPrintBalance.Enabled = true;
						// set focus to search
						ActiveControl = tbSearch;
					}
				}
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex);
			}
		}

		/// <summary>
		/// Clears any earlier error marker first, so a corrected card field loses its stale "Must
		/// be set!".
		/// </summary>
		private async void NewMember()
		{
			try
			{
				errorProvider.SetError(tbNewCard, null);

				if (StrHelper.IsNOE(tbNewCard.Text))
				{
					errorProvider.SetError(tbNewCard, "Must be set!");
					return;
				}

				// The card text is copied into a local before the await, so the worker-thread
				// lambda never reads a control.
				string cardOrPhone = tbNewCard.Text;

				// Blank birthday fields become 0 before Birthday2Api. The gender is "F" whenever
				// the male radio button is unchecked.
				CustomerInfoComponent c = new CustomerInfoComponent()
				{
					firstName = tbNewFirstName.Text,
					lastName = tbNewLastName.Text,
					address1 = tbNewAddress1.Text,
					address2 = tbNewAddress2.Text,
					city = tbNewCity.Text,
					postal = tbNewPostal.Text,
					state = tbNewState.Text,
					country = cbNewCountry.SelectedValue.ToString(),
					phone = tbNewPhone.Text,
					email = tbNewEmail.Text,
					birthday = LoyaltyBoxHelper.Birthday2Api(tbNewBYear.Integer ?? 0, tbNewBMonth.Integer ?? 0, tbNewBDay.Integer ?? 0),
					gender = rbNewGenderM.Checked ? "M" : "F"
				};

				// A denied permission returns before any control is disabled, so the form stays as
				// it was.
				if (!MainHelper.CheckLevel("secpro_lb_member_enroll", "Create Member " + c.GetFullName(), out var _, true, true, true)) { return; }

				// creating
				lNewStatus.Text = "Creating...";
				lNewStatus.ForeColor = Color.Green;
				tableNew.Enabled = false;

				try
				{
					var olresponse = await Task.Run(() =>
					{
						return ApiLoyaltyBox.EnrolCustomer(ApiUsername, ApiPassword, ApiLocationId, ApiClientId, cardOrPhone, c, receipt, cashregister);
					});
					// Logged under "Enrol Customer" with the same status, format and error flag as
					// the other operations.
					var o = new OutOrders(Receipts.ReceiptOrginType.LoyaltyBox, OutOrders.OutOrderStatus.Finished, receipt, XmlHelper.SerializeToXml(olresponse, true), "GZIP_XML", olresponse?.identification?.GetTransactionId(receipt), LoyaltyBoxHelper.IsError(olresponse)).SetResponseName("Enrol Customer", ClockHelper.ClockSqlUTC);
					o.Save();
					if (CtrlHelper.IsControlValid(this))
					{
						if (!LoyaltyBoxHelper.IsError(olresponse))
						{
							lNewStatus.Text = "Success - member " + olresponse?.customerInfo?.GetFullName() + " created!";
							lNewStatus.ForeColor = Color.Green;
							// take over member
							NewMember2UI(olresponse?.customerInfo);
						}
						else
						{
							lNewStatus.Text = StrHelper.JoinNotNOE(" ", "Failure - member not created!", olresponse?.errorMessage?.briefMessage);
							lNewStatus.ForeColor = Color.Red;
						}
						tabControl.SelectedPage = tpNewMember;
					}
				}
				finally
				{
					// stop creating
					if (CtrlHelper.IsControlValid(this))
					{
						tableNew.Enabled = true;
						// set focus to search
						ActiveControl = tbSearch;
					}
				}
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex);
			}
		}

		/// <summary>
		/// Here the finally block wraps the whole method. Controls are therefore re-enabled, and
		/// focus moved to tbSearch, even after an early return from validation or the permission
		/// check. Unlike the other handlers, it does not switch tabs.
		/// </summary>
		private async void UpdateMember()
		{
			try
			{
				errorProvider.SetError(tbUpdateCard, null);

				if (StrHelper.IsNOE(tbUpdateCard.Text))
				{
					errorProvider.SetError(tbUpdateCard, "Must be set!");
					return;
				}

				string cardOrPhone = tbUpdateCard.Text;

				// Birthday and gender are left out here. They are added below only when
				// lBirthdayGender's text no longer equals its Tag.
				CustomerInfoComponent c = new CustomerInfoComponent()
				{
					firstName = tbUpdateFirstName.Text,
					lastName = tbUpdateLastName.Text,
					address1 = tbUpdateAddress1.Text,
					address2 = tbUpdateAddress2.Text,
					city = tbUpdateCity.Text,
					postal = tbUpdatePostal.Text,
					state = tbUpdateState.Text,
					country = cbUpdateCountry.SelectedValue.ToString(),
					phone = tbUpdatePhone.Text,
					email = tbUpdateEmail.Text
				};

				// customer refresh response does not contain birthday nor gender
				if (lBirthdayGender.Text != null && lBirthdayGender.Tag != null && lBirthdayGender.Text.Equals(lBirthdayGender.Tag))
				{
					// let birthday and gender unchanged
				}
				else
				{
					// update birthday and gender
					c.birthday = LoyaltyBoxHelper.Birthday2Api(tbUpdateBYear.Integer ?? 0, tbUpdateBMonth.Integer ?? 0, tbUpdateBDay.Integer ?? 0);
					c.gender = rbUpdateGenderM.Checked ? "M" : "F";
				}

				if (!MainHelper.CheckLevel("secpro_lb_member_enroll", "Update Member " + c.GetFullName(), out var _, true, true, true)) { return; }

				// updating
				lUpdateStatus.Text = "Updating...";
				lUpdateStatus.ForeColor = Color.Green;
				tableUpdate.Enabled = false;
				// The print-balance button is disabled too, so the old balance cannot be printed
				// while the update is pending.
				btnUpdatePrintBalance.Enabled = false;

				var olresponse = await Task.Run(() =>
				{
					return ApiLoyaltyBox.UpdateCustomer(ApiUsername, ApiPassword, ApiLocationId, ApiClientId, cardOrPhone, c, receipt, cashregister);
				});

				var o = new OutOrders(Receipts.ReceiptOrginType.LoyaltyBox, OutOrders.OutOrderStatus.Finished, receipt, XmlHelper.SerializeToXml(olresponse, true), "GZIP_XML", olresponse?.identification?.GetTransactionId(receipt), LoyaltyBoxHelper.IsError(olresponse)).SetResponseName("Update Customer", ClockHelper.ClockSqlUTC);
				o.Save();

				if (CtrlHelper.IsControlValid(this))
				{
					if (!LoyaltyBoxHelper.IsError(olresponse))
					{
						lUpdateStatus.Text = "Success - member " + olresponse?.customerInfo?.GetFullName() + " updated!";
						lUpdateStatus.ForeColor = Color.Green;
						// Passes false where RefreshMember passes true, together with the saved
						// record.
						Member2UI(false, olresponse, o);
					}
					else
					{
						lUpdateStatus.Text = StrHelper.JoinNotNOE(" ", "Failure - unable to update member!", olresponse?.errorMessage?.briefMessage);
						lUpdateStatus.ForeColor = Color.Red;
					}
				}
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex);
			}
			finally
			{
				// stop updating
				if (CtrlHelper.IsControlValid(this))
				{
					tableUpdate.Enabled = true;
					btnUpdatePrintBalance.Enabled = true;
					// set focus to search
					ActiveControl = tbSearch;
				}
			}
		}

		/// <summary>
		/// A true deActivated deactivates the card, and false activates it. The flag picks both the
		/// permission text and the result text.
		/// </summary>
		private async void ActivateCard(bool deActivated)
		{
			try
			{
				errorProvider.SetError(tbActivateCard, null);
				if (StrHelper.IsNOE(tbActivateCard.Text))
				{
					errorProvider.SetError(tbActivateCard, "Must be set!");
					return;
				}

				if (!MainHelper.CheckLevel("secpro_lb_member_enroll", (deActivated ? "Deactivate" : "Activate") + " member card", out var _, true, true, true)) { return; }

				// The card number is captured only after the permission check and before the
				// await, so the worker lambda uses this value and not the live text box.
				string card = tbActivateCard.Text;
				// updating
				lCardStatus.Text = "Updating...";
				lCardStatus.ForeColor = Color.Green;
				tableCard.Enabled = false;

				try
				{
					var olresponse = await Task.Run(() =>
					{
						return ApiLoyaltyBox.UpdateCard(ApiUsername, ApiPassword, ApiLocationId, ApiClientId, card, deActivated, receipt, cashregister);
					});

					var o = new OutOrders(Receipts.ReceiptOrginType.LoyaltyBox, OutOrders.OutOrderStatus.Finished, receipt, XmlHelper.SerializeToXml(olresponse, true), "GZIP_XML", olresponse?.identification?.GetTransactionId(receipt), LoyaltyBoxHelper.IsError(olresponse)).SetResponseName("Update Card", ClockHelper.ClockSqlUTC);
					o.Save();

					if (CtrlHelper.IsControlValid(this))
					{
						if (!LoyaltyBoxHelper.IsError(olresponse))
						{
							// Chooses the wording for the success message from the same flag that
							// was sent to UpdateCard.
							string s_a_d = deActivated ? "deactivated" : "activated";
							lCardStatus.Text = "Success - card " + s_a_d + "!";
							lCardStatus.ForeColor = Color.Green;
						}
						else
						{
							lCardStatus.Text = StrHelper.JoinNotNOE(" ", "Failure - unable to update card!", olresponse?.errorMessage?.briefMessage);
							lCardStatus.ForeColor = Color.Red;
						}
						// The card tab is selected after success or failure, so the status label
						// is visible.
						tabControl.SelectedPage = tpCardUpdate;
					}
				}
				finally
				{
					// stop updating
					if (CtrlHelper.IsControlValid(this))
					{
						tableCard.Enabled = true;
						// set focus to search
						ActiveControl = tbSearch;
					}
				}
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex);
			}
		}
	}
}
