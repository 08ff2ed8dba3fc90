/*
 * Button whose text and FunctionArg1 are the current culture's decimal separator, for example "."
 * under en-US or "," under de-DE.
 */
namespace GUIs.Common.Order
{
  using System.Globalization;
  using System.Windows.Forms;

  using GUIs.Common.All;

  using Krypton.Toolkit;

  using StandardDataDb.Entities;

  using StandardUtilities;

  public class SeparatorButton : FunctionButton
  {
    #region Constructors and Destructors

    public SeparatorButton()
    {
      this.FunctionNumber = FnNumbers.NotSetNonFocus;

      // Read once here, so a later culture change is not reflected; the three-argument constructor
      // does the same but leaves FunctionNumber as the base sets it.
      this.Text = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
      this.FunctionArg1 = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
    }

    public SeparatorButton(object entity, KryptonButton btnSample, bool imageToBackground)
            : base(entity, btnSample, imageToBackground)
    {
      this.Text = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

      this.FunctionArg1 = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
    }

    #endregion
  }
}
