namespace StandardUtilities
{
	/// <summary>
	/// Numeric action codes for buttons and menus; values are grouped into ranges by kind of
	/// action, so a new code belongs inside the range of its group.
	/// </summary>
	public enum FnNumbers
	{ // after placing a field on mdf, you must also update "sp_GenFnNum" for it to be able to use it.
		/// <summary>
		/// Zero is the unset value and is what a freshly created field of this type holds.
		/// </summary>
		NotSet = 0,
		
		// used for variables in popup menu that is for information only and must not have focus;
		// (eg operators messages are created with this number, so that they dont close the order)
		NotSetNonFocus = 1,

		// USE RANGES DEFINED HERE FOR THE SAME KIND OF GROUP ACTIONS, AND RETURN THEM FROM "fn.GetFnRange" INTO "WebPosGlobals"

		// INFO on ADDING NUMBERS
		// use "dbo.sp_GenFnNum 'FnNumbers'" to gererate from the correct database
		// and then MANUALY place the numbers in the correct areas

		Zero = 100,

		Text_Clear = 101, // used in changing admin users password, and entering guest no
		Text_Set = 102,
		Text_Add = 103,
		Text_Insert = 104, // used in order discount and tip
		Text_Enter = 105, // used in order discount and tip
		Text_Backspace = 106,
		Text_AddSeparator = 107,

		// Basket buttons Only. If yuo assign a number here, it must go to PropagateKeystroke in SytemOpos
		// and then to VarSignalR
		Basket_Up = 201,
		Basket_Down = 202,
		Basket_Up_End = 203,
		Basket_Down_End = 204,

		Basket_Select_All = 205,
		Basket_Select_None = 206,
		Basket_Keyboard = 210,

		Order_Popup = 230,
		Order_Next = 231,
		Order_Prev = 232,
		Order_Add = 235,
		Order_Remove = 236,
		Order_Info = 239,

		/// <summary>
		/// Start marker of the audited range; codes from here up to Back_Office_START sit inside
		/// it, so placing a new code above or below this marker decides whether it falls in that
		/// range.
		/// </summary>
		Audit_Trail_START = 400,

		/// <summary>
		/// Receipt codes in the 490s sit just below the item range at 501, so they are kept apart
		/// from the item actions.
		/// </summary>
		Receipt_Purchase = 490,
		Receipt_Refund = 491,

		/// <summary>
		/// Item purchase codes differ only by how the item is found: by ID, lookup, PLU or barcode.
		/// </summary>
		Item_Buy_ID = 501,
		Item_Buy_Lookup = 505,
		Item_Buy_PLU = 507,
		Item_Buy_Barcode = 508, // only works when the input is a caseless word without any special characters in it.
		Item_Void = 511,
		Order_Void = 512,
		Item_Increase = 521,
		Item_Decrease = 522,
		Item_ReOrder = 525,

		Item_Edit_Modifiers = 526,
		Item_Edit_Price = 527,

		Item_Discount_Predefined = 530,
		Item_Discount_ClearAll = 531,
		Item_Discount_PercentageAll = 533,
		Item_Discount_Percentage = 535,
		Item_Discount_Value = 536,

		Item_Qty_Edit = 540,
		Item_Qty_Edit_Click = 541,
		MenuItem_OutOfStock_Edit = 544,
		MenuItem_OutOfStock_Edit_Click = 545,
		MenuItem_OutOfStock_ClearAll = 548,
		Item_Qty_ClearAll = 549,

		Surcharge_ClearAll = 551,
		Surcharge_Amount = 552,
		Surcharge_Percentage = 553,

		Item_Transfer = 559,

		// order payment
		Payment_Add = 561,
		Payment_Remove = 563,
		Payment_Edit_Total = 565,
		Payment_Edit_Tip = 566,
		Payment_Edit_Cashback = 567,
		Payment_Edit_Base = 568,

		Receipt_Discount_Predefined = 571,
		Receipt_Tip_Predefined = 572,
		Receipt_Invoice = 580,
		Receipt_Copy = 581,
		Receipt_ReOrder = 582,
		Receipt_Search = 583,
		Receipt_Customer_ReOrder = 584,
		Recipe_Lookup = 585,

		ServiceCharge_Clear = 590,
		ServiceCharge_Amount = 591,
		ServiceCharge_Percentage = 592,

		Flag_Multiply = 602,

		TakeAway_Set = 604,
		TakeAway_Unset = 605,

