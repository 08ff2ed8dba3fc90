namespace ePOS
{
	partial class FormConfig
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// The window: the profiles grid (the default profile first), the buttons Add, Delete, Test,
		/// Create database and Save with the test's picture, and the result line.
		/// </summary>
		private void InitializeComponent()
		{
			this.gridProfiles = new Krypton.Toolkit.KryptonDataGridView();
			this.panelButtons = new System.Windows.Forms.FlowLayoutPanel();
			this.btnAdd = new Krypton.Toolkit.KryptonButton();
			this.btnDelete = new Krypton.Toolkit.KryptonButton();
			this.btnTest = new Krypton.Toolkit.KryptonButton();
			this.btnCreateDb = new Krypton.Toolkit.KryptonButton();
			this.btnSave = new Krypton.Toolkit.KryptonButton();
			this.pbTest = new System.Windows.Forms.PictureBox();
			this.lInfo = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.gridProfiles)).BeginInit();
			this.panelButtons.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbTest)).BeginInit();
			this.SuspendLayout();
			// 
			// gridProfiles
			// 
			this.gridProfiles.AllowUserToAddRows = false;
			this.gridProfiles.AllowUserToDeleteRows = false;
			this.gridProfiles.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this.gridProfiles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridProfiles.Name = "gridProfiles";
			this.gridProfiles.TabIndex = 0;
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.btnAdd);
			this.panelButtons.Controls.Add(this.btnDelete);
			this.panelButtons.Controls.Add(this.btnTest);
			this.panelButtons.Controls.Add(this.btnCreateDb);
			this.panelButtons.Controls.Add(this.btnSave);
			this.panelButtons.Controls.Add(this.pbTest);
			this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(900, 46);
			this.panelButtons.TabIndex = 1;
			// 
			// btnAdd
			// 
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(120, 36);
			this.btnAdd.Values.Text = "Add";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(120, 36);
			this.btnDelete.Values.Text = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnTest
			// 
			this.btnTest.Name = "btnTest";
			this.btnTest.Size = new System.Drawing.Size(120, 36);
			this.btnTest.Values.Text = "Test";
			this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
			// 
			// btnCreateDb
			// 
			this.btnCreateDb.Name = "btnCreateDb";
			this.btnCreateDb.Size = new System.Drawing.Size(160, 36);
			this.btnCreateDb.Values.Text = "Create database";
			this.btnCreateDb.Click += new System.EventHandler(this.btnCreateDb_Click);
			// 
			// btnSave
			// 
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(120, 36);
			this.btnSave.Values.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// pbTest
			// 
			this.pbTest.Name = "pbTest";
			this.pbTest.Size = new System.Drawing.Size(36, 36);
			this.pbTest.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			// 
			// lInfo
			// 
			this.lInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lInfo.Name = "lInfo";
			this.lInfo.Size = new System.Drawing.Size(900, 60);
			// 
			// FormConfig
			// 
			this.ClientSize = new System.Drawing.Size(900, 400);
			this.Controls.Add(this.gridProfiles);
			this.Controls.Add(this.panelButtons);
			this.Controls.Add(this.lInfo);
			this.Name = "FormConfig";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			((System.ComponentModel.ISupportInitialize)(this.gridProfiles)).EndInit();
			this.panelButtons.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbTest)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private Krypton.Toolkit.KryptonDataGridView gridProfiles;
		private System.Windows.Forms.FlowLayoutPanel panelButtons;
		private Krypton.Toolkit.KryptonButton btnAdd;
		private Krypton.Toolkit.KryptonButton btnDelete;
		private Krypton.Toolkit.KryptonButton btnTest;
		private Krypton.Toolkit.KryptonButton btnCreateDb;
		private Krypton.Toolkit.KryptonButton btnSave;
		private System.Windows.Forms.PictureBox pbTest;
		private System.Windows.Forms.Label lInfo;
	}
}
