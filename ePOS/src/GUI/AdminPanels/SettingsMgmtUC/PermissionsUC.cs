/*
 * Declares a permissions settings panel built around a table whose rows hold a security-profile
 * picker, a clear button and an override toggle at the column positions fixed by the three index
 * constants. Public fields let a caller tie the panel to a register, a job or a user; all three
 * start null. Activation and explicit reload both go through the base class's
 * TemplateBeginReloadEnd and differ only in the flag they pass. The panel reports the
 * store-settings key as its own guarding profile. The constructor has to build the controls before
 * anything else touches them, because PanelButtonsVisible reads panelButtons directly.
 */
using ePOS.GUI.AdminPanels.SettingsMgmtUC.VS;
using StandardDataDb.Entities;
using System.Windows.Forms;
using DataDb;
using Krypton.Toolkit;
using NHibernate.Util;
using StandardUtilities;
using GUIs;
using Krypton.Navigator;
using GUIs.Raw;

namespace ePOS.GUI.AdminPanels.SettingsMgmtUC
{
  partial class PermissionsUC : VSPermissionsUC
  {
        /// <summary>
        /// Optional register this panel is tied to. It stays null unless a caller assigns it, and a
        /// null value leaves the panel untied to any register.
        /// </summary>
        public CashRegisters explicitCashRegister = null;
        /// <summary>
        /// Optional job this panel is tied to. It is null by default, like the register and the
        /// user.
        /// </summary>
        public UserJobs explicitUserJob = null;
        /// <summary>
        /// Optional user this panel is tied to. It is null by default.
        /// </summary>
        public Users explicitUser = null;
        /// <summary>
        /// Column index of the security-profile picker in each row of the permissions table. These
        /// three constants must match the column order set up in the layout.
        /// </summary>
        const int SecProfileCtrlColumnIdx = 1;
        /// <summary>
        /// Column index of the button that clears a row's chosen profile. It sits directly to the
        /// right of the picker.
        /// </summary>
        const int SecProfileClearCtrlColumnIdx = 2;
        /// <summary>
        /// Column index of the override toggle in each row, the rightmost of the three per-row
        /// controls.
        /// </summary>
        const int OverrideCtrlColumnIdx = 3;

