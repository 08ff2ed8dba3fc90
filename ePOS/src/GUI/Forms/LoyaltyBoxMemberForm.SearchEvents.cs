using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DataDb.Api;
using Devices;
using ePOS.GUI.AdminPanels;
using ePOS.GUI.AdminPanels.ArticlesMgmtUC;
using ePOS.GUI.MainPanels;
using GUIs;
using GUIs.Keyboard;
using GUIs.Keyboard.Touch;
using Krypton.Toolkit;
using StandardDataDb.Entities;
using StandardDataDb.LoyaltyBoxService;
using StandardPure;
using StandardUtilities;

namespace ePOS.GUI.Forms
{
	internal partial class LoyaltyBoxMemberForm : Form
	{
		#region Result members

		/// <summary>
		/// Set only by OK once a member has been found; the caller then stores the member on the
		/// receipt.
		/// </summary>
		public bool ResultIsSuccess { get; private set; }

		/// <summary>
		/// The account, card or phone the current member was found (or enrolled) by.
		/// </summary>
		public string ResultFoundByValue { get; private set; }

		/// <summary>
		/// The stored balance enquiry of the current member.
		/// </summary>
		public OutOrders ResultOutOrder { get; private set; }

		#endregion

		private readonly Receipts receipt;
		private readonly CashRegisters cashregister;
		private readonly string ApiUsername;
		private readonly string ApiPassword;
		private readonly string ApiLocationId;
		private readonly string ApiClientId;

		/// <summary>
		/// The member shown on the member page and the balance response it came with.
		/// </summary>
		private CustomerInfoComponent member;
		private SaleResponse memberBalance;

		/// <summary>
		/// Shows the birthday and gender of the new-member page; its Tag keeps what was loaded, so
		/// UpdateMember sends them only when they were changed.
		/// </summary>
		private Label lBirthdayGender;

		#region Update page

		// The new-member page doubles as the update page: it carries both the Create and the
		// Update button, so updating reads the same inputs.
		private TextBoxKB tbUpdateCard => tbNewCard;
		private TextBoxKB tbUpdateFirstName => tbNewFirstName;
		private TextBoxKB tbUpdateLastName => tbNewLastName;
		private TextBoxKB tbUpdateAddress1 => tbNewAddress1;
		private TextBoxKB tbUpdateAddress2 => tbNewAddress2;
		private TextBoxKB tbUpdateCity => tbNewCity;
		private TextBoxKB tbUpdatePostal => tbNewPostal;
		private TextBoxKB tbUpdateState => tbNewState;
		private ComboBoxKB cbUpdateCountry => cbNewCountry;
		private TextBoxKB tbUpdatePhone => tbNewPhone;
		private TextBoxKB tbUpdateEmail => tbNewEmail;
		private DecimalTextBoxKB tbUpdateBYear => tbNewBYear;
		private DecimalTextBoxKB tbUpdateBMonth => tbNewBMonth;
		private DecimalTextBoxKB tbUpdateBDay => tbNewBDay;
		private KryptonRadioButton rbUpdateGenderM => rbNewGenderM;
		private Label lUpdateStatus => lNewStatus;
		private TableLayoutPanel tableUpdate => tableNew;
		private KryptonButton btnUpdatePrintBalance => btnPrintBalance;

		#endregion

		public LoyaltyBoxMemberForm(Receipts receipt, CashRegisters cashregister, string apiUsername, string apiPassword, string apiLocationId, string apiClientId, string suggestedValue)
		{
			InitializeComponent();

			this.receipt = receipt;
			this.cashregister = cashregister;
			ApiUsername = apiUsername;
			ApiPassword = apiPassword;
			ApiLocationId = apiLocationId;
			ApiClientId = apiClientId;

			// The service takes the country as its numeric code.
			cbNewCountry.DisplayMember = "Value";
			cbNewCountry.ValueMember = "Key";
			cbNewCountry.DataSource = LoyaltyBoxHelper.CountryCodes.OrderBy(c => c.Value).ToList();
			cbNewCountry.SelectedValue = LoyaltyBoxHelper.DefaultCountryInt;

			lBirthdayGender = new Label() { Name = "lBirthdayGender", AutoSize = true };
			flowLayoutPanel1.Controls.Add(lBirthdayGender);
			tbNewBYear.TextChanged += BirthdayGender_Changed;
			tbNewBMonth.TextChanged += BirthdayGender_Changed;
			tbNewBDay.TextChanged += BirthdayGender_Changed;
			rbNewGenderM.CheckedChanged += BirthdayGender_Changed;
			rbNewGenderF.CheckedChanged += BirthdayGender_Changed;

			tbSearch.Text = suggestedValue;
			ActiveControl = tbSearch;
		}

		#region Search

