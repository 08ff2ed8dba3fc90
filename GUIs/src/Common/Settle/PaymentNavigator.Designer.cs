namespace GUIs.Common.Settle
{
    partial class PaymentNavigator
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PaymentNavigator));
            this.tabRight = new Krypton.Navigator.KryptonNavigator();
            this.pageDefault = new Krypton.Navigator.KryptonPage();
            this.pagePayments = new Krypton.Navigator.KryptonPage();
            this.pageBasket = new Krypton.Navigator.KryptonPage();
            this.pageLoyaltyBox = new Krypton.Navigator.KryptonPage();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.label9 = new System.Windows.Forms.Label();
            this.lAddress1 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.lAddressCity = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lAddressPostal = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.lAddressCountry = new System.Windows.Forms.Label();
            this.lPointsLabel = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lPoints = new System.Windows.Forms.Label();
            this.lFirstName = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lEmail = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lPhoneNo = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lAddress2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lAddressState = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lBirthday = new System.Windows.Forms.Label();
            this.lGender = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.lExpire = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.paymentButtons1 = new PaymentButtons();
            this.summaryPanel1 = new SummaryPanel();
            this.paymentButtons2 = new PaymentButtons();
            this.basketCtrl = new GUIs.Common.Order.OrderReceiptBasketCtrl();
            ((System.ComponentModel.ISupportInitialize)(this.tabRight)).BeginInit();
            this.tabRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pageDefault)).BeginInit();
            this.pageDefault.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pagePayments)).BeginInit();
            this.pagePayments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pageBasket)).BeginInit();
            this.pageBasket.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pageLoyaltyBox)).BeginInit();
            this.pageLoyaltyBox.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabRight
            // 
            this.tabRight.AllowPageReorder = false;
            this.tabRight.AllowTabFocus = false;
            this.tabRight.Bar.BarAnimation = false;
            this.tabRight.Bar.BarMultiline = Krypton.Navigator.BarMultiline.Multiline;
            this.tabRight.Bar.BarOrientation = Krypton.Toolkit.VisualOrientation.Bottom;
            this.tabRight.Bar.ItemAlignment = Krypton.Toolkit.RelativePositionAlign.Center;
            this.tabRight.Bar.ItemMaximumSize = new System.Drawing.Size(80, 24);
            this.tabRight.Bar.ItemMinimumSize = new System.Drawing.Size(80, 24);
            this.tabRight.Bar.ItemOrientation = Krypton.Toolkit.ButtonOrientation.FixedTop;
            this.tabRight.Bar.ItemSizing = Krypton.Navigator.BarItemSizing.Individual;
            this.tabRight.Bar.TabBorderStyle = Krypton.Toolkit.TabBorderStyle.SquareEqualMedium;
            this.tabRight.Button.ButtonDisplayLogic = Krypton.Navigator.ButtonDisplayLogic.None;
            this.tabRight.Button.CloseButtonAction = Krypton.Navigator.CloseButtonAction.None;
            this.tabRight.Button.CloseButtonDisplay = Krypton.Navigator.ButtonDisplay.Hide;
            this.tabRight.Button.CloseButtonShortcut = ((System.Windows.Forms.Keys)(resources.GetObject("tabRight.Button.CloseButtonShortcut")));
            this.tabRight.Button.ContextButtonAction = Krypton.Navigator.ContextButtonAction.None;
            this.tabRight.Button.ContextButtonDisplay = Krypton.Navigator.ButtonDisplay.Hide;
            this.tabRight.Button.ContextButtonShortcut = ((System.Windows.Forms.Keys)(resources.GetObject("tabRight.Button.ContextButtonShortcut")));
            this.tabRight.Button.NextButton.Edge = ((Krypton.Toolkit.PaletteRelativeEdgeAlign)(resources.GetObject("tabRight.Button.NextButton.Edge")));
            this.tabRight.Button.NextButton.Orientation = ((Krypton.Toolkit.PaletteButtonOrientation)(resources.GetObject("tabRight.Button.NextButton.Orientation")));
            this.tabRight.Button.NextButton.UniqueName = "8E441408156649D956BB2DD0421FEA49";
            this.tabRight.Button.NextButtonShortcut = ((System.Windows.Forms.Keys)(resources.GetObject("tabRight.Button.NextButtonShortcut")));
            this.tabRight.Button.PreviousButton.Edge = ((Krypton.Toolkit.PaletteRelativeEdgeAlign)(resources.GetObject("tabRight.Button.PreviousButton.Edge")));
            this.tabRight.Button.PreviousButton.Orientation = ((Krypton.Toolkit.PaletteButtonOrientation)(resources.GetObject("tabRight.Button.PreviousButton.Orientation")));
            this.tabRight.Button.PreviousButton.UniqueName = "0887EC64B14E428220B128F6B4AF7225";
            this.tabRight.Button.PreviousButtonShortcut = ((System.Windows.Forms.Keys)(resources.GetObject("tabRight.Button.PreviousButtonShortcut")));
            resources.ApplyResources(this.tabRight, "tabRight");
            this.tabRight.Name = "tabRight";
            this.tabRight.NavigatorMode = Krypton.Navigator.NavigatorMode.BarCheckButtonGroupOutside;
            this.tabRight.Pages.AddRange(new Krypton.Navigator.KryptonPage[] {
            this.pageDefault,
            this.pagePayments,
            this.pageBasket,
            this.pageLoyaltyBox});
            this.tabRight.SelectedIndex = 0;
            this.tabRight.StateCommon.CheckButton.Back.Color1 = System.Drawing.Color.RoyalBlue;
            this.tabRight.StateCommon.CheckButton.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.tabRight.StateCommon.CheckButton.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.TopRight;
            this.tabRight.StateCommon.CheckButton.Border.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.tabRight.StateCommon.CheckButton.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            this.tabRight.StateCommon.CheckButton.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.tabRight.StateCommon.CheckButton.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.tabRight.StateCommon.CheckButton.Content.ShortText.MultiLine = Krypton.Toolkit.InheritBool.True;
            this.tabRight.StateCommon.CheckButton.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.tabRight.StateCommon.CheckButton.Content.ShortText.Prefix = Krypton.Toolkit.PaletteTextHotkeyPrefix.None;
            this.tabRight.StateCommon.CheckButton.Content.ShortText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.tabRight.StateCommon.CheckButton.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
            this.tabRight.StateCommon.HeaderGroup.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.None;
            this.tabRight.StateCommon.HeaderGroup.Border.Width = 0;
            this.tabRight.StateCommon.Page.Color1 = System.Drawing.Color.Black;
            this.tabRight.StateCommon.Panel.Color1 = System.Drawing.Color.Black;
            this.tabRight.StateCommon.Tab.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.TopRight;
            this.tabRight.StateCommon.Tab.Content.Image.ImageV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.tabRight.StateCommon.Tab.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.tabRight.StateCommon.Tab.Content.ShortText.MultiLine = Krypton.Toolkit.InheritBool.True;
            this.tabRight.StateCommon.Tab.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.tabRight.StateCommon.Tab.Content.ShortText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.tabRight.StateCommon.Tab.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
            this.tabRight.StateSelected.CheckButton.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.tabRight.StateSelected.CheckButton.Border.Color1 = System.Drawing.Color.DarkOrange;
            this.tabRight.StateSelected.CheckButton.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            this.tabRight.StateSelected.CheckButton.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
            this.tabRight.TabStop = false;
            this.tabRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tabRight_MouseUp);
            // 
            // pageDefault
            // 
            this.pageDefault.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.pageDefault.Controls.Add(this.paymentButtons1);
            this.pageDefault.Controls.Add(this.summaryPanel1);
            this.pageDefault.Flags = 65534;
            this.pageDefault.LastVisibleSet = true;
            resources.ApplyResources(this.pageDefault, "pageDefault");
            this.pageDefault.Name = "pageDefault";
            this.pageDefault.UniqueName = "A6BABE862ADC40EBDF85B0621A69B947";
            // 
            // pagePayments
            // 
            this.pagePayments.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.pagePayments.Controls.Add(this.paymentButtons2);
            this.pagePayments.Flags = 65534;
            this.pagePayments.LastVisibleSet = true;
            resources.ApplyResources(this.pagePayments, "pagePayments");
            this.pagePayments.Name = "pagePayments";
            this.pagePayments.UniqueName = "655BA804445044F722ADD3206A3B3CE7";
            // 
            // pageBasket
            // 
            this.pageBasket.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.pageBasket.Controls.Add(this.basketCtrl);
            this.pageBasket.Flags = 65534;
            this.pageBasket.LastVisibleSet = true;
            resources.ApplyResources(this.pageBasket, "pageBasket");
            this.pageBasket.Name = "pageBasket";
            this.pageBasket.UniqueName = "1AE8813D176848481BBC58ECA44F67D0";
            // 
            // pageLoyaltyBox
            // 
            this.pageLoyaltyBox.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.pageLoyaltyBox.Controls.Add(this.tableLayoutPanel3);
            this.pageLoyaltyBox.Flags = 65534;
            this.pageLoyaltyBox.LastVisibleSet = true;
            resources.ApplyResources(this.pageLoyaltyBox, "pageLoyaltyBox");
            this.pageLoyaltyBox.Name = "pageLoyaltyBox";
            this.pageLoyaltyBox.StateCommon.CheckButton.Back.Color1 = System.Drawing.Color.Magenta;
            this.pageLoyaltyBox.StateSelected.CheckButton.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.pageLoyaltyBox.UniqueName = "61A214B92432448D138D12552B3B4A12";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.label9, 0, 5);
            this.tableLayoutPanel3.Controls.Add(this.lAddress1, 1, 5);
            this.tableLayoutPanel3.Controls.Add(this.label11, 0, 7);
            this.tableLayoutPanel3.Controls.Add(this.lAddressCity, 1, 7);
            this.tableLayoutPanel3.Controls.Add(this.label6, 0, 8);
            this.tableLayoutPanel3.Controls.Add(this.lAddressPostal, 1, 8);
            this.tableLayoutPanel3.Controls.Add(this.label13, 0, 10);
            this.tableLayoutPanel3.Controls.Add(this.lAddressCountry, 1, 10);
            this.tableLayoutPanel3.Controls.Add(this.lPointsLabel, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.label7, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.lPoints, 1, 3);
            this.tableLayoutPanel3.Controls.Add(this.lFirstName, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.label4, 0, 12);
            this.tableLayoutPanel3.Controls.Add(this.lEmail, 1, 12);
            this.tableLayoutPanel3.Controls.Add(this.label3, 0, 13);
            this.tableLayoutPanel3.Controls.Add(this.lPhoneNo, 1, 13);
            this.tableLayoutPanel3.Controls.Add(this.label5, 0, 6);
            this.tableLayoutPanel3.Controls.Add(this.lAddress2, 1, 6);
            this.tableLayoutPanel3.Controls.Add(this.label1, 0, 9);
            this.tableLayoutPanel3.Controls.Add(this.lAddressState, 1, 9);
            this.tableLayoutPanel3.Controls.Add(this.label2, 0, 15);
            this.tableLayoutPanel3.Controls.Add(this.label8, 0, 16);
            this.tableLayoutPanel3.Controls.Add(this.lBirthday, 1, 15);
            this.tableLayoutPanel3.Controls.Add(this.lGender, 1, 16);
            this.tableLayoutPanel3.Controls.Add(this.label10, 0, 18);
            this.tableLayoutPanel3.Controls.Add(this.lExpire, 1, 18);
            this.tableLayoutPanel3.Controls.Add(this.pictureBox1, 0, 20);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.BackColor = System.Drawing.Color.Black;
            this.label9.ForeColor = System.Drawing.Color.White;
            this.label9.Name = "label9";
            // 
            // lAddress1
            // 
            resources.ApplyResources(this.lAddress1, "lAddress1");
            this.lAddress1.BackColor = System.Drawing.Color.Black;
            this.lAddress1.ForeColor = System.Drawing.Color.White;
            this.lAddress1.Name = "lAddress1";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.BackColor = System.Drawing.Color.Black;
            this.label11.ForeColor = System.Drawing.Color.White;
            this.label11.Name = "label11";
            // 
            // lAddressCity
            // 
            resources.ApplyResources(this.lAddressCity, "lAddressCity");
            this.lAddressCity.BackColor = System.Drawing.Color.Black;
            this.lAddressCity.ForeColor = System.Drawing.Color.White;
            this.lAddressCity.Name = "lAddressCity";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BackColor = System.Drawing.Color.Black;
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Name = "label6";
            // 
            // lAddressPostal
            // 
            resources.ApplyResources(this.lAddressPostal, "lAddressPostal");
            this.lAddressPostal.BackColor = System.Drawing.Color.Black;
            this.lAddressPostal.ForeColor = System.Drawing.Color.White;
            this.lAddressPostal.Name = "lAddressPostal";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.BackColor = System.Drawing.Color.Black;
            this.label13.ForeColor = System.Drawing.Color.White;
            this.label13.Name = "label13";
            // 
            // lAddressCountry
            // 
            resources.ApplyResources(this.lAddressCountry, "lAddressCountry");
            this.lAddressCountry.BackColor = System.Drawing.Color.Black;
            this.lAddressCountry.ForeColor = System.Drawing.Color.White;
            this.lAddressCountry.Name = "lAddressCountry";
            // 
            // lPointsLabel
            // 
            resources.ApplyResources(this.lPointsLabel, "lPointsLabel");
            this.lPointsLabel.BackColor = System.Drawing.Color.Black;
            this.lPointsLabel.ForeColor = System.Drawing.Color.Yellow;
            this.lPointsLabel.Name = "lPointsLabel";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.BackColor = System.Drawing.Color.Black;
            this.label7.ForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.label7.Name = "label7";
            // 
            // lPoints
            // 
            resources.ApplyResources(this.lPoints, "lPoints");
            this.lPoints.BackColor = System.Drawing.Color.Black;
            this.lPoints.ForeColor = System.Drawing.Color.Yellow;
            this.lPoints.Name = "lPoints";
            // 
            // lFirstName
            // 
            resources.ApplyResources(this.lFirstName, "lFirstName");
            this.lFirstName.BackColor = System.Drawing.Color.Black;
            this.lFirstName.ForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.lFirstName.Name = "lFirstName";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.Color.Black;
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Name = "label4";
            // 
            // lEmail
            // 
            resources.ApplyResources(this.lEmail, "lEmail");
            this.lEmail.BackColor = System.Drawing.Color.Black;
            this.lEmail.ForeColor = System.Drawing.Color.White;
            this.lEmail.Name = "lEmail";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Black;
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Name = "label3";
            // 
            // lPhoneNo
            // 
            resources.ApplyResources(this.lPhoneNo, "lPhoneNo");
            this.lPhoneNo.BackColor = System.Drawing.Color.Black;
            this.lPhoneNo.ForeColor = System.Drawing.Color.White;
            this.lPhoneNo.Name = "lPhoneNo";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = System.Drawing.Color.Black;
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Name = "label5";
            // 
            // lAddress2
            // 
            resources.ApplyResources(this.lAddress2, "lAddress2");
            this.lAddress2.BackColor = System.Drawing.Color.Black;
            this.lAddress2.ForeColor = System.Drawing.Color.White;
            this.lAddress2.Name = "lAddress2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Name = "label1";
            // 
            // lAddressState
            // 
            resources.ApplyResources(this.lAddressState, "lAddressState");
            this.lAddressState.BackColor = System.Drawing.Color.Black;
            this.lAddressState.ForeColor = System.Drawing.Color.White;
            this.lAddressState.Name = "lAddressState";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Black;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Name = "label2";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.BackColor = System.Drawing.Color.Black;
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Name = "label8";
            // 
            // lBirthday
            // 
            resources.ApplyResources(this.lBirthday, "lBirthday");
            this.lBirthday.BackColor = System.Drawing.Color.Black;
            this.lBirthday.ForeColor = System.Drawing.Color.White;
            this.lBirthday.Name = "lBirthday";
            // 
            // lGender
            // 
            resources.ApplyResources(this.lGender, "lGender");
            this.lGender.BackColor = System.Drawing.Color.Black;
            this.lGender.ForeColor = System.Drawing.Color.White;
            this.lGender.Name = "lGender";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.BackColor = System.Drawing.Color.Black;
            this.label10.ForeColor = System.Drawing.Color.White;
            this.label10.Name = "label10";
            // 
            // lExpire
            // 
            resources.ApplyResources(this.lExpire, "lExpire");
            this.lExpire.BackColor = System.Drawing.Color.Black;
            this.lExpire.ForeColor = System.Drawing.Color.White;
            this.lExpire.Name = "lExpire";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel3.SetColumnSpan(this.pictureBox1, 2);
            this.pictureBox1.Image = global::GUIs.Properties.Resources.lb_logo_wide;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // paymentButtons1
            // 
            this.paymentButtons1.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.paymentButtons1, "paymentButtons1");
            this.paymentButtons1.Name = "paymentButtons1";
            // 
            // summaryPanel1
            // 
            this.summaryPanel1.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.summaryPanel1, "summaryPanel1");
            this.summaryPanel1.Name = "summaryPanel1";
            // 
            // paymentButtons2
            // 
            this.paymentButtons2.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.paymentButtons2, "paymentButtons2");
            this.paymentButtons2.Name = "paymentButtons2";
            // 
            // basketCtrl
            // 
            resources.ApplyResources(this.basketCtrl, "basketCtrl");
            this.basketCtrl.BackColor = System.Drawing.Color.Black;
            this.basketCtrl.BasketFontSize = 10.5F;
            this.basketCtrl.Name = "basketCtrl";
            this.basketCtrl.PanelColumnHeadersVisible = true;
            this.basketCtrl.PanelColumnSeatVisible = true;
            this.basketCtrl.PanelColumnSentVisible = true;
            this.basketCtrl.PanelCustomerHidden = false;
            this.basketCtrl.PanelDiscountHidden = false;
            this.basketCtrl.PanelGratuityHidden = false;
            this.basketCtrl.PanelHoldHidden = false;
            this.basketCtrl.PanelInputBoxVisible = false;
            this.basketCtrl.PanelLoopHidden = false;
            this.basketCtrl.PanelLoyaltyBoxHidden = false;
            this.basketCtrl.PanelPaymentsHidden = true;
            this.basketCtrl.PanelPriceLevelHidden = false;
            this.basketCtrl.PanelPromisedHidden = false;
            this.basketCtrl.PanelRefundHidden = false;
            this.basketCtrl.PanelSelectedVisible = false;
            this.basketCtrl.PanelShowVoidedHidden = false;
            this.basketCtrl.PanelShowVoidedVisible = false;
            this.basketCtrl.PanelSplitTotalHidden = false;
            this.basketCtrl.PanelTagHidden = false;
            this.basketCtrl.PanelTotalFontSize = 26F;
            this.basketCtrl.PanelTotalHeight = 42;
            this.basketCtrl.PanelTotalVisible = true;
            // 
            // PaymentNavigator
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.tabRight);
            this.DoubleBuffered = true;
            this.Name = "PaymentNavigator";
            ((System.ComponentModel.ISupportInitialize)(this.tabRight)).EndInit();
            this.tabRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pageDefault)).EndInit();
            this.pageDefault.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pagePayments)).EndInit();
            this.pagePayments.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pageBasket)).EndInit();
            this.pageBasket.ResumeLayout(false);
            this.pageBasket.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pageLoyaltyBox)).EndInit();
            this.pageLoyaltyBox.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        private Krypton.Navigator.KryptonNavigator tabRight;
        private Krypton.Navigator.KryptonPage pageDefault;
        private Krypton.Navigator.KryptonPage pageBasket;
        private Krypton.Navigator.KryptonPage pageLoyaltyBox;
        private PaymentButtons paymentButtons1;
        private SummaryPanel summaryPanel1;
        private GUIs.Common.Order.OrderReceiptBasketCtrl basketCtrl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lAddress1;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label lAddressCity;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lAddressPostal;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label lAddressCountry;
        private System.Windows.Forms.Label lPointsLabel;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lPoints;
        private System.Windows.Forms.Label lFirstName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lEmail;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lPhoneNo;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lAddress2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lAddressState;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lBirthday;
        private System.Windows.Forms.Label lGender;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lExpire;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Krypton.Navigator.KryptonPage pagePayments;
        private PaymentButtons paymentButtons2;
    }
}
