namespace GUIs.Common.Settle
{
    partial class PaymentButtons
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.flowButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnSample = new GUIs.Common.All.FunctionButton();
            this.flowButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowButtons
            // 
            this.flowButtons.AutoScroll = true;
            this.flowButtons.BackColor = System.Drawing.Color.Black;
            this.flowButtons.Controls.Add(this.btnSample);
            this.flowButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowButtons.Location = new System.Drawing.Point(0, 0);
            this.flowButtons.Name = "flowButtons";
            this.flowButtons.Size = new System.Drawing.Size(421, 357);
            this.flowButtons.TabIndex = 0;
            // 
            // btnSample
            // 
            this.btnSample.CheckPermission = false;
            this.btnSample.CheckPermissionAsFn = null;
            this.btnSample.EditMode = false;
            this.btnSample.FunctionArg1 = null;
            this.btnSample.FunctionArg2 = null;
            this.btnSample.FunctionArg3 = null;
            this.btnSample.FunctionNumber = StandardUtilities.FnNumbers.Payment_Add;
            this.btnSample.FunctionYesOrNo = false;
            this.btnSample.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSample.Location = new System.Drawing.Point(1, 1);
            this.btnSample.Margin = new System.Windows.Forms.Padding(1);
            this.btnSample.Name = "btnSample";
            this.btnSample.OverrideDefault.Back.Color1 = System.Drawing.Color.Green;
            this.btnSample.OverrideDefault.Back.Color2 = System.Drawing.Color.Green;
            this.btnSample.Size = new System.Drawing.Size(126, 100);
            this.btnSample.StateCommon.Back.Color1 = System.Drawing.Color.Green;
            this.btnSample.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnSample.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.TopRight;
            this.btnSample.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnSample.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnSample.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnSample.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnSample.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
            this.btnSample.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnSample.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Bold);
            this.btnSample.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnSample.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
            this.btnSample.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnSample.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnSample.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnSample.TabIndex = 226;
            this.btnSample.TabStop = false;
            this.btnSample.Text = "CASH";
            this.btnSample.UseSmartMouseDown = false;
            this.btnSample.Values.Text = "CASH";
            // 
            // PaymentButtons
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.flowButtons);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.Name = "PaymentButtons";
            this.Size = new System.Drawing.Size(421, 357);
            this.flowButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowButtons;
        private GUIs.Common.All.FunctionButton btnSample;
    }
}
