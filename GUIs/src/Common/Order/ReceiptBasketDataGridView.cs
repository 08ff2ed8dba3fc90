/*
 * Shows a receipt's parent items in a basket grid, ordered by display weight, with voided items
 * hidden unless the caller asks for them. Rows are rebuilt from scratch whenever the receipt, the
 * voided filter or the null state changes. Only active items can be selected.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;

namespace GUIs.Common.Order {
  public class ReceiptBasketDataGridView : EntityBasketDataGridView<RItems> {
    /// <summary>
    /// Holds the voided filter from the previous Reload so the next call can tell whether the
    /// filter flipped.
    /// </summary>
    public bool LastShowVoidedRItems = false;

    [Browsable(false)]
    public BindingList<RItems> CurrentRItems => CurrentEnts;

    public bool Reload(Receipts receipt, RItems selectObject, bool forceClearRows = false, bool showVoidedRItems = false) {
      // Stays null when there is no receipt, so ReloadBasket gets a null item list together with a
      // null receipt.
      List<RItems> showRItems = null;
      if(receipt != null) {
        if(!showVoidedRItems) {
          showRItems = receipt.ritems.Where(r => r.IsParent && r.IsActiveStatus).OrderBy(r => r.displayweight).ToList();
        } else {
          showRItems = receipt.ritems.Where(r => r.IsParent && (r.IsActiveStatus || r.IsVoidedStatus)).OrderBy(r => r.displayweight).ToList();
        }
      }
      // A full clear happens when the caller forces it, the receipt is null, the receipt is not
      // the one held in Tag, or the voided toggle differs from the previous call. For example,
      // calling with showVoidedRItems true after a call with false clears the rows.
      forceClearRows = forceClearRows || showVoidedRItems != LastShowVoidedRItems || receipt == null || receipt != Tag;
      LastShowVoidedRItems = showVoidedRItems;
      return ReloadBasket(receipt, showRItems, selectObject, forceClearRows);
    }

    protected override bool IsSelectableEntity(RItems ent) {
      return ent.IsActiveStatus;
    }
  }
}
