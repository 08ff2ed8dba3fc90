using GUIs.Raw;
using StandardPure;
using StandardUtilities;
using System;
using System.Windows.Forms;

namespace GUIs.Manager
{
	/// <summary>
	/// Base of the till's panels and back-office pages. A panel is shown through PreActivate,
	/// Activate and PostActivate, and left through PreDeactivate and Deactivate; a false from a
	/// Pre step stops the switch.
	/// </summary>
	public class BaseUserControl : FastUserControl
	{
		public BaseUserControl()
			: base()
		{
		}

		/// <summary>
		/// Whether the signed-in user may open this panel.
		/// </summary>
		public virtual bool HasAccess => true;

		public virtual bool PreActivate()
		{ return true; }

		public virtual bool Activate()
		{ return true; }

		public virtual bool PostActivate()
		{ return true; }

		public virtual bool PreDeactivate()
		{ return true; }

		public virtual bool Deactivate()
		{ return true; }

		/// <summary>
		/// Reloads the panel's data.
		/// </summary>
		public virtual bool Reload()
		{ return true; }

		public virtual void StartTimers()
		{ }

		/// <summary>
		/// Attaches a derived panel's own event handlers on activation; DeactivateExtraEvents
		/// detaches them.
		/// </summary>
		protected virtual void ActivateExtraEvents()
		{ }

		protected virtual void DeactivateExtraEvents()
		{ }

		public virtual void StopTimers()
		{ }

		public virtual void SetFocus()
		{
			try
			{
				if (CanFocus)
					Focus();
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(BaseUserControl), false);
			}
		}

		/// <summary>
		/// Shows the message in a popup; an empty text shows nothing.
		/// </summary>
		public virtual void SetStatus(string text = null, bool isFailure = false)
		{
			try
			{
				if (string.IsNullOrEmpty(text))
					return;
				if (isFailure)
					GUIsHelper.ShowErrorMessage(text);
				else
					MessageBox.Show(FindForm(), text, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(BaseUserControl), false);
			}
		}

		/// <summary>
		/// The result's text, as a failure when it is an error; a null result clears the status.
		/// </summary>
		public void SetStatus(RR rr)
		{
			SetStatus(rr?.Text, rr != null && rr.IsError);
		}

		/// <summary>
		/// The exception's message as a failure.
		/// </summary>
		public void SetStatus(Exception ex)
		{
			SetStatus(ex?.Message, true);
		}
	}
}
