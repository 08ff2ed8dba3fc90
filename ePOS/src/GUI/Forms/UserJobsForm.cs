using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using StandardDataDb.Entities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Choice of the job to clock in for: one button per job of the employee; ResultUserJob is
	/// the one tapped, null when cancelled.
	/// </summary>
	internal class UserJobsForm : ChoiceForm
	{
		public UserJobs ResultUserJob { get; private set; }

		public UserJobsForm(IEnumerable<UserJobs> userJobs)
			: base("Select Job", new Size(480, 480), new Size(440, 60), 12F)
		{
			foreach (var job in userJobs.OrderBy(j => j.name))
				AddChoice(job.name, () => ResultUserJob = job);
		}
	}
}