        /// <summary>
        /// Container for non-visual components. It starts null, so any code that disposes through
        /// it has to allow for it never having been assigned.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The strip read and written by PanelButtonsVisible. Because it is a plain WinForms Panel,
        /// hiding it also hides every control placed inside it.
        /// </summary>
        private System.Windows.Forms.Panel panelButtons;
        /// <summary>
        /// A WinForms ErrorProvider shows an icon beside any control that has been given a message
        /// through SetError. The icon stays until that control's message is cleared.
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProvider;
        /// <summary>
        /// A Krypton-styled panel, drawn with the active Krypton palette rather than the standard
        /// WinForms colours.
        /// </summary>
        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        /// <summary>
        /// A Krypton button. None of the members listed here call it, so clicking it runs only what
        /// is attached to its Click event.
        /// </summary>
        private Krypton.Toolkit.KryptonButton btnApplyChanges;
        /// <summary>
        /// The permissions table. A TableLayoutPanel places each child at a column and row cell, so
        /// the three column-index constants only stay correct while each row keeps its picker,
        /// clear button and toggle in those same columns.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableCtrl;
        /// <summary>
        /// From here on the fields are the per-row controls of tableCtrl. Their order in this list
        /// is not the order on screen, which comes from the table cell each control is added to.
        /// The generic numbered names do not link a picker to its clear button or toggle; the
        /// shared row does.
        /// </summary>
        private Krypton.Toolkit.KryptonButton kryptonButton44;
        private Krypton.Toolkit.KryptonButton kryptonButton16;
        /// <summary>
        /// Each EntityDropButton named cbtnSp... is the picker in column SecProfileCtrlColumnIdx
        /// for one permission. Its field name, not its place in this list, lets code address that
        /// particular permission directly.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpMergeTable;
        private Krypton.Toolkit.KryptonButton kryptonButton43;
        /// <summary>
        /// Labels like this one are display-only captions and take no input.
        /// </summary>
        private System.Windows.Forms.Label label64;
        /// <summary>
        /// A separate picker for the waiter-area permission. It can hold a profile different from
        /// the table-related pickers declared around it.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpWaiterArea;
        private Krypton.Toolkit.KryptonButton kryptonButton42;
        private System.Windows.Forms.Label label63;
        /// <summary>
        /// Holding items has its own picker, so it can be granted without granting the neighbouring
        /// table operations.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpHoldItems;
        private Krypton.Toolkit.KryptonButton kryptonButton41;
        private System.Windows.Forms.Label label59;
        /// <summary>
        /// Moving tables or tabs and transferring them (cbtnSpTransferTablesTabs) are separate
        /// pickers, so each can get its own profile.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpMoveTablesTabs;
        private Krypton.Toolkit.KryptonButton kryptonButton40;
        private System.Windows.Forms.Label label58;
        /// <summary>
        /// These two pickers are declared back to back, but that says nothing about whether they
        /// sit in adjacent rows.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpEnterSettleScreen;
        private GUIs.Raw.EntityDropButton cbtnSpSplitCheck;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.Label label56;
        private Krypton.Toolkit.KryptonButton kryptonButton39;
        private Krypton.Toolkit.KryptonButton kryptonButton38;
        /// <summary>
        /// Cash-up of the cash drawer is its own row, apart from assigning and opening the drawer.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpCashupCashDrawer;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.Label label54;
        private Krypton.Toolkit.KryptonButton kryptonButton36;
        /// <summary>
        /// Switching the database has a picker of its own, like every other permission in this
        /// table.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpSwitchDb;
        private System.Windows.Forms.Label label52;
        private Krypton.Toolkit.KryptonButton kryptonButton37;
        /// <summary>
        /// Assigning or unassigning a drawer for others is a different picker from assigning one
        /// (cbtnSpAssignCashDrawer), so the two can need different profiles.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpAssignUnassignCashDrawerForOthers;
        private System.Windows.Forms.Label label53;
        private Krypton.Toolkit.KryptonButton kryptonButton35;
        private GUIs.Raw.EntityDropButton cbtnSpAssignCashDrawer;
        private System.Windows.Forms.Label label51;
        private Krypton.Toolkit.KryptonButton kryptonButton34;
        private System.Windows.Forms.Label label49;
        /// <summary>
        /// Printing a receipt copy and reprinting a guest check are split into two pickers, so
        /// permission for one does not carry over to the other.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpPrintReceiptCopy;
        private GUIs.Raw.EntityDropButton cbtnSpReprintGuestCheck;
        private System.Windows.Forms.Label label50;
        private Krypton.Toolkit.KryptonButton kryptonButton33;
        private Krypton.Toolkit.KryptonButton kryptonButton32;
        /// <summary>
        /// Transferring items has two pickers, one for any tables or tabs and one for the
        /// employee's own (cbtnSpTransferItemsToEmployeTablesTabs). Each is set independently.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpTransferItemsToAnyTablesTabs;
        private Krypton.Toolkit.KryptonButton kryptonButton31;
        private System.Windows.Forms.Label label48;
        private GUIs.Raw.EntityDropButton cbtnSpTransferItemsToEmployeTablesTabs;
        /// <summary>
        /// Ringing up an open price or name item is governed by this picker alone.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpRingUpOpenPriceNameItem;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Label label45;
        private Krypton.Toolkit.KryptonButton kryptonButton30;
        private Krypton.Toolkit.KryptonButton kryptonButton29;
        private Krypton.Toolkit.KryptonButton kryptonButton28;
        /// <summary>
        /// Clock-out and clock-in (cbtnSpClockIn) are separate rows. A third picker,
        /// cbtnSpClockInOutAllEmpl, covers both actions for all employees.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpClockOut;
        private System.Windows.Forms.Label label44;
        private GUIs.Raw.EntityDropButton cbtnSpClockIn;
        private System.Windows.Forms.Label label41;
        private Krypton.Toolkit.KryptonButton kryptonButton27;
        private Krypton.Toolkit.KryptonButton kryptonButton25;
        /// <summary>
        /// End of day has a picker separate from the back-office report pickers next to it.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpEndOfDay;
        /// <summary>
        /// Viewing reports and editing them (cbtnSpBoReportsEdit) are distinct pickers, so
        /// view-only access can be given on its own.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpBoReportsView;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label37;
        private Krypton.Toolkit.KryptonButton kryptonButton20;
        private GUIs.Raw.EntityDropButton cbtnSpClockInOutAllEmpl;
        private System.Windows.Forms.Label label30;
        private Krypton.Toolkit.KryptonButton kryptonButton5;
        private GUIs.Raw.EntityDropButton cbtnSpTransferTablesTabs;
        private System.Windows.Forms.Label label15;
        private Krypton.Toolkit.KryptonButton kryptonButton2;
        private GUIs.Raw.EntityDropButton cbtnSpPrintGuestCheck;
        private System.Windows.Forms.Label label9;
        /// <summary>
        /// Deleting an item is split by stage into separate pickers: after send here, after print
        /// (cbtnSpDeleteItemAfterPrint) and before send (cbtnSpDeleteItemBeforeSend). Each stage is
        /// its own row.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpDeleteItemAfterSend;
        private Krypton.Toolkit.KryptonButton kryptonButton3;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private GUIs.Raw.EntityDropButton cbtnSpDeleteItemAfterPrint;
        private Krypton.Toolkit.KryptonButton kryptonButton4;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label18;
        /// <summary>
        /// Back-office entry has its own picker, apart from the individual cbtnSpBo... section
        /// pickers.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpBackOffice;
        private Krypton.Toolkit.KryptonButton kryptonButton6;
        private System.Windows.Forms.Label label17;
        /// <summary>
        /// Exiting the application is guarded by its own picker.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpExitApp;
        private Krypton.Toolkit.KryptonButton kryptonButton7;
        private System.Windows.Forms.Label label20;
        private GUIs.Raw.EntityDropButton cbtnSpOpenTable;
        private Krypton.Toolkit.KryptonButton kryptonButton9;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// The cbtnSpBo... pickers form a family by name only. Nothing in their type or declaration
        /// groups them; any grouping on screen comes from their table placement.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpBoItems;
        private Krypton.Toolkit.KryptonButton kryptonButton1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label21;
        private GUIs.Raw.EntityDropButton cbtnSpBoFloorDesigner;
        private Krypton.Toolkit.KryptonButton kryptonButton11;
        private System.Windows.Forms.Label label23;
        private GUIs.Raw.EntityDropButton cbtnSpBoMenuExpert;
        private Krypton.Toolkit.KryptonButton kryptonButton13;
        private System.Windows.Forms.Label label24;
        private GUIs.Raw.EntityDropButton cbtnSpBoCustomers;
        private Krypton.Toolkit.KryptonButton kryptonButton14;
        private Krypton.Toolkit.KryptonButton kryptonButton17;
        private GUIs.Raw.EntityDropButton cbtnSpBoImages;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label22;
        private GUIs.Raw.EntityDropButton cbtnSpBoReportsEdit;
        private Krypton.Toolkit.KryptonButton kryptonButton12;
        private System.Windows.Forms.Label label28;
        /// <summary>
        /// The audit picker keeps its field name as written.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpBoAuditTrial;
        private Krypton.Toolkit.KryptonButton kryptonButton18;
        private Krypton.Toolkit.KryptonButton kryptonButton10;
        private GUIs.Raw.EntityDropButton cbtnSpBoPayments;
        private Krypton.Toolkit.KryptonButton kryptonButton19;
        private GUIs.Raw.EntityDropButton cbtnSpBoGratuity;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label33;
        private GUIs.Raw.EntityDropButton cbtnSpBoStoreSetts;
        private Krypton.Toolkit.KryptonButton kryptonButton23;
        private System.Windows.Forms.Label label34;
        private GUIs.Raw.EntityDropButton cbtnSpBoSupportSetts;
        private Krypton.Toolkit.KryptonButton kryptonButton24;
        private System.Windows.Forms.Label label31;
        /// <summary>
        /// User management has two pickers: this one and cbtnSpBoUsersHigherLevel. Each can be
        /// given its own profile.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpBoUsers;
        private Krypton.Toolkit.KryptonButton kryptonButton21;
        private System.Windows.Forms.Label label32;
        private GUIs.Raw.EntityDropButton cbtnSpBoPosTerminals;
        private Krypton.Toolkit.KryptonButton kryptonButton22;
        private System.Windows.Forms.Label label36;
        private GUIs.Raw.EntityDropButton cbtnSpBoTaxes;
        private Krypton.Toolkit.KryptonButton kryptonButton26;
        /// <summary>
        /// Opening the cash drawer on demand and opening it after finalization
        /// (cbtnSpOpenCashDrawerAfterFinalization) are separate pickers.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpOpenCashDrawerOnDemand;
        private Krypton.Toolkit.KryptonButton kryptonButton8;
        private System.Windows.Forms.Label label19;
        private GUIs.Raw.EntityDropButton cbtnSpPaidInOut;
        private Krypton.Toolkit.KryptonButton kryptonButton45;
        private GUIs.Raw.EntityDropButton cbtnSpChangeGuestQty;
        private System.Windows.Forms.Label label1;
        private Krypton.Toolkit.KryptonButton kryptonButton46;
        private GUIs.Raw.EntityDropButton cbtnSpChangeItemPrice;
        private System.Windows.Forms.Label label2;
        private Krypton.Toolkit.KryptonButton kryptonButton47;
        private GUIs.Raw.EntityDropButton cbtnSpReOrderReceipt;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Overriding a credit limit has a picker of its own, apart from the balance pickers.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpOverrideCreditLimit;
        private System.Windows.Forms.Label label5;
        private Krypton.Toolkit.KryptonButton kryptonButton48;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label26;
        /// <summary>
        /// Balance adjustment and balance payment (cbtnSpBalancePayment) are separate rows, so each
        /// can get a different profile.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpBalanceAdjustment;
        private Krypton.Toolkit.KryptonButton kryptonButton49;
        private Krypton.Toolkit.KryptonButton kryptonButton50;
        private GUIs.Raw.EntityDropButton cbtnSpBalancePayment;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// Refunds are governed by this picker alone.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpRefund;
        private System.Windows.Forms.Label label35;
        private Krypton.Toolkit.KryptonButton kryptonButton51;
        private System.Windows.Forms.Label label39;
        private GUIs.Raw.EntityDropButton cbtnSpOpenCashDrawerAfterFinalization;
        private Krypton.Toolkit.KryptonButton kryptonButton52;
        private Krypton.Toolkit.KryptonButton kryptonButton53;
        private GUIs.Raw.EntityDropButton cbtnSpDeleteItemBeforeSend;
        private System.Windows.Forms.Label label40;
        /// <summary>
        /// The FastKryptonCheckButton fields are the override toggles in column
        /// OverrideCtrlColumnIdx. Each one holds a checked or unchecked state for its own row.
        /// </summary>
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton44;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton43;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton42;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton40;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton39;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton38;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton37;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton36;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton35;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton34;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton33;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton32;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton31;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton30;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton29;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton28;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton27;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton26;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton25;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton24;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton23;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton22;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton21;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton20;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton19;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton18;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton17;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton16;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton15;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton14;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton13;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton12;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton11;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton10;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton9;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton8;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton7;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton6;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton5;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton4;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton3;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton2;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton1;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton53;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton52;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton51;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton50;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton49;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton48;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton47;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton46;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton45;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton54;
        /// <summary>
        /// A new permission row needs a picker, a clear button and a toggle placed at the three
        /// column indices above. Otherwise code that reads a row by those indices finds the wrong
        /// control or none.
        /// </summary>
        private Krypton.Toolkit.KryptonButton kryptonButton54;
        private System.Windows.Forms.Label label42;
        /// <summary>
        /// Changing a payment has its own row, with the same three controls as the others.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpChangePayment;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton55;
        private Krypton.Toolkit.KryptonButton kryptonButton55;
        /// <summary>
        /// Changing the price level is a separate row from changing an item price
        /// (cbtnSpChangeItemPrice).
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpChangePriceLevel;
        private System.Windows.Forms.Label label43;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton56;
        private Krypton.Toolkit.KryptonButton kryptonButton56;
        /// <summary>
        /// Customer lookup for on-account use has a dedicated picker.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpCustomerLookupForOnAccount;
        private System.Windows.Forms.Label label46;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton57;
        private System.Windows.Forms.Label label60;
        private Krypton.Toolkit.KryptonButton kryptonButton57;
        /// <summary>
        /// Entering the bump or prep screens is one row, separate from the individual cbtnSpKds...
        /// actions.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpEnterBumpPrepScreens;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton60;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton59;
        private Krypton.Toolkit.KryptonButton kryptonButton60;
        /// <summary>
        /// The cbtnSpKds... pickers share a name prefix but are declared out of name order. Only
        /// their table cells decide where they appear.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpKdsCookingItem;
        private System.Windows.Forms.Label label66;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton58;
        private Krypton.Toolkit.KryptonButton kryptonButton59;
        private GUIs.Raw.EntityDropButton cbtnSpKdsRecallTicket;
        private System.Windows.Forms.Label label65;
        private System.Windows.Forms.Label label61;
        private Krypton.Toolkit.KryptonButton kryptonButton58;
        private GUIs.Raw.EntityDropButton cbtnSpKdsBumpTicket;
        private System.Windows.Forms.Label label62;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton61;
        private Krypton.Toolkit.KryptonButton kryptonButton61;
        private GUIs.Raw.EntityDropButton cbtnSpKdsRecallItem;
        private System.Windows.Forms.Label label67;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton41;
        private System.Windows.Forms.Label label25;
        private Krypton.Toolkit.KryptonButton kryptonButton15;
        /// <summary>
        /// Ringing up out-of-stock items is governed by this picker, independent of setting stock
        /// quantity (cbtnSpSetStockQty).
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpRingUpOutOfStockItems;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton62;
        private System.Windows.Forms.Label label68;
        private Krypton.Toolkit.KryptonButton kryptonButton62;
        /// <summary>
        /// Re-sending to the kitchen has its own row.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpKitchenReSend;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton63;
        private System.Windows.Forms.Label label69;
        private Krypton.Toolkit.KryptonButton kryptonButton63;
        /// <summary>
        /// Changing item quantity after print is a row separate from the deletion stages above.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpChangeItemQtyAfterPrint;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton64;
        private Krypton.Toolkit.KryptonButton kryptonButton64;
        /// <summary>
        /// Changing the sort order is guarded by its own picker.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpChangeSortBy;
        private System.Windows.Forms.Label label70;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton65;
        private Krypton.Toolkit.KryptonButton kryptonButton65;
        /// <summary>
        /// The two cbtnSpLb... pickers keep their names as written; each is a separate row.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpLbTypingCardNo;
        private System.Windows.Forms.Label label71;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton66;
        private Krypton.Toolkit.KryptonButton kryptonButton66;
        private System.Windows.Forms.Label label72;
        private GUIs.Raw.EntityDropButton cbtnSpLbMemberEnroll;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton67;
        private System.Windows.Forms.Label label73;
        private Krypton.Toolkit.KryptonButton kryptonButton67;
        /// <summary>
        /// Surcharge has its own picker, as does cbtnSpServiceChargeOverride further down.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpSurcharge;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton68;
        private System.Windows.Forms.Label label74;
        private Krypton.Toolkit.KryptonButton kryptonButton68;
        private GUIs.Raw.EntityDropButton cbtnSpBoUsersHigherLevel;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton69;
        private System.Windows.Forms.Label label75;
        private Krypton.Toolkit.KryptonButton kryptonButton69;
        /// <summary>
        /// This picker keeps its field name as written and is its own row.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpRingUpUserMultiplicatedFreeModifs;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton72;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton71;
        private Krypton.Toolkit.KryptonButton kryptonButton72;
        /// <summary>
        /// Editing modifiers is split by stage into three pickers: after print here, after send
        /// (cbtnSpEditModifsAfterSend) and before send (cbtnSpEditModifsBeforeSend). This matches
        /// the stage split used for item deletion.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpEditModifsAfterPrint;
        private System.Windows.Forms.Label label78;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton70;
        private Krypton.Toolkit.KryptonButton kryptonButton71;
        private GUIs.Raw.EntityDropButton cbtnSpEditModifsAfterSend;
        private Krypton.Toolkit.KryptonButton kryptonButton70;
        private System.Windows.Forms.Label label77;
        private GUIs.Raw.EntityDropButton cbtnSpEditModifsBeforeSend;
        private System.Windows.Forms.Label label76;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton75;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton74;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton73;
        private Krypton.Toolkit.KryptonButton kryptonButton75;
        private Krypton.Toolkit.KryptonButton kryptonButton74;
        private Krypton.Toolkit.KryptonButton kryptonButton73;
        private System.Windows.Forms.Label label81;
        private System.Windows.Forms.Label label80;
        private System.Windows.Forms.Label label79;
        /// <summary>
        /// Deleting modifiers uses the same three-stage split as editing them. Each stage is a
        /// separate row with its own profile.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpDeleteModifsBeforeSend;
        private GUIs.Raw.EntityDropButton cbtnSpDeleteModifsAfterSend;
        private GUIs.Raw.EntityDropButton cbtnSpDeleteModifsAfterPrint;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton76;
        private Krypton.Toolkit.KryptonButton kryptonButton76;
        /// <summary>
        /// Opening a tab and opening a table (cbtnSpOpenTable) are separate pickers.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpOpenTab;
        private System.Windows.Forms.Label label82;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton77;
        private Krypton.Toolkit.KryptonButton kryptonButton77;
        /// <summary>
        /// This picker keeps its field name as written and is one row like the rest.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpOnlyOrderType;
        private System.Windows.Forms.Label label83;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton79;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton78;
        private Krypton.Toolkit.KryptonButton kryptonButton79;
        private System.Windows.Forms.Label label85;
        /// <summary>
        /// Moving the extra status backward and forward (cbtnSpExtraStatusNext) are two pickers, so
        /// each direction can need a different profile.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpExtraStatusPrev;
        private Krypton.Toolkit.KryptonButton kryptonButton78;
        private System.Windows.Forms.Label label84;
        private GUIs.Raw.EntityDropButton cbtnSpExtraStatusNext;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton80;
        private Krypton.Toolkit.KryptonButton kryptonButton80;
        /// <summary>
        /// This picker keeps its field name as written.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpFoc;
        private System.Windows.Forms.Label label86;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton81;
        private System.Windows.Forms.Label label87;
        private Krypton.Toolkit.KryptonButton kryptonButton81;
        private GUIs.Raw.EntityDropButton cbtnSpSetStockQty;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton82;
        private System.Windows.Forms.Label label88;
        private Krypton.Toolkit.KryptonButton kryptonButton82;
        /// <summary>
        /// Print export has a picker of its own, apart from the receipt and guest-check pickers.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpPrintExport;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton83;
        private Krypton.Toolkit.KryptonButton kryptonButton83;
        /// <summary>
        /// Editing clock-in records in the back office is separate from clocking in and out.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpBoClockinEdit;
        private System.Windows.Forms.Label label89;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton84;
        private Krypton.Toolkit.KryptonButton kryptonButton84;
        private GUIs.Raw.EntityDropButton cbtnSpTerminateUserSession;
        private System.Windows.Forms.Label label90;
        private GUIs.Raw.FastKryptonCheckButton fastKryptonCheckButton85;
        private Krypton.Toolkit.KryptonButton kryptonButton85;
        /// <summary>
        /// The last declared set. A row added after it needs the same three controls at the same
        /// column indices.
        /// </summary>
        private GUIs.Raw.EntityDropButton cbtnSpServiceChargeOverride;
        private System.Windows.Forms.Label label91;

