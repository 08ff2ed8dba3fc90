namespace ePOS.GUI.AdminPanels.SettingsMgmtUC
{
    partial class PermissionsUC
    {
        /// <summary>
        /// The permissions table: one row per security-profile setting, in the order that
        /// TemplateReloadMainlist and ApplySecProfiles read them, with the caption, the profile
        /// picker (column 1), its clear button (column 2) and the override toggle (column 3, shown
        /// only for a register, job or user scope); Apply Changes at the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            this.tableCtrl = new System.Windows.Forms.TableLayoutPanel();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.btnApplyChanges = new Krypton.Toolkit.KryptonButton();
            this.SuspendLayout();
            this.tableCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableCtrl.AutoScroll = true;
            this.tableCtrl.ColumnCount = 4;
            this.tableCtrl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableCtrl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableCtrl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableCtrl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableCtrl.Name = "tableCtrl";
            this.cbtnSpExitApp = AddRow("Exit App");
            this.cbtnSpSwitchDb = AddRow("Switch Db");
            this.cbtnSpTerminateUserSession = AddRow("Terminate User Session");
            this.cbtnSpOpenTable = AddRow("Open Table");
            this.cbtnSpOpenTab = AddRow("Open Tab");
            this.cbtnSpTransferTablesTabs = AddRow("Transfer Tables Tabs");
            this.cbtnSpMoveTablesTabs = AddRow("Move Tables Tabs");
            this.cbtnSpWaiterArea = AddRow("Waiter Area");
            this.cbtnSpMergeTable = AddRow("Merge Table");
            this.cbtnSpEndOfDay = AddRow("End Of Day");
            this.cbtnSpClockIn = AddRow("Clock In");
            this.cbtnSpClockOut = AddRow("Clock Out");
            this.cbtnSpClockInOutAllEmpl = AddRow("Clock In Out All Empl");
            this.cbtnSpPrintReceiptCopy = AddRow("Print Receipt Copy");
            this.cbtnSpAssignCashDrawer = AddRow("Assign Cash Drawer");
            this.cbtnSpAssignUnassignCashDrawerForOthers = AddRow("Assign Unassign Cash Drawer For Others");
            this.cbtnSpBalanceAdjustment = AddRow("Balance Adjustment");
            this.cbtnSpBalancePayment = AddRow("Balance Payment");
            this.cbtnSpChangePayment = AddRow("Change Payment");
            this.cbtnSpChangeSortBy = AddRow("Change Sort By");
            this.cbtnSpEnterBumpPrepScreens = AddRow("Enter Bump Prep Screens");
            this.cbtnSpPrintGuestCheck = AddRow("Print Guest Check");
            this.cbtnSpReprintGuestCheck = AddRow("Reprint Guest Check");
            this.cbtnSpReOrderReceipt = AddRow("Re Order Receipt");
            this.cbtnSpDeleteItemBeforeSend = AddRow("Delete Item Before Send");
            this.cbtnSpDeleteItemAfterSend = AddRow("Delete Item After Send");
            this.cbtnSpDeleteItemAfterPrint = AddRow("Delete Item After Print");
            this.cbtnSpDeleteModifsBeforeSend = AddRow("Delete Modifs Before Send");
            this.cbtnSpDeleteModifsAfterSend = AddRow("Delete Modifs After Send");
            this.cbtnSpDeleteModifsAfterPrint = AddRow("Delete Modifs After Print");
            this.cbtnSpEditModifsBeforeSend = AddRow("Edit Modifs Before Send");
            this.cbtnSpEditModifsAfterSend = AddRow("Edit Modifs After Send");
            this.cbtnSpEditModifsAfterPrint = AddRow("Edit Modifs After Print");
            this.cbtnSpChangeItemQtyAfterPrint = AddRow("Change Item Qty After Print");
            this.cbtnSpRefund = AddRow("Refund");
            this.cbtnSpOnlyOrderType = AddRow("Only Order Type");
            this.cbtnSpOpenCashDrawerOnDemand = AddRow("Open Cash Drawer On Demand");
            this.cbtnSpRingUpOpenPriceNameItem = AddRow("Ring Up Open Price Name Item");
            this.cbtnSpRingUpUserMultiplicatedFreeModifs = AddRow("Ring Up User Multiplicated Free Modifs");
            this.cbtnSpRingUpOutOfStockItems = AddRow("Ring Up Out Of Stock Items");
            this.cbtnSpSetStockQty = AddRow("Set Stock Qty");
            this.cbtnSpChangeItemPrice = AddRow("Change Item Price");
            this.cbtnSpHoldItems = AddRow("Hold Items");
            this.cbtnSpKitchenReSend = AddRow("Kitchen Re Send");
            this.cbtnSpSplitCheck = AddRow("Split Check");
            this.cbtnSpChangeGuestQty = AddRow("Change Guest Qty");
            this.cbtnSpChangePriceLevel = AddRow("Change Price Level");
            this.cbtnSpServiceChargeOverride = AddRow("Service Charge Override");
            this.cbtnSpExtraStatusNext = AddRow("Extra Status Next");
            this.cbtnSpExtraStatusPrev = AddRow("Extra Status Prev");
            this.cbtnSpFoc = AddRow("Foc");
            this.cbtnSpTransferItemsToEmployeTablesTabs = AddRow("Transfer Items To Employe Tables Tabs");
            this.cbtnSpTransferItemsToAnyTablesTabs = AddRow("Transfer Items To Any Tables Tabs");
            this.cbtnSpLbTypingCardNo = AddRow("Lb Typing Card No");
            this.cbtnSpLbMemberEnroll = AddRow("Lb Member Enroll");
            this.cbtnSpCashupCashDrawer = AddRow("Cashup Cash Drawer");
            this.cbtnSpPaidInOut = AddRow("Paid In Out");
            this.cbtnSpEnterSettleScreen = AddRow("Enter Settle Screen");
            this.cbtnSpOpenCashDrawerAfterFinalization = AddRow("Open Cash Drawer After Finalization");
            this.cbtnSpOverrideCreditLimit = AddRow("Override Credit Limit");
            this.cbtnSpCustomerLookupForOnAccount = AddRow("Customer Lookup For On Account");
            this.cbtnSpSurcharge = AddRow("Surcharge");
            this.cbtnSpKdsBumpTicket = AddRow("Kds Bump Ticket");
            this.cbtnSpKdsRecallTicket = AddRow("Kds Recall Ticket");
            this.cbtnSpKdsCookingItem = AddRow("Kds Cooking Item");
            this.cbtnSpKdsRecallItem = AddRow("Kds Recall Item");
            this.cbtnSpBackOffice = AddRow("Back Office");
            this.cbtnSpPrintExport = AddRow("Print Export");
            this.cbtnSpBoItems = AddRow("Bo Items");
            this.cbtnSpBoMenuExpert = AddRow("Bo Menu Expert");
            this.cbtnSpBoCustomers = AddRow("Bo Customers");
            this.cbtnSpBoImages = AddRow("Bo Images");
            this.cbtnSpBoReportsView = AddRow("Bo Reports View");
            this.cbtnSpBoReportsEdit = AddRow("Bo Reports Edit");
            this.cbtnSpBoAuditTrial = AddRow("Bo Audit Trial");
            this.cbtnSpBoClockinEdit = AddRow("Bo Clockin Edit");
            this.cbtnSpBoUsers = AddRow("Bo Users");
            this.cbtnSpBoUsersHigherLevel = AddRow("Bo Users Higher Level");
            this.cbtnSpBoPosTerminals = AddRow("Bo Pos Terminals");
            this.cbtnSpBoPayments = AddRow("Bo Payments");
            this.cbtnSpBoGratuity = AddRow("Bo Gratuity");
            this.cbtnSpBoFloorDesigner = AddRow("Bo Floor Designer");
            this.cbtnSpBoStoreSetts = AddRow("Bo Store Setts");
            this.cbtnSpBoSupportSetts = AddRow("Bo Support Setts");
            this.cbtnSpBoTaxes = AddRow("Bo Taxes");
            this.btnApplyChanges.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnApplyChanges.Width = 200;
            this.btnApplyChanges.Name = "btnApplyChanges";
            this.btnApplyChanges.Values.Text = "Apply Changes";
            this.btnApplyChanges.Click += new System.EventHandler(this.btnApplyChanges_Click);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Height = 60;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Controls.Add(this.btnApplyChanges);
            this.kryptonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.Controls.Add(this.tableCtrl);
            this.kryptonPanel1.Controls.Add(this.panelButtons);
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "PermissionsUC";
            this.Size = new System.Drawing.Size(1024, 700);
            this.ResumeLayout(false);
        }

        private GUIs.Raw.EntityDropButton AddRow(string caption)
        {
            var row = this.tableCtrl.RowCount++;
            this.tableCtrl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            var cbtn = new GUIs.Raw.EntityDropButton() { Dock = System.Windows.Forms.DockStyle.Fill };
            var btnClear = new Krypton.Toolkit.KryptonButton() { Dock = System.Windows.Forms.DockStyle.Fill };
            var cbtnOverride = new GUIs.Raw.FastKryptonCheckButton() { Dock = System.Windows.Forms.DockStyle.Fill, Visible = false };
            btnClear.Values.Text = "Clear";
            cbtnOverride.Values.Text = "Override";
            cbtn.Click += new System.EventHandler(this.cbSecProfile_Click);
            btnClear.Click += new System.EventHandler(this.btnSecProfileClear_Click);
            cbtnOverride.CheckedChanged += new System.EventHandler(this.cbtnOverride_CheckedChanged);
            this.tableCtrl.Controls.Add(new System.Windows.Forms.Label() { Text = caption, Dock = System.Windows.Forms.DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft }, 0, row);
            this.tableCtrl.Controls.Add(cbtn, 1, row);
            this.tableCtrl.Controls.Add(btnClear, 2, row);
            this.tableCtrl.Controls.Add(cbtnOverride, 3, row);
            return cbtn;
        }
    }
}
