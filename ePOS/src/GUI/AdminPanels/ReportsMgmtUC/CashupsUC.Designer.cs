using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using GUIs;
using GUIs.Common.Admin;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using Krypton.Toolkit;
using System.Windows.Forms;
using System.Drawing;
using GUIs.Raw;
using Equin.ApplicationFramework;

namespace ePOS.GUI.AdminPanels.ReportsMgmtUC
{
    partial class CashupsUC
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CashupsUC));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvMain = new GUIs.Raw.FastKryptonDataGridView();
            this.nr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusEnum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CreateEodNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DrawerCrNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DrawerOptionName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FloatDrawerLogTotalBrutto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FloatCashupLogComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.createdLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CreateSessionUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.checkedoutLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CheckedoutSessionUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.countedLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CountedSessionUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.commentDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmsMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.itemUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.itemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.itemConfigColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.bsMain = new System.Windows.Forms.BindingSource(this.components);
            this.pNavigation = new GUIs.Common.Admin.UpDownNavigation();
            this.panelButtons = new Krypton.Toolkit.KryptonPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.kryptonLabel2 = new Krypton.Toolkit.KryptonLabel();
            this.btnCashup = new Krypton.Toolkit.KryptonButton();
            this.btnCheckOut = new Krypton.Toolkit.KryptonButton();
            this.btnShowReceipts = new Krypton.Toolkit.KryptonButton();
            this.btnShowPaids = new Krypton.Toolkit.KryptonButton();
            this.btnEdit = new Krypton.Toolkit.KryptonButton();
            this.gbSearch = new Krypton.Toolkit.KryptonGroupBox();
            this.kryptonLabel1 = new Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel5 = new Krypton.Toolkit.KryptonLabel();
            this.btnUser_Clear = new Krypton.Toolkit.KryptonButton();
            this.btnEod_Clear = new Krypton.Toolkit.KryptonButton();
            this.bStatusCounted = new Krypton.Toolkit.KryptonCheckBox();
            this.bStatusCheckedOut = new Krypton.Toolkit.KryptonCheckBox();
            this.cbEod = new GUIs.Raw.EntityDropButton();
            this.bStatusActive = new Krypton.Toolkit.KryptonCheckBox();
            this.cbUser = new GUIs.Raw.EntityDropButton();
            this.btnReset = new Krypton.Toolkit.KryptonButton();
            this.btnSearch = new Krypton.Toolkit.KryptonButton();
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).BeginInit();
            this.cmsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch.Panel)).BeginInit();
            this.gbSearch.Panel.SuspendLayout();
            this.gbSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvMain
            // 
            this.dgvMain.AllowUserToAddRows = false;
            this.dgvMain.AllowUserToOrderColumns = true;
            this.dgvMain.AutoGenerateColumns = false;
            this.dgvMain.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvMain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nr,
            this.statusEnum,
            this.CreateEodNr,
            this.DrawerCrNr,
            this.DrawerOptionName,
            this.FloatDrawerLogTotalBrutto,
            this.FloatCashupLogComment,
            this.createdLocal,
            this.CreateSessionUserName,
            this.checkedoutLocal,
            this.CheckedoutSessionUserName,
            this.countedLocal,
            this.CountedSessionUserName,
            this.commentDataGridViewTextBoxColumn,
            this.id});
            this.dgvMain.ContextMenuStrip = this.cmsMain;
            this.dgvMain.DataSource = this.bsMain;
            resources.ApplyResources(this.dgvMain, "dgvMain");
            this.dgvMain.EnableSelectionColumn = false;
            this.dgvMain.Name = "dgvMain";
            this.dgvMain.ReadOnly = true;
            this.dgvMain.RowHeadersVisible = false;
            this.dgvMain.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // nr
            // 
            this.nr.DataPropertyName = "nr";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.nr.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.nr, "nr");
            this.nr.Name = "nr";
            this.nr.ReadOnly = true;
            // 
            // statusEnum
            // 
            this.statusEnum.DataPropertyName = "StatusName";
            resources.ApplyResources(this.statusEnum, "statusEnum");
            this.statusEnum.Name = "statusEnum";
            this.statusEnum.ReadOnly = true;
            // 
            // CreateEodNr
            // 
            this.CreateEodNr.DataPropertyName = "CreateEodNr";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.CreateEodNr.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.CreateEodNr, "CreateEodNr");
            this.CreateEodNr.Name = "CreateEodNr";
            this.CreateEodNr.ReadOnly = true;
            // 
            // DrawerCrNr
            // 
            this.DrawerCrNr.DataPropertyName = "DrawerCrNr";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.DrawerCrNr.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.DrawerCrNr, "DrawerCrNr");
            this.DrawerCrNr.Name = "DrawerCrNr";
            this.DrawerCrNr.ReadOnly = true;
            // 
            // DrawerOptionName
            // 
            this.DrawerOptionName.DataPropertyName = "DrawerOptionName";
            resources.ApplyResources(this.DrawerOptionName, "DrawerOptionName");
            this.DrawerOptionName.Name = "DrawerOptionName";
            this.DrawerOptionName.ReadOnly = true;
            // 
            // FloatDrawerLogTotalBrutto
            // 
            this.FloatDrawerLogTotalBrutto.DataPropertyName = "FloatCashupLogTotalBrutto";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.Format = "N2";
            this.FloatDrawerLogTotalBrutto.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.FloatDrawerLogTotalBrutto, "FloatDrawerLogTotalBrutto");
            this.FloatDrawerLogTotalBrutto.Name = "FloatDrawerLogTotalBrutto";
            this.FloatDrawerLogTotalBrutto.ReadOnly = true;
            // 
            // FloatCashupLogComment
            // 
            this.FloatCashupLogComment.DataPropertyName = "FloatCashupLogComment";
            resources.ApplyResources(this.FloatCashupLogComment, "FloatCashupLogComment");
            this.FloatCashupLogComment.Name = "FloatCashupLogComment";
            this.FloatCashupLogComment.ReadOnly = true;
            // 
            // createdLocal
            // 
            this.createdLocal.DataPropertyName = "createdLocal";
            resources.ApplyResources(this.createdLocal, "createdLocal");
            this.createdLocal.Name = "createdLocal";
            this.createdLocal.ReadOnly = true;
            // 
            // CreateSessionUserName
            // 
            this.CreateSessionUserName.DataPropertyName = "CreateSessionUserName";
            resources.ApplyResources(this.CreateSessionUserName, "CreateSessionUserName");
            this.CreateSessionUserName.Name = "CreateSessionUserName";
            this.CreateSessionUserName.ReadOnly = true;
            // 
            // checkedoutLocal
            // 
            this.checkedoutLocal.DataPropertyName = "checkedoutLocal";
            resources.ApplyResources(this.checkedoutLocal, "checkedoutLocal");
            this.checkedoutLocal.Name = "checkedoutLocal";
            this.checkedoutLocal.ReadOnly = true;
            // 
            // CheckedoutSessionUserName
            // 
            this.CheckedoutSessionUserName.DataPropertyName = "CheckedoutSessionUserName";
            resources.ApplyResources(this.CheckedoutSessionUserName, "CheckedoutSessionUserName");
            this.CheckedoutSessionUserName.Name = "CheckedoutSessionUserName";
            this.CheckedoutSessionUserName.ReadOnly = true;
            // 
            // countedLocal
            // 
            this.countedLocal.DataPropertyName = "countedLocal";
            resources.ApplyResources(this.countedLocal, "countedLocal");
            this.countedLocal.Name = "countedLocal";
            this.countedLocal.ReadOnly = true;
            // 
            // CountedSessionUserName
            // 
            this.CountedSessionUserName.DataPropertyName = "CountedSessionUserName";
            resources.ApplyResources(this.CountedSessionUserName, "CountedSessionUserName");
            this.CountedSessionUserName.Name = "CountedSessionUserName";
            this.CountedSessionUserName.ReadOnly = true;
            // 
            // commentDataGridViewTextBoxColumn
            // 
            this.commentDataGridViewTextBoxColumn.DataPropertyName = "comment";
            resources.ApplyResources(this.commentDataGridViewTextBoxColumn, "commentDataGridViewTextBoxColumn");
            this.commentDataGridViewTextBoxColumn.Name = "commentDataGridViewTextBoxColumn";
            this.commentDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            resources.ApplyResources(this.id, "id");
            this.id.Name = "id";
            this.id.ReadOnly = true;
            // 
            // cmsMain
            // 
            resources.ApplyResources(this.cmsMain, "cmsMain");
            this.cmsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemSelectAll,
            this.itemUnselectAll,
            this.toolStripSeparator2,
            this.itemExport,
            this.itemConfigColumns});
            this.cmsMain.Name = "cmsArticles";
            this.cmsMain.ShowImageMargin = false;
            // 
            // itemSelectAll
            // 
            this.itemSelectAll.Name = "itemSelectAll";
            resources.ApplyResources(this.itemSelectAll, "itemSelectAll");
            // 
            // itemUnselectAll
            // 
            this.itemUnselectAll.Name = "itemUnselectAll";
            resources.ApplyResources(this.itemUnselectAll, "itemUnselectAll");
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // itemExport
            // 
            this.itemExport.Name = "itemExport";
            resources.ApplyResources(this.itemExport, "itemExport");
            // 
            // itemConfigColumns
            // 
            this.itemConfigColumns.Name = "itemConfigColumns";
            resources.ApplyResources(this.itemConfigColumns, "itemConfigColumns");
            // 
            // bsMain
            // 
            this.bsMain.DataSource = typeof(StandardDataDb.Entities.Cashups);
            this.bsMain.CurrentChanged += new System.EventHandler(this.bsMain_CurrentChanged);
            // 
            // pNavigation
            // 
            this.pNavigation.BindingSource = this.bsMain;
            resources.ApplyResources(this.pNavigation, "pNavigation");
            this.pNavigation.Name = "pNavigation";
            this.pNavigation.RefreshButtonVisible = true;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.kryptonLabel2, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnCashup, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnCheckOut, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnShowReceipts, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnShowPaids, 7, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnEdit, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // kryptonLabel2
            // 
            resources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 9F);
            this.kryptonLabel2.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // btnCashup
            // 
            resources.ApplyResources(this.btnCashup, "btnCashup");
            this.btnCashup.Name = "btnCashup";
            this.btnCashup.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnCashup.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnCashup.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnCashup.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnCashup.Values.Text = resources.GetString("btnCashup.Values.Text");
            this.btnCashup.Click += new System.EventHandler(this.btnCashup_Click);
            // 
            // btnCheckOut
            // 
            resources.ApplyResources(this.btnCheckOut, "btnCheckOut");
            this.btnCheckOut.Name = "btnCheckOut";
            this.btnCheckOut.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnCheckOut.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnCheckOut.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnCheckOut.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnCheckOut.Values.Text = resources.GetString("btnCheckOut.Values.Text");
            this.btnCheckOut.Click += new System.EventHandler(this.btnCheckOut_Click);
            // 
            // btnShowReceipts
            // 
            resources.ApplyResources(this.btnShowReceipts, "btnShowReceipts");
            this.btnShowReceipts.Name = "btnShowReceipts";
            this.btnShowReceipts.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnShowReceipts.StateCommon.Content.LongText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnShowReceipts.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F);
            this.btnShowReceipts.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnShowReceipts.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnShowReceipts.Values.Text = resources.GetString("btnShowReceipts.Values.Text");
            this.btnShowReceipts.Click += new System.EventHandler(this.btnShowReceipts_Click);
            // 
            // btnShowPaids
            // 
            resources.ApplyResources(this.btnShowPaids, "btnShowPaids");
            this.btnShowPaids.Name = "btnShowPaids";
            this.btnShowPaids.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnShowPaids.StateCommon.Content.LongText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnShowPaids.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F);
            this.btnShowPaids.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnShowPaids.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnShowPaids.Values.Text = resources.GetString("btnShowPaids.Values.Text");
            this.btnShowPaids.Click += new System.EventHandler(this.btnShowPaids_Click);
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnEdit.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F);
            this.btnEdit.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnEdit.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnEdit.Values.Text = resources.GetString("btnEdit.Values.Text");
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // gbSearch
            // 
            resources.ApplyResources(this.gbSearch, "gbSearch");
            this.gbSearch.Name = "gbSearch";
            // 
            // gbSearch.Panel
            // 
            this.gbSearch.Panel.Controls.Add(this.kryptonLabel1);
            this.gbSearch.Panel.Controls.Add(this.kryptonLabel5);
            this.gbSearch.Panel.Controls.Add(this.btnUser_Clear);
            this.gbSearch.Panel.Controls.Add(this.btnEod_Clear);
            this.gbSearch.Panel.Controls.Add(this.bStatusCounted);
            this.gbSearch.Panel.Controls.Add(this.bStatusCheckedOut);
            this.gbSearch.Panel.Controls.Add(this.cbEod);
            this.gbSearch.Panel.Controls.Add(this.bStatusActive);
            this.gbSearch.Panel.Controls.Add(this.cbUser);
            this.gbSearch.Panel.Controls.Add(this.btnReset);
            this.gbSearch.Panel.Controls.Add(this.btnSearch);
            this.gbSearch.Values.Heading = resources.GetString("gbSearch.Values.Heading");
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            this.kryptonLabel1.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.kryptonLabel1.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // kryptonLabel5
            // 
            resources.ApplyResources(this.kryptonLabel5, "kryptonLabel5");
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            this.kryptonLabel5.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.kryptonLabel5.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.kryptonLabel5.Values.Text = resources.GetString("kryptonLabel5.Values.Text");
            // 
            // btnUser_Clear
            // 
            resources.ApplyResources(this.btnUser_Clear, "btnUser_Clear");
            this.btnUser_Clear.Name = "btnUser_Clear";
            this.btnUser_Clear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnUser_Clear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnUser_Clear.Values.Text = resources.GetString("btnUser_Clear.Values.Text");
            this.btnUser_Clear.Click += new System.EventHandler(this.btnUser_Clear_Click);
            // 
            // btnEod_Clear
            // 
            resources.ApplyResources(this.btnEod_Clear, "btnEod_Clear");
            this.btnEod_Clear.Name = "btnEod_Clear";
            this.btnEod_Clear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnEod_Clear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnEod_Clear.Values.Text = resources.GetString("btnEod_Clear.Values.Text");
            this.btnEod_Clear.Click += new System.EventHandler(this.btnEod_Clear_Click);
            // 
            // bStatusCounted
            // 
            resources.ApplyResources(this.bStatusCounted, "bStatusCounted");
            this.bStatusCounted.Checked = true;
            this.bStatusCounted.CheckState = System.Windows.Forms.CheckState.Checked;
            this.bStatusCounted.Name = "bStatusCounted";
            this.bStatusCounted.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            this.bStatusCounted.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.bStatusCounted.Values.Text = resources.GetString("bStatusCounted.Values.Text");
            // 
            // bStatusCheckedOut
            // 
            resources.ApplyResources(this.bStatusCheckedOut, "bStatusCheckedOut");
            this.bStatusCheckedOut.Checked = true;
            this.bStatusCheckedOut.CheckState = System.Windows.Forms.CheckState.Checked;
            this.bStatusCheckedOut.Name = "bStatusCheckedOut";
            this.bStatusCheckedOut.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            this.bStatusCheckedOut.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.bStatusCheckedOut.Values.Text = resources.GetString("bStatusCheckedOut.Values.Text");
            // 
            // cbEod
            // 
            resources.ApplyResources(this.cbEod, "cbEod");
            this.cbEod.Name = "cbEod";
            this.cbEod.TagRawBaseEntity = null;
            this.cbEod.Values.Text = resources.GetString("cbEod.Values.Text");
            this.cbEod.Click += new System.EventHandler(this.cbEod_Click);
            // 
            // bStatusActive
            // 
            resources.ApplyResources(this.bStatusActive, "bStatusActive");
            this.bStatusActive.Checked = true;
            this.bStatusActive.CheckState = System.Windows.Forms.CheckState.Checked;
            this.bStatusActive.Name = "bStatusActive";
            this.bStatusActive.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            this.bStatusActive.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.bStatusActive.Values.Text = resources.GetString("bStatusActive.Values.Text");
            // 
            // cbUser
            // 
            resources.ApplyResources(this.cbUser, "cbUser");
            this.cbUser.Name = "cbUser";
            this.cbUser.TagRawBaseEntity = null;
            this.cbUser.Values.Text = resources.GetString("cbUser.Values.Text");
            this.cbUser.Click += new System.EventHandler(this.cbUser_Click);
            // 
            // btnReset
            // 
            resources.ApplyResources(this.btnReset, "btnReset");
            this.btnReset.Name = "btnReset";
            this.btnReset.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnReset.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnReset.Values.Text = resources.GetString("btnReset.Values.Text");
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Green;
            this.btnSearch.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnSearch.Values.Text = resources.GetString("btnSearch.Values.Text");
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.dgvMain);
            this.kryptonPanel1.Controls.Add(this.pNavigation);
            this.kryptonPanel1.Controls.Add(this.gbSearch);
            this.kryptonPanel1.Controls.Add(this.panelButtons);
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            // 
            // CashupsUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "CashupsUC";
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).EndInit();
            this.cmsMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch.Panel)).EndInit();
            this.gbSearch.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch)).EndInit();
            this.gbSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        internal System.Windows.Forms.BindingSource bsMain;
        internal GUIs.Raw.FastKryptonDataGridView dgvMain;
        private GUIs.Common.Admin.UpDownNavigation pNavigation;
        private Krypton.Toolkit.KryptonPanel panelButtons;
        private Krypton.Toolkit.KryptonButton btnShowReceipts;
        private Krypton.Toolkit.KryptonButton btnShowPaids;
        private Krypton.Toolkit.KryptonButton btnCheckOut;
        private Krypton.Toolkit.KryptonButton btnCashup;
        internal Krypton.Toolkit.KryptonGroupBox gbSearch;
        private GUIs.Raw.EntityDropButton cbEod;
        private Krypton.Toolkit.KryptonCheckBox bStatusActive;
        private GUIs.Raw.EntityDropButton cbUser;
        private Krypton.Toolkit.KryptonButton btnReset;
        private Krypton.Toolkit.KryptonButton btnSearch;
        private Krypton.Toolkit.KryptonCheckBox bStatusCounted;
        private Krypton.Toolkit.KryptonCheckBox bStatusCheckedOut;
        private Krypton.Toolkit.KryptonButton btnUser_Clear;
        private Krypton.Toolkit.KryptonButton btnEod_Clear;
        private Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private Krypton.Toolkit.KryptonButton btnEdit;
        private System.Windows.Forms.ContextMenuStrip cmsMain;
        private System.Windows.Forms.ToolStripMenuItem itemSelectAll;
        private System.Windows.Forms.ToolStripMenuItem itemUnselectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem itemExport;
        private System.Windows.Forms.ToolStripMenuItem itemConfigColumns;
        private System.Windows.Forms.DataGridViewTextBoxColumn nr;
        private System.Windows.Forms.DataGridViewTextBoxColumn statusEnum;
        private System.Windows.Forms.DataGridViewTextBoxColumn CreateEodNr;
        private System.Windows.Forms.DataGridViewTextBoxColumn DrawerCrNr;
        private System.Windows.Forms.DataGridViewTextBoxColumn DrawerOptionName;
        private System.Windows.Forms.DataGridViewTextBoxColumn FloatDrawerLogTotalBrutto;
        private System.Windows.Forms.DataGridViewTextBoxColumn FloatCashupLogComment;
        private System.Windows.Forms.DataGridViewTextBoxColumn createdLocal;
        private System.Windows.Forms.DataGridViewTextBoxColumn CreateSessionUserName;
        private System.Windows.Forms.DataGridViewTextBoxColumn checkedoutLocal;
        private System.Windows.Forms.DataGridViewTextBoxColumn CheckedoutSessionUserName;
        private System.Windows.Forms.DataGridViewTextBoxColumn countedLocal;
        private System.Windows.Forms.DataGridViewTextBoxColumn CountedSessionUserName;
        private System.Windows.Forms.DataGridViewTextBoxColumn commentDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;
    }
}
