/// <summary>
/// Helper for Functions
/// </summary>
namespace StandardUtilities {
	using System;
	using System.Collections.Generic;
	using System.IO.Compression;
	using System.Runtime.CompilerServices;
	using System.Security.Authentication;
	using System.Security.Claims;
	using System.Security.Cryptography;
	using System.Security.Cryptography.X509Certificates;
	using System.Security.Principal;
	using Newtonsoft.Json;
	using SendGrid;
	using SendGrid.Helpers.Mail;
	using log4net;
	using log4net.Config;
	using log4net.Appender;
	using log4net.Layout;
	using log4net.Repository.Hierarchy;
	using StandardPure;
	using StandardUtilities;

	/// <summary>
	/// Classifies function numbers for audit logging and for grading how much manager authority
	/// each function needs.
	/// </summary>
	public static class FnHelper {

		/// <summary>
		/// Both bounds are strict: 401 through 95149 count as audit-trail functions, while 400 and
		/// 95150 do not.
		/// </summary>
		public static bool IsAuditTrail(int fnInt) {
			return fnInt > 400 && fnInt < 95150;
		}

		/// <summary>
		/// Severity of the function, used for manager rights assignment
		/// </summary>
		public static AuditSeverity Severity(FnNumbers fn) {
			// RiskyFns is checked first, so a function listed in both sets would be graded Risky.
			// Any function found in neither set is Routine.
			if (RiskyFns.Contains(fn)) return AuditSeverity.Risky;
			if (CautionFns.Contains(fn)) return AuditSeverity.Caution;
			return AuditSeverity.Routine;
		}


		/// <summary>
		/// Both sets are static readonly and built once when the class is initialized. HashSet
		/// lookups keep Severity a constant-time check however many functions are listed.
		/// </summary>
		static readonly HashSet<FnNumbers> RiskyFns = new HashSet<FnNumbers>() {
			FnNumbers.Receipt_Refund,
			FnNumbers.Item_Void,
			FnNumbers.Order_Void,
			FnNumbers.Item_Void_AfterPrint,
			FnNumbers.Item_Void_AfterSend,
			FnNumbers.Payment_Remove,
			FnNumbers.Receipt_PaymentChange,
			FnNumbers.Balance_Adjustment,
			FnNumbers.Balance_Adjustment_Bulk,
			FnNumbers.Loop_CancelOrder,
			FnNumbers.Clock_ChangeTime_Start,
			FnNumbers.Clock_ChangeTime_End,

		};
		/// <summary>
		/// Being listed here only matters when the function is not also in RiskyFns.
		/// </summary>
		static readonly HashSet<FnNumbers> CautionFns = new HashSet<FnNumbers>() {
			FnNumbers.Item_Void_BeforeSend,
			FnNumbers.Item_Edit_Price,
			FnNumbers.Item_Discount_Predefined,
			FnNumbers.Item_Discount_ClearAll,
			FnNumbers.Item_Discount_PercentageAll,
			FnNumbers.Item_Discount_Percentage,
			FnNumbers.Item_Discount_Value,
			FnNumbers.Receipt_Discount_Predefined,
			FnNumbers.Surcharge_ClearAll,
			FnNumbers.Surcharge_Amount,
			FnNumbers.Surcharge_Percentage,
			FnNumbers.ServiceCharge_Clear,
			FnNumbers.ServiceCharge_Amount,
			FnNumbers.ServiceCharge_Percentage,
			FnNumbers.Item_Transfer,
			FnNumbers.Table_Transfer_Empl,
			FnNumbers.Tab_Transfer_Empl,
			FnNumbers.PriceLevel_Order_Set,
			FnNumbers.PriceLevel_Order_Clear,
			FnNumbers.PriceLevel_Item_Set,
			FnNumbers.PriceLevel_Item_Clear,
			FnNumbers.Payment_Edit_Total,
			FnNumbers.Payment_Edit_Tip,
			FnNumbers.Payment_Edit_Cashback,
			FnNumbers.Payment_Edit_Base,
			FnNumbers.Receipt_PaymentChange_Add,
			FnNumbers.Receipt_PaymentChange_Void,
			FnNumbers.Receipt_PaymentChange_Edit,
			FnNumbers.Balance_Payment,
			FnNumbers.FOC_Item_Set,
			FnNumbers.FOC_Item_Clear,
			FnNumbers.FOC_Order_Set,
			FnNumbers.FOC_Order_Clear,
			FnNumbers.PaidIn_Enter,
			FnNumbers.PaidOut_Enter,
			FnNumbers.CashDrawer_KickOut,
		};

	} //class

} //namespace
