/*
 * Draws a restaurant table, or a tab through the static helpers, as a Krypton button whose colors,
 * border style and texts reflect the state of a receipt. The instance constructor sets the default
 * look and can subscribe to the owner main panel's events. Those events redraw the button from the
 * cached desk and pending-receipt dictionaries and also recompute whether it is enabled; Dispose
 * removes the same subscriptions. Setting FunctionArg1 stores the desk Guid that the redraw
 * handler looks up. SetButtonTextAndColors first sets the back color through SetBtnBackColor_Raw,
 * then the border and long-text color, then the texts through SetBtnTextAndExtraText_Raw. Each
 * nullable override argument falls back to an application setting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Krypton.Toolkit;
using GUIs.Common.All;
using GUIs.Manager;
using GUIs.Raw;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;

namespace GUIs.Common.Restaurant {
  public class TableCtrl : FunctionButton, ITabTableCtrl {
    #region
    //why not use KryptonPalette properties for instance determination?
    //  because it is shared between tabs and tables, would be weird to
    //  change an order state of a tab and get the change applied at
    //  all tables aswell.
    public static Color BgColorBusy = Color.Red;
    /// <summary>
    /// Pending receipts use blue and desks without a receipt use green; the static helpers read
    /// these fields for both tabs and tables.
    /// </summary>
    public static Color BgColorPending = Color.Blue;
    public static Color BgColorEmpty = Color.Green;

    /// <summary>
    /// Border styles tell receipt states apart: normal, splitted, pre-order, finalized, and a tab
    /// that has never been opened.
    /// </summary>
    public static PaletteColorStyle BorderColorStyleNormal = PaletteColorStyle.Switch25;
    public static PaletteColorStyle BorderColorStyleSplitted = PaletteColorStyle.Solid;
    public static PaletteColorStyle BorderColorStylePreOrder = PaletteColorStyle.Rounded;
    public static PaletteColorStyle BorderColorStyleFinished = PaletteColorStyle.HalfCut;
    public static PaletteColorStyle BorderColorStyleNew = PaletteColorStyle.OneNote;

    public static Color ShortForeColorNormal = Color.White;
    public static Color LongForeColorNormal = Color.White;
    /// <summary>
    /// Long-text colors signal payment and print progress; see the priority order in
    /// SetButtonTextAndColors.
    /// </summary>
    public static Color LongForeColorPrinted = Color.Gold;
    public static Color LongForeColorFullyPaid = Color.Aqua;
    public static Color LongForeColorNew = Color.PaleGreen;
    public static Color LongForeColorKitchenHold = Color.Pink;
    #endregion
    #region base
    public const int DefaultBorderWidth = 3;
    public const int DefaultBorderRounding = 4;
    public const int DefaultWidth = 160;
    public const int DefaultHeight = 80;
    public override string FunctionArg1 {
      get => base.FunctionArg1;
      set {
        base.FunctionArg1 = value;
        // A null or unparsable argument makes DeskId Guid.Empty, and
        // Events_ReloadTextAndColorsCtrl then returns without drawing anything.
        _ = Guid.TryParse(value, out var r);
        DeskId = r;
      }
    }
    public TableCtrl() : this(true, null) { }
    public Guid DeskId = Guid.Empty;
    /// <summary>
    /// Both the registerEvents flag and a non-null OwnerMainPanel at construction time are needed
    /// for the control to follow panel events.
    /// </summary>
    public TableCtrl(bool registerEvents, string arg1) {
      FunctionNumber = StandardUtilities.FnNumbers.Table_OpenBy_ID;
      FunctionArg1 = arg1;

      Size = new Size(DefaultWidth, DefaultHeight);
      Anchor = AnchorStyles.None;
      BorderWidth = DefaultBorderWidth;
      BorderRounding = DefaultBorderRounding;


      // Starts in the empty-desk look, green with white texts, until a reload finds a receipt.
      StateCommon.Border.Color1 = BgColorEmpty;
      StateCommon.Border.ColorStyle = PaletteColorStyle.Switch25;
      StateCommon.Content.LongText.TextV = PaletteRelativeAlign.Far;
      StateCommon.Content.LongText.Font = new Font("Verdana", 8.25f);
      StateCommon.Back.Color1 = BgColorEmpty;
      StateCommon.Back.ColorStyle = PaletteColorStyle.Switch25;
      StateCommon.Content.ShortText.Color1 = ShortForeColorNormal;
      StateCommon.Content.LongText.Color1 = LongForeColorNormal;

      if(registerEvents && OwnerMainPanel != null) {
        // Mode changes, refreshes and panel activation redraw the button; login and logout only
        // change its enabled state.
        OwnerMainPanel.ActivateMainPanel += Events_ReloadTextAndColorsCtrl;
        OwnerMainPanel.RefreshTables += Events_ReloadTextAndColorsCtrl;
        OwnerMainPanel.RestaurantModeChanged += Events_ReloadTextAndColorsCtrl;

        OwnerMainPanel.ActivateMainPanel += Events_EnableDisableCtrl;
        OwnerMainPanel.RefreshTables += Events_EnableDisableCtrl;
        OwnerMainPanel.RestaurantModeChanged += Events_EnableDisableCtrl;
        OwnerMainPanel.UserLogin += Events_EnableDisableCtrl;
        OwnerMainPanel.UserLogout += Events_EnableDisableCtrl;
      }
    }
    protected override void Dispose(bool disposing) {
      // Detaches the same eight handlers attached in the constructor so the panel's events stop
      // calling into a disposed control.
      if (OwnerMainPanel != null) {
        OwnerMainPanel.ActivateMainPanel -= Events_ReloadTextAndColorsCtrl;
        OwnerMainPanel.RefreshTables -= Events_ReloadTextAndColorsCtrl;
        OwnerMainPanel.RestaurantModeChanged -= Events_ReloadTextAndColorsCtrl;

        OwnerMainPanel.ActivateMainPanel -= Events_EnableDisableCtrl;
        OwnerMainPanel.RefreshTables -= Events_EnableDisableCtrl;
        OwnerMainPanel.RestaurantModeChanged -= Events_EnableDisableCtrl;
        OwnerMainPanel.UserLogin -= Events_EnableDisableCtrl;
        OwnerMainPanel.UserLogout -= Events_EnableDisableCtrl;
      }
      base.Dispose(disposing);
    }
    #endregion
    public Receipts CurrentReceipt { get; set; }
    /// <summary>
    /// In any known mode other than Receipt the button is always enabled. In Receipt mode, or when
    /// no panel or mode is available, IsFunctionAllowed decides. Errors are logged rather than
    /// thrown.
    /// </summary>
    public void Events_EnableDisableCtrl(object sender, EventArgs e) {
      try {
        var currentMode = OwnerMainPanel?.CurrentRestaurantMode;
        if(currentMode.HasValue && currentMode.Value != RestaurantModes.Receipt) {
          Enabled = true;
          return;
        }
        Enabled = IsFunctionAllowed;
      } catch(Exception ex) {
        TraceHelper.Ex(ex, typeof(TableCtrl), false, false);
      }
    }
    public void Events_ReloadTextAndColorsCtrl(object sender, EventArgs e) {
      try {
        if(DeskId == Guid.Empty) { return; }
        if(DbVars.CurrentDictDesks?.TryGetValueOrDefault(DeskId) is { } currentDesk) {
          // In Split mode every desk is drawn in the empty colors with its name, and "*selected*"
          // is shown when the mode's master user lists this desk among its desks.
          if(OwnerMainPanel != null && OwnerMainPanel.CurrentRestaurantMode == RestaurantModes.Split) {
            //same except exec desk => does not know which receipt to bake split from
            //not pending desk to handle.. can not even pay => nothing to hadnle
            var isDeskSelected =
              (OwnerMainPanel.RestaurantModeMasterUser?.desks.IsInit() ?? false)
              && OwnerMainPanel.RestaurantModeMasterUser.desks.Any(d => d.id == DeskId);
            StateCommon.Border.Color1 = BgColorEmpty;
            StateCommon.Back.Color1 = BgColorEmpty;
            Text = currentDesk.name;
            Values.ExtraText = isDeskSelected ? "*selected*" : string.Empty;
            return;
          }
          // The pending receipt is looked up under the desk's ExecutiveDeskId rather than its own
          // id. When nothing is found, the button is drawn in the empty look.
          if(DbVars.PendingDictDeskReceipts?.TryGetValueOrDefault(currentDesk.ExecutiveDeskId) is { } executiveDeskReceipt) {
            SetButtonTextAndColors(this, currentDesk, executiveDeskReceipt);
          } else {
            SetButtonTextAndColors(this, currentDesk, null);
          }
        }
      } catch(Exception ex) {
        TraceHelper.Ex(ex, typeof(TableCtrl), false, false);
      }
    }
    #region static helpers
    //tab vs. table
    public static void SetButtonTextAndColors(KryptonButton btn, Desks desk, Receipts receipt,
        bool? showTotalOverride = null,
        bool? showOrderNoOverride = null,
        bool? showCustomerNameOverride = null,
        bool? warnColorsEnabledOverride = null,
        int? warnMinutesFirstOverride = null,
        Color? warnColorFirstOverride = null,
        int? warnMinutesSecondOverride = null,
        Color? warnColorSecondOverride = null,
        int? warnMinutesThirdOverride = null,
        Color? warnColorThirdOverride = null) {
      // A null receipt gives the empty green look with the desk's display name, or "<invalid>"
      // when the desk is null too. Otherwise the button gets the receipt's back, border and text
      // colors and texts. Exceptions are logged and swallowed.
      try {
        if(receipt != null) {
          //check is contained is for the cached dicts and happens through an import (by middleware)
          //then new state applies and GUI is updated
          //if the elements are removed the GUI is not updated, but we are not interested at no preappmnt state then
          SetBtnBackColor_Raw(btn, receipt,
            warnColorsEnabledOverride,
            warnMinutesFirstOverride,
            warnColorFirstOverride,
            warnMinutesSecondOverride,
            warnColorSecondOverride,
            warnMinutesThirdOverride,
            warnColorThirdOverride);
          // A price-level color on the receipt replaces the pending blue as the first border
          // color.
          var backColorCheckDue = receipt.PriceLevelBackcolor.HasValue ? Color.FromArgb(receipt.PriceLevelBackcolor.Value) : BgColorPending;
          var borderColor = backColorCheckDue;
          PaletteColorStyle borderStyle = BorderColorStyleNormal;

          // Border style priority is finalized, then pre-order, then splitted. Only the finalized
          // case also changes the second border color, to dark gray.
          if(receipt.IsFinalized) {
            borderStyle = BorderColorStyleFinished;
            borderColor = Color.DarkGray;
          } else if(receipt.IsPreOrderStatus) {
            borderStyle = BorderColorStylePreOrder;
          } else if(receipt.splitted.HasValue) {
            borderStyle = BorderColorStyleSplitted;
          }
          btn.StateCommon.Border.Color1 = backColorCheckDue;
          btn.StateCommon.Border.Color2 = borderColor;
          btn.StateCommon.Border.ColorStyle = borderStyle;
          // A receipt never opened (no lastopen) always gets the "new" color. Otherwise the first
          // match wins: fully paid, printed, any item on kitchen hold, normal.
          var longTextColor =
              receipt.lastopen.HasValue ?
              (receipt.IsBaseAmountEqCheckTotal ?
              LongForeColorFullyPaid :
              (receipt.printed.HasValue ?
              LongForeColorPrinted :
              (receipt.IsAnyRItemKitchenHold ?
              LongForeColorKitchenHold : LongForeColorNormal))) : LongForeColorNew;

          btn.StateCommon.Content.LongText.Color1 = longTextColor;
          // The disabled state gets the same long-text color, so a disabled button still shows the
          // receipt state.
          btn.StateDisabled.Content.LongText.Color1 = longTextColor;

          // Only tabs are widened; table buttons keep their size.
          if(receipt.IsTab) {
            //recognize a new receipt with wider text
            if(!receipt.lastopen.HasValue) {
              // A never-opened tab is marked at 240 px wide with a doubled border of 6 and a red
              // second border color.
              btn.Width = 240;
              btn.StateCommon.Border.Width = DefaultBorderWidth * 2;
              btn.StateCommon.Border.ColorStyle = BorderColorStyleNew;
              btn.StateCommon.Border.Color2 = Color.Red;
            }
          }
          SetBtnTextAndExtraText_Raw(btn, desk, receipt, showTotalOverride, showOrderNoOverride, showCustomerNameOverride);
        } else {
          btn.StateCommon.Border.Color1 = BgColorEmpty;
          btn.StateCommon.Border.Color2 = BgColorEmpty;
          btn.StateCommon.Border.ColorStyle = BorderColorStyleNormal;
          btn.StateCommon.Back.Color1 = BgColorEmpty;

          btn.StateCommon.Content.LongText.Color1 = LongForeColorNormal;
          btn.StateDisabled.Content.LongText.Color1 = LongForeColorNormal;

          btn.Text = desk?.DisplayName ?? "<invalid>";
          btn.Values.ExtraText = string.Empty;
        }

        //important to call this for value type KryptonColors which can produce pickunion that break
        //save - overrided Colors become null
        FastKryptonButtonHelper.FixOverrideColors(btn);
      } catch(Exception ex) {
        TraceHelper.Ex(ex, typeof(TableCtrl), false, false);
      }
    }
    public static void SetBtnBackColor_Raw(KryptonButton btn, Receipts receipt,
        bool? warnColorsEnabledOverride = null,
        int? warnMinutesFirstOverride = null,
        Color? warnColorFirstOverride = null,
        int? warnMinutesSecondOverride = null,
        Color? warnColorSecondOverride = null,
        int? warnMinutesThirdOverride = null,
        Color? warnColorThirdOverride = null) {
      // Busy receipts start red and other receipts blue, unless the receipt carries its own
      // order-state color.
      var backColor = receipt.isbusy ? BgColorBusy : BgColorPending;
      if(receipt.OrderStateBackcolor is { } overs) {
        backColor = Color.FromArgb(overs);
      }
      //^# not colorizing a preorder would break mode where we mark preorders with
      //  preorder_destinations!=null and fin_destinations==null
      if(warnColorsEnabledOverride ?? AppSetts.RestaurantWarnColorsEnabled) {
        // Age is whole minutes since creation, truncated, so 29.9 minutes counts as 29.
        var ts = ClockHelper.ClockSqlUTC - receipt.created;
        var minutesPass = (int)ts.TotalMinutes;
        var warnMinutesThird = warnMinutesThirdOverride ?? AppSetts.RestaurantWarnMinutesThird;
        var warnMinutesSecond = warnMinutesSecondOverride ?? AppSetts.RestaurantWarnMinutesSecond;
        var warnMinutesFirst = warnMinutesFirstOverride ?? AppSetts.RestaurantWarnMinutesFirst;
        Color backColor2;
        // Thresholds are checked from third to first, so the highest one reached wins, and a null
        // threshold is skipped. With thresholds 10, 20 and 30, a 25-minute-old receipt gets the
        // second warning color.
        if(warnMinutesThird != null && minutesPass >= warnMinutesThird) {
          backColor2 = warnColorThirdOverride ?? CtrlHelper.IntNullableToColor(AppSetts.RestaurantWarnColorThird, Color.Red);
        } else if(warnMinutesSecond != null && minutesPass >= warnMinutesSecond) {
          backColor2 = warnColorSecondOverride ?? CtrlHelper.IntNullableToColor(AppSetts.RestaurantWarnColorSecond, Color.BlueViolet);
        } else if(warnMinutesFirst != null && minutesPass >= warnMinutesFirst) {
          backColor2 = warnColorFirstOverride ?? CtrlHelper.IntNullableToColor(AppSetts.RestaurantWarnColorFirst, Color.DarkOrange);
        } else {
          backColor2 = backColor;
        }
        btn.StateCommon.Back.Color1 = backColor;
        btn.StateCommon.Back.Color2 = backColor2;
        // A warning color different from the base color gives a two-color OneNote fill; otherwise
        // the plain Switch25 fill is used.
        btn.StateCommon.Back.ColorStyle = backColor != backColor2 ? PaletteColorStyle.OneNote : PaletteColorStyle.Switch25;
      } else {
        // With warnings disabled only Color1 is set, so a Color2 from an earlier warning run stays
        // on the button.
        btn.StateCommon.Back.Color1 = backColor;
        btn.StateCommon.Back.ColorStyle = PaletteColorStyle.Switch25;
      }
    }

    public static void SetBtnTextAndExtraText_Raw(KryptonButton btn, Desks desk, Receipts receipt,
        bool? showTotalOverride = null,
        bool? showOrderNoOverride = null,
        bool? showCustomerNameOverride = null) {
      // Unless overridden, the total is shown and the order number and customer name are hidden,
      // according to cached settings.
      var showPriceTab = showTotalOverride ?? AppSetts.GetCachedBool("show_order_total_on_tabtable_btn", true);
      var showOrderNoTab = showOrderNoOverride ?? AppSetts.GetCachedBool("show_order_no_on_tabtable_btn", false);
      var showCustomerNameTab = showCustomerNameOverride ?? AppSetts.GetCachedBool("show_customer_name_on_tabtable_btn", false);

      // The main text holds the order number, then either "T" plus the desk name and user name or
      // the user name alone, then an Uber Eats delivery address and a quoted description. Each
      // disabled or empty piece is passed as null.
      btn.Text = StrHelper.JoinNotNOE(" ",
        showOrderNoTab ? "#" + receipt.nr : null,
        desk != null ? "T" + desk.DisplayName + ", " + receipt.UserName : receipt.UserName,
        //uber-eats orders show their delivery address
        receipt.IsUberEatsOrginType ? receipt.deliveryaddress : null,
        StrHelper.IsNotNOE(receipt.descr) ? "'" + receipt.descr + "'" : null);

      // The extra text has two lines. The first holds the status tokens, the optional customer
      // name and total, and the payment marker: "FP" when a pending receipt's base amount equals
      // the check total, "PP" when something has been received, else nothing. The second holds the
      // local creation time as a short time ("T") for receipts created on the current UTC date,
      // and as a general date-time ("g") otherwise.
      btn.Values.ExtraText = StrHelper.JoinNotNOE("\n",
        //order states
        StrHelper.JoinNotNOE(" ",
        receipt.IsPreOrderStatus ? "!PREORDER!" : null,
        receipt.IsFinishedStatus ? "!FINISHED!" : null,
        receipt.IsVoidedStatus ? "!VOIDED!" : null,
        receipt.IsDeletedStatus ? "!DELETED!" : null,
        receipt.IsAnyOnlineOrginTypeNotAck ? "!NOT-ACK!" : null,
        receipt.lastopen.HasValue ? null : "#new#",
        receipt.IsPendingStatus && receipt.IsAnyRItemKitchenHold ? "!HOLD!" : null,
        receipt.IsBalancePaymentType ? "#balance#" : null,
        showCustomerNameTab ? receipt.DeliveryCustomerName : null,
        showPriceTab ? receipt.total_due_brutto.ToString("C") : null,
        receipt.IsPendingStatus && receipt.printed != null ? "*printed*" : null,
        receipt.IsPendingStatus ? receipt.IsBaseAmountEqCheckTotal ? "FP" : (receipt.ReceivedTotalBrutto != 0 ? "PP" : null) : null), receipt.createdLocal.ToString(receipt.created.Date == ClockHelper.ClockSqlUTC.Date ? "T" : "g"));
    }
    #endregion
    #region simple properties
    /// <summary>
    /// These members hide the base ones to list the common layout properties under the "Simple"
    /// category in the designer.
    /// </summary>
    [Category("Simple")]
    public new string Name {
      get => base.Name;
      set => base.Name = value;
    }
    [Category("Simple")]
    public new Size Size {
      get => base.Size;
      set => base.Size = value;
    }
    [Category("Simple")]
    public new DockStyle Dock {
      get => base.Dock;
      set => base.Dock = value;
    }
    [Category("Simple")]
    public new AnchorStyles Anchor {
      get => base.Anchor;
      set => base.Anchor = value;
    }
    [Category("Simple")]
    public new Point Location {
      get => base.Location;
      set => base.Location = value;
    }
    [Category("Simple")]
    public int BorderWidth {
      // Border width and rounding read and write StateCommon.Border directly; the rounding is cast
      // to int when read.
      get => StateCommon.Border.Width;
      set => StateCommon.Border.Width = value;
    }
    [Category("Simple")]
    public int BorderRounding {
      get => (int)StateCommon.Border.Rounding;
      set => StateCommon.Border.Rounding = value;
    }
    #endregion
  }
}