    /// <summary>
    /// The designer builds the controls first, so the caption set afterwards replaces any Text the
    /// designer assigned.
    /// </summary>
    public PermissionsUC()
    {
      // This call must come first. It creates every field above, and until it runs they are null,
      // so PanelButtonsVisible would throw NullReferenceException.
      InitializeComponent();
      // A fixed literal, so every instance gets the same caption, and it is not read from
      // resources.
      Text = "Permission Settings";
    }

    /// <summary>
    /// The base class uses this key to pick the security profile that guards the panel. The value
    /// is the store-settings key, not a key of the panel's own, so this panel is governed by the
    /// same profile setting as store settings.
    /// </summary>
    public override string SecProfileAppSettsName
    {
      // A constant, so every instance and every call report the same key. Pointing it at another
      // key would put this panel under that setting's profile instead.
      get { return "secpro_bo_storesettings"; }
    }

    /// <summary>
    /// Passes straight through to the button strip at the bottom of the panel. Because this uses
    /// the WinForms Visible property, the getter also returns false while any parent control is
    /// hidden, even after true was set. The set value still takes effect once the parent is shown.
    /// </summary>
    public bool PanelButtonsVisible
    {
      // panelButtons is created in the constructor, so after construction this read always reaches
      // a real control.
      get { return panelButtons.Visible; }
      // Setting false hides the strip together with all of its children.
      set { panelButtons.Visible = value; }
    }

    /// <summary>
    /// Runs when the panel is activated. It calls the shared begin/reload/end routine with false,
    /// whereas Reload passes true. Any difference between first activation and an explicit reload
    /// lives in that base routine, so it should be changed there rather than here.
    /// </summary>
    public override bool Activate()
    {
      // The bool comes back as is, so whether activation counts as successful depends entirely on
      // what TemplateBeginReloadEnd reports.
      return TemplateBeginReloadEnd(false);
    }

    /// <summary>
    /// Explicit reload request. It uses the same routine as Activate, with the flag set to true.
    /// The result of that routine is returned to the caller unchanged.
    /// </summary>
    public override bool Reload()
    {
      // The flag is the only difference from Activate. If both overrides passed the same value, an
      // explicit reload and an activation would run the same path.
      return TemplateBeginReloadEnd(true);
    }
  }
}
