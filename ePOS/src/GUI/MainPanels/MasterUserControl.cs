using Devices.Type;
using GUIs.Manager;

namespace ePOS.GUI.MainPanels
{
	/// <summary>
	/// Base of the till's main panels: a MainUserControl that also takes the fingerprint reader's
	/// scans while it is active, when EnableFingerprintReader is set. The reader hands each scan to
	/// its latest subscriber only, that is the panel activated last.
	/// </summary>
	internal class MasterUserControl : MainUserControl
	{
		public MasterUserControl()
			: base()
		{
		}

		public MasterUserControl(StandardDataDb.Entities.FlexPanels.CtrlModes ctrlMode)
			: base(ctrlMode)
		{
		}

		protected override void ActivateExtraEvents()
		{
			base.ActivateExtraEvents();
			if (EnableFingerprintReader)
				FingerprintReader.FingerprintCaptured += FingerprintCaptured;
		}

		protected override void DeactivateExtraEvents()
		{
			FingerprintReader.FingerprintCaptured -= FingerprintCaptured;
			base.DeactivateExtraEvents();
		}

		public virtual void FingerprintCaptured(object sender, FingerprintReader.FingerprintEntity_Args e)
		{
		}
	}
}
