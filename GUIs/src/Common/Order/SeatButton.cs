/*
 * Button that shows guest numbering for the current receipt and refreshes it when the owner panel
 * activates or a basket reload is requested, and once at construction. Both events share one
 * handler, which reads only DbVars and ignores its arguments.
 */
namespace GUIs.Common.Order
{
  using System;
  using System.Windows.Forms;

  using GUIs.Common.All;
  using GUIs.Manager;

  using Krypton.Toolkit;

  using StandardDataDb.Entities;
  using StandardDataDb.Provider;

  using StandardPure;

  using StandardUtilities;

  public class SeatButton : FunctionButton
  {
    #region Properties

    public override bool ReloadTextAndImageOnSizeChanged => false;

    #endregion

    #region Constructors and Destructors

    public SeatButton()
            : this(null, null, false)
    {
      // Only the parameterless constructor sets this, and it runs after the chained constructor
      // has already subscribed the handlers and set the text.
      this.FunctionNumber = FnNumbers.NotSetNonFocus;
    }

    public SeatButton(object entity, KryptonButton btnSample, bool imageToBackground)
            : base(entity, btnSample, imageToBackground)
    {
      if (this.OwnerMainPanel != null)
      {
        this.OwnerMainPanel.ActivateMainPanel += this.ClientEvents_ReloadBasket;
        this.OwnerMainPanel.ReloadBasket += this.ClientEvents_ReloadBasket;
        // Sets the initial text at once instead of waiting for the first event.
        this.ClientEvents_ReloadBasket(null, null);
      }
    }

    #endregion

    #region Methods

    protected override void Dispose(bool disposing)
    {
      if (this.OwnerMainPanel != null)
      {
        this.OwnerMainPanel.ActivateMainPanel -= this.ClientEvents_ReloadBasket;
        this.OwnerMainPanel.ReloadBasket -= this.ClientEvents_ReloadBasket;
      }

      base.Dispose(disposing);
    }

    private void ClientEvents_ReloadBasket(object sender, EventArgs e)
    {
      try
      {
        if (DbVars.allreceipts != null && DbVars.receipt != null)
        {
          // With at most one receipt and no split, shows the current guest over the guest count,
          // e.g. 2/4; otherwise it shows the receipt's own guestnr.
          this.Text = DbVars.allreceipts.Count <= 1 && !DbVars.receipt.splitted.HasValue ? $"{DbVars.CurrentGuestNr}/{DbVars.receipt.guestsqty}" : $"{DbVars.receipt.guestnr}";
        }
        else
        {
          // If either value is missing, the text is cleared.
          this.Text = string.Empty;
        }
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(SeatButton), false);
      }
    }

    #endregion
  }
}
