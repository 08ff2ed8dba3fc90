using ePOS.Properties;
using GUIs.Common.All;
namespace ePOS.GUI.Controls.Restaurant
{
	partial class TransferNavigation
	{
		// <summary> 
		// Required designer variable.
		// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransferNavigation));
			this.tableButtons = new System.Windows.Forms.TableLayoutPanel();
			this.btnTransfer = new GUIs.Common.All.FunctionButton();
			this.btnCancel = new GUIs.Common.All.FunctionButton();
			this.btnBack = new GUIs.Common.All.FunctionButton();
			this.tableButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableButtons
			// 
			resources.ApplyResources(this.tableButtons, "tableButtons");
			this.tableButtons.Controls.Add(this.btnTransfer, 4, 0);
			this.tableButtons.Controls.Add(this.btnCancel, 0, 0);
			this.tableButtons.Controls.Add(this.btnBack, 2, 0);
			this.tableButtons.Name = "tableButtons";
			// 
			// btnTransfer
			// 
			resources.ApplyResources(this.btnTransfer, "btnTransfer");
			this.btnTransfer.BgColor = System.Drawing.Color.Green;
			this.btnTransfer.CheckPermission = true;
			this.btnTransfer.CheckPermissionAsFn = null;
			this.btnTransfer.EditMode = false;
			this.btnTransfer.FunctionArg1 = null;
			this.btnTransfer.FunctionArg2 = null;
			this.btnTransfer.FunctionArg3 = null;
			this.btnTransfer.FunctionNumber = StandardUtilities.FnNumbers.Finalize;
			this.btnTransfer.FunctionYesOrNo = false;
			this.btnTransfer.ImageName = null;
			this.btnTransfer.Name = "btnTransfer";
			this.btnTransfer.OriginalBackImage = null;
			this.btnTransfer.OriginalExtraText = "";
			this.btnTransfer.OriginalImage = null;
			this.btnTransfer.OriginalText = "";
			this.btnTransfer.OverrideDefault.Back.Color1 = System.Drawing.Color.Green;
			this.btnTransfer.OverrideDefault.Back.Color2 = System.Drawing.Color.Green;
			this.btnTransfer.ReloadTextAndImageOnSizeChanged = false;
			this.btnTransfer.StateCommon.Back.Color1 = System.Drawing.Color.Green;
			this.btnTransfer.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Dashed;
			this.btnTransfer.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.TopRight;
			this.btnTransfer.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
			this.btnTransfer.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.btnTransfer.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
			this.btnTransfer.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Center;
			this.btnTransfer.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.Hide;
			this.btnTransfer.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
			this.btnTransfer.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Bold);
			this.btnTransfer.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
			this.btnTransfer.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Hide;
			this.btnTransfer.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
			this.btnTransfer.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.btnTransfer.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.btnTransfer.TabStop = false;
			this.btnTransfer.UseMnemonic = false;
			this.btnTransfer.UseSmartMouseDown = false;
			this.btnTransfer.Values.ExtraText = resources.GetString("btnTransfer.Values.ExtraText");
			this.btnTransfer.Values.Image = global::ePOS.Properties.Resources.check_white32;
			this.btnTransfer.Values.Text = resources.GetString("btnTransfer.Values.Text");
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.BgColor = System.Drawing.Color.Red;
			this.btnCancel.CheckPermission = true;
			this.btnCancel.CheckPermissionAsFn = null;
			this.btnCancel.EditMode = false;
			this.btnCancel.FunctionArg1 = null;
			this.btnCancel.FunctionArg2 = null;
			this.btnCancel.FunctionArg3 = null;
			this.btnCancel.FunctionNumber = StandardUtilities.FnNumbers.Logout;
			this.btnCancel.FunctionYesOrNo = false;
			this.btnCancel.ImageName = null;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.OriginalBackImage = null;
			this.btnCancel.OriginalExtraText = null;
			this.btnCancel.OriginalImage = null;
			this.btnCancel.OriginalText = null;
			this.btnCancel.OverrideDefault.Back.Color1 = System.Drawing.Color.Red;
			this.btnCancel.OverrideDefault.Back.Color2 = System.Drawing.Color.Red;
			this.btnCancel.ReloadTextAndImageOnSizeChanged = false;
			this.btnCancel.StateCommon.Back.Color1 = System.Drawing.Color.Red;
			this.btnCancel.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Dashed;
			this.btnCancel.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.TopRight;
			this.btnCancel.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
			this.btnCancel.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.btnCancel.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
			this.btnCancel.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Center;
			this.btnCancel.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.Hide;
			this.btnCancel.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
			this.btnCancel.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Bold);
			this.btnCancel.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
			this.btnCancel.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Hide;
			this.btnCancel.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
			this.btnCancel.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.btnCancel.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.btnCancel.TabStop = false;
			this.btnCancel.UseMnemonic = false;
			this.btnCancel.UseSmartMouseDown = false;
			this.btnCancel.Values.Image = global::ePOS.Properties.Resources.cross_white32;
			this.btnCancel.Values.Text = resources.GetString("btnCancel.Values.Text");
			// 
			// btnBack
			// 
			resources.ApplyResources(this.btnBack, "btnBack");
			this.btnBack.BgColor = System.Drawing.Color.Red;
			this.btnBack.CheckPermission = true;
			this.btnBack.CheckPermissionAsFn = null;
			this.btnBack.EditMode = false;
			this.btnBack.FunctionArg1 = "back";
			this.btnBack.FunctionArg2 = null;
			this.btnBack.FunctionArg3 = null;
			this.btnBack.FunctionNumber = StandardUtilities.FnNumbers.Logout;
			this.btnBack.FunctionYesOrNo = false;
			this.btnBack.ImageName = null;
			this.btnBack.Name = "btnBack";
			this.btnBack.OriginalBackImage = null;
			this.btnBack.OriginalExtraText = null;
			this.btnBack.OriginalImage = null;
			this.btnBack.OriginalText = null;
			this.btnBack.OverrideDefault.Back.Color1 = System.Drawing.Color.Red;
			this.btnBack.OverrideDefault.Back.Color2 = System.Drawing.Color.Red;
			this.btnBack.ReloadTextAndImageOnSizeChanged = false;
			this.btnBack.StateCommon.Back.Color1 = System.Drawing.Color.Red;
			this.btnBack.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Dashed;
			this.btnBack.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.TopRight;
			this.btnBack.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
			this.btnBack.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.btnBack.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
			this.btnBack.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Center;
			this.btnBack.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.Hide;
			this.btnBack.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
			this.btnBack.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Bold);
			this.btnBack.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
			this.btnBack.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Hide;
			this.btnBack.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
			this.btnBack.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.btnBack.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.btnBack.TabStop = false;
			this.btnBack.UseMnemonic = false;
			this.btnBack.UseSmartMouseDown = false;
			this.btnBack.Values.ExtraText = resources.GetString("functionButton1.Values.ExtraText");
			this.btnBack.Values.Image = global::ePOS.Properties.Resources.left_white32;
			this.btnBack.Values.Text = resources.GetString("functionButton1.Values.Text");
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.tableButtons);
			this.DoubleBuffered = true;
			this.Name = "TransferNavigation";
			this.tableButtons.ResumeLayout(false);
			this.ResumeLayout(false);

        }

		#endregion

		private System.Windows.Forms.TableLayoutPanel tableButtons;
		private FunctionButton btnCancel;
		private FunctionButton btnTransfer;
		private FunctionButton btnBack;
	}
}
