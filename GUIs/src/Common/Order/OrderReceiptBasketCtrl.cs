/*
 * Binds a receipt basket control to its owning main panel: it reloads when the panel activates and
 * on ReloadBasket requests, and treats key presses in its InputBox as user activity for the logout
 * timer. The constructor subscribes these handlers and registers itself as the panel's
 * CurrentBasketCtrl when none is set; Dispose undoes exactly those steps, so the two must be
 * changed together. Handler exceptions are traced rather than rethrown.
 */
namespace GUIs.Common.Order
{
  using System;
  using System.Windows.Forms;

  using GUIs.Manager;

  using StandardDataDb.Provider;

  using StandardPure;

  public class OrderReceiptBasketCtrl : ReceiptBasketCtrl
  {
    #region Constructors and Destructors

    public OrderReceiptBasketCtrl()
    {
      // Without an owner panel nothing is subscribed, and Dispose skips the matching removal.
      if (this.OwnerMainPanel != null)
      {
        this.OwnerMainPanel.ActivateMainPanel += this.Events_ActivateMainPanel;
        this.OwnerMainPanel.ReloadBasket += this.Events_ReloadBasket;
        if (this.InputBox != null)
        {
          this.InputBox.KeyPress += this.InputBoxOnKeyPress;
        }
        // The first basket created for a panel keeps the slot; later ones do not replace it.
        if (this.OwnerMainPanel.CurrentBasketCtrl == null)
        {
          this.OwnerMainPanel.CurrentBasketCtrl = this;
        }
      }
    }

    #endregion

    #region Methods

    protected override void Dispose(bool disposing)
    {
      if (this.OwnerMainPanel != null)
      {
        this.OwnerMainPanel.ActivateMainPanel -= this.Events_ActivateMainPanel;
        this.OwnerMainPanel.ReloadBasket -= this.Events_ReloadBasket;
        if (this.InputBox != null)
        {
          this.InputBox.KeyPress -= this.InputBoxOnKeyPress;
        }
        // The registration is cleared only if it still points here, so another control's
        // registration survives.
        if (this.OwnerMainPanel.CurrentBasketCtrl == this)
        {
          this.OwnerMainPanel.CurrentBasketCtrl = null;
        }
      }

      base.Dispose(disposing);
    }

    private void Events_ActivateMainPanel(object sender, EventArgs e)
    {
      try
      {
        // Activation reloads the current receipt with no object to select and without forcing the
        // rows to clear.
        this.Reload(DbVars.receipt, null, false);
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(OrderReceiptBasketCtrl), false);
      }
    }

    private void Events_ReloadBasket(object sender, MainUserControl.ReloadBasket_Args e)
    {
      try
      {
        // Null arguments are ignored instead of triggering a reload.
        if (e == null)
        {
          return;
        }

        this.Reload(e.receipt, e.selectedObject, e.forceClearRows);
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(OrderReceiptBasketCtrl), false);
      }
    }

    private void InputBoxOnKeyPress(object sender, KeyPressEventArgs e)
    {
      try
      {
        // Uses the global current panel, not OwnerMainPanel, and does nothing when it is null.
        GuiVars.CurrentMainPanel?.RestartLogoutTimer();
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(OrderReceiptBasketCtrl), false);
      }
    }

    #endregion
  }
}