		private async void SearchMember()
		{
			try
			{
				errorProvider.SetError(tbSearch, null);
				if (StrHelper.IsNOE(tbSearch.Text))
				{
					errorProvider.SetError(tbSearch, "Must be set!");
					return;
				}

				string accountCardPhone = tbSearch.Text;
				// searching
				lSearchStatus.Text = "Searching...";
				lSearchStatus.ForeColor = Color.Green;
				tableSearch.Enabled = false;

				try
				{
					var olresponse = await System.Threading.Tasks.Task.Run(() =>
					{
						return ApiLoyaltyBox.BalanceEnquiry(ApiUsername, ApiPassword, ApiLocationId, ApiClientId, accountCardPhone, receipt, cashregister);
					});

					var o = new OutOrders(Receipts.ReceiptOrginType.LoyaltyBox, OutOrders.OutOrderStatus.Finished, receipt, XmlHelper.SerializeToXml(olresponse, true), "GZIP_XML", olresponse?.identification?.GetTransactionId(receipt), LoyaltyBoxHelper.IsError(olresponse)).SetResponseName("Balance Enquiry", ClockHelper.ClockSqlUTC);
					o.Save();
					if (CtrlHelper.IsControlValid(this))
					{
						if (!LoyaltyBoxHelper.IsError(olresponse))
						{
							ResultFoundByValue = accountCardPhone;
							lSearchStatus.Text = "Success - member " + olresponse?.customerInfo?.GetFullName() + " found!";
							lSearchStatus.ForeColor = Color.Green;
							Member2UI(true, olresponse, o);
							tabControl.SelectedPage = tpMember;
						}
						else
						{
							lSearchStatus.Text = StrHelper.JoinNotNOE(" ", "Failure - member not found!", olresponse?.errorMessage?.briefMessage);
							lSearchStatus.ForeColor = Color.Red;
						}
					}
				}
				finally
				{
					// stop searching
					if (CtrlHelper.IsControlValid(this))
					{
						tableSearch.Enabled = true;
						ActiveControl = tbSearch;
					}
				}
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex);
			}
		}

		#endregion

		#region Member to UI

		/// <summary>
		/// Shows the member on the member page. A balance refresh (true) also brings the balance and
		/// becomes the result order; an update (false) brings the customer details only.
		/// </summary>
		private void Member2UI(bool balanceRefresh, object olresponse, OutOrders o)
		{
			CustomerInfoComponent c = (olresponse as SaleResponse)?.customerInfo ?? (olresponse as UpdateClientReponse)?.customerInfo;
			if (balanceRefresh)
			{
				memberBalance = olresponse as SaleResponse;
				ResultOutOrder = o;
				lPoints.Text = memberBalance?.balances.GetPointsBalance()?.ToString("0.##");
				lExpire.Text = memberBalance?.expirationDate;
			}

			member = c;
			lFirstName.Text = c.GetFullName();
			lAddress1.Text = c?.address1;
			lAddress2.Text = c?.address2;
			lAddressCity.Text = c?.city;
			lAddressPostal.Text = c?.postal;
			lAddressState.Text = c?.state;
			lAddressCountry.Text = LoyaltyBoxHelper.Country2Name(c?.country);
			lEmail.Text = c?.email;
			lPhoneNo.Text = c?.phone;
			lBirthday.Text = LoyaltyBoxHelper.Birthday2Readable(c?.birthday);
			lGender.Text = c?.gender;
		}

		/// <summary>
		/// Takes over the enrolled member: the card it was enrolled on becomes the found value, its
		/// details fill the edit page and its balance is loaded.
		/// </summary>
		private void NewMember2UI(CustomerInfoComponent c)
		{
			Customer2Edit(c);
			ResultFoundByValue = tbNewCard.Text;
			RefreshMember();
		}

		/// <summary>
		/// Fills the new-member page, which is also the update page, with the member's details.
		/// </summary>
		private void Customer2Edit(CustomerInfoComponent c)
		{
			tbNewFirstName.Text = c?.firstName;
			tbNewLastName.Text = c?.lastName;
			tbNewAddress1.Text = c?.address1;
			tbNewAddress2.Text = c?.address2;
			tbNewCity.Text = c?.city;
			tbNewPostal.Text = c?.postal;
			tbNewState.Text = c?.state;
			cbNewCountry.SelectedValue = LoyaltyBoxHelper.Country2Int(c?.country);
			tbNewPhone.Text = c?.phone;
			tbNewEmail.Text = c?.email;
			tbNewBYear.Text = LoyaltyBoxHelper.Birthday2Year(c?.birthday);
			tbNewBMonth.Text = LoyaltyBoxHelper.Birthday2Month(c?.birthday);
			tbNewBDay.Text = LoyaltyBoxHelper.Birthday2Day(c?.birthday);
			rbNewGenderM.Checked = c?.gender == LoyaltyBoxHelper.GenderCodeMale;
			rbNewGenderF.Checked = c?.gender == LoyaltyBoxHelper.GenderCodeFemale;

			lBirthdayGender.Tag = lBirthdayGender.Text;
		}