		PriceLevel_Order_Set = 611,
		PriceLevel_Order_Clear = 612,
		PriceLevel_Item_Set = 613,
		PriceLevel_Item_Clear = 614,

		// splits
		Flag_Split_Select = 621,
		Flag_Split_SplitItem = 622,
		Flag_Split_UnsplitItem = 623,
		Flag_Split_Combine = 624,
		Split_Evenly = 631,
		Split_Combine_All = 632,

		Float_Enter = 641,
		PaidIn_Enter = 642,
		PaidOut_Enter = 643,

		PaidInOut_Reprint = 649,
		End_Of_Day = 650,

		Split_Check = 721,

		Guest_Qty = 722,
		Hold_Order = 723,
		Unhold_Order = 724,
		Hold_Items = 725,
		Unhold_Items = 726,

		Kitchen_Note_Search = 727,
		Kitchen_Note_ID = 728,

		Tag_Order_Set = 731,
		Tag_Order_Clear = 732,

		Tag_Item_Set = 735,
		Tag_Item_Clear = 736,
		Tag_Item_Clear_All = 737,

		Label_Search = 741,
		Label_ID = 742,

		FOC_Item_Set = 761,
		FOC_Item_Clear = 762,
		FOC_Order_Set = 765,
		FOC_Order_Clear = 766,

		FreeModif_MenuItem_Buy_ID = 775,
		Modif_Tag = 778,
		FreeModif_Remove = 779,

		Customer_Lookup = 800,
		Customer_Clear = 801,
		SmsFactory_SendPaymentLink = 805,
		SmsFactory_GetBalance = 806,

		Delivery_Address_Set = 810,
		Delivery_Address_Clear = 811,
		Delivery_Instructions_Set = 812,
		Delivery_Instructions_Clear = 813,
		Delivery_Mobile_Set = 814,
		Delivery_Mobile_Clear = 815,

		Delivery_CustomerName_Set = 816,
		Delivery_CustomerName_Clear = 817,

		OrderState_Set = 821,
		OrderState_Next = 825,
		OrderState_Prev = 826,

		Balance_Print = 850,
		Balance_Payment = 851,

		Balance_Adjustment = 855,
		Balance_Adjustment_Bulk = 856,

		Receipt_PaymentChange = 871,
		Receipt_PaymentChange_Add = 874,
		Receipt_PaymentChange_Void = 875,
		Receipt_PaymentChange_Edit = 876,

		CashDrawer_KickOut = 1101,
		CashDrawer_Assign = 1102,
		CashDrawer_Unassign = 1103,
		CashDrawer_Cashup = 1111,
		CashDrawer_Checkout = 1112,
		CashDrawer_BackTo_Active = 1115,
		CashDrawer_BackTo_CheckOut = 1116,
		CashDrawer_Count_Again = 1117,
		CashDrawer_History = 1120,

		Report_Flash = 1201,

		LoyaltyBox_Set_Member = 2340,
		LoyaltyBox_Clear_Member = 2341,

		Loop_CreateOrder = 2350,
		Loop_CancelOrder = 2351,
		Loop_UpdateDeliveryAddress = 2357,

		/// <summary>
		/// The 25xx codes mirror the 5xx item and modifier codes, each split by when it happens:
		/// after print, after send or before send.
		/// </summary>
		Item_Void_AfterPrint = 2511,
		Item_Void_AfterSend = 2512,
		Item_Void_BeforeSend = 2513,

		/// <summary>
		/// Same pattern for modifiers: the last digit 1, 2 or 3 marks after print, after send or
		/// before send.
		/// </summary>
		FreeModif_Add_AfterPrint = 2521,
		FreeModif_Add_AfterSend = 2522,
		FreeModif_Add_BeforeSend = 2523,

		FreeModif_Edit_AfterPrint = 2531,
		FreeModif_Edit_AfterSend = 2532,
		FreeModif_Edit_BeforeSend = 2533,

		FreeModif_Void_AfterPrint = 2541,
		FreeModif_Void_AfterSend = 2542,
		FreeModif_Void_BeforeSend = 2543,

		/// <summary>
		/// Kitchen display codes live in the 3000 range, apart from the ordering codes.
		/// </summary>
		KDS_Bump_Ticket = 3001,
		KDS_Recall_Tickets = 3010,
		KDS_Recall_Last_Ticket = 3011,

		KDS_SetItem_Cooking = 3030,
		KDS_SetItem_Prepared = 3031,
		KDS_SetItem_RecallToCooking = 3035,
		KDS_SetItem_RecallToSent = 3036,

		KDS_Settings = 3050,

