/*
 * Extension methods give each FormMode member a yes/no test, so callers write
 * mode.IsFormModeEdit() instead of comparing against the enum.
 */
using Equin.ApplicationFramework;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System.Windows.Forms;
using GUIsHelper = GUIs.GUIsHelper;
using GUIs;

namespace ePOS.GUI.AdminPanels
{
  internal static class GlobalUserControl
  {
    public static bool IsFormModeNew(this GlobalUserControl.FormMode mode) => mode == GlobalUserControl.FormMode.NEW;

    public static bool IsFormModeEdit(this GlobalUserControl.FormMode mode) => mode == GlobalUserControl.FormMode.EDIT;

    public static bool IsFormModeDuplicate(this GlobalUserControl.FormMode mode) => mode == GlobalUserControl.FormMode.DUPLICATE;

    /// <summary>
    /// NEW has the value 0, so an unset FormMode field reads as NEW.
    /// </summary>
    public enum FormMode
    {
      NEW,
      EDIT,
      DUPLICATE,
    }
  }
}
