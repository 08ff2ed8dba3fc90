using System;
using System.Drawing;
using System.Windows.Forms;
using GUIs.Common.All;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;

namespace GUIs.Common.Restaurant {
  /// <summary>
  /// Button of an open tab (a receipt without a table) on the floor. It opens the tab whose id is
  /// in FunctionArg1, and shows the receipt with the texts and colours a table button gives it.
  /// </summary>
  public class TabCtrl : FunctionButton, ITabTableCtrl {
    public Guid ReceiptId = Guid.Empty;
    public override string FunctionArg1 {
      get => base.FunctionArg1;
      set {
        base.FunctionArg1 = value;
        // A value that is not a Guid leaves ReceiptId empty.
        _ = Guid.TryParse(value, out var r);
        ReceiptId = r;
      }
    }
    public TabCtrl() : this(true, null) { }
    public TabCtrl(bool registerEvents, string arg1) {
      FunctionNumber = FnNumbers.Tab_OpenBy_ID;
      FunctionArg1 = arg1;

      Size = new Size(TableCtrl.DefaultWidth, TableCtrl.DefaultHeight);
      StateCommon.Border.Width = TableCtrl.DefaultBorderWidth;
      StateCommon.Border.Rounding = TableCtrl.DefaultBorderRounding;
      StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
      StateCommon.Content.LongText.Font = new Font("Verdana", 8.25f);
      StateCommon.Content.ShortText.Color1 = TableCtrl.ShortForeColorNormal;

      // Removed again in Dispose, so the panel does not keep disposed buttons alive.
      if(registerEvents && OwnerMainPanel != null) {
        OwnerMainPanel.RefreshTables += Events_ReloadTextAndColorsCtrl;
        OwnerMainPanel.RestaurantModeChanged += Events_EnableDisableCtrl;
        OwnerMainPanel.UserLogin += Events_EnableDisableCtrl;
        OwnerMainPanel.UserLogout += Events_EnableDisableCtrl;
      }
    }
    protected override void Dispose(bool disposing) {
      if(OwnerMainPanel != null) {
        OwnerMainPanel.RefreshTables -= Events_ReloadTextAndColorsCtrl;
        OwnerMainPanel.RestaurantModeChanged -= Events_EnableDisableCtrl;
        OwnerMainPanel.UserLogin -= Events_EnableDisableCtrl;
        OwnerMainPanel.UserLogout -= Events_EnableDisableCtrl;
      }
      base.Dispose(disposing);
    }
    public Receipts CurrentReceipt { get; set; }
    /// <summary>
    /// Outside receipt mode the button is always enabled; in receipt mode, or without an owner
    /// panel, the function permission applies.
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
        TraceHelper.Ex(ex, typeof(TabCtrl), false, false);
      }
    }
    public void Events_ReloadTextAndColorsCtrl(object sender, EventArgs e) {
      try {
        if(CurrentReceipt != null) {
          TableCtrl.SetButtonTextAndColors(this, null, CurrentReceipt);
        }
      } catch(Exception ex) {
        TraceHelper.Ex(ex, typeof(TabCtrl), false, false);
      }
    }
  }
}
