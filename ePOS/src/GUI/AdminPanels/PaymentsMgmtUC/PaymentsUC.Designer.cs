namespace ePOS.GUI.AdminPanels.PaymentsMgmtUC
{
    partial class PaymentsUC
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PaymentsUC));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            bsMain = new System.Windows.Forms.BindingSource(components);
            kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            dgvMain = new GUIs.Raw.FastKryptonDataGridView();
            cmsMain = new System.Windows.Forms.ContextMenuStrip(components);
            itemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            itemUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            itemExport = new System.Windows.Forms.ToolStripMenuItem();
            itemConfigColumns = new System.Windows.Forms.ToolStripMenuItem();
            pNavigation = new GUIs.Common.Admin.UpDownNavigation();
            panelButtons = new Krypton.Toolkit.KryptonPanel();
            btnDown = new Krypton.Toolkit.KryptonButton();
            btnUp = new Krypton.Toolkit.KryptonButton();
            btnNew = new Krypton.Toolkit.KryptonButton();
            btnEdit = new Krypton.Toolkit.KryptonButton();
            btnDelete = new Krypton.Toolkit.KryptonButton();
            displayweightDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            imageBitmapDataGridViewImageColumn = new System.Windows.Forms.DataGridViewImageColumn();
            nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            typeDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            currencyNameWithSymbolDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            isopencashDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            allowcashbackDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            isround = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            issurcharge = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            SecProfileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            maxamountDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            minamountDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            excessmode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            tipreduct_rate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            printqty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            isvisible = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            isactiveDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            IsSystemId = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            displayweight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)bsMain).BeginInit();
            ((System.ComponentModel.ISupportInitialize)kryptonPanel1).BeginInit();
            kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvMain).BeginInit();
            cmsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panelButtons).BeginInit();
            panelButtons.SuspendLayout();
            SuspendLayout();
            // 
            // bsMain
            // 
            bsMain.DataSource = typeof(StandardDataDb.Entities.Payments);
            // 
            // kryptonPanel1
            // 
            kryptonPanel1.Controls.Add(dgvMain);
            kryptonPanel1.Controls.Add(pNavigation);
            kryptonPanel1.Controls.Add(panelButtons);
            resources.ApplyResources(kryptonPanel1, "kryptonPanel1");
            kryptonPanel1.Name = "kryptonPanel1";
            // 
            // dgvMain
            // 
            dgvMain.AllowUserToAddRows = false;
            dgvMain.AllowUserToOrderColumns = true;
            dgvMain.AutoGenerateColumns = false;
            dgvMain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { displayweightDataGridViewTextBoxColumn, imageBitmapDataGridViewImageColumn, nameDataGridViewTextBoxColumn, typeDisplay, currencyNameWithSymbolDataGridViewTextBoxColumn, isopencashDataGridViewCheckBoxColumn, allowcashbackDataGridViewCheckBoxColumn, isround, issurcharge, SecProfileName, maxamountDataGridViewTextBoxColumn, minamountDataGridViewTextBoxColumn, excessmode, tipreduct_rate, printqty, isvisible, isactiveDataGridViewCheckBoxColumn, IsSystemId, id, displayweight });
            dgvMain.ContextMenuStrip = cmsMain;
            dgvMain.DataSource = bsMain;
            resources.ApplyResources(dgvMain, "dgvMain");
            dgvMain.EnableSelectionColumn = false;
            dgvMain.Name = "dgvMain";
            dgvMain.RowTemplate.Height = 60;
            dgvMain.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // cmsMain
            // 
            resources.ApplyResources(cmsMain, "cmsMain");
            cmsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { itemSelectAll, itemUnselectAll, toolStripSeparator2, itemExport, itemConfigColumns });
            cmsMain.Name = "cmsArticles";
            cmsMain.ShowImageMargin = false;
            // 
            // itemSelectAll
            // 
            itemSelectAll.Name = "itemSelectAll";
            resources.ApplyResources(itemSelectAll, "itemSelectAll");
            // 
            // itemUnselectAll
            // 
            itemUnselectAll.Name = "itemUnselectAll";
            resources.ApplyResources(itemUnselectAll, "itemUnselectAll");
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(toolStripSeparator2, "toolStripSeparator2");
            // 
            // itemExport
            // 
            itemExport.Name = "itemExport";
            resources.ApplyResources(itemExport, "itemExport");
            // 
            // itemConfigColumns
            // 
            itemConfigColumns.Name = "itemConfigColumns";
            resources.ApplyResources(itemConfigColumns, "itemConfigColumns");
            // 
            // pNavigation
            // 
            pNavigation.BindingSource = bsMain;
            resources.ApplyResources(pNavigation, "pNavigation");
            pNavigation.Name = "pNavigation";
            pNavigation.RefreshButtonVisible = true;
            // 
            // panelButtons
            // 
            panelButtons.Controls.Add(btnDown);
            panelButtons.Controls.Add(btnUp);
            panelButtons.Controls.Add(btnNew);
            panelButtons.Controls.Add(btnEdit);
            panelButtons.Controls.Add(btnDelete);
            resources.ApplyResources(panelButtons, "panelButtons");
            panelButtons.Name = "panelButtons";
            // 
            // btnDown
            // 
            resources.ApplyResources(btnDown, "btnDown");
            btnDown.Name = "btnDown";
            btnDown.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            btnDown.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
            btnDown.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            btnDown.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            btnDown.Values.Image = Properties.Resources.down_alt;
            btnDown.Values.Text = resources.GetString("btnDown.Values.Text");
            // 
            // btnUp
            // 
            resources.ApplyResources(btnUp, "btnUp");
            btnUp.Name = "btnUp";
            btnUp.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            btnUp.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
            btnUp.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            btnUp.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            btnUp.Values.Image = Properties.Resources.up_alt;
            btnUp.Values.Text = resources.GetString("btnUp.Values.Text");
            // 
            // btnNew
            // 
            resources.ApplyResources(btnNew, "btnNew");
            btnNew.Name = "btnNew";
            btnNew.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Green;
            btnNew.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            btnNew.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            btnNew.Values.Text = resources.GetString("btnNew.Values.Text");
            // 
            // btnEdit
            // 
            resources.ApplyResources(btnEdit, "btnEdit");
            btnEdit.Name = "btnEdit";
            btnEdit.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            btnEdit.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            btnEdit.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            btnEdit.Values.Text = resources.GetString("btnEdit.Values.Text");
            // 
            // btnDelete
            // 
            resources.ApplyResources(btnDelete, "btnDelete");
            btnDelete.Name = "btnDelete";
            btnDelete.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            btnDelete.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            btnDelete.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            btnDelete.Values.Text = resources.GetString("btnDelete.Values.Text");
            // 
            // displayweightDataGridViewTextBoxColumn
            // 
            displayweightDataGridViewTextBoxColumn.DataPropertyName = "displayweight";
            resources.ApplyResources(displayweightDataGridViewTextBoxColumn, "displayweightDataGridViewTextBoxColumn");
            displayweightDataGridViewTextBoxColumn.Name = "displayweightDataGridViewTextBoxColumn";
            // 
            // imageBitmapDataGridViewImageColumn
            // 
            imageBitmapDataGridViewImageColumn.DataPropertyName = "ImageBitmap";
            resources.ApplyResources(imageBitmapDataGridViewImageColumn, "imageBitmapDataGridViewImageColumn");
            imageBitmapDataGridViewImageColumn.Name = "imageBitmapDataGridViewImageColumn";
            imageBitmapDataGridViewImageColumn.ReadOnly = true;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            nameDataGridViewTextBoxColumn.DataPropertyName = "name";
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            nameDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            // 
            // typeDisplay
            // 
            typeDisplay.DataPropertyName = "typeDisplay";
            resources.ApplyResources(typeDisplay, "typeDisplay");
            typeDisplay.Name = "typeDisplay";
            typeDisplay.ReadOnly = true;
            // 
            // currencyNameWithSymbolDataGridViewTextBoxColumn
            // 
            currencyNameWithSymbolDataGridViewTextBoxColumn.DataPropertyName = "CurrencyNameWithSymbol";
            resources.ApplyResources(currencyNameWithSymbolDataGridViewTextBoxColumn, "currencyNameWithSymbolDataGridViewTextBoxColumn");
            currencyNameWithSymbolDataGridViewTextBoxColumn.Name = "currencyNameWithSymbolDataGridViewTextBoxColumn";
            currencyNameWithSymbolDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // isopencashDataGridViewCheckBoxColumn
            // 
            isopencashDataGridViewCheckBoxColumn.DataPropertyName = "isopencash";
            resources.ApplyResources(isopencashDataGridViewCheckBoxColumn, "isopencashDataGridViewCheckBoxColumn");
            isopencashDataGridViewCheckBoxColumn.Name = "isopencashDataGridViewCheckBoxColumn";
            isopencashDataGridViewCheckBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // allowcashbackDataGridViewCheckBoxColumn
            // 
            allowcashbackDataGridViewCheckBoxColumn.DataPropertyName = "IsCashBackAllowed";
            resources.ApplyResources(allowcashbackDataGridViewCheckBoxColumn, "allowcashbackDataGridViewCheckBoxColumn");
            allowcashbackDataGridViewCheckBoxColumn.Name = "allowcashbackDataGridViewCheckBoxColumn";
            allowcashbackDataGridViewCheckBoxColumn.ReadOnly = true;
            allowcashbackDataGridViewCheckBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // isround
            // 
            isround.DataPropertyName = "isround";
            resources.ApplyResources(isround, "isround");
            isround.Name = "isround";
            // 
            // issurcharge
            // 
            issurcharge.DataPropertyName = "issurcharge";
            resources.ApplyResources(issurcharge, "issurcharge");
            issurcharge.Name = "issurcharge";
            // 
            // SecProfileName
            // 
            SecProfileName.DataPropertyName = "SecProfileName";
            resources.ApplyResources(SecProfileName, "SecProfileName");
            SecProfileName.Name = "SecProfileName";
            SecProfileName.ReadOnly = true;
            // 
            // maxamountDataGridViewTextBoxColumn
            // 
            maxamountDataGridViewTextBoxColumn.DataPropertyName = "maxamount";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            maxamountDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(maxamountDataGridViewTextBoxColumn, "maxamountDataGridViewTextBoxColumn");
            maxamountDataGridViewTextBoxColumn.Name = "maxamountDataGridViewTextBoxColumn";
            // 
            // minamountDataGridViewTextBoxColumn
            // 
            minamountDataGridViewTextBoxColumn.DataPropertyName = "minamount";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            minamountDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(minamountDataGridViewTextBoxColumn, "minamountDataGridViewTextBoxColumn");
            minamountDataGridViewTextBoxColumn.Name = "minamountDataGridViewTextBoxColumn";
            // 
            // excessmode
            // 
            excessmode.DataPropertyName = "ExcessModeAllowed";
            resources.ApplyResources(excessmode, "excessmode");
            excessmode.Name = "excessmode";
            excessmode.ReadOnly = true;
            // 
            // tipreduct_rate
            // 
            tipreduct_rate.DataPropertyName = "tipreduct_rate";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.Format = "0.###%";
            tipreduct_rate.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(tipreduct_rate, "tipreduct_rate");
            tipreduct_rate.Name = "tipreduct_rate";
            tipreduct_rate.ReadOnly = true;
            // 
            // printqty
            // 
            printqty.DataPropertyName = "printqty";
            resources.ApplyResources(printqty, "printqty");
            printqty.Name = "printqty";
            // 
            // isvisible
            // 
            isvisible.DataPropertyName = "isvisible";
            resources.ApplyResources(isvisible, "isvisible");
            isvisible.Name = "isvisible";
            // 
            // isactiveDataGridViewCheckBoxColumn
            // 
            isactiveDataGridViewCheckBoxColumn.DataPropertyName = "isactive";
            resources.ApplyResources(isactiveDataGridViewCheckBoxColumn, "isactiveDataGridViewCheckBoxColumn");
            isactiveDataGridViewCheckBoxColumn.Name = "isactiveDataGridViewCheckBoxColumn";
            isactiveDataGridViewCheckBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // IsSystemId
            // 
            IsSystemId.DataPropertyName = "IsSystemId";
            resources.ApplyResources(IsSystemId, "IsSystemId");
            IsSystemId.Name = "IsSystemId";
            IsSystemId.ReadOnly = true;
            // 
            // id
            // 
            id.DataPropertyName = "id";
            resources.ApplyResources(id, "id");
            id.Name = "id";
            id.ReadOnly = true;
            // 
            // displayweight
            // 
            displayweight.DataPropertyName = "displayweight";
            resources.ApplyResources(displayweight, "displayweight");
            displayweight.Name = "displayweight";
            // 
            // PaymentsUC
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(kryptonPanel1);
            Name = "PaymentsUC";
            ((System.ComponentModel.ISupportInitialize)bsMain).EndInit();
            ((System.ComponentModel.ISupportInitialize)kryptonPanel1).EndInit();
            kryptonPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dgvMain).EndInit();
            cmsMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)panelButtons).EndInit();
            panelButtons.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.BindingSource bsMain;
        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private Krypton.Toolkit.KryptonPanel panelButtons;
        private Krypton.Toolkit.KryptonButton btnNew;
        private Krypton.Toolkit.KryptonButton btnEdit;
        private Krypton.Toolkit.KryptonButton btnDelete;
        private Krypton.Toolkit.KryptonButton btnDown;
        private Krypton.Toolkit.KryptonButton btnUp;
        internal GUIs.Raw.FastKryptonDataGridView dgvMain;
        private GUIs.Common.Admin.UpDownNavigation pNavigation;
        private System.Windows.Forms.ContextMenuStrip cmsMain;
        private System.Windows.Forms.ToolStripMenuItem itemSelectAll;
        private System.Windows.Forms.ToolStripMenuItem itemUnselectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem itemExport;
        private System.Windows.Forms.ToolStripMenuItem itemConfigColumns;
        private System.Windows.Forms.DataGridViewTextBoxColumn displayweightDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewImageColumn imageBitmapDataGridViewImageColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn typeDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn currencyNameWithSymbolDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isopencashDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn allowcashbackDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isround;
        private System.Windows.Forms.DataGridViewCheckBoxColumn issurcharge;
        private System.Windows.Forms.DataGridViewTextBoxColumn SecProfileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn maxamountDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn minamountDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn excessmode;
        private System.Windows.Forms.DataGridViewTextBoxColumn tipreduct_rate;
        private System.Windows.Forms.DataGridViewTextBoxColumn printqty;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isvisible;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isactiveDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsSystemId;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;
        private System.Windows.Forms.DataGridViewTextBoxColumn displayweight;
    }
}
