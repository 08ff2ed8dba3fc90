using System.Drawing;
using ePOS.Properties;
using GUIs.Keyboard;
using GUIs.Raw;

namespace ePOS.GUI.AdminPanels.ButtonsMgmtUC
{
    partial class MenusUC
    {
        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            DisposeModalForms();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de componentes

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ePOS.GUI.AdminPanels.ButtonsMgmtUC.MenusUC));
            System.Windows.Forms.DataGridViewCellStyle typeEnum_style = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle CategoriesDisplay_style = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle displayweight_style = new System.Windows.Forms.DataGridViewCellStyle();
            bsMain = new System.Windows.Forms.BindingSource(components);
            dgvMain = new GUIs.Raw.FastKryptonDataGridView();
            cmsMain = new System.Windows.Forms.ContextMenuStrip(components);
            itemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            itemUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            itemExport = new System.Windows.Forms.ToolStripMenuItem();
            itemConfigColumns = new System.Windows.Forms.ToolStripMenuItem();
            pNavigation = new GUIs.Common.Admin.UpDownNavigation();
            kryptonPanel2 = new Krypton.Toolkit.KryptonPanel();
            panelButtons = new Krypton.Toolkit.KryptonPanel();
            btnSetDefault = new Krypton.Toolkit.KryptonButton();
            btnDuplicate = new Krypton.Toolkit.KryptonButton();
            btnNew = new Krypton.Toolkit.KryptonButton();
            btnEdit = new Krypton.Toolkit.KryptonButton();
            btnDelete = new Krypton.Toolkit.KryptonButton();
            panelSearch = new Krypton.Toolkit.KryptonPanel();
            tableSearch = new System.Windows.Forms.TableLayoutPanel();
            flowMenuType = new System.Windows.Forms.FlowLayoutPanel();
            label1 = new System.Windows.Forms.Label();
            cbtnMenuItemsMiddle = new GUIs.Raw.FastKryptonCheckButton();
            cbtnMenuMisc = new GUIs.Raw.FastKryptonCheckButton();
            tableSearchText = new System.Windows.Forms.TableLayoutPanel();
            pictureBox3 = new System.Windows.Forms.PictureBox();
            lSimpleSearch = new System.Windows.Forms.Label();
            btnReset = new Krypton.Toolkit.KryptonButton();
            tbSimpleSearch = new GUIs.Keyboard.TextBoxKB();
            flowCtrlType = new System.Windows.Forms.FlowLayoutPanel();
            label2 = new System.Windows.Forms.Label();
            cbtnCtrlTypeRestaurant = new GUIs.Raw.FastKryptonCheckButton();
            cbtnCtrlTypeOrder = new GUIs.Raw.FastKryptonCheckButton();
            cbtnCtrlTypeSettlement = new GUIs.Raw.FastKryptonCheckButton();
            cbtnCtrlTypeAdmin = new GUIs.Raw.FastKryptonCheckButton();
            cbtnCtrlTypeKds = new GUIs.Raw.FastKryptonCheckButton();
            cbtnCtrlTypeOnline = new GUIs.Raw.FastKryptonCheckButton();
            checksetCtrlType = new Krypton.Toolkit.KryptonCheckSet(components);
            checksetMenuType = new Krypton.Toolkit.KryptonCheckSet(components);
            name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ctrlmodeEnum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            typeEnum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            CategoriesDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            descr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            col_SecProfileName = new Krypton.Toolkit.KryptonDataGridViewButtonColumn();
            isactive = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            IsDefault = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            displayweight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)bsMain).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgvMain).BeginInit();
            cmsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)kryptonPanel2).BeginInit();
            kryptonPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panelButtons).BeginInit();
            panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panelSearch).BeginInit();
            panelSearch.SuspendLayout();
            tableSearch.SuspendLayout();
            flowMenuType.SuspendLayout();
            tableSearchText.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox3).BeginInit();
            flowCtrlType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)checksetCtrlType).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checksetMenuType).BeginInit();
            SuspendLayout();
            // 
            // bsMain
            // 
            bsMain.AllowNew = true;
            bsMain.DataSource = typeof(StandardDataDb.Entities.Menus);
            bsMain.CurrentChanged += bsMain_CurrentChanged;
            // 
            // dgvMain
            // 
            dgvMain.AllowUserToAddRows = false;
            dgvMain.AllowUserToOrderColumns = true;
            dgvMain.AutoGenerateColumns = false;
            dgvMain.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dgvMain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { name, ctrlmodeEnum, typeEnum, CategoriesDisplay, descr, col_SecProfileName, isactive, IsDefault, displayweight, id });
            dgvMain.ContextMenuStrip = cmsMain;
            dgvMain.DataSource = bsMain;
            resources.ApplyResources(dgvMain, "dgvMain");
            dgvMain.EnableSelectionColumn = false;
            dgvMain.Name = "dgvMain";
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
            // kryptonPanel2
            // 
            kryptonPanel2.Controls.Add(dgvMain);
            kryptonPanel2.Controls.Add(pNavigation);
            kryptonPanel2.Controls.Add(panelButtons);
            kryptonPanel2.Controls.Add(panelSearch);
            resources.ApplyResources(kryptonPanel2, "kryptonPanel2");
            kryptonPanel2.Name = "kryptonPanel2";
            // 
            // panelButtons
            // 
            panelButtons.Controls.Add(btnSetDefault);
            panelButtons.Controls.Add(btnDuplicate);
            panelButtons.Controls.Add(btnNew);
            panelButtons.Controls.Add(btnEdit);
            panelButtons.Controls.Add(btnDelete);
            resources.ApplyResources(panelButtons, "panelButtons");
            panelButtons.Name = "panelButtons";
            // 
            // btnSetDefault
            // 
            resources.ApplyResources(btnSetDefault, "btnSetDefault");
            btnSetDefault.Name = "btnSetDefault";
            btnSetDefault.StateCommon.Content.ShortText.Color1 = Color.DarkOrange;
            btnSetDefault.StateCommon.Content.ShortText.Font = new Font("Verdana", 10F, FontStyle.Bold);
            btnSetDefault.StateDisabled.Content.ShortText.Color1 = Color.Gray;
            btnSetDefault.Values.Text = resources.GetString("btnSetDefault.Values.Text");
            btnSetDefault.Click += btnSetDefault_Click;
            // 
            // btnDuplicate
            // 
            resources.ApplyResources(btnDuplicate, "btnDuplicate");
            btnDuplicate.Name = "btnDuplicate";
            btnDuplicate.StateCommon.Content.ShortText.Color1 = Color.OliveDrab;
            btnDuplicate.StateCommon.Content.ShortText.Font = new Font("Verdana", 10F, FontStyle.Bold);
            btnDuplicate.StateDisabled.Content.ShortText.Color1 = Color.Gray;
            btnDuplicate.Values.Text = resources.GetString("btnDuplicate.Values.Text");
            // 
            // btnNew
            // 
            resources.ApplyResources(btnNew, "btnNew");
            btnNew.Name = "btnNew";
            btnNew.StateCommon.Content.ShortText.Color1 = Color.Green;
            btnNew.StateCommon.Content.ShortText.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            btnNew.StateDisabled.Content.ShortText.Color1 = Color.Gray;
            btnNew.Values.Text = resources.GetString("btnNew.Values.Text");
            // 
            // btnEdit
            // 
            resources.ApplyResources(btnEdit, "btnEdit");
            btnEdit.Name = "btnEdit";
            btnEdit.StateCommon.Content.ShortText.Color1 = Color.Blue;
            btnEdit.StateCommon.Content.ShortText.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            btnEdit.StateDisabled.Content.ShortText.Color1 = Color.Gray;
            btnEdit.Values.Text = resources.GetString("btnEdit.Values.Text");
            // 
            // btnDelete
            // 
            resources.ApplyResources(btnDelete, "btnDelete");
            btnDelete.Name = "btnDelete";
            btnDelete.StateCommon.Content.ShortText.Color1 = Color.Red;
            btnDelete.StateCommon.Content.ShortText.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            btnDelete.StateDisabled.Content.ShortText.Color1 = Color.Gray;
            btnDelete.Values.Text = resources.GetString("btnDelete.Values.Text");
            // 
            // panelSearch
            // 
            resources.ApplyResources(panelSearch, "panelSearch");
            panelSearch.Controls.Add(tableSearch);
            panelSearch.Name = "panelSearch";
            // 
            // tableSearch
            // 
            resources.ApplyResources(tableSearch, "tableSearch");
            tableSearch.BackColor = Color.Transparent;
            tableSearch.Controls.Add(flowMenuType, 0, 2);
            tableSearch.Controls.Add(tableSearchText, 0, 0);
            tableSearch.Controls.Add(flowCtrlType, 0, 1);
            tableSearch.Name = "tableSearch";
            // 
            // flowMenuType
            // 
            resources.ApplyResources(flowMenuType, "flowMenuType");
            flowMenuType.Controls.Add(label1);
            flowMenuType.Controls.Add(cbtnMenuItemsMiddle);
            flowMenuType.Controls.Add(cbtnMenuMisc);
            flowMenuType.Name = "flowMenuType";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.BackColor = Color.Transparent;
            label1.ForeColor = Color.Black;
            label1.Name = "label1";
            // 
            // cbtnMenuItemsMiddle
            // 
            cbtnMenuItemsMiddle.BgColor = Color.Empty;
            cbtnMenuItemsMiddle.BgColorChecked = Color.Empty;
            cbtnMenuItemsMiddle.BorderColor = Color.Empty;
            cbtnMenuItemsMiddle.BorderColorChecked = Color.Empty;
            cbtnMenuItemsMiddle.BorderWidthChecked = -1;
            cbtnMenuItemsMiddle.EditMode = false;
            resources.ApplyResources(cbtnMenuItemsMiddle, "cbtnMenuItemsMiddle");
            cbtnMenuItemsMiddle.Name = "cbtnMenuItemsMiddle";
            cbtnMenuItemsMiddle.OriginalBackImage = null;
            cbtnMenuItemsMiddle.OriginalExtraText = null;
            cbtnMenuItemsMiddle.OriginalImage = null;
            cbtnMenuItemsMiddle.OriginalText = "Items Middle";
            cbtnMenuItemsMiddle.ReloadTextAndImageOnSizeChanged = true;
            cbtnMenuItemsMiddle.StateCommon.Content.ShortText.Font = new Font("Verdana", 8.25F, FontStyle.Bold);
            cbtnMenuItemsMiddle.TextWrapping = true;
            cbtnMenuItemsMiddle.Values.ExtraText = resources.GetString("cbtnMenuItemsMiddle.Values.ExtraText");
            cbtnMenuItemsMiddle.Values.Text = resources.GetString("cbtnMenuItemsMiddle.Values.Text");
            // 
            // cbtnMenuMisc
            // 
            cbtnMenuMisc.BgColor = Color.Empty;
            cbtnMenuMisc.BgColorChecked = Color.Empty;
            cbtnMenuMisc.BorderColor = Color.Empty;
            cbtnMenuMisc.BorderColorChecked = Color.Empty;
            cbtnMenuMisc.BorderWidthChecked = -1;
            cbtnMenuMisc.EditMode = false;
            resources.ApplyResources(cbtnMenuMisc, "cbtnMenuMisc");
            cbtnMenuMisc.Name = "cbtnMenuMisc";
            cbtnMenuMisc.OriginalBackImage = null;
            cbtnMenuMisc.OriginalExtraText = null;
            cbtnMenuMisc.OriginalImage = null;
            cbtnMenuMisc.OriginalText = "Miscellaneous";
            cbtnMenuMisc.ReloadTextAndImageOnSizeChanged = true;
            cbtnMenuMisc.StateCommon.Content.ShortText.Font = new Font("Verdana", 8.25F);
            cbtnMenuMisc.TextWrapping = true;
            cbtnMenuMisc.Values.ExtraText = resources.GetString("cbtnMenuMisc.Values.ExtraText");
            cbtnMenuMisc.Values.Text = resources.GetString("cbtnMenuMisc.Values.Text");
            // 
            // tableSearchText
            // 
            resources.ApplyResources(tableSearchText, "tableSearchText");
            tableSearchText.BackColor = Color.Transparent;
            tableSearchText.Controls.Add(pictureBox3, 0, 0);
            tableSearchText.Controls.Add(lSimpleSearch, 1, 0);
            tableSearchText.Controls.Add(btnReset, 3, 0);
            tableSearchText.Controls.Add(tbSimpleSearch, 2, 0);
            tableSearchText.Name = "tableSearchText";
            // 
            // pictureBox3
            // 
            resources.ApplyResources(pictureBox3, "pictureBox3");
            pictureBox3.BackColor = Color.Transparent;
            pictureBox3.BackgroundImage = Resources.search;
            pictureBox3.Name = "pictureBox3";
            pictureBox3.TabStop = false;
            // 
            // lSimpleSearch
            // 
            resources.ApplyResources(lSimpleSearch, "lSimpleSearch");
            lSimpleSearch.BackColor = Color.Transparent;
            lSimpleSearch.ForeColor = Color.Black;
            lSimpleSearch.Name = "lSimpleSearch";
            // 
            // btnReset
            // 
            resources.ApplyResources(btnReset, "btnReset");
            btnReset.Name = "btnReset";
            btnReset.StateCommon.Content.ShortText.Color1 = Color.Red;
            btnReset.StateCommon.Content.ShortText.Font = new Font("Verdana", 14F, FontStyle.Bold);
            btnReset.Values.Text = resources.GetString("btnReset.Values.Text");
            btnReset.Click += btnReset_Click;
            // 
            // tbSimpleSearch
            // 
            resources.ApplyResources(tbSimpleSearch, "tbSimpleSearch");
            tbSimpleSearch.KeyboardCheckGlobalFirst = true;
            tbSimpleSearch.KeyboardISACTIVE = true;
            tbSimpleSearch.KeyboardLocalOn = true;
            tbSimpleSearch.KeyboardUseNumericOnly = false;
            tbSimpleSearch.KeyboardUseNumericTextMode = false;
            tbSimpleSearch.Name = "tbSimpleSearch";
            tbSimpleSearch.OmitAutomaticUppercase = false;
            tbSimpleSearch.OmitNewLineChars = false;
            tbSimpleSearch.TextChanged += btnSearch_Click;
            tbSimpleSearch.KeyPress += enterSearch_KeyPress;
            // 
            // flowCtrlType
            // 
            resources.ApplyResources(flowCtrlType, "flowCtrlType");
            flowCtrlType.Controls.Add(label2);
            flowCtrlType.Controls.Add(cbtnCtrlTypeRestaurant);
            flowCtrlType.Controls.Add(cbtnCtrlTypeOrder);
            flowCtrlType.Controls.Add(cbtnCtrlTypeSettlement);
            flowCtrlType.Controls.Add(cbtnCtrlTypeAdmin);
            flowCtrlType.Controls.Add(cbtnCtrlTypeKds);
            flowCtrlType.Controls.Add(cbtnCtrlTypeOnline);
            flowCtrlType.Name = "flowCtrlType";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.BackColor = Color.Transparent;
            label2.ForeColor = Color.Black;
            label2.Name = "label2";
            // 
            // cbtnCtrlTypeRestaurant
            // 
            cbtnCtrlTypeRestaurant.BgColor = Color.Empty;
            cbtnCtrlTypeRestaurant.BgColorChecked = Color.Empty;
            cbtnCtrlTypeRestaurant.BorderColor = Color.Empty;
            cbtnCtrlTypeRestaurant.BorderColorChecked = Color.Empty;
            cbtnCtrlTypeRestaurant.BorderWidthChecked = -1;
            cbtnCtrlTypeRestaurant.EditMode = false;
            resources.ApplyResources(cbtnCtrlTypeRestaurant, "cbtnCtrlTypeRestaurant");
            cbtnCtrlTypeRestaurant.Name = "cbtnCtrlTypeRestaurant";
            cbtnCtrlTypeRestaurant.OriginalBackImage = null;
            cbtnCtrlTypeRestaurant.OriginalExtraText = null;
            cbtnCtrlTypeRestaurant.OriginalImage = null;
            cbtnCtrlTypeRestaurant.OriginalText = "Restaurant";
            cbtnCtrlTypeRestaurant.ReloadTextAndImageOnSizeChanged = true;
            cbtnCtrlTypeRestaurant.StateCommon.Content.ShortText.Font = new Font("Verdana", 8.25F, FontStyle.Bold);
            cbtnCtrlTypeRestaurant.TextWrapping = true;
            cbtnCtrlTypeRestaurant.Values.ExtraText = resources.GetString("cbtnCtrlTypeRestaurant.Values.ExtraText");
            cbtnCtrlTypeRestaurant.Values.Text = resources.GetString("cbtnCtrlTypeRestaurant.Values.Text");
            // 
            // cbtnCtrlTypeOrder
            // 
            cbtnCtrlTypeOrder.BgColor = Color.Empty;
            cbtnCtrlTypeOrder.BgColorChecked = Color.Empty;
            cbtnCtrlTypeOrder.BorderColor = Color.Empty;
            cbtnCtrlTypeOrder.BorderColorChecked = Color.Empty;
            cbtnCtrlTypeOrder.BorderWidthChecked = -1;
            cbtnCtrlTypeOrder.EditMode = false;
            resources.ApplyResources(cbtnCtrlTypeOrder, "cbtnCtrlTypeOrder");
            cbtnCtrlTypeOrder.Name = "cbtnCtrlTypeOrder";
            cbtnCtrlTypeOrder.OriginalBackImage = null;
            cbtnCtrlTypeOrder.OriginalExtraText = null;
            cbtnCtrlTypeOrder.OriginalImage = null;
            cbtnCtrlTypeOrder.OriginalText = "Order";
            cbtnCtrlTypeOrder.ReloadTextAndImageOnSizeChanged = true;
            cbtnCtrlTypeOrder.StateCommon.Content.ShortText.Font = new Font("Verdana", 8.25F, FontStyle.Bold);
            cbtnCtrlTypeOrder.TextWrapping = true;
            cbtnCtrlTypeOrder.Values.ExtraText = resources.GetString("cbtnCtrlTypeOrder.Values.ExtraText");
            cbtnCtrlTypeOrder.Values.Text = resources.GetString("cbtnCtrlTypeOrder.Values.Text");
            // 
            // cbtnCtrlTypeSettlement
            // 
            cbtnCtrlTypeSettlement.BgColor = Color.Empty;
            cbtnCtrlTypeSettlement.BgColorChecked = Color.Empty;
            cbtnCtrlTypeSettlement.BorderColor = Color.Empty;
            cbtnCtrlTypeSettlement.BorderColorChecked = Color.Empty;
            cbtnCtrlTypeSettlement.BorderWidthChecked = -1;
            cbtnCtrlTypeSettlement.EditMode = false;
            resources.ApplyResources(cbtnCtrlTypeSettlement, "cbtnCtrlTypeSettlement");
            cbtnCtrlTypeSettlement.Name = "cbtnCtrlTypeSettlement";
            cbtnCtrlTypeSettlement.OriginalBackImage = null;
            cbtnCtrlTypeSettlement.OriginalExtraText = null;
            cbtnCtrlTypeSettlement.OriginalImage = null;
            cbtnCtrlTypeSettlement.OriginalText = "Settlement";
            cbtnCtrlTypeSettlement.ReloadTextAndImageOnSizeChanged = true;
            cbtnCtrlTypeSettlement.StateCommon.Content.ShortText.Font = new Font("Verdana", 8.25F);
            cbtnCtrlTypeSettlement.TextWrapping = true;
            cbtnCtrlTypeSettlement.Values.ExtraText = resources.GetString("cbtnCtrlTypeSettlement.Values.ExtraText");
            cbtnCtrlTypeSettlement.Values.Text = resources.GetString("cbtnCtrlTypeSettlement.Values.Text");
            // 
            // cbtnCtrlTypeAdmin
            // 
            cbtnCtrlTypeAdmin.BgColor = Color.Empty;
            cbtnCtrlTypeAdmin.BgColorChecked = Color.Empty;
            cbtnCtrlTypeAdmin.BorderColor = Color.Empty;
            cbtnCtrlTypeAdmin.BorderColorChecked = Color.Empty;
            cbtnCtrlTypeAdmin.BorderWidthChecked = -1;
            cbtnCtrlTypeAdmin.EditMode = false;
            resources.ApplyResources(cbtnCtrlTypeAdmin, "cbtnCtrlTypeAdmin");
            cbtnCtrlTypeAdmin.Name = "cbtnCtrlTypeAdmin";
            cbtnCtrlTypeAdmin.OriginalBackImage = null;
            cbtnCtrlTypeAdmin.OriginalExtraText = null;
            cbtnCtrlTypeAdmin.OriginalImage = null;
            cbtnCtrlTypeAdmin.OriginalText = "Admin";
            cbtnCtrlTypeAdmin.ReloadTextAndImageOnSizeChanged = true;
            cbtnCtrlTypeAdmin.StateCommon.Content.ShortText.Font = new Font("Verdana", 8.25F);
            cbtnCtrlTypeAdmin.TextWrapping = true;
            cbtnCtrlTypeAdmin.Values.ExtraText = resources.GetString("cbtnCtrlTypeAdmin.Values.ExtraText");
            cbtnCtrlTypeAdmin.Values.Text = resources.GetString("cbtnCtrlTypeAdmin.Values.Text");
            // 
            // cbtnCtrlTypeKds
            // 
            cbtnCtrlTypeKds.BgColor = Color.Empty;
            cbtnCtrlTypeKds.BgColorChecked = Color.Empty;
            cbtnCtrlTypeKds.BorderColor = Color.Empty;
            cbtnCtrlTypeKds.BorderColorChecked = Color.Empty;
            cbtnCtrlTypeKds.BorderWidthChecked = -1;
            cbtnCtrlTypeKds.EditMode = false;
            resources.ApplyResources(cbtnCtrlTypeKds, "cbtnCtrlTypeKds");
            cbtnCtrlTypeKds.Name = "cbtnCtrlTypeKds";
            cbtnCtrlTypeKds.OriginalBackImage = null;
            cbtnCtrlTypeKds.OriginalExtraText = null;
            cbtnCtrlTypeKds.OriginalImage = null;
            cbtnCtrlTypeKds.OriginalText = "KDS";
            cbtnCtrlTypeKds.ReloadTextAndImageOnSizeChanged = true;
            cbtnCtrlTypeKds.StateCommon.Content.ShortText.Font = new Font("Verdana", 8.25F);
            cbtnCtrlTypeKds.TextWrapping = true;
            cbtnCtrlTypeKds.Values.ExtraText = resources.GetString("cbtnCtrlTypeKds.Values.ExtraText");
            cbtnCtrlTypeKds.Values.Text = resources.GetString("cbtnCtrlTypeKds.Values.Text");
            // 
            // cbtnCtrlTypeOnline
            // 
            cbtnCtrlTypeOnline.BgColor = Color.Empty;
            cbtnCtrlTypeOnline.BgColorChecked = Color.Empty;
            cbtnCtrlTypeOnline.BorderColor = Color.Empty;
            cbtnCtrlTypeOnline.BorderColorChecked = Color.Empty;
            cbtnCtrlTypeOnline.BorderWidthChecked = -1;
            cbtnCtrlTypeOnline.EditMode = false;
            resources.ApplyResources(cbtnCtrlTypeOnline, "cbtnCtrlTypeOnline");
            cbtnCtrlTypeOnline.Name = "cbtnCtrlTypeOnline";
            cbtnCtrlTypeOnline.OriginalBackImage = null;
            cbtnCtrlTypeOnline.OriginalExtraText = null;
            cbtnCtrlTypeOnline.OriginalImage = null;
            cbtnCtrlTypeOnline.OriginalText = "Online";
            cbtnCtrlTypeOnline.ReloadTextAndImageOnSizeChanged = true;
            cbtnCtrlTypeOnline.StateCommon.Content.ShortText.Font = new Font("Verdana", 8.25F, FontStyle.Bold | FontStyle.Italic);
            cbtnCtrlTypeOnline.TextWrapping = true;
            cbtnCtrlTypeOnline.Values.ExtraText = resources.GetString("cbtnCtrlTypeOnline.Values.ExtraText");
            cbtnCtrlTypeOnline.Values.Text = resources.GetString("cbtnCtrlTypeOnline.Values.Text");
            // 
            // checksetCtrlType
            // 
            checksetCtrlType.AllowUncheck = true;
            checksetCtrlType.CheckButtons.Add(cbtnCtrlTypeRestaurant);
            checksetCtrlType.CheckButtons.Add(cbtnCtrlTypeOrder);
            checksetCtrlType.CheckButtons.Add(cbtnCtrlTypeSettlement);
            checksetCtrlType.CheckButtons.Add(cbtnCtrlTypeAdmin);
            checksetCtrlType.CheckButtons.Add(cbtnCtrlTypeOnline);
            checksetCtrlType.CheckButtons.Add(cbtnCtrlTypeKds);
            checksetCtrlType.CheckedButtonChanged += checksetCtrlType_CheckedButtonChanged;
            // 
            // checksetMenuType
            // 
            checksetMenuType.AllowUncheck = true;
            checksetMenuType.CheckButtons.Add(cbtnMenuItemsMiddle);
            checksetMenuType.CheckButtons.Add(cbtnMenuMisc);
            checksetMenuType.CheckedButtonChanged += checksetMenuType_CheckedButtonChanged;
            // 
            // name
            // 
            name.DataPropertyName = "name";
            resources.ApplyResources(name, "name");
            name.Name = "name";
            // 
            // ctrlmodeEnum
            // 
            ctrlmodeEnum.DataPropertyName = "ctrlmodeEnum";
            resources.ApplyResources(ctrlmodeEnum, "ctrlmodeEnum");
            ctrlmodeEnum.Name = "ctrlmodeEnum";
            ctrlmodeEnum.ReadOnly = true;
            // 
            // typeEnum
            // 
            typeEnum.DataPropertyName = "typeDisplay";
            typeEnum_style.Font = new Font("Verdana", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 238);
            typeEnum.DefaultCellStyle = typeEnum_style;
            resources.ApplyResources(typeEnum, "typeEnum");
            typeEnum.Name = "typeEnum";
            typeEnum.ReadOnly = true;
            // 
            // CategoriesDisplay
            // 
            CategoriesDisplay.DataPropertyName = "CategoriesDisplay";
            CategoriesDisplay_style.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            CategoriesDisplay.DefaultCellStyle = CategoriesDisplay_style;
            resources.ApplyResources(CategoriesDisplay, "CategoriesDisplay");
            CategoriesDisplay.Name = "CategoriesDisplay";
            CategoriesDisplay.ReadOnly = true;
            // 
            // descr
            // 
            descr.DataPropertyName = "descr";
            resources.ApplyResources(descr, "descr");
            descr.Name = "descr";
            // 
            // col_SecProfileName
            // 
            col_SecProfileName.DataPropertyName = "SecProfileName";
            resources.ApplyResources(col_SecProfileName, "col_SecProfileName");
            col_SecProfileName.Name = "col_SecProfileName";
            col_SecProfileName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // isactive
            // 
            isactive.DataPropertyName = "isactive";
            resources.ApplyResources(isactive, "isactive");
            isactive.Name = "isactive";
            isactive.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // IsDefault
            // 
            IsDefault.DataPropertyName = "IsDefaultCached";
            resources.ApplyResources(IsDefault, "IsDefault");
            IsDefault.Name = "IsDefault";
            IsDefault.ReadOnly = true;
            IsDefault.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // displayweight
            // 
            displayweight.DataPropertyName = "displayweight";
            displayweight_style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            displayweight.DefaultCellStyle = displayweight_style;
            resources.ApplyResources(displayweight, "displayweight");
            displayweight.Name = "displayweight";
            // 
            // id
            // 
            id.DataPropertyName = "id";
            resources.ApplyResources(id, "id");
            id.Name = "id";
            id.ReadOnly = true;
            // 
            // MenusUC
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(kryptonPanel2);
            Name = "MenusUC";
            ((System.ComponentModel.ISupportInitialize)bsMain).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgvMain).EndInit();
            cmsMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)kryptonPanel2).EndInit();
            kryptonPanel2.ResumeLayout(false);
            kryptonPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)panelButtons).EndInit();
            panelButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)panelSearch).EndInit();
            panelSearch.ResumeLayout(false);
            panelSearch.PerformLayout();
            tableSearch.ResumeLayout(false);
            tableSearch.PerformLayout();
            flowMenuType.ResumeLayout(false);
            flowMenuType.PerformLayout();
            tableSearchText.ResumeLayout(false);
            tableSearchText.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox3).EndInit();
            flowCtrlType.ResumeLayout(false);
            flowCtrlType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)checksetCtrlType).EndInit();
            ((System.ComponentModel.ISupportInitialize)checksetMenuType).EndInit();
            ResumeLayout(false);
        }

        #endregion

        internal GUIs.Raw.FastKryptonDataGridView dgvMain;
        private GUIs.Common.Admin.UpDownNavigation pNavigation;

        private System.Windows.Forms.BindingSource bsMain;
        private Krypton.Toolkit.KryptonPanel kryptonPanel2;
        private System.Windows.Forms.TableLayoutPanel tableSearchText;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Label lSimpleSearch;
        private Krypton.Toolkit.KryptonButton btnReset;
        private TextBoxKB tbSimpleSearch;
        internal Krypton.Toolkit.KryptonPanel panelButtons;
        private Krypton.Toolkit.KryptonButton btnDuplicate;
        private Krypton.Toolkit.KryptonButton btnNew;
        private Krypton.Toolkit.KryptonButton btnEdit;
        private Krypton.Toolkit.KryptonButton btnDelete;
        private System.Windows.Forms.TableLayoutPanel tableSearch;
        private System.Windows.Forms.FlowLayoutPanel flowMenuType;
        private FastKryptonCheckButton cbtnMenuItemsMiddle;
        private System.Windows.Forms.FlowLayoutPanel flowCtrlType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private FastKryptonCheckButton cbtnCtrlTypeOrder;
        private FastKryptonCheckButton cbtnCtrlTypeRestaurant;
        private FastKryptonCheckButton cbtnCtrlTypeAdmin;
        private FastKryptonCheckButton cbtnCtrlTypeOnline;
        private FastKryptonCheckButton cbtnCtrlTypeSettlement;
        private FastKryptonCheckButton cbtnMenuMisc;
        private Krypton.Toolkit.KryptonCheckSet checksetCtrlType;
        private Krypton.Toolkit.KryptonCheckSet checksetMenuType;
        private FastKryptonCheckButton cbtnCtrlTypeKds;
        private Krypton.Toolkit.KryptonPanel panelSearch;
        private Krypton.Toolkit.KryptonButton btnSetDefault;
        private System.Windows.Forms.ContextMenuStrip cmsMain;
        private System.Windows.Forms.ToolStripMenuItem itemSelectAll;
        private System.Windows.Forms.ToolStripMenuItem itemUnselectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem itemExport;
        private System.Windows.Forms.ToolStripMenuItem itemConfigColumns;
        private System.Windows.Forms.DataGridViewTextBoxColumn name;
        private System.Windows.Forms.DataGridViewTextBoxColumn ctrlmodeEnum;
        private System.Windows.Forms.DataGridViewTextBoxColumn typeEnum;
        private System.Windows.Forms.DataGridViewTextBoxColumn CategoriesDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn descr;
        private Krypton.Toolkit.KryptonDataGridViewButtonColumn col_SecProfileName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isactive;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsDefault;
        private System.Windows.Forms.DataGridViewTextBoxColumn displayweight;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;
    }
}