		Flag_Bump_ShowAllTickets = 3080,
		Flag_Bump_ShowAllTicketItems = 3081,

		Switch_Database = 7255,
		Settlement = 7783,

		Function_FromText = 8555,

		// Software Action
		Minimize_Application = 9997,
		Exit_Application = 9999,

		// TABLES OrCHANGE
		Table_OpenBy_ID = 15000, // used when opening by logging in a user through user ID
		Tab_OpenBy_ID = 15001, // used when opening by logging in a user through user ID
		Table_OpenBy_No = 15005, // used when opening by logging in a user through user ID

		Table_Merge = 15020,
		Table_Unmerge = 15021,
		Table_LinkUser = 15025,

		Table_Move = 15029, 
		Tab_Move = 15030,

		Table_Transfer_Empl = 15031,
		Tab_Transfer_Empl = 15032,

		// USED FOR THE mdf SECTION THAT ACTIVATE/DEACTIVATES MOVE
		Move_SelectSource = 15098,
		Move_SelectDestination = 15099,

		Miscellaneous_Popup = 15500,
		Employess_Popup = 15505,

		// below are not add yet to the mdf Popup from Order
		Order_RePrint = 15611,
		Order_RePrint_Item = 15614,
		Order_RePrint_Payment = 15615,

		// REMOTE MANAGEMENT
		Remote_Desktop = 85001,
		Trace_SendFiles = 85005,
		Trace_SwitchMode = 85006,
		PrintExport = 85011,

		// LOGIN
		Password_Clear = 90000,
		Password_Set = 90001,
		Password_Append = 90002,
		Password_Backspace = 90003,
		Login_User_By_ID = 90011,

		// CLOCK
		Clock_In = 94001,
		Clock_Out = 94002,

		Clock_Break_Start = 94005,
		Clock_Break_End = 94006,
		Clock_ChangeTime_Start = 94011,
		Clock_ChangeTime_End = 94012,

		// LOGIN / LOGOUT
		Login = 95001,
		Logout = 95002,
		Exit_NoLogout_NoTimeout = 95003,
		Exit_NoLogout = 95004,

		Login_Popup = 95005,
		Order_KitchenReSend = 95006,
		Order_KitchenSend = 95007,
		Order_GuestCheckPrint = 95008,
		Finalize = 95009,

		// REDIRECTS
		GoTo_Admin = 95100,
		GoTo_Order = 95101,
		GoTo_Restaurant = 95102,
		GoTo_KDS = 95111,
		GoTo_ODS = 95112,

		/// <summary>
		/// Start marker of the back-office range; GoTo_Admin codes above it count as back-office
		/// screens, while the redirects just below it do not.
		/// </summary>
		Back_Office_START = 95150,

		GoTo_Admin_Items = 95200,
		GoTo_Admin_Groups = 95201,
		GoTo_Admin_Recipes = 95202,
		GoTo_Admin_Customers = 95204,
		GoTo_Admin_Companies = 95205,
		GoTo_Admin_Images = 95206,
		GoTo_Admin_Modifiers = 95207,

		GoTo_Admin_Menus = 95220,
		GoTo_Admin_Labels = 95221,
		GoTo_Admin_DisplayGroups = 95222,
		GoTo_Admin_Periods = 95223,
		GoTo_Admin_PriceLevels = 95224,
		GoTo_Admin_Tables = 95225,
		GoTo_Admin_RDesigner = 95226,
		GoTo_Admin_KitchenNotes = 95227,
		GoTo_Admin_KTickets = 95228,
		GoTo_Admin_OrderStates = 95229,

		GoTo_Admin_Payments = 95230,
		GoTo_Admin_Currencies = 95231,
		GoTo_Admin_DeleteCodes = 95232,
		GoTo_Admin_Discounts = 95233,
		GoTo_Admin_Gratuities = 95234,
		GoTo_Admin_Denominations = 95235,

		GoTo_Admin_Users = 95240,
		GoTo_Admin_POS = 95241,
		GoTo_Admin_UserJobs = 95243,

		GoTo_Admin_Reports = 95250,
		GoTo_Admin_UserSessions = 95252,
		// GoTo_Admin_Transactions-moved to core-pos, but keeping the number here because its used in Eod-Summary, needed for back-office Reports
		GoTo_Admin_Transactions = 95253,
		GoTo_Admin_AuditTrail = 95254,
		GoTo_Admin_Clockins = 95255,
		GoTo_Admin_Eods = 95256,
		GoTo_Admin_Cashups = 95257,

