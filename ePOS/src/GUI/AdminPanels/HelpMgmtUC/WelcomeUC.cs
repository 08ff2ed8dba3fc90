/*
 * Builds the help section's welcome page, which fills its host and shows a product logo above a
 * grid of partner logos. The designer method creates the controls and takes their layout and text
 * from embedded resources. The constructor then swaps in the main form's logo and turns on a demo
 * label and a branding panel when a debug flag is set.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ePOS.GUI.AdminPanels.HelpMgmtUC.VS;
using Krypton.Toolkit;
using StandardUtilities;

namespace ePOS.GUI.AdminPanels.HelpMgmtUC
{
	/// <summary>
	/// Welcome page for the help section; fills its host and shows the product logo and partner
	/// logos, plus a demo notice and dealer branding when DebugHelper.IsJalbeVio is set.
	/// </summary>
	internal class WelcomeUC : VSHelpUC
	{
		private IContainer components;
		private KryptonPanel panelBackground;
		private PictureBox tbLogo;
		private Panel panelJalbevio;
		private PictureBox pictureBox2;
		private Label label1;
		private Label label2;
		private Label labelDemo;
		private PictureBox pictureBox1;
		private Label label3;
		private PictureBox pictureBox3;
		private TableLayoutPanel tableSupports;
		private PictureBox pictureBox4;
		private PictureBox pictureBox5;
		private PictureBox pictureBox7;
		private PictureBox pictureBox8;
		private PictureBox pictureBox9;
		private PictureBox pictureBox10;
		private PictureBox pictureBox11;
		private PictureBox pictureBox12;
		private PictureBox pictureBox13;

		public override string SecProfileAppSettsName => null;

		public WelcomeUC()
		{
			// Must run first, since the controls used below are created here.
			this.InitializeComponent();
			this.Text = "Welcome";
			this.Dock = DockStyle.Fill;
			// Replaces the image the designer method assigned to tbLogo.
			this.tbLogo.Image = FormMain.me.EPOS_LOGO;
			// Only ever shows these two controls; when the flag is off, their visibility stays as
			// the resources set it.
			if (DebugHelper.IsJalbeVio)
			{
				this.labelDemo.Visible = true;
				this.panelJalbevio.Visible = true;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout is suspended while controls are added and configured, then resumed once at the
		/// end.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(WelcomeUC));
			this.panelBackground = new KryptonPanel();
			this.tableSupports = new TableLayoutPanel();
			this.pictureBox13 = new PictureBox();
			this.pictureBox12 = new PictureBox();
			this.pictureBox8 = new PictureBox();
			this.label3 = new Label();
			this.pictureBox7 = new PictureBox();
			this.pictureBox1 = new PictureBox();
			this.pictureBox11 = new PictureBox();
			this.pictureBox4 = new PictureBox();
			this.pictureBox9 = new PictureBox();
			this.pictureBox5 = new PictureBox();
			this.pictureBox10 = new PictureBox();
			this.pictureBox3 = new PictureBox();
			this.labelDemo = new Label();
			this.panelJalbevio = new Panel();
			this.pictureBox2 = new PictureBox();
			this.label1 = new Label();
			this.label2 = new Label();
			this.tbLogo = new PictureBox();
			((ISupportInitialize)this.panelBackground).BeginInit();
			this.panelBackground.SuspendLayout();
			this.tableSupports.SuspendLayout();
			((ISupportInitialize)this.pictureBox13).BeginInit();
			((ISupportInitialize)this.pictureBox12).BeginInit();
			((ISupportInitialize)this.pictureBox8).BeginInit();
			((ISupportInitialize)this.pictureBox7).BeginInit();
			((ISupportInitialize)this.pictureBox1).BeginInit();
			((ISupportInitialize)this.pictureBox11).BeginInit();
			((ISupportInitialize)this.pictureBox4).BeginInit();
			((ISupportInitialize)this.pictureBox9).BeginInit();
			((ISupportInitialize)this.pictureBox5).BeginInit();
			((ISupportInitialize)this.pictureBox10).BeginInit();
			((ISupportInitialize)this.pictureBox3).BeginInit();
			this.panelJalbevio.SuspendLayout();
			((ISupportInitialize)this.pictureBox2).BeginInit();
			((ISupportInitialize)this.tbLogo).BeginInit();
			this.SuspendLayout();
			// 
			// panelBackground
			// 
			this.panelBackground.Controls.Add(this.tableSupports);
			this.panelBackground.Controls.Add(this.labelDemo);
			this.panelBackground.Controls.Add(this.panelJalbevio);
			this.panelBackground.Controls.Add(this.tbLogo);
			resources.ApplyResources(this.panelBackground, "v");
			this.panelBackground.Name = "v";
			this.panelBackground.StateCommon.Color1 = Color.White;
			// 
			// tableSupports
			// 
			this.tableSupports.BackColor = Color.White;
			resources.ApplyResources(this.tableSupports, "tableSupports");
			this.tableSupports.Controls.Add(this.pictureBox13, 9, 2);
			this.tableSupports.Controls.Add(this.pictureBox12, 5, 2);
			this.tableSupports.Controls.Add(this.pictureBox8, 1, 1);
			this.tableSupports.Controls.Add(this.label3, 4, 0);
			this.tableSupports.Controls.Add(this.pictureBox7, 1, 2);
			this.tableSupports.Controls.Add(this.pictureBox1, 5, 1);
			this.tableSupports.Controls.Add(this.pictureBox11, 3, 1);
			this.tableSupports.Controls.Add(this.pictureBox4, 3, 2);
			this.tableSupports.Controls.Add(this.pictureBox9, 9, 1);
			this.tableSupports.Controls.Add(this.pictureBox5, 11, 1);
			this.tableSupports.Controls.Add(this.pictureBox10, 11, 2);
			this.tableSupports.Controls.Add(this.pictureBox3, 7, 1);
			this.tableSupports.Name = "tableSupports";
			// 
			// pictureBox13
			// 
			resources.ApplyResources(this.pictureBox13, "pictureBox13");
			this.pictureBox13.BackColor = Color.FromArgb(16, 60, 163);
			this.pictureBox13.Image = ePOS.Properties.Resources.LoopLogo1;
			this.pictureBox13.Name = "pictureBox13";
			this.pictureBox13.TabStop = false;
			// 
			// pictureBox12
			// 
			resources.ApplyResources(this.pictureBox12, "pictureBox12");
			this.pictureBox12.BackColor = Color.White;
			this.pictureBox12.Image = ePOS.Properties.Resources.snapscan_logo;
			this.pictureBox12.Name = "pictureBox12";
			this.pictureBox12.TabStop = false;
			// 
			// pictureBox8
			// 
			resources.ApplyResources(this.pictureBox8, "pictureBox8");
			this.pictureBox8.BackColor = Color.White;
			this.pictureBox8.Image = ePOS.Properties.Resources.ubereats_logo;
			this.pictureBox8.Name = "pictureBox8";
			this.pictureBox8.TabStop = false;
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.tableSupports.SetColumnSpan(this.label3, 5);
			this.label3.ForeColor = Color.Black;
			this.label3.Name = "label3";
			// 
			// pictureBox7
			// 
			resources.ApplyResources(this.pictureBox7, "pictureBox7");
			this.pictureBox7.BackColor = Color.White;
			this.pictureBox7.Image = ePOS.Properties.Resources.logo_gloriafood;
			this.pictureBox7.Name = "pictureBox7";
			this.pictureBox7.TabStop = false;
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.BackColor = Color.White;
			this.pictureBox1.Image = ePOS.Properties.Resources.Zapper_logo_wide;
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// pictureBox11
			// 
			resources.ApplyResources(this.pictureBox11, "pictureBox11");
			this.pictureBox11.BackColor = Color.White;
			this.pictureBox11.Image = ePOS.Properties.Resources.MrYum_logo;
			this.pictureBox11.Name = "pictureBox11";
			this.pictureBox11.TabStop = false;
			// 
			// pictureBox4
			// 
			resources.ApplyResources(this.pictureBox4, "pictureBox4");
			this.pictureBox4.BackColor = Color.White;
			this.pictureBox4.Image = ePOS.Properties.Resources.Payfast_logo;
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.TabStop = false;
			// 
			// pictureBox9
			// 
			resources.ApplyResources(this.pictureBox9, "pictureBox9");
			this.pictureBox9.BackColor = Color.White;
			this.pictureBox9.Image = ePOS.Properties.Resources.micros_logo_1;
			this.pictureBox9.Name = "pictureBox9";
			this.pictureBox9.TabStop = false;
			// 
			// pictureBox5
			// 
			resources.ApplyResources(this.pictureBox5, "pictureBox5");
			this.pictureBox5.BackColor = Color.White;
			this.pictureBox5.Image = ePOS.Properties.Resources.Q2B_LogoSmall1;
			this.pictureBox5.Name = "pictureBox5";
			this.pictureBox5.TabStop = false;
			// 
			// pictureBox10
			// 
			resources.ApplyResources(this.pictureBox10, "pictureBox10");
			this.pictureBox10.BackColor = Color.White;
			this.pictureBox10.Image = ePOS.Properties.Resources.hotelier_logo;
			this.pictureBox10.Name = "pictureBox10";
			this.pictureBox10.TabStop = false;
			// 
			// pictureBox3
			// 
			resources.ApplyResources(this.pictureBox3, "pictureBox3");
			this.pictureBox3.BackColor = Color.White;
			this.pictureBox3.Image = ePOS.Properties.Resources.lb_logo_wide;
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.TabStop = false;
			// 
			// labelDemo
			// 
			this.labelDemo.BackColor = Color.White;
			resources.ApplyResources(this.labelDemo, "labelDemo");
			this.labelDemo.ForeColor = Color.Red;
			this.labelDemo.Name = "labelDemo";
			// 
			// panelJalbevio
			// 
			resources.ApplyResources(this.panelJalbevio, "panelJalbevio");
			this.panelJalbevio.BackColor = Color.White;
			this.panelJalbevio.Controls.Add(this.pictureBox2);
			this.panelJalbevio.Controls.Add(this.label1);
			this.panelJalbevio.Controls.Add(this.label2);
			this.panelJalbevio.Name = "panelJalbevio";
			// 
			// pictureBox2
			// 
			this.pictureBox2.BackColor = Color.White;
			resources.ApplyResources(this.pictureBox2, "pictureBox2");
			this.pictureBox2.Image = ePOS.Properties.Resources.logoJalbeVio;
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// tbLogo
			// 
			resources.ApplyResources(this.tbLogo, "tbLogo");
			this.tbLogo.BackColor = Color.White;
			this.tbLogo.Image = ePOS.Properties.Resources.logo;
			this.tbLogo.Name = "tbLogo";
			this.tbLogo.TabStop = false;
			// 
			// WelcomeUC
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.panelBackground);
			this.Name = "WelcomeUC";
			((ISupportInitialize)this.panelBackground).EndInit();
			this.panelBackground.ResumeLayout(false);
			this.tableSupports.ResumeLayout(false);
			this.tableSupports.PerformLayout();
			((ISupportInitialize)this.pictureBox13).EndInit();
			((ISupportInitialize)this.pictureBox12).EndInit();
			((ISupportInitialize)this.pictureBox8).EndInit();
			((ISupportInitialize)this.pictureBox7).EndInit();
			((ISupportInitialize)this.pictureBox1).EndInit();
			((ISupportInitialize)this.pictureBox11).EndInit();
			((ISupportInitialize)this.pictureBox4).EndInit();
			((ISupportInitialize)this.pictureBox9).EndInit();
			((ISupportInitialize)this.pictureBox5).EndInit();
			((ISupportInitialize)this.pictureBox10).EndInit();
			((ISupportInitialize)this.pictureBox3).EndInit();
			this.panelJalbevio.ResumeLayout(false);
			((ISupportInitialize)this.pictureBox2).EndInit();
			((ISupportInitialize)this.tbLogo).EndInit();
			this.ResumeLayout(false);
		}
	}
}
