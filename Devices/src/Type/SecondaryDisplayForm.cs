/*
 * Mirrors the main panel's receipt basket on a second screen for customers and, when a setting
 * allows it, shows payment QR codes beside it. ChangeOwnerMainPanel subscribes to a main panel's
 * activate, deactivate and basket-reload events. Activation reads the shared current receipt,
 * while a basket reload uses the receipt carried in its arguments. Both paths reload the basket,
 * hide it when there is no receipt, and rebuild the QR images. Gallery timer ticks reapply gallery
 * visibility and background colour from cached settings, and Dispose detaches from the main panel
 * before releasing components.
 */
using GUIs.Common.Order;
using GUIs.Manager;
using Krypton.Toolkit;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Devices.Type
{
    /// <summary>
    /// Customer-facing window that mirrors the owning main panel's basket and, in order-receipt
    /// mode, shows payment QR codes.
    /// </summary>
    public class SecondaryDisplayForm : Form
    {
        /// <summary>
        /// Panel whose events currently drive this display; it is null until ChangeOwnerMainPanel
        /// is first called, and Dispose resets it to null.
        /// </summary>
        protected MainUserControl OwnerMainPanel;

        public SecondaryDisplayForm()
        {
            // The screen constructor chains here first, so galleryPanel already exists when its
            // default image is set.
            this.InitializeComponent();
        }

        /// <summary>
        /// Places the form on the given screen; StartPosition must be Manual or Left and Top are
        /// ignored, and maximising then fills that screen.
        /// </summary>
        public SecondaryDisplayForm(Screen scr, Image defaultGalleryImage)
            : this()
        {
            this.galleryPanel.DefaultGalleryImage = defaultGalleryImage;
            StartPosition = FormStartPosition.Manual;
            // The form takes the screen's top-left corner; for example, screen bounds starting at
            // (1920, 0) put the form at x 1920, so the later maximise fills that monitor.
            Left = scr.Bounds.Left;
            Top = scr.Bounds.Top;
            WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Passing null only detaches; handlers are removed from the old panel first so a panel
        /// never raises into this form twice.
        /// </summary>
        public void ChangeOwnerMainPanel(MainUserControl mainUC)
        {
            // Exceptions are caught here and handed to Ex with this form's type rather than
            // rethrown, the same pattern every handler below follows.
            try
            {
                if (OwnerMainPanel != null)
                {
                    OwnerMainPanel.ActivateMainPanel -= Events_ActivateMainPanel;
                    // Deactivation reuses the activate handler, so the display refreshes from the
                    // current receipt on both transitions.
                    OwnerMainPanel.DeactivateMainPanel -= Events_ActivateMainPanel;
                    OwnerMainPanel.ReloadBasket -= Events_ReloadBasket;
                }
                // The assignment sits between the two blocks so removal targets the previous panel
                // and adding targets the new one. Passing the same panel again removes and then
                // re-adds its handlers, leaving one subscription per event.
                OwnerMainPanel = mainUC;
                if (OwnerMainPanel != null)
                {
                    OwnerMainPanel.ActivateMainPanel += Events_ActivateMainPanel;
                    OwnerMainPanel.DeactivateMainPanel += Events_ActivateMainPanel;
                    OwnerMainPanel.ReloadBasket += Events_ReloadBasket;
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SecondaryDisplayForm));
            }
        }

        /// <summary>
        /// Refreshes from the shared current receipt rather than event data, then reapplies gallery
        /// and colour settings.
        /// </summary>
        private void Events_ActivateMainPanel(object sender, EventArgs e)
        {
            try
            {
                var receipt = DbVars.receipt;
                // No selected object and no forced row clear are passed here, unlike the
                // basket-reload event, which takes both from its arguments.
                basketCtrl.Reload(receipt, null, false);
                // The basket is hidden when there is no open receipt.
                basketCtrl.Visible = receipt != null;
                ReloadQrCode(receipt);
                // Called directly with null sender and args so gallery visibility and background
                // colour are reapplied now rather than at the next timer tick.
                timerGallery_Tick(null, null);
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SecondaryDisplayForm));
            }
        }

        private void Events_ReloadBasket(object sender, MainUserControl.ReloadBasket_Args e)
        {
            try
            {
                // A null argument leaves the display unchanged.
                if (e == null) return;
                // Uses the receipt from the event arguments, not DbVars.receipt, and does not
                // reapply gallery or colour settings.
                basketCtrl.Reload(e.receipt, e.selectedObject, e.forceClearRows);
                basketCtrl.Visible = e.receipt != null;
                ReloadQrCode(e.receipt);
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SecondaryDisplayForm));
            }
        }

        private void ReloadQrCode(Receipts receipt)
        {
            try
            {
                // QR codes are shown only while the current main panel is in order-receipt mode;
                // any other mode hides both.
                if (GuiVars.CurrentMainPanel?.CtrlMode == FlexPanels.CtrlModes.Order)
                {
                    // The setting defaults to false, so the QR panels stay hidden unless it is
                    // turned on.
                    var show = AppSetts.GetCachedBool("secdisplay_qrcode", false);
                    // Each panel is visible only when an image was produced: the setting must be
                    // on, a receipt must exist and the generator must return non-null.
                    panelZapper.Visible = (pbZapperQrCode.Image = show ? (receipt == null ? null : LogotypeHelper.CreateZapperQrCodeImage(receipt, out _)) : null) != null;
                    panelSnapScan.Visible = (pbSnapScanQrCode.Image = show ? (receipt == null ? null : LogotypeHelper.CreateSnapScanQrCodeImage(receipt, out _)) : null) != null;
                }
                else
                {
                    // Only visibility is cleared; the previous images stay in the picture boxes
                    // until a later order-mode reload replaces them.
                    panelZapper.Visible = false;
                    panelSnapScan.Visible = false;
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SecondaryDisplayForm));
            }
        }

        /// <summary>
        /// Raised after every gallery tick so setting changes apply without reopening the form.
        /// </summary>
        private void timerGallery_Tick(object sender, EventArgs e)
        {
            try
            {
                // The gallery defaults to shown when the setting is absent, the opposite of the QR
                // default.
                galleryPanel.Visible = AppSetts.GetCachedBool("secdisplay_galleryenabled", true);
                // The colour setting is stored as a packed ARGB integer; black is the default.
                panelMain.StateCommon.Color1 = Color.FromArgb(AppSetts.GetCachedInt("secdisplay_bgcolor", Color.Black.ToArgb()));
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SecondaryDisplayForm));
            }
        }

        /// <summary>
        /// Clicking the gallery toggles the title-bar buttons, giving a way to close the otherwise
        /// bare window.
        /// </summary>
        private void pbGallery_Click(object sender, EventArgs e)
        {
            try
            {
                // ControlBox starts false from the designer, so the first click reveals the
                // title-bar buttons and a second click hides them again.
                ControlBox = !ControlBox;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SecondaryDisplayForm));
            }
        }

        #region WinForms Designer
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Detaches from the main panel before disposal so its events no longer reach a
            // disposed form.
            ChangeOwnerMainPanel(null);

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;
        private KryptonPanel panelMain;
        private TableLayoutPanel tableLayoutPanel1;
        private ReceiptBasketCtrl basketCtrl;
        private KryptonPanel panelZapper;
        private PictureBox pbZapperQrCode;
        private Label label2;
        private Label label3;
        private KryptonPanel panelSnapScan;
        private PictureBox pbSnapScanQrCode;
        private Label label4;
        private Label label5;
        private Label label1;
        private SecondaryDisplayGalleryPanel galleryPanel;

        /// <summary>
        /// Builds a two-column table. The gallery, first QR panel and second QR panel stack in rows
        /// of the left column, which takes the spare width; the gallery row takes the spare height.
        /// The basket spans all three rows in the right column, which sizes to it with a minimum
        /// width of 280. Labels have UseMnemonic off, so the ampersands in their text are drawn
        /// literally rather than treated as access keys.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelMain = new KryptonPanel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.panelSnapScan = new KryptonPanel();
            this.pbSnapScanQrCode = new PictureBox();
            this.label4 = new Label();
            this.label5 = new Label();
            this.basketCtrl = new ReceiptBasketCtrl();
            this.panelZapper = new KryptonPanel();
            this.pbZapperQrCode = new PictureBox();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label1 = new Label();
            this.galleryPanel = new SecondaryDisplayGalleryPanel();
            ((ISupportInitialize)(this.panelMain)).BeginInit();
            this.panelMain.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this.panelSnapScan)).BeginInit();
            this.panelSnapScan.SuspendLayout();
            ((ISupportInitialize)(this.pbSnapScanQrCode)).BeginInit();
            ((ISupportInitialize)(this.panelZapper)).BeginInit();
            this.panelZapper.SuspendLayout();
            ((ISupportInitialize)(this.pbZapperQrCode)).BeginInit();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.tableLayoutPanel1);
            this.panelMain.Dock = DockStyle.Fill;
            this.panelMain.Location = new Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new Size(584, 659);
            this.panelMain.StateCommon.Color1 = Color.Black;
            this.panelMain.StateCommon.ColorStyle = PaletteColorStyle.Switch25;
            this.panelMain.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.panelSnapScan, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.basketCtrl, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelZapper, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.galleryPanel, 0, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(584, 659);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // panelSnapScan
            // 
            this.panelSnapScan.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelSnapScan.Controls.Add(this.pbSnapScanQrCode);
            this.panelSnapScan.Controls.Add(this.label4);
            this.panelSnapScan.Controls.Add(this.label5);
            this.panelSnapScan.Location = new Point(3, 414);
            this.panelSnapScan.Name = "panelSnapScan";
            this.panelSnapScan.Size = new Size(286, 242);
            this.panelSnapScan.StateCommon.Color1 = Color.White;
            this.panelSnapScan.TabIndex = 4;
            this.panelSnapScan.Visible = false;
            // 
            // pbSnapScanQrCode
            // 
            this.pbSnapScanQrCode.BackColor = Color.Transparent;
            this.pbSnapScanQrCode.Dock = DockStyle.Fill;
            this.pbSnapScanQrCode.Location = new Point(0, 0);
            this.pbSnapScanQrCode.Margin = new Padding(6);
            this.pbSnapScanQrCode.Name = "pbSnapScanQrCode";
            this.pbSnapScanQrCode.Size = new Size(286, 194);
            this.pbSnapScanQrCode.SizeMode = PictureBoxSizeMode.Zoom;
            this.pbSnapScanQrCode.TabIndex = 2;
            this.pbSnapScanQrCode.TabStop = false;
            // 
            // label4
            // 
            this.label4.Dock = DockStyle.Bottom;
            this.label4.Font = new Font("Verdana", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.label4.Location = new Point(0, 194);
            this.label4.Name = "label4";
            this.label4.Size = new Size(286, 21);
            this.label4.TabIndex = 4;
            this.label4.Text = "^ SCAN HERE ^";
            this.label4.TextAlign = ContentAlignment.TopCenter;
            this.label4.UseMnemonic = false;
            // 
            // label5
            // 
            this.label5.Dock = DockStyle.Bottom;
            this.label5.Font = new Font("Verdana", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.label5.Location = new Point(0, 215);
            this.label5.Name = "label5";
            this.label5.Size = new Size(286, 27);
            this.label5.TabIndex = 5;
            this.label5.Text = "& PAY THIS BILL WITH SnapScan";
            this.label5.TextAlign = ContentAlignment.TopCenter;
            this.label5.UseMnemonic = false;
            // 
            // basketCtrl
            // 
            this.basketCtrl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.basketCtrl.AutoSize = true;
            this.basketCtrl.BackColor = Color.Black;
            this.basketCtrl.BasketFontSize = 8.25F;
            this.basketCtrl.Font = new Font("Verdana", 8.25F);
            this.basketCtrl.Location = new Point(298, 6);
            this.basketCtrl.Margin = new Padding(6);
            this.basketCtrl.MinimumSize = new Size(280, 0);
            this.basketCtrl.Name = "basketCtrl";
            this.basketCtrl.PanelColumnHeadersVisible = true;
            this.basketCtrl.PanelColumnSeatVisible = false;
            this.basketCtrl.PanelColumnSentVisible = false;
            this.basketCtrl.PanelCustomerHidden = false;
            this.basketCtrl.PanelDiscountHidden = false;
            this.basketCtrl.PanelGratuityHidden = false;
            this.basketCtrl.PanelHoldHidden = false;
            this.basketCtrl.PanelInputBoxVisible = false;
            this.basketCtrl.PanelLoopHidden = false;
            this.basketCtrl.PanelLoyaltyBoxHidden = false;
            this.basketCtrl.PanelPaymentsHidden = false;
            this.basketCtrl.PanelPriceLevelHidden = false;
            this.basketCtrl.PanelPromisedHidden = false;
            this.basketCtrl.PanelRefundHidden = false;
            this.basketCtrl.PanelSelectedVisible = false;
            this.basketCtrl.PanelShowVoidedHidden = true;
            this.basketCtrl.PanelShowVoidedVisible = false;
            this.basketCtrl.PanelSplitTotalHidden = false;
            this.basketCtrl.PanelTagHidden = true;
            this.basketCtrl.PanelTotalFontSize = 20F;
            this.basketCtrl.PanelTotalHeight = 42;
            this.basketCtrl.PanelTotalVisible = true;
            this.tableLayoutPanel1.SetRowSpan(this.basketCtrl, 3);
            this.basketCtrl.Size = new Size(280, 647);
            this.basketCtrl.TabIndex = 0;
            // 
            // panelZapper
            // 
            this.panelZapper.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelZapper.Controls.Add(this.pbZapperQrCode);
            this.panelZapper.Controls.Add(this.label2);
            this.panelZapper.Controls.Add(this.label3);
            this.panelZapper.Controls.Add(this.label1);
            this.panelZapper.Location = new Point(3, 133);
            this.panelZapper.Name = "panelZapper";
            this.panelZapper.Size = new Size(286, 275);
            this.panelZapper.StateCommon.Color1 = Color.White;
            this.panelZapper.TabIndex = 3;
            this.panelZapper.Visible = false;
            // 
            // pbZapperQrCode
            // 
            this.pbZapperQrCode.BackColor = Color.Transparent;
            this.pbZapperQrCode.Dock = DockStyle.Fill;
            this.pbZapperQrCode.Location = new Point(0, 0);
            this.pbZapperQrCode.Margin = new Padding(6);
            this.pbZapperQrCode.Name = "pbZapperQrCode";
            this.pbZapperQrCode.Size = new Size(286, 193);
            this.pbZapperQrCode.SizeMode = PictureBoxSizeMode.Zoom;
            this.pbZapperQrCode.TabIndex = 2;
            this.pbZapperQrCode.TabStop = false;
            // 
            // label2
            // 
            this.label2.Dock = DockStyle.Bottom;
            this.label2.Font = new Font("Verdana", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.label2.Location = new Point(0, 193);
            this.label2.Name = "label2";
            this.label2.Size = new Size(286, 21);
            this.label2.TabIndex = 4;
            this.label2.Text = "^ SCAN HERE ^";
            this.label2.TextAlign = ContentAlignment.TopCenter;
            this.label2.UseMnemonic = false;
            // 
            // label3
            // 
            this.label3.Dock = DockStyle.Bottom;
            this.label3.Font = new Font("Verdana", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.label3.Location = new Point(0, 214);
            this.label3.Name = "label3";
            this.label3.Size = new Size(286, 27);
            this.label3.TabIndex = 5;
            this.label3.Text = "& PAY THIS BILL WITH Zapper";
            this.label3.TextAlign = ContentAlignment.TopCenter;
            this.label3.UseMnemonic = false;
            // 
            // label1
            // 
            this.label1.Dock = DockStyle.Bottom;
            this.label1.Font = new Font("Verdana", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new Point(0, 241);
            this.label1.Name = "label1";
            this.label1.Size = new Size(286, 34);
            this.label1.TabIndex = 3;
            this.label1.Text = "Terms & Conditions apply \r\n(www.zapper.com/restaurants/t&c.html)";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            this.label1.UseMnemonic = false;
            // 
            // galleryPanel
            // 
            this.galleryPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.galleryPanel.BackColor = Color.Black;
            this.galleryPanel.BackColorPanel = Color.Black;
            this.galleryPanel.DefaultGalleryImage = null;
            this.galleryPanel.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.galleryPanel.Location = new Point(4, 3);
            this.galleryPanel.Margin = new Padding(4, 3, 4, 3);
            this.galleryPanel.Name = "galleryPanel";
            this.galleryPanel.Size = new Size(284, 124);
            this.galleryPanel.TabIndex = 5;
            this.galleryPanel.GalleryTimerTick += new EventHandler(this.timerGallery_Tick);
            this.galleryPanel.GalleryPictureBoxClick += new EventHandler(this.pbGallery_Click);
            // 
            // SecondaryDisplayForm
            // 
            this.AutoScaleDimensions = new SizeF(7F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(584, 659);
            this.ControlBox = false;
            this.Controls.Add(this.panelMain);
            this.DoubleBuffered = true;
            this.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.Margin = new Padding(3, 2, 3, 2);
            this.Name = "SecondaryDisplayForm";
            this.ShowIcon = false;
            ((ISupportInitialize)(this.panelMain)).EndInit();
            this.panelMain.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)(this.panelSnapScan)).EndInit();
            this.panelSnapScan.ResumeLayout(false);
            ((ISupportInitialize)(this.pbSnapScanQrCode)).EndInit();
            ((ISupportInitialize)(this.panelZapper)).EndInit();
            this.panelZapper.ResumeLayout(false);
            ((ISupportInitialize)(this.pbZapperQrCode)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