		GoTo_Admin_StoreSettings = 95270,
		GoTo_Admin_TerminalSettings = 95273,
		GoTo_Admin_PrinterGroups = 95274,
		GoTo_Admin_Departments = 95275,
		GoTo_Admin_RevCenters = 95276,
		GoTo_Admin_Permissions = 95277,
		GoTo_Admin_DevProfiles = 95278,

		GoTo_Admin_Help = 95280,
		GoTo_Admin_Welcome = 95281,
		GoTo_Admin_Messages = 95285,
		GoTo_Admin_SupportSettings = 95290,

		GoTo_Admin_Menus_All = 95291,
		GoTo_Admin_SecProfiles = 95292,
		GoTo_Admin_Taxes = 95293,

		GoTo_Admin_NewInstall = 95294,
		GoTo_Admin_WipeOut = 95295,
		GoTo_Admin_ApiAuths = 95296,
		GoTo_Admin_RunSql = 95298,
		GoTo_Admin_Syncs_Multisite = 95299,
		GoTo_Admin_Syncs_Import = 95301,

		GoTo_Admin_OutOrders = 95320, // Orders table for all 'out-orders' - webOrders, appOrders, etc...
		GoTo_Admin_OutPayments = 95321, // Orders table for all 'out-orders' - webOrders, appOrders, etc...
		GoTo_Admin_ImportFromJson = 95350, // gui to pass import from filepath