		private void BirthdayGender_Changed(object sender, EventArgs e)
		{
			string gender = rbNewGenderM.Checked ? LoyaltyBoxHelper.GenderCodeMale : (rbNewGenderF.Checked ? LoyaltyBoxHelper.GenderCodeFemale : null);
			lBirthdayGender.Text = StrHelper.JoinNotNOE(" ", LoyaltyBoxHelper.Birthday2Readable(LoyaltyBoxHelper.Birthday2Api(tbNewBYear.Integer ?? 0, tbNewBMonth.Integer ?? 0, tbNewBDay.Integer ?? 0)), gender);
		}

		#endregion

		#region Events

		private void tabControl_SelectedPageChanged(object sender, EventArgs e)
		{
			if (tabControl.SelectedPage == tpSearch) { ActiveControl = tbSearch; }
			else if (tabControl.SelectedPage == tpNewMember) { ActiveControl = tbNewCard; }
			else if (tabControl.SelectedPage == tpCardUpdate) { ActiveControl = tbActivateCard; }
		}

		/// <summary>
		/// Keypad of the search page: CL clears, BS removes the last character, the others type
		/// their text.
		/// </summary>
		private void btn0_Click(object sender, EventArgs e)
		{
			if (sender == btnCl)
			{
				tbSearch.Clear();
			}
			else if (sender == btnBs)
			{
				if (tbSearch.TextLength > 0) { tbSearch.Text = tbSearch.Text.Substring(0, tbSearch.TextLength - 1); }
			}
			else
			{
				tbSearch.AppendText(((KryptonButton)sender).Values.Text);
			}
			tbSearch.SelectionStart = tbSearch.TextLength;
			ActiveControl = tbSearch;
		}

		private void btnSearch_Click(object sender, EventArgs e)
		{
			SearchMember();
		}

		/// <summary>
		/// Picks a customer and searches the member by the customer's phone.
		/// </summary>
		private void btnCustomerLookup_Click(object sender, EventArgs e)
		{
			try
			{
				RR rr = EntityPopup<Customers>.Popup(null, new CustomersUC(), receipt?.customer, false, true, true, false, true, false, true, null, true, null, true, false) as RR;
				if (rr.IsNotOk()) { return; }
				if (!(rr.GetTag() is Customers customer)) { return; }

				tbSearch.Text = customer.tel;
				SearchMember();
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex);
			}
		}

		private void btnSearchOnScrnKey_Click(object sender, EventArgs e)
		{
			ScrnKey(tbSearch);
		}

		private void btnNewCardScrnKey_Click(object sender, EventArgs e)
		{
			ScrnKey(tbNewCard);
		}

		private void btnActivateCardScrnKey_Click(object sender, EventArgs e)
		{
			ScrnKey(tbActivateCard);
		}

		private void ScrnKey(TextBoxKB tb)
		{
			if (TouchKeyboardPopup.ShowPopup(tb.Name, tb.Text, out string result, false, tb.OmitAutomaticUppercase)) { tb.Text = result; }
			ActiveControl = tb;
		}

		private void btnMemberRefresh_Click(object sender, EventArgs e)
		{
			RefreshMember();
		}

		private void btnPrintBalance_Click(object sender, EventArgs e)
		{
			MainHelper.PrintLoop_LoyaltyBox_BalanceReceipt(memberBalance, DeviceManager.MyReceiptPrinter);
		}

		private void btnCardEdit_Click(object sender, EventArgs e)
		{
			tbActivateCard.Text = ResultFoundByValue;
			tabControl.SelectedPage = tpCardUpdate;
		}

		private void btnMemberEdit_Click(object sender, EventArgs e)
		{
			tbNewCard.Text = ResultFoundByValue;
			Customer2Edit(member);
			tabControl.SelectedPage = tpNewMember;
		}

		private void btnNewUpdate_Click(object sender, EventArgs e)
		{
			UpdateMember();
		}

		private void btnNewCreate_Click(object sender, EventArgs e)
		{
			NewMember();
		}

		private void btnCardActivate_Click(object sender, EventArgs e)
		{
			ActivateCard(false);
		}

		private void btnCardDeactivate_Click(object sender, EventArgs e)
		{
			ActivateCard(true);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			if (StrHelper.IsNOE(ResultFoundByValue))
			{
				lSearchStatus.Text = "No member found yet!";
				lSearchStatus.ForeColor = Color.Red;
				tabControl.SelectedPage = tpSearch;
				return;
			}
			ResultIsSuccess = true;
			DialogResult = DialogResult.OK;
			Close();
		}

		#endregion
	}
}
