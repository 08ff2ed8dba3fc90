using StandardPure;
using StandardUtilities;
using System;

namespace GUIs.Manager
{
	/// <summary>
	/// The till's shared screen state: the main form, the panel on show, the panel being switched
	/// to and the welcome panel that the till returns to.
	/// </summary>
	public static class GuiVars
	{
		public static MainForm FormMain;
		public static MainUserControl CurrentMainPanel;
		/// <summary>
		/// The panel that ActivateMain is switching to; set before the old panel is deactivated.
		/// </summary>
		public static MainUserControl NewMainPanel;
		public static MainUserControl WelcomeMainPanel;

		/// <summary>
		/// Shows a status on the panel on show. Without one, a failure goes to an error popup and
		/// anything else is dropped.
		/// </summary>
		public static void SetActiveStatus(string text, bool isFailure = false, bool usePopup = false)
		{
			try
			{
				if (CurrentMainPanel != null)
					CurrentMainPanel.SetStatus(text, isFailure, usePopup || (isFailure && CurrentMainPanel.UsePopupStatusForErrors));
				else if (isFailure && !string.IsNullOrEmpty(text))
					GUIsHelper.ShowErrorMessage(text);
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(GuiVars), false);
			}
		}

		public static void SetActiveStatus(RR rr)
		{
			SetActiveStatus(rr?.Text, rr != null && rr.IsError);
		}
	}
}