		// BUTTON PERMISSION CODES: buttons that DbFn.IsFunctionAllowed gates by name and no function above stands for
		BTN_COMMON_CLSTAB = 96001,
		BTN_COMMON_REORD = 96002,
		BTN_COMMON_MAINMENU = 96003,
		BTN_COMMON_FUNCTIONS = 96004,
		BTN_HFWRLDBO_IMPORT = 96005,
		BTN_HFDBSYNC_SYNC = 96006,
		BTN_COMMON_DELETEFASTCHOPSBATCH = 96007,
		BTN_COMMON_PRINTFASTCHOPSBATCH = 96008,
		BTN_COMMON_BUMPFASTCHOPSBATCH = 96009,
		BTN_COMMON_UNBUMPFASTCHOPSBATCH = 96010,
		BTN_COMMON_CLEANFASTCHOPSLST = 96011,
		BTN_CLOCKIN_STARTBREAKOPEN = 96012,
		BTN_RECBO_TKPERSREAD = 96013,
		BTN_COMMON_OK = 96014,
		BTN_COMMON_CANCEL = 96015,
		BTN_TABMENU_CLTABORDERS = 96016,
		BTN_MAINMENU_FULLOFINV = 96017,
		BTN_MAINMENU_SER_BRK = 96018,
		BTN_MAINMENU_SER_COM = 96019,
		BTN_MAINMENU_SER_COURS = 96020,
		BTN_MAINMENU_SER_TABLE = 96021,
		BTN_MAINMENU_SER_DINE = 96022,
		BTN_MAINMENU_SER_BACK = 96023,
		BTN_MAINMENU_SERVICES = 96024,
		BTN_MAINMENU_LAYBY = 96025,
		BTN_MAINMENU_COMP = 96026,
		BTN_COMMON_PREVPAGE = 96027,
		BTN_COMMON_NEXTPAGE = 96028,
		BTN_MAINMENU_CLEAR = 96029,
		BTN_MAINMENU_CANCELPAYMENTS = 96030,
		BTN_RECBO_PART = 96031,
		BTN_MAINMENU_COMMISC = 96032,
		BTN_MAINMENU_RPCHEVENT = 96033,
		BTN_MAINMENU_RPCHBUMPCONS = 96034,
		BTN_MAINMENU_RPCHDISCONSPROMO = 96035,
		BTN_MAINMENU_RPCHCALCPM = 96036,
		BTN_MAINMENU_RPCHRVCMFOOD = 96037,
		BTN_MAINMENU_RPCHRELOADPMCONS = 96038,
		BTN_MAINMENU_RPCHRELOADPROMOS = 96039,
		BTN_MAINMENU_RPCHDIST_QTY = 96040,
		BTN_MAINMENU_RPCHDIST_ALLQTY = 96041,
		BTN_MAINMENU_RPCHDIST_PRC = 96042,
		BTN_MAINMENU_RPCHDIST_WHO = 96043,
		BTN_MAINMENU_SERVEDITEMS = 96044,
		BTN_MAINMENU_204BTSPLITPAY = 96045,
		BTN_MAINMENU_SERVEDITEMSPLIT = 96046,
		BTN_MAINMENU_CHANGETYPE = 96047,
		BTN_MAINMENU_BUILDMENUS = 96048,
		BTN_MAINMENU_CTLNUM = 96049,
		BTN_MAINMENU_CRNR = 96050,
		BTN_MAINMENU_SERVEDITEMSFREE = 96051,
		BTN_MAINMENU_SER_RUSH = 96052,
		BTN_MAINMENU_SER_SEAT = 96053,
		BTN_MAINMENU_SER_DELIVERY = 96054,
		BTN_MAINMENU_SER_PICKUP = 96055,
		BTN_MAINMENU_RPCHDIST_SEAT = 96056,
		BTN_MAINMENU_RPCHDIST_EVEN = 96057,
		BTN_MAINMENU_RPCHRELOADPRICES = 96058,
		BTN_MAINMENU_SERVEDITEMSCOMP = 96059,
		BTN_MAINMENU_SERVEDITEMSVOID = 96060,
		BTN_MAINMENU_SERVEDITEMSALL = 96061,
		BTN_MAINMENU_MEMO = 96062,
		BTN_MAINMENU_TAXEXEMPT = 96063,
		BTN_MAINMENU_COUPON = 96064,
		BTN_MAINMENU_RENAME = 96065,
		BTN_MAINMENU_ITEMINFO = 96066,
		BTN_MAINMENU_INDIV = 96067,
		BTN_MAINMENU_TRANSFERALL_ITEM = 96068,
		BTN_MAINMENU_AUTOPRINT = 96069,
		BTN_MAINMENU_SWAPDESK = 96070,
		BTN_MAINMENU_CHANGE = 96071,
		BTN_MAINMENU_PAYDISC = 96072,
		BTN_MAINMENU_PAYCOUPONNUM = 96073,
		BTN_MAINMENU_PAYLMORETENDER = 96074,
		BTN_MAINMENU_PAYGIFTCARD = 96075,
		BTN_MAINMENU_PAYWALLET = 96076,
		BTN_SETT_BO_ITEMS_LINK = 96077,
		BTN_SETT_BO_ITEMS_SORTORDER = 96078,
		BTN_SETT_BO_IMAGES = 96079,
		BTN_SETT_BO_AUDT_CMB = 96080,
		BTN_SETT_BO_AUDT_HFL = 96081,
		BTN_SETT_BO_AUDT_MSK = 96082,
		BTN_SETT_BO_AUDT_WEB = 96083,
		BTN_SETT_BO_PAYMENTS_GIFTCARD = 96084,
		BTN_SETT_BO_PAYMENTS_WALLET = 96085,
		BTN_SETT_BO_PAYMENTS_GRAT_EXPORT = 96086,
		BTN_SETT_BO_PAYMENTS_GRAT_IMPORT = 96087,
		BTN_SETT_BO_STORE_STOREINFO_HFLINK = 96088,
		BTN_SETT_BO_STORE_STOREINFO_HFVIEW = 96089,
		BTN_SETT_BO_STORE_PRINT206 = 96090,
		BTN_SETT_BO_STORE_PRINT38 = 96091,
		BTN_SETT_BO_STORE_HOURS = 96092,
		BTN_SETT_BO_FLDSGN_GRDSEL = 96093,
		BTN_SETT_BO_FLDSGN_BTNPICK = 96094,
		BTN_SETT_BO_FLDSGN_FLTR = 96095,
		BTN_SETT_BO_FLDSGN_FRCSRNG = 96096,
		BTN_SETT_BO_FLDSGN_OUTPCALLRT = 96097,
		BTN_SETT_BO_FLDSGN_WIDG = 96098,
		BTN_SETT_BO_FLDSGN_WIDGBIND = 96099,
		BTN_SETT_BO_SUPP_CLOGDRCT = 96100,
		BTN_SETT_BO_SUPP_CLOGDRCT_EXLE = 96101,
		BTN_SETT_BO_SUPP_VREG = 96102,
		BTN_SETT_BO_SUPP_VREGDET = 96103,
		BTN_SETT_BO_SUPP_VREGDET_EXLE = 96104,
		BTN_SETT_BO_SUPP_VREGDET_IMP = 96105,
		BTN_SETT_BO_SUPP_REQCLBO = 96106,
		BTN_SETT_BO_SUPP_DBRIPPER = 96107,

		/// <summary>
		/// Upper end marker; it is set far above every real code so that any range check against it
		/// takes in all of them.
		/// </summary>
		Logs_END = 1000000000
	}
}
