using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using StandardDataDb;

namespace ePOS
{
	public partial class FormConfig : Form
	{
		/// <summary>
		/// Tests a connection string off the UI thread: the button is disabled meanwhile, and the
		/// picture and the label show the result. Returns whether the database could be reached.
		/// </summary>
		public static async Task<bool> TestConnectionAsync(string connectionString, Form owner, Krypton.Toolkit.KryptonButton btnTest, PictureBox pbTest, Label lInfo)
		{
			btnTest.Enabled = false;
			owner.Cursor = Cursors.WaitCursor;
			pbTest.Image = null;
			lInfo.Text = "Testing connection...";
			try
			{
				string error = await Task.Run(() => CfgFactory.CheckConnection(connectionString));
				pbTest.Image = error == null ? Properties.Resources.check_white32 : Properties.Resources.cross_white32;
				lInfo.Text = error == null ? "Connection succeeded" : "Connection failed: " + error;
				return error == null;
			}
			finally
			{
				owner.Cursor = Cursors.Default;
				btnTest.Enabled = true;
			}
		}
	}
}
