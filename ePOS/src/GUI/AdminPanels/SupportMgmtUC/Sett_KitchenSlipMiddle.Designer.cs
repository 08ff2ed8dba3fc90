namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    partial class Sett_KitchenSlipMiddle
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelMain = new Krypton.Toolkit.KryptonPanel();
            this.tableKitchenReceiptFields = new System.Windows.Forms.TableLayoutPanel();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.comboBoxKB1 = new GUIs.Keyboard.ComboBoxKB();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.comboBoxKB2 = new GUIs.Keyboard.ComboBoxKB();
            this.checkBox255 = new System.Windows.Forms.CheckBox();
            this.comboBoxKB137 = new GUIs.Keyboard.ComboBoxKB();
            this.checkBox256 = new System.Windows.Forms.CheckBox();
            this.checkBox215 = new System.Windows.Forms.CheckBox();
            this.checkBox257 = new System.Windows.Forms.CheckBox();
            this.comboBoxKB138 = new GUIs.Keyboard.ComboBoxKB();
            this.checkBox258 = new System.Windows.Forms.CheckBox();
            this.checkBox259 = new System.Windows.Forms.CheckBox();
            this.checkBox212 = new System.Windows.Forms.CheckBox();
            this.comboBoxKB103 = new GUIs.Keyboard.ComboBoxKB();
            this.checkBox213 = new System.Windows.Forms.CheckBox();
            this.textBoxKB52 = new GUIs.Keyboard.TextBoxKB();
            this.checkBox214 = new System.Windows.Forms.CheckBox();
            this.comboBoxKB104 = new GUIs.Keyboard.ComboBoxKB();
            this.checkBox208 = new System.Windows.Forms.CheckBox();
            this.checkBox207 = new System.Windows.Forms.CheckBox();
            this.checkBox209 = new System.Windows.Forms.CheckBox();
            this.checkBox206 = new System.Windows.Forms.CheckBox();
            this.checkBox210 = new System.Windows.Forms.CheckBox();
            this.checkBox204 = new System.Windows.Forms.CheckBox();
            this.checkBox211 = new System.Windows.Forms.CheckBox();
            this.comboBoxKB101 = new GUIs.Keyboard.ComboBoxKB();
            this.checkBox205 = new System.Windows.Forms.CheckBox();
            this.comboBoxKB99 = new GUIs.Keyboard.ComboBoxKB();
            this.comboBoxKB102 = new GUIs.Keyboard.ComboBoxKB();
            this.textBoxKB51 = new GUIs.Keyboard.TextBoxKB();
            this.comboBoxKB100 = new GUIs.Keyboard.ComboBoxKB();
            this.textBoxKB49 = new GUIs.Keyboard.TextBoxKB();
            this.checkBox160 = new System.Windows.Forms.CheckBox();
            this.comboBoxKB95 = new GUIs.Keyboard.ComboBoxKB();
            this.checkBox161 = new System.Windows.Forms.CheckBox();
            this.textBoxKB48 = new GUIs.Keyboard.TextBoxKB();
            this.checkBox203 = new System.Windows.Forms.CheckBox();
            this.checkBox202 = new System.Windows.Forms.CheckBox();
            this.checkBox162 = new System.Windows.Forms.CheckBox();
            this.comboBoxKB96 = new GUIs.Keyboard.ComboBoxKB();
            this.checkBox159 = new System.Windows.Forms.CheckBox();
            this.checkBox155 = new System.Windows.Forms.CheckBox();
            this.checkBox141 = new System.Windows.Forms.CheckBox();
            this.checkBox156 = new System.Windows.Forms.CheckBox();
            this.checkBox140 = new System.Windows.Forms.CheckBox();
            this.checkBox157 = new System.Windows.Forms.CheckBox();
            this.checkBox142 = new System.Windows.Forms.CheckBox();
            this.checkBox158 = new System.Windows.Forms.CheckBox();
            this.comboBoxKB93 = new GUIs.Keyboard.ComboBoxKB();
            this.checkBox139 = new System.Windows.Forms.CheckBox();
            this.checkBox143 = new System.Windows.Forms.CheckBox();
            this.comboBoxKB94 = new GUIs.Keyboard.ComboBoxKB();
            this.comboBoxKB88 = new GUIs.Keyboard.ComboBoxKB();
            this.textBoxKB47 = new GUIs.Keyboard.TextBoxKB();
            this.comboBoxKB87 = new GUIs.Keyboard.ComboBoxKB();
            this.textBoxKB44 = new GUIs.Keyboard.TextBoxKB();
            this.checkBox237 = new System.Windows.Forms.CheckBox();
            this.comboBoxKB132 = new GUIs.Keyboard.ComboBoxKB();
            this.checkBox238 = new System.Windows.Forms.CheckBox();
            this.checkBox236 = new System.Windows.Forms.CheckBox();
            this.checkBox239 = new System.Windows.Forms.CheckBox();
            this.comboBoxKB145 = new GUIs.Keyboard.ComboBoxKB();
            this.checkBox240 = new System.Windows.Forms.CheckBox();
            this.checkBox235 = new System.Windows.Forms.CheckBox();
            this.checkBox234 = new System.Windows.Forms.CheckBox();
            this.checkBox233 = new System.Windows.Forms.CheckBox();
            this.checkBox230 = new System.Windows.Forms.CheckBox();
            this.checkBox232 = new System.Windows.Forms.CheckBox();
            this.checkBox227 = new System.Windows.Forms.CheckBox();
            this.checkBox231 = new System.Windows.Forms.CheckBox();
            this.checkBox228 = new System.Windows.Forms.CheckBox();
            this.checkBox229 = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.checkBox197 = new System.Windows.Forms.CheckBox();
            this.comboBoxKB113 = new GUIs.Keyboard.ComboBoxKB();
            this.checkBox198 = new System.Windows.Forms.CheckBox();
            this.checkBox217 = new System.Windows.Forms.CheckBox();
            this.comboBoxKB114 = new GUIs.Keyboard.ComboBoxKB();
            this.checkBox218 = new System.Windows.Forms.CheckBox();
            this.checkBox172 = new System.Windows.Forms.CheckBox();
            this.comboBoxKB112 = new GUIs.Keyboard.ComboBoxKB();
            this.checkBox196 = new System.Windows.Forms.CheckBox();
            this.checkBox174 = new System.Windows.Forms.CheckBox();
            this.checkBox173 = new System.Windows.Forms.CheckBox();
            this.comboBoxKB111 = new GUIs.Keyboard.ComboBoxKB();
            this.textBoxKB56 = new GUIs.Keyboard.TextBoxKB();
            this.checkBox168 = new System.Windows.Forms.CheckBox();
            this.checkBox169 = new System.Windows.Forms.CheckBox();
            this.checkBox170 = new System.Windows.Forms.CheckBox();
            this.checkBox165 = new System.Windows.Forms.CheckBox();
            this.checkBox171 = new System.Windows.Forms.CheckBox();
            this.checkBox166 = new System.Windows.Forms.CheckBox();
            this.comboBoxKB109 = new GUIs.Keyboard.ComboBoxKB();
            this.checkBox167 = new System.Windows.Forms.CheckBox();
            this.comboBoxKB110 = new GUIs.Keyboard.ComboBoxKB();
            this.checkBox164 = new System.Windows.Forms.CheckBox();
            this.textBoxKB55 = new GUIs.Keyboard.TextBoxKB();
            this.checkBox163 = new System.Windows.Forms.CheckBox();
            this.label96 = new System.Windows.Forms.Label();
            this.label80 = new System.Windows.Forms.Label();
            this.checkBox175 = new System.Windows.Forms.CheckBox();
            this.checkBox176 = new System.Windows.Forms.CheckBox();
            this.checkBox177 = new System.Windows.Forms.CheckBox();
            this.cbKitchenReceiptStyle = new GUIs.Keyboard.ComboBoxKB();
            this.comboBoxKB118 = new GUIs.Keyboard.ComboBoxKB();
            this.textBoxKB59 = new GUIs.Keyboard.TextBoxKB();
            this.label81 = new System.Windows.Forms.Label();
            this.label82 = new System.Windows.Forms.Label();
            this.label83 = new System.Windows.Forms.Label();
            this.textBoxKB60 = new GUIs.Keyboard.TextBoxKB();
            this.label84 = new System.Windows.Forms.Label();
            this.label85 = new System.Windows.Forms.Label();
            this.textBoxKB61 = new GUIs.Keyboard.TextBoxKB();
            this.comboBoxKB120 = new GUIs.Keyboard.ComboBoxKB();
            this.comboBoxKB121 = new GUIs.Keyboard.ComboBoxKB();
            this.checkBox178 = new System.Windows.Forms.CheckBox();
            this.checkBox179 = new System.Windows.Forms.CheckBox();
            this.checkBox180 = new System.Windows.Forms.CheckBox();
            this.label86 = new System.Windows.Forms.Label();
            this.textBoxKB62 = new GUIs.Keyboard.TextBoxKB();
            this.textBoxKB63 = new GUIs.Keyboard.TextBoxKB();
            this.textBoxKB64 = new GUIs.Keyboard.TextBoxKB();
            this.textBoxKB65 = new GUIs.Keyboard.TextBoxKB();
            this.comboBoxKB122 = new GUIs.Keyboard.ComboBoxKB();
            this.comboBoxKB123 = new GUIs.Keyboard.ComboBoxKB();
            this.comboBoxKB124 = new GUIs.Keyboard.ComboBoxKB();
            this.comboBoxKB125 = new GUIs.Keyboard.ComboBoxKB();
            this.comboBoxKB126 = new GUIs.Keyboard.ComboBoxKB();
            this.comboBoxKB127 = new GUIs.Keyboard.ComboBoxKB();
            this.comboBoxKB128 = new GUIs.Keyboard.ComboBoxKB();
            this.comboBoxKB129 = new GUIs.Keyboard.ComboBoxKB();
            this.comboBoxKB130 = new GUIs.Keyboard.ComboBoxKB();
            this.comboBoxKB131 = new GUIs.Keyboard.ComboBoxKB();
            this.checkBox181 = new System.Windows.Forms.CheckBox();
            this.checkBox182 = new System.Windows.Forms.CheckBox();
            this.checkBox183 = new System.Windows.Forms.CheckBox();
            this.checkBox184 = new System.Windows.Forms.CheckBox();
            this.checkBox185 = new System.Windows.Forms.CheckBox();
            this.checkBox186 = new System.Windows.Forms.CheckBox();
            this.checkBox187 = new System.Windows.Forms.CheckBox();
            this.checkBox188 = new System.Windows.Forms.CheckBox();
            this.checkBox189 = new System.Windows.Forms.CheckBox();
            this.checkBox190 = new System.Windows.Forms.CheckBox();
            this.checkBox191 = new System.Windows.Forms.CheckBox();
            this.checkBox192 = new System.Windows.Forms.CheckBox();
            this.checkBox193 = new System.Windows.Forms.CheckBox();
            this.checkBox194 = new System.Windows.Forms.CheckBox();
            this.checkBox195 = new System.Windows.Forms.CheckBox();
            this.textBoxKB73 = new GUIs.Keyboard.TextBoxKB();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.textBoxKB1 = new GUIs.Keyboard.TextBoxKB();
            this.comboBoxKB3 = new GUIs.Keyboard.ComboBoxKB();
            this.comboBoxKB4 = new GUIs.Keyboard.ComboBoxKB();
            this.checkBox10 = new System.Windows.Forms.CheckBox();
            this.checkBox9 = new System.Windows.Forms.CheckBox();
            this.checkBox8 = new System.Windows.Forms.CheckBox();
            this.checkBox7 = new System.Windows.Forms.CheckBox();
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.textBoxKB4 = new GUIs.Keyboard.TextBoxKB();
            this.comboBoxKB6 = new GUIs.Keyboard.ComboBoxKB();
            this.comboBoxKB5 = new GUIs.Keyboard.ComboBoxKB();
            this.checkBox12 = new System.Windows.Forms.CheckBox();
            this.checkBox11 = new System.Windows.Forms.CheckBox();
            this.checkBox13 = new System.Windows.Forms.CheckBox();
            this.checkBox14 = new System.Windows.Forms.CheckBox();
            this.checkBox15 = new System.Windows.Forms.CheckBox();
            this.textBoxKB3 = new GUIs.Keyboard.TextBoxKB();
            this.comboBoxKB7 = new GUIs.Keyboard.ComboBoxKB();
            this.comboBoxKB8 = new GUIs.Keyboard.ComboBoxKB();
            this.checkBox17 = new System.Windows.Forms.CheckBox();
            this.checkBox18 = new System.Windows.Forms.CheckBox();
            this.checkBox16 = new System.Windows.Forms.CheckBox();
            this.checkBox19 = new System.Windows.Forms.CheckBox();
            this.checkBox20 = new System.Windows.Forms.CheckBox();
            this.textBoxKB69 = new GUIs.Keyboard.TextBoxKB();
            this.textBoxKB57 = new GUIs.Keyboard.TextBoxKB();
            this.textBoxKB2 = new GUIs.Keyboard.TextBoxKB();
            ((System.ComponentModel.ISupportInitialize)(this.panelMain)).BeginInit();
            this.panelMain.SuspendLayout();
            this.tableKitchenReceiptFields.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.AutoSize = true;
            this.panelMain.Controls.Add(this.tableKitchenReceiptFields);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(866, 638);
            this.panelMain.TabIndex = 5;
            // 
            // tableKitchenReceiptFields
            // 
            this.tableKitchenReceiptFields.AutoScroll = true;
            this.tableKitchenReceiptFields.AutoSize = true;
            this.tableKitchenReceiptFields.BackColor = System.Drawing.Color.Transparent;
            this.tableKitchenReceiptFields.ColumnCount = 9;
            this.tableKitchenReceiptFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 320F));
            this.tableKitchenReceiptFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 94F));
            this.tableKitchenReceiptFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            this.tableKitchenReceiptFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableKitchenReceiptFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableKitchenReceiptFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableKitchenReceiptFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableKitchenReceiptFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableKitchenReceiptFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 105F));
            this.tableKitchenReceiptFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox1, 5, 14);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox5, 6, 14);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB1, 2, 14);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox2, 4, 14);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox3, 3, 14);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB2, 1, 14);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox255, 7, 13);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB137, 2, 13);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox256, 6, 13);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox215, 7, 17);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox257, 5, 13);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB138, 1, 13);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox258, 4, 13);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox259, 3, 13);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox212, 5, 17);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB103, 2, 17);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox213, 4, 17);
            this.tableKitchenReceiptFields.Controls.Add(this.textBoxKB52, 0, 17);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox214, 3, 17);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB104, 1, 17);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox208, 7, 22);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox207, 7, 21);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox209, 5, 22);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox206, 5, 21);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox210, 4, 22);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox204, 4, 21);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox211, 3, 22);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB101, 2, 21);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox205, 3, 21);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB99, 2, 22);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB102, 1, 21);
            this.tableKitchenReceiptFields.Controls.Add(this.textBoxKB51, 0, 23);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB100, 1, 22);
            this.tableKitchenReceiptFields.Controls.Add(this.textBoxKB49, 0, 22);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox160, 7, 19);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB95, 2, 19);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox161, 6, 19);
            this.tableKitchenReceiptFields.Controls.Add(this.textBoxKB48, 0, 19);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox203, 5, 19);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox202, 4, 19);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox162, 3, 19);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB96, 1, 19);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox159, 7, 4);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox155, 6, 4);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox141, 7, 5);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox156, 5, 4);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox140, 4, 5);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox157, 4, 4);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox142, 6, 5);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox158, 3, 4);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB93, 2, 4);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox139, 3, 5);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox143, 5, 5);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB94, 1, 4);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB88, 2, 5);
            this.tableKitchenReceiptFields.Controls.Add(this.textBoxKB47, 0, 4);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB87, 1, 5);
            this.tableKitchenReceiptFields.Controls.Add(this.textBoxKB44, 0, 5);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox237, 7, 23);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB132, 2, 23);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox238, 5, 23);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox236, 7, 20);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox239, 4, 23);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB145, 1, 23);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox240, 3, 23);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox235, 7, 18);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox234, 7, 15);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox233, 7, 12);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox230, 7, 9);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox232, 7, 11);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox227, 7, 8);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox231, 7, 10);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox228, 7, 6);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox229, 7, 1);
            this.tableKitchenReceiptFields.Controls.Add(this.label10, 7, 0);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox197, 6, 12);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB113, 2, 12);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox198, 5, 12);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox217, 4, 12);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB114, 1, 12);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox218, 3, 12);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox172, 6, 11);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB112, 2, 11);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox196, 5, 11);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox174, 4, 11);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox173, 3, 11);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB111, 1, 11);
            this.tableKitchenReceiptFields.Controls.Add(this.textBoxKB56, 0, 11);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox168, 5, 18);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox169, 6, 15);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox170, 4, 18);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox165, 6, 10);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox171, 3, 18);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox166, 6, 9);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB109, 2, 18);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox167, 6, 8);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB110, 1, 18);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox164, 6, 6);
            this.tableKitchenReceiptFields.Controls.Add(this.textBoxKB55, 0, 18);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox163, 6, 1);
            this.tableKitchenReceiptFields.Controls.Add(this.label96, 6, 0);
            this.tableKitchenReceiptFields.Controls.Add(this.label80, 0, 16);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox175, 5, 20);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox176, 4, 20);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox177, 3, 20);
            this.tableKitchenReceiptFields.Controls.Add(this.cbKitchenReceiptStyle, 2, 20);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB118, 1, 20);
            this.tableKitchenReceiptFields.Controls.Add(this.textBoxKB59, 0, 20);
            this.tableKitchenReceiptFields.Controls.Add(this.label81, 5, 0);
            this.tableKitchenReceiptFields.Controls.Add(this.label82, 4, 0);
            this.tableKitchenReceiptFields.Controls.Add(this.label83, 3, 0);
            this.tableKitchenReceiptFields.Controls.Add(this.textBoxKB60, 0, 15);
            this.tableKitchenReceiptFields.Controls.Add(this.label84, 2, 0);
            this.tableKitchenReceiptFields.Controls.Add(this.label85, 1, 0);
            this.tableKitchenReceiptFields.Controls.Add(this.textBoxKB61, 0, 1);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB120, 1, 1);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB121, 2, 1);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox178, 5, 1);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox179, 4, 1);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox180, 3, 1);
            this.tableKitchenReceiptFields.Controls.Add(this.label86, 0, 0);
            this.tableKitchenReceiptFields.Controls.Add(this.textBoxKB62, 0, 6);
            this.tableKitchenReceiptFields.Controls.Add(this.textBoxKB63, 0, 8);
            this.tableKitchenReceiptFields.Controls.Add(this.textBoxKB64, 0, 9);
            this.tableKitchenReceiptFields.Controls.Add(this.textBoxKB65, 0, 10);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB122, 1, 6);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB123, 1, 8);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB124, 1, 9);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB125, 1, 10);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB126, 1, 15);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB127, 2, 6);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB128, 2, 8);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB129, 2, 9);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB130, 2, 10);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB131, 2, 15);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox181, 3, 6);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox182, 3, 8);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox183, 3, 9);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox184, 3, 10);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox185, 3, 15);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox186, 4, 6);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox187, 4, 8);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox188, 4, 9);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox189, 4, 10);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox190, 4, 15);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox191, 5, 6);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox192, 5, 8);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox193, 5, 9);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox194, 5, 10);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox195, 5, 15);
            this.tableKitchenReceiptFields.Controls.Add(this.textBoxKB73, 0, 21);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox4, 7, 14);
            this.tableKitchenReceiptFields.Controls.Add(this.textBoxKB1, 0, 7);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB3, 1, 7);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB4, 2, 7);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox10, 3, 7);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox9, 4, 7);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox8, 5, 7);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox7, 6, 7);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox6, 7, 7);
            this.tableKitchenReceiptFields.Controls.Add(this.textBoxKB4, 0, 2);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB6, 1, 2);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB5, 2, 2);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox12, 3, 2);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox11, 5, 2);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox13, 4, 2);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox14, 6, 2);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox15, 7, 2);
            this.tableKitchenReceiptFields.Controls.Add(this.textBoxKB3, 0, 3);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB7, 1, 3);
            this.tableKitchenReceiptFields.Controls.Add(this.comboBoxKB8, 2, 3);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox17, 3, 3);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox18, 4, 3);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox16, 5, 3);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox19, 6, 3);
            this.tableKitchenReceiptFields.Controls.Add(this.checkBox20, 7, 3);
            this.tableKitchenReceiptFields.Controls.Add(this.textBoxKB69, 0, 12);
            this.tableKitchenReceiptFields.Controls.Add(this.textBoxKB57, 0, 14);
            this.tableKitchenReceiptFields.Controls.Add(this.textBoxKB2, 0, 13);
            this.tableKitchenReceiptFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableKitchenReceiptFields.Location = new System.Drawing.Point(0, 0);
            this.tableKitchenReceiptFields.Name = "tableKitchenReceiptFields";
            this.tableKitchenReceiptFields.RowCount = 25;
            this.tableKitchenReceiptFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableKitchenReceiptFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableKitchenReceiptFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableKitchenReceiptFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableKitchenReceiptFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableKitchenReceiptFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableKitchenReceiptFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableKitchenReceiptFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableKitchenReceiptFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableKitchenReceiptFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableKitchenReceiptFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableKitchenReceiptFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableKitchenReceiptFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableKitchenReceiptFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableKitchenReceiptFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableKitchenReceiptFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableKitchenReceiptFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableKitchenReceiptFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableKitchenReceiptFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableKitchenReceiptFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableKitchenReceiptFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableKitchenReceiptFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableKitchenReceiptFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableKitchenReceiptFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableKitchenReceiptFields.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableKitchenReceiptFields.Size = new System.Drawing.Size(866, 638);
            this.tableKitchenReceiptFields.TabIndex = 2;
            // 
            // checkBox1
            // 
            this.checkBox1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox1.AutoSize = true;
            this.checkBox1.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox1.Location = new System.Drawing.Point(641, 370);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(15, 14);
            this.checkBox1.TabIndex = 166;
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // checkBox5
            // 
            this.checkBox5.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox5.AutoSize = true;
            this.checkBox5.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox5.Location = new System.Drawing.Point(697, 370);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(15, 14);
            this.checkBox5.TabIndex = 166;
            this.checkBox5.UseVisualStyleBackColor = true;
            // 
            // comboBoxKB1
            // 
            this.comboBoxKB1.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB1.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB1.FormattingEnabled = true;
            this.comboBoxKB1.Items.AddRange(new object[] {
            "normal",
            "2x height",
            "2x width",
            "2x height&width"});
            this.comboBoxKB1.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB1.KeyboardLocalOn = true;
            this.comboBoxKB1.Location = new System.Drawing.Point(417, 367);
            this.comboBoxKB1.Name = "comboBoxKB1";
            this.comboBoxKB1.Size = new System.Drawing.Size(124, 21);
            this.comboBoxKB1.TabIndex = 157;
            // 
            // checkBox2
            // 
            this.checkBox2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox2.AutoSize = true;
            this.checkBox2.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox2.Location = new System.Drawing.Point(591, 370);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(15, 14);
            this.checkBox2.TabIndex = 165;
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox3
            // 
            this.checkBox3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox3.AutoSize = true;
            this.checkBox3.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox3.Location = new System.Drawing.Point(554, 370);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(15, 14);
            this.checkBox3.TabIndex = 164;
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // comboBoxKB2
            // 
            this.comboBoxKB2.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB2.Enabled = false;
            this.comboBoxKB2.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB2.FormattingEnabled = true;
            this.comboBoxKB2.Items.AddRange(new object[] {
            "left",
            "center",
            "right"});
            this.comboBoxKB2.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB2.KeyboardLocalOn = true;
            this.comboBoxKB2.Location = new System.Drawing.Point(323, 367);
            this.comboBoxKB2.Name = "comboBoxKB2";
            this.comboBoxKB2.Size = new System.Drawing.Size(88, 21);
            this.comboBoxKB2.TabIndex = 156;
            // 
            // checkBox255
            // 
            this.checkBox255.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox255.AutoSize = true;
            this.checkBox255.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox255.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox255.Location = new System.Drawing.Point(737, 343);
            this.checkBox255.Name = "checkBox255";
            this.checkBox255.Size = new System.Drawing.Size(15, 14);
            this.checkBox255.TabIndex = 160;
            this.checkBox255.UseVisualStyleBackColor = true;
            // 
            // comboBoxKB137
            // 
            this.comboBoxKB137.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB137.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB137.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB137.FormattingEnabled = true;
            this.comboBoxKB137.Items.AddRange(new object[] {
            "normal",
            "2x height",
            "2x width",
            "2x height&width"});
            this.comboBoxKB137.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB137.KeyboardLocalOn = true;
            this.comboBoxKB137.Location = new System.Drawing.Point(417, 340);
            this.comboBoxKB137.Name = "comboBoxKB137";
            this.comboBoxKB137.Size = new System.Drawing.Size(124, 21);
            this.comboBoxKB137.TabIndex = 155;
            // 
            // checkBox256
            // 
            this.checkBox256.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox256.AutoSize = true;
            this.checkBox256.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox256.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox256.Location = new System.Drawing.Point(697, 343);
            this.checkBox256.Name = "checkBox256";
            this.checkBox256.Size = new System.Drawing.Size(15, 14);
            this.checkBox256.TabIndex = 164;
            this.checkBox256.UseVisualStyleBackColor = true;
            // 
            // checkBox215
            // 
            this.checkBox215.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox215.AutoSize = true;
            this.checkBox215.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox215.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox215.Location = new System.Drawing.Point(737, 435);
            this.checkBox215.Name = "checkBox215";
            this.checkBox215.Size = new System.Drawing.Size(15, 14);
            this.checkBox215.TabIndex = 152;
            this.checkBox215.UseVisualStyleBackColor = true;
            // 
            // checkBox257
            // 
            this.checkBox257.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox257.AutoSize = true;
            this.checkBox257.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox257.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox257.Location = new System.Drawing.Point(641, 343);
            this.checkBox257.Name = "checkBox257";
            this.checkBox257.Size = new System.Drawing.Size(15, 14);
            this.checkBox257.TabIndex = 163;
            this.checkBox257.UseVisualStyleBackColor = true;
            // 
            // comboBoxKB138
            // 
            this.comboBoxKB138.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB138.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB138.Enabled = false;
            this.comboBoxKB138.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB138.FormattingEnabled = true;
            this.comboBoxKB138.Items.AddRange(new object[] {
            "left",
            "center",
            "right"});
            this.comboBoxKB138.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB138.KeyboardLocalOn = true;
            this.comboBoxKB138.Location = new System.Drawing.Point(323, 340);
            this.comboBoxKB138.Name = "comboBoxKB138";
            this.comboBoxKB138.Size = new System.Drawing.Size(88, 21);
            this.comboBoxKB138.TabIndex = 154;
            // 
            // checkBox258
            // 
            this.checkBox258.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox258.AutoSize = true;
            this.checkBox258.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox258.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox258.Location = new System.Drawing.Point(591, 343);
            this.checkBox258.Name = "checkBox258";
            this.checkBox258.Size = new System.Drawing.Size(15, 14);
            this.checkBox258.TabIndex = 162;
            this.checkBox258.UseVisualStyleBackColor = true;
            // 
            // checkBox259
            // 
            this.checkBox259.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox259.AutoSize = true;
            this.checkBox259.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox259.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox259.Location = new System.Drawing.Point(554, 343);
            this.checkBox259.Name = "checkBox259";
            this.checkBox259.Size = new System.Drawing.Size(15, 14);
            this.checkBox259.TabIndex = 161;
            this.checkBox259.UseVisualStyleBackColor = true;
            // 
            // checkBox212
            // 
            this.checkBox212.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox212.AutoSize = true;
            this.checkBox212.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox212.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox212.Location = new System.Drawing.Point(641, 435);
            this.checkBox212.Name = "checkBox212";
            this.checkBox212.Size = new System.Drawing.Size(15, 14);
            this.checkBox212.TabIndex = 165;
            this.checkBox212.UseVisualStyleBackColor = true;
            // 
            // comboBoxKB103
            // 
            this.comboBoxKB103.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB103.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB103.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB103.FormattingEnabled = true;
            this.comboBoxKB103.Items.AddRange(new object[] {
            "normal",
            "2x height",
            "2x width",
            "2x height&width"});
            this.comboBoxKB103.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB103.KeyboardLocalOn = true;
            this.comboBoxKB103.Location = new System.Drawing.Point(417, 432);
            this.comboBoxKB103.Name = "comboBoxKB103";
            this.comboBoxKB103.Size = new System.Drawing.Size(124, 21);
            this.comboBoxKB103.TabIndex = 163;
            // 
            // checkBox213
            // 
            this.checkBox213.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox213.AutoSize = true;
            this.checkBox213.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox213.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox213.Location = new System.Drawing.Point(591, 435);
            this.checkBox213.Name = "checkBox213";
            this.checkBox213.Size = new System.Drawing.Size(15, 14);
            this.checkBox213.TabIndex = 166;
            this.checkBox213.UseVisualStyleBackColor = true;
            // 
            // textBoxKB52
            // 
            this.textBoxKB52.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxKB52.Font = new System.Drawing.Font("Lucida Console", 8.25F);
            this.textBoxKB52.KeyboardCheckGlobalFirst = true;
            this.textBoxKB52.KeyboardISACTIVE = true;
            this.textBoxKB52.KeyboardLocalOn = true;
            this.textBoxKB52.KeyboardUseNumericOnly = false;
            this.textBoxKB52.KeyboardUseNumericTextMode = false;
            this.textBoxKB52.Location = new System.Drawing.Point(3, 433);
            this.textBoxKB52.MaxLength = 42;
            this.textBoxKB52.Name = "textBoxKB52";
            this.textBoxKB52.OmitAutomaticUppercase = false;
            this.textBoxKB52.OmitNewLineChars = false;
            this.textBoxKB52.ReadOnly = true;
            this.textBoxKB52.Size = new System.Drawing.Size(314, 18);
            this.textBoxKB52.TabIndex = 166;
            this.textBoxKB52.Tag = "KN";
            this.textBoxKB52.Text = "=== Kitchen Note ===";
            // 
            // checkBox214
            // 
            this.checkBox214.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox214.AutoSize = true;
            this.checkBox214.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox214.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox214.Location = new System.Drawing.Point(554, 435);
            this.checkBox214.Name = "checkBox214";
            this.checkBox214.Size = new System.Drawing.Size(15, 14);
            this.checkBox214.TabIndex = 167;
            this.checkBox214.UseVisualStyleBackColor = true;
            // 
            // comboBoxKB104
            // 
            this.comboBoxKB104.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB104.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB104.Enabled = false;
            this.comboBoxKB104.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB104.FormattingEnabled = true;
            this.comboBoxKB104.Items.AddRange(new object[] {
            "left",
            "center",
            "right"});
            this.comboBoxKB104.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB104.KeyboardLocalOn = true;
            this.comboBoxKB104.Location = new System.Drawing.Point(323, 432);
            this.comboBoxKB104.Name = "comboBoxKB104";
            this.comboBoxKB104.Size = new System.Drawing.Size(88, 21);
            this.comboBoxKB104.TabIndex = 162;
            // 
            // checkBox208
            // 
            this.checkBox208.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox208.AutoSize = true;
            this.checkBox208.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox208.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox208.Location = new System.Drawing.Point(737, 570);
            this.checkBox208.Name = "checkBox208";
            this.checkBox208.Size = new System.Drawing.Size(15, 14);
            this.checkBox208.TabIndex = 166;
            this.checkBox208.UseVisualStyleBackColor = true;
            // 
            // checkBox207
            // 
            this.checkBox207.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox207.AutoSize = true;
            this.checkBox207.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox207.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox207.Location = new System.Drawing.Point(737, 543);
            this.checkBox207.Name = "checkBox207";
            this.checkBox207.Size = new System.Drawing.Size(15, 14);
            this.checkBox207.TabIndex = 161;
            this.checkBox207.UseVisualStyleBackColor = true;
            // 
            // checkBox209
            // 
            this.checkBox209.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox209.AutoSize = true;
            this.checkBox209.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox209.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox209.Location = new System.Drawing.Point(641, 570);
            this.checkBox209.Name = "checkBox209";
            this.checkBox209.Size = new System.Drawing.Size(15, 14);
            this.checkBox209.TabIndex = 165;
            this.checkBox209.UseVisualStyleBackColor = true;
            // 
            // checkBox206
            // 
            this.checkBox206.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox206.AutoSize = true;
            this.checkBox206.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox206.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox206.Location = new System.Drawing.Point(641, 543);
            this.checkBox206.Name = "checkBox206";
            this.checkBox206.Size = new System.Drawing.Size(15, 14);
            this.checkBox206.TabIndex = 161;
            this.checkBox206.UseVisualStyleBackColor = true;
            // 
            // checkBox210
            // 
            this.checkBox210.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox210.AutoSize = true;
            this.checkBox210.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox210.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox210.Location = new System.Drawing.Point(591, 570);
            this.checkBox210.Name = "checkBox210";
            this.checkBox210.Size = new System.Drawing.Size(15, 14);
            this.checkBox210.TabIndex = 167;
            this.checkBox210.UseVisualStyleBackColor = true;
            // 
            // checkBox204
            // 
            this.checkBox204.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox204.AutoSize = true;
            this.checkBox204.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox204.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox204.Location = new System.Drawing.Point(591, 543);
            this.checkBox204.Name = "checkBox204";
            this.checkBox204.Size = new System.Drawing.Size(15, 14);
            this.checkBox204.TabIndex = 163;
            this.checkBox204.UseVisualStyleBackColor = true;
            // 
            // checkBox211
            // 
            this.checkBox211.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox211.AutoSize = true;
            this.checkBox211.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox211.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox211.Location = new System.Drawing.Point(554, 570);
            this.checkBox211.Name = "checkBox211";
            this.checkBox211.Size = new System.Drawing.Size(15, 14);
            this.checkBox211.TabIndex = 168;
            this.checkBox211.UseVisualStyleBackColor = true;
            // 
            // comboBoxKB101
            // 
            this.comboBoxKB101.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB101.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB101.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB101.FormattingEnabled = true;
            this.comboBoxKB101.Items.AddRange(new object[] {
            "normal",
            "2x height",
            "2x width",
            "2x height&width"});
            this.comboBoxKB101.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB101.KeyboardLocalOn = true;
            this.comboBoxKB101.Location = new System.Drawing.Point(417, 540);
            this.comboBoxKB101.Name = "comboBoxKB101";
            this.comboBoxKB101.Size = new System.Drawing.Size(124, 21);
            this.comboBoxKB101.TabIndex = 163;
            // 
            // checkBox205
            // 
            this.checkBox205.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox205.AutoSize = true;
            this.checkBox205.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox205.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox205.Location = new System.Drawing.Point(554, 543);
            this.checkBox205.Name = "checkBox205";
            this.checkBox205.Size = new System.Drawing.Size(15, 14);
            this.checkBox205.TabIndex = 164;
            this.checkBox205.UseVisualStyleBackColor = true;
            // 
            // comboBoxKB99
            // 
            this.comboBoxKB99.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB99.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB99.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB99.FormattingEnabled = true;
            this.comboBoxKB99.Items.AddRange(new object[] {
            "normal",
            "2x height",
            "2x width",
            "2x height&width"});
            this.comboBoxKB99.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB99.KeyboardLocalOn = true;
            this.comboBoxKB99.Location = new System.Drawing.Point(417, 567);
            this.comboBoxKB99.Name = "comboBoxKB99";
            this.comboBoxKB99.Size = new System.Drawing.Size(124, 21);
            this.comboBoxKB99.TabIndex = 163;
            // 
            // comboBoxKB102
            // 
            this.comboBoxKB102.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB102.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB102.Enabled = false;
            this.comboBoxKB102.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB102.FormattingEnabled = true;
            this.comboBoxKB102.Items.AddRange(new object[] {
            "left",
            "center",
            "right"});
            this.comboBoxKB102.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB102.KeyboardLocalOn = true;
            this.comboBoxKB102.Location = new System.Drawing.Point(323, 540);
            this.comboBoxKB102.Name = "comboBoxKB102";
            this.comboBoxKB102.Size = new System.Drawing.Size(88, 21);
            this.comboBoxKB102.TabIndex = 162;
            // 
            // textBoxKB51
            // 
            this.textBoxKB51.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxKB51.Font = new System.Drawing.Font("Lucida Console", 8.25F);
            this.textBoxKB51.KeyboardCheckGlobalFirst = true;
            this.textBoxKB51.KeyboardISACTIVE = true;
            this.textBoxKB51.KeyboardLocalOn = true;
            this.textBoxKB51.KeyboardUseNumericOnly = false;
            this.textBoxKB51.KeyboardUseNumericTextMode = false;
            this.textBoxKB51.Location = new System.Drawing.Point(3, 595);
            this.textBoxKB51.MaxLength = 42;
            this.textBoxKB51.Name = "textBoxKB51";
            this.textBoxKB51.OmitAutomaticUppercase = false;
            this.textBoxKB51.OmitNewLineChars = false;
            this.textBoxKB51.ReadOnly = true;
            this.textBoxKB51.Size = new System.Drawing.Size(314, 18);
            this.textBoxKB51.TabIndex = 163;
            this.textBoxKB51.Tag = "ITEM_DEL";
            this.textBoxKB51.Text = "  *Deletion Reason*";
            // 
            // comboBoxKB100
            // 
            this.comboBoxKB100.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB100.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB100.Enabled = false;
            this.comboBoxKB100.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB100.FormattingEnabled = true;
            this.comboBoxKB100.Items.AddRange(new object[] {
            "left",
            "center",
            "right"});
            this.comboBoxKB100.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB100.KeyboardLocalOn = true;
            this.comboBoxKB100.Location = new System.Drawing.Point(323, 567);
            this.comboBoxKB100.Name = "comboBoxKB100";
            this.comboBoxKB100.Size = new System.Drawing.Size(88, 21);
            this.comboBoxKB100.TabIndex = 162;
            // 
            // textBoxKB49
            // 
            this.textBoxKB49.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxKB49.Font = new System.Drawing.Font("Lucida Console", 8.25F);
            this.textBoxKB49.KeyboardCheckGlobalFirst = true;
            this.textBoxKB49.KeyboardISACTIVE = true;
            this.textBoxKB49.KeyboardLocalOn = true;
            this.textBoxKB49.KeyboardUseNumericOnly = false;
            this.textBoxKB49.KeyboardUseNumericTextMode = false;
            this.textBoxKB49.Location = new System.Drawing.Point(3, 568);
            this.textBoxKB49.MaxLength = 42;
            this.textBoxKB49.Name = "textBoxKB49";
            this.textBoxKB49.OmitAutomaticUppercase = false;
            this.textBoxKB49.OmitNewLineChars = false;
            this.textBoxKB49.ReadOnly = true;
            this.textBoxKB49.Size = new System.Drawing.Size(314, 18);
            this.textBoxKB49.TabIndex = 163;
            this.textBoxKB49.Tag = "ITEM_TAG";
            this.textBoxKB49.Text = "  Tag:";
            // 
            // checkBox160
            // 
            this.checkBox160.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox160.AutoSize = true;
            this.checkBox160.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox160.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox160.Location = new System.Drawing.Point(737, 489);
            this.checkBox160.Name = "checkBox160";
            this.checkBox160.Size = new System.Drawing.Size(15, 14);
            this.checkBox160.TabIndex = 156;
            this.checkBox160.UseVisualStyleBackColor = true;
            // 
            // comboBoxKB95
            // 
            this.comboBoxKB95.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB95.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB95.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB95.FormattingEnabled = true;
            this.comboBoxKB95.Items.AddRange(new object[] {
            "normal",
            "2x height",
            "2x width",
            "2x height&width"});
            this.comboBoxKB95.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB95.KeyboardLocalOn = true;
            this.comboBoxKB95.Location = new System.Drawing.Point(417, 486);
            this.comboBoxKB95.Name = "comboBoxKB95";
            this.comboBoxKB95.Size = new System.Drawing.Size(124, 21);
            this.comboBoxKB95.TabIndex = 163;
            // 
            // checkBox161
            // 
            this.checkBox161.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox161.AutoSize = true;
            this.checkBox161.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox161.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox161.Location = new System.Drawing.Point(697, 489);
            this.checkBox161.Name = "checkBox161";
            this.checkBox161.Size = new System.Drawing.Size(15, 14);
            this.checkBox161.TabIndex = 157;
            this.checkBox161.UseVisualStyleBackColor = true;
            // 
            // textBoxKB48
            // 
            this.textBoxKB48.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxKB48.Font = new System.Drawing.Font("Lucida Console", 8.25F);
            this.textBoxKB48.KeyboardCheckGlobalFirst = true;
            this.textBoxKB48.KeyboardISACTIVE = true;
            this.textBoxKB48.KeyboardLocalOn = true;
            this.textBoxKB48.KeyboardUseNumericOnly = false;
            this.textBoxKB48.KeyboardUseNumericTextMode = false;
            this.textBoxKB48.Location = new System.Drawing.Point(3, 487);
            this.textBoxKB48.MaxLength = 42;
            this.textBoxKB48.Name = "textBoxKB48";
            this.textBoxKB48.OmitAutomaticUppercase = false;
            this.textBoxKB48.OmitNewLineChars = false;
            this.textBoxKB48.ReadOnly = true;
            this.textBoxKB48.Size = new System.Drawing.Size(314, 18);
            this.textBoxKB48.TabIndex = 166;
            this.textBoxKB48.Tag = "GROUPBY_SEPARATOR";
            this.textBoxKB48.Text = "   GROUP BY SEPARATOR (***************)";
            // 
            // checkBox203
            // 
            this.checkBox203.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox203.AutoSize = true;
            this.checkBox203.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox203.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox203.Location = new System.Drawing.Point(641, 489);
            this.checkBox203.Name = "checkBox203";
            this.checkBox203.Size = new System.Drawing.Size(15, 14);
            this.checkBox203.TabIndex = 155;
            this.checkBox203.UseVisualStyleBackColor = true;
            // 
            // checkBox202
            // 
            this.checkBox202.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox202.AutoSize = true;
            this.checkBox202.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox202.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox202.Location = new System.Drawing.Point(591, 489);
            this.checkBox202.Name = "checkBox202";
            this.checkBox202.Size = new System.Drawing.Size(15, 14);
            this.checkBox202.TabIndex = 154;
            this.checkBox202.UseVisualStyleBackColor = true;
            // 
            // checkBox162
            // 
            this.checkBox162.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox162.AutoSize = true;
            this.checkBox162.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox162.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox162.Location = new System.Drawing.Point(554, 489);
            this.checkBox162.Name = "checkBox162";
            this.checkBox162.Size = new System.Drawing.Size(15, 14);
            this.checkBox162.TabIndex = 153;
            this.checkBox162.UseVisualStyleBackColor = true;
            // 
            // comboBoxKB96
            // 
            this.comboBoxKB96.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB96.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB96.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB96.FormattingEnabled = true;
            this.comboBoxKB96.Items.AddRange(new object[] {
            "left",
            "center",
            "right"});
            this.comboBoxKB96.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB96.KeyboardLocalOn = true;
            this.comboBoxKB96.Location = new System.Drawing.Point(323, 486);
            this.comboBoxKB96.Name = "comboBoxKB96";
            this.comboBoxKB96.Size = new System.Drawing.Size(88, 21);
            this.comboBoxKB96.TabIndex = 162;
            // 
            // checkBox159
            // 
            this.checkBox159.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox159.AutoSize = true;
            this.checkBox159.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox159.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox159.Location = new System.Drawing.Point(737, 100);
            this.checkBox159.Name = "checkBox159";
            this.checkBox159.Size = new System.Drawing.Size(15, 14);
            this.checkBox159.TabIndex = 154;
            this.checkBox159.UseVisualStyleBackColor = true;
            // 
            // checkBox155
            // 
            this.checkBox155.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox155.AutoSize = true;
            this.checkBox155.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox155.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox155.Location = new System.Drawing.Point(697, 100);
            this.checkBox155.Name = "checkBox155";
            this.checkBox155.Size = new System.Drawing.Size(15, 14);
            this.checkBox155.TabIndex = 167;
            this.checkBox155.UseVisualStyleBackColor = true;
            // 
            // checkBox141
            // 
            this.checkBox141.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox141.AutoSize = true;
            this.checkBox141.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox141.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox141.Location = new System.Drawing.Point(737, 127);
            this.checkBox141.Name = "checkBox141";
            this.checkBox141.Size = new System.Drawing.Size(15, 14);
            this.checkBox141.TabIndex = 153;
            this.checkBox141.UseVisualStyleBackColor = true;
            // 
            // checkBox156
            // 
            this.checkBox156.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox156.AutoSize = true;
            this.checkBox156.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox156.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox156.Location = new System.Drawing.Point(641, 100);
            this.checkBox156.Name = "checkBox156";
            this.checkBox156.Size = new System.Drawing.Size(15, 14);
            this.checkBox156.TabIndex = 168;
            this.checkBox156.UseVisualStyleBackColor = true;
            // 
            // checkBox140
            // 
            this.checkBox140.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox140.AutoSize = true;
            this.checkBox140.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox140.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox140.Location = new System.Drawing.Point(591, 127);
            this.checkBox140.Name = "checkBox140";
            this.checkBox140.Size = new System.Drawing.Size(15, 14);
            this.checkBox140.TabIndex = 150;
            this.checkBox140.UseVisualStyleBackColor = true;
            // 
            // checkBox157
            // 
            this.checkBox157.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox157.AutoSize = true;
            this.checkBox157.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox157.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox157.Location = new System.Drawing.Point(591, 100);
            this.checkBox157.Name = "checkBox157";
            this.checkBox157.Size = new System.Drawing.Size(15, 14);
            this.checkBox157.TabIndex = 169;
            this.checkBox157.UseVisualStyleBackColor = true;
            // 
            // checkBox142
            // 
            this.checkBox142.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox142.AutoSize = true;
            this.checkBox142.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox142.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox142.Location = new System.Drawing.Point(697, 127);
            this.checkBox142.Name = "checkBox142";
            this.checkBox142.Size = new System.Drawing.Size(15, 14);
            this.checkBox142.TabIndex = 154;
            this.checkBox142.UseVisualStyleBackColor = true;
            // 
            // checkBox158
            // 
            this.checkBox158.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox158.AutoSize = true;
            this.checkBox158.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox158.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox158.Location = new System.Drawing.Point(554, 100);
            this.checkBox158.Name = "checkBox158";
            this.checkBox158.Size = new System.Drawing.Size(15, 14);
            this.checkBox158.TabIndex = 170;
            this.checkBox158.UseVisualStyleBackColor = true;
            // 
            // comboBoxKB93
            // 
            this.comboBoxKB93.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB93.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB93.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB93.FormattingEnabled = true;
            this.comboBoxKB93.Items.AddRange(new object[] {
            "normal",
            "2x height",
            "2x width",
            "2x height&width"});
            this.comboBoxKB93.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB93.KeyboardLocalOn = true;
            this.comboBoxKB93.Location = new System.Drawing.Point(417, 97);
            this.comboBoxKB93.Name = "comboBoxKB93";
            this.comboBoxKB93.Size = new System.Drawing.Size(124, 21);
            this.comboBoxKB93.TabIndex = 173;
            // 
            // checkBox139
            // 
            this.checkBox139.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox139.AutoSize = true;
            this.checkBox139.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox139.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox139.Location = new System.Drawing.Point(554, 127);
            this.checkBox139.Name = "checkBox139";
            this.checkBox139.Size = new System.Drawing.Size(15, 14);
            this.checkBox139.TabIndex = 149;
            this.checkBox139.UseVisualStyleBackColor = true;
            // 
            // checkBox143
            // 
            this.checkBox143.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox143.AutoSize = true;
            this.checkBox143.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox143.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox143.Location = new System.Drawing.Point(641, 127);
            this.checkBox143.Name = "checkBox143";
            this.checkBox143.Size = new System.Drawing.Size(15, 14);
            this.checkBox143.TabIndex = 152;
            this.checkBox143.UseVisualStyleBackColor = true;
            // 
            // comboBoxKB94
            // 
            this.comboBoxKB94.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB94.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB94.Enabled = false;
            this.comboBoxKB94.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB94.FormattingEnabled = true;
            this.comboBoxKB94.Items.AddRange(new object[] {
            "left",
            "center",
            "right"});
            this.comboBoxKB94.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB94.KeyboardLocalOn = true;
            this.comboBoxKB94.Location = new System.Drawing.Point(323, 97);
            this.comboBoxKB94.Name = "comboBoxKB94";
            this.comboBoxKB94.Size = new System.Drawing.Size(88, 21);
            this.comboBoxKB94.TabIndex = 171;
            // 
            // comboBoxKB88
            // 
            this.comboBoxKB88.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB88.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB88.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB88.FormattingEnabled = true;
            this.comboBoxKB88.Items.AddRange(new object[] {
            "normal",
            "2x height",
            "2x width",
            "2x height&width"});
            this.comboBoxKB88.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB88.KeyboardLocalOn = true;
            this.comboBoxKB88.Location = new System.Drawing.Point(417, 124);
            this.comboBoxKB88.Name = "comboBoxKB88";
            this.comboBoxKB88.Size = new System.Drawing.Size(124, 21);
            this.comboBoxKB88.TabIndex = 150;
            // 
            // textBoxKB47
            // 
            this.textBoxKB47.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxKB47.Font = new System.Drawing.Font("Lucida Console", 8.25F);
            this.textBoxKB47.KeyboardCheckGlobalFirst = true;
            this.textBoxKB47.KeyboardISACTIVE = true;
            this.textBoxKB47.KeyboardLocalOn = true;
            this.textBoxKB47.KeyboardUseNumericOnly = false;
            this.textBoxKB47.KeyboardUseNumericTextMode = false;
            this.textBoxKB47.Location = new System.Drawing.Point(3, 98);
            this.textBoxKB47.MaxLength = 42;
            this.textBoxKB47.Name = "textBoxKB47";
            this.textBoxKB47.OmitAutomaticUppercase = false;
            this.textBoxKB47.OmitNewLineChars = false;
            this.textBoxKB47.ReadOnly = true;
            this.textBoxKB47.Size = new System.Drawing.Size(314, 18);
            this.textBoxKB47.TabIndex = 172;
            this.textBoxKB47.Tag = "PRICELEVEL";
            this.textBoxKB47.Text = "* Price Level (Dine In, Delivery ...) *";
            // 
            // comboBoxKB87
            // 
            this.comboBoxKB87.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB87.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB87.Enabled = false;
            this.comboBoxKB87.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB87.FormattingEnabled = true;
            this.comboBoxKB87.Items.AddRange(new object[] {
            "left",
            "center",
            "right"});
            this.comboBoxKB87.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB87.KeyboardLocalOn = true;
            this.comboBoxKB87.Location = new System.Drawing.Point(323, 124);
            this.comboBoxKB87.Name = "comboBoxKB87";
            this.comboBoxKB87.Size = new System.Drawing.Size(88, 21);
            this.comboBoxKB87.TabIndex = 149;
            // 
            // textBoxKB44
            // 
            this.textBoxKB44.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxKB44.Font = new System.Drawing.Font("Lucida Console", 8.25F);
            this.textBoxKB44.KeyboardCheckGlobalFirst = true;
            this.textBoxKB44.KeyboardISACTIVE = true;
            this.textBoxKB44.KeyboardLocalOn = true;
            this.textBoxKB44.KeyboardUseNumericOnly = false;
            this.textBoxKB44.KeyboardUseNumericTextMode = false;
            this.textBoxKB44.Location = new System.Drawing.Point(3, 125);
            this.textBoxKB44.MaxLength = 42;
            this.textBoxKB44.Name = "textBoxKB44";
            this.textBoxKB44.OmitAutomaticUppercase = false;
            this.textBoxKB44.OmitNewLineChars = false;
            this.textBoxKB44.ReadOnly = true;
            this.textBoxKB44.Size = new System.Drawing.Size(314, 18);
            this.textBoxKB44.TabIndex = 149;
            this.textBoxKB44.Tag = "EXTRANO";
            this.textBoxKB44.Text = "Order #";
            // 
            // checkBox237
            // 
            this.checkBox237.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox237.AutoSize = true;
            this.checkBox237.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox237.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox237.Location = new System.Drawing.Point(737, 597);
            this.checkBox237.Name = "checkBox237";
            this.checkBox237.Size = new System.Drawing.Size(15, 14);
            this.checkBox237.TabIndex = 159;
            this.checkBox237.UseVisualStyleBackColor = true;
            // 
            // comboBoxKB132
            // 
            this.comboBoxKB132.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB132.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB132.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB132.FormattingEnabled = true;
            this.comboBoxKB132.Items.AddRange(new object[] {
            "normal",
            "2x height",
            "2x width",
            "2x height&width"});
            this.comboBoxKB132.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB132.KeyboardLocalOn = true;
            this.comboBoxKB132.Location = new System.Drawing.Point(417, 594);
            this.comboBoxKB132.Name = "comboBoxKB132";
            this.comboBoxKB132.Size = new System.Drawing.Size(124, 21);
            this.comboBoxKB132.TabIndex = 161;
            // 
            // checkBox238
            // 
            this.checkBox238.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox238.AutoSize = true;
            this.checkBox238.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox238.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox238.Location = new System.Drawing.Point(641, 597);
            this.checkBox238.Name = "checkBox238";
            this.checkBox238.Size = new System.Drawing.Size(15, 14);
            this.checkBox238.TabIndex = 160;
            this.checkBox238.UseVisualStyleBackColor = true;
            // 
            // checkBox236
            // 
            this.checkBox236.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox236.AutoSize = true;
            this.checkBox236.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox236.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox236.Location = new System.Drawing.Point(737, 516);
            this.checkBox236.Name = "checkBox236";
            this.checkBox236.Size = new System.Drawing.Size(15, 14);
            this.checkBox236.TabIndex = 151;
            this.checkBox236.UseVisualStyleBackColor = true;
            // 
            // checkBox239
            // 
            this.checkBox239.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox239.AutoSize = true;
            this.checkBox239.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox239.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox239.Location = new System.Drawing.Point(591, 597);
            this.checkBox239.Name = "checkBox239";
            this.checkBox239.Size = new System.Drawing.Size(15, 14);
            this.checkBox239.TabIndex = 161;
            this.checkBox239.UseVisualStyleBackColor = true;
            // 
            // comboBoxKB145
            // 
            this.comboBoxKB145.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB145.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB145.Enabled = false;
            this.comboBoxKB145.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB145.FormattingEnabled = true;
            this.comboBoxKB145.Items.AddRange(new object[] {
            "left",
            "center",
            "right"});
            this.comboBoxKB145.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB145.KeyboardLocalOn = true;
            this.comboBoxKB145.Location = new System.Drawing.Point(323, 594);
            this.comboBoxKB145.Name = "comboBoxKB145";
            this.comboBoxKB145.Size = new System.Drawing.Size(88, 21);
            this.comboBoxKB145.TabIndex = 160;
            // 
            // checkBox240
            // 
            this.checkBox240.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox240.AutoSize = true;
            this.checkBox240.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox240.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox240.Location = new System.Drawing.Point(554, 597);
            this.checkBox240.Name = "checkBox240";
            this.checkBox240.Size = new System.Drawing.Size(15, 14);
            this.checkBox240.TabIndex = 162;
            this.checkBox240.UseVisualStyleBackColor = true;
            // 
            // checkBox235
            // 
            this.checkBox235.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox235.AutoSize = true;
            this.checkBox235.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox235.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox235.Location = new System.Drawing.Point(737, 462);
            this.checkBox235.Name = "checkBox235";
            this.checkBox235.Size = new System.Drawing.Size(15, 14);
            this.checkBox235.TabIndex = 151;
            this.checkBox235.UseVisualStyleBackColor = true;
            // 
            // checkBox234
            // 
            this.checkBox234.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox234.AutoSize = true;
            this.checkBox234.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox234.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox234.Location = new System.Drawing.Point(737, 397);
            this.checkBox234.Name = "checkBox234";
            this.checkBox234.Size = new System.Drawing.Size(15, 14);
            this.checkBox234.TabIndex = 151;
            this.checkBox234.UseVisualStyleBackColor = true;
            // 
            // checkBox233
            // 
            this.checkBox233.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox233.AutoSize = true;
            this.checkBox233.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox233.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox233.Location = new System.Drawing.Point(737, 316);
            this.checkBox233.Name = "checkBox233";
            this.checkBox233.Size = new System.Drawing.Size(15, 14);
            this.checkBox233.TabIndex = 153;
            this.checkBox233.UseVisualStyleBackColor = true;
            // 
            // checkBox230
            // 
            this.checkBox230.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox230.AutoSize = true;
            this.checkBox230.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox230.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox230.Location = new System.Drawing.Point(737, 235);
            this.checkBox230.Name = "checkBox230";
            this.checkBox230.Size = new System.Drawing.Size(15, 14);
            this.checkBox230.TabIndex = 151;
            this.checkBox230.UseVisualStyleBackColor = true;
            // 
            // checkBox232
            // 
            this.checkBox232.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox232.AutoSize = true;
            this.checkBox232.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox232.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox232.Location = new System.Drawing.Point(737, 289);
            this.checkBox232.Name = "checkBox232";
            this.checkBox232.Size = new System.Drawing.Size(15, 14);
            this.checkBox232.TabIndex = 152;
            this.checkBox232.UseVisualStyleBackColor = true;
            // 
            // checkBox227
            // 
            this.checkBox227.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox227.AutoSize = true;
            this.checkBox227.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox227.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox227.Location = new System.Drawing.Point(737, 208);
            this.checkBox227.Name = "checkBox227";
            this.checkBox227.Size = new System.Drawing.Size(15, 14);
            this.checkBox227.TabIndex = 150;
            this.checkBox227.UseVisualStyleBackColor = true;
            // 
            // checkBox231
            // 
            this.checkBox231.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox231.AutoSize = true;
            this.checkBox231.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox231.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox231.Location = new System.Drawing.Point(737, 262);
            this.checkBox231.Name = "checkBox231";
            this.checkBox231.Size = new System.Drawing.Size(15, 14);
            this.checkBox231.TabIndex = 151;
            this.checkBox231.UseVisualStyleBackColor = true;
            // 
            // checkBox228
            // 
            this.checkBox228.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox228.AutoSize = true;
            this.checkBox228.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox228.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox228.Location = new System.Drawing.Point(737, 154);
            this.checkBox228.Name = "checkBox228";
            this.checkBox228.Size = new System.Drawing.Size(15, 14);
            this.checkBox228.TabIndex = 151;
            this.checkBox228.UseVisualStyleBackColor = true;
            // 
            // checkBox229
            // 
            this.checkBox229.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox229.AutoSize = true;
            this.checkBox229.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox229.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox229.Location = new System.Drawing.Point(737, 19);
            this.checkBox229.Name = "checkBox229";
            this.checkBox229.Size = new System.Drawing.Size(15, 14);
            this.checkBox229.TabIndex = 152;
            this.checkBox229.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.label10.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label10.Location = new System.Drawing.Point(731, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(27, 13);
            this.label10.TabIndex = 156;
            this.label10.Text = "Red";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // checkBox197
            // 
            this.checkBox197.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox197.AutoSize = true;
            this.checkBox197.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox197.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox197.Location = new System.Drawing.Point(697, 316);
            this.checkBox197.Name = "checkBox197";
            this.checkBox197.Size = new System.Drawing.Size(15, 14);
            this.checkBox197.TabIndex = 159;
            this.checkBox197.UseVisualStyleBackColor = true;
            // 
            // comboBoxKB113
            // 
            this.comboBoxKB113.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB113.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB113.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB113.FormattingEnabled = true;
            this.comboBoxKB113.Items.AddRange(new object[] {
            "normal",
            "2x height",
            "2x width",
            "2x height&width"});
            this.comboBoxKB113.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB113.KeyboardLocalOn = true;
            this.comboBoxKB113.Location = new System.Drawing.Point(417, 313);
            this.comboBoxKB113.Name = "comboBoxKB113";
            this.comboBoxKB113.Size = new System.Drawing.Size(124, 21);
            this.comboBoxKB113.TabIndex = 152;
            // 
            // checkBox198
            // 
            this.checkBox198.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox198.AutoSize = true;
            this.checkBox198.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox198.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox198.Location = new System.Drawing.Point(641, 316);
            this.checkBox198.Name = "checkBox198";
            this.checkBox198.Size = new System.Drawing.Size(15, 14);
            this.checkBox198.TabIndex = 158;
            this.checkBox198.UseVisualStyleBackColor = true;
            // 
            // checkBox217
            // 
            this.checkBox217.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox217.AutoSize = true;
            this.checkBox217.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox217.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox217.Location = new System.Drawing.Point(591, 316);
            this.checkBox217.Name = "checkBox217";
            this.checkBox217.Size = new System.Drawing.Size(15, 14);
            this.checkBox217.TabIndex = 157;
            this.checkBox217.UseVisualStyleBackColor = true;
            // 
            // comboBoxKB114
            // 
            this.comboBoxKB114.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB114.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB114.Enabled = false;
            this.comboBoxKB114.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB114.FormattingEnabled = true;
            this.comboBoxKB114.Items.AddRange(new object[] {
            "left",
            "center",
            "right"});
            this.comboBoxKB114.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB114.KeyboardLocalOn = true;
            this.comboBoxKB114.Location = new System.Drawing.Point(323, 313);
            this.comboBoxKB114.Name = "comboBoxKB114";
            this.comboBoxKB114.Size = new System.Drawing.Size(88, 21);
            this.comboBoxKB114.TabIndex = 151;
            // 
            // checkBox218
            // 
            this.checkBox218.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox218.AutoSize = true;
            this.checkBox218.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox218.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox218.Location = new System.Drawing.Point(554, 316);
            this.checkBox218.Name = "checkBox218";
            this.checkBox218.Size = new System.Drawing.Size(15, 14);
            this.checkBox218.TabIndex = 156;
            this.checkBox218.UseVisualStyleBackColor = true;
            // 
            // checkBox172
            // 
            this.checkBox172.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox172.AutoSize = true;
            this.checkBox172.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox172.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox172.Location = new System.Drawing.Point(697, 289);
            this.checkBox172.Name = "checkBox172";
            this.checkBox172.Size = new System.Drawing.Size(15, 14);
            this.checkBox172.TabIndex = 155;
            this.checkBox172.UseVisualStyleBackColor = true;
            // 
            // comboBoxKB112
            // 
            this.comboBoxKB112.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB112.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB112.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB112.FormattingEnabled = true;
            this.comboBoxKB112.Items.AddRange(new object[] {
            "normal",
            "2x height",
            "2x width",
            "2x height&width"});
            this.comboBoxKB112.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB112.KeyboardLocalOn = true;
            this.comboBoxKB112.Location = new System.Drawing.Point(417, 286);
            this.comboBoxKB112.Name = "comboBoxKB112";
            this.comboBoxKB112.Size = new System.Drawing.Size(124, 21);
            this.comboBoxKB112.TabIndex = 150;
            // 
            // checkBox196
            // 
            this.checkBox196.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox196.AutoSize = true;
            this.checkBox196.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox196.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox196.Location = new System.Drawing.Point(641, 289);
            this.checkBox196.Name = "checkBox196";
            this.checkBox196.Size = new System.Drawing.Size(15, 14);
            this.checkBox196.TabIndex = 154;
            this.checkBox196.UseVisualStyleBackColor = true;
            // 
            // checkBox174
            // 
            this.checkBox174.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox174.AutoSize = true;
            this.checkBox174.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox174.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox174.Location = new System.Drawing.Point(591, 289);
            this.checkBox174.Name = "checkBox174";
            this.checkBox174.Size = new System.Drawing.Size(15, 14);
            this.checkBox174.TabIndex = 153;
            this.checkBox174.UseVisualStyleBackColor = true;
            // 
            // checkBox173
            // 
            this.checkBox173.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox173.AutoSize = true;
            this.checkBox173.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox173.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox173.Location = new System.Drawing.Point(554, 289);
            this.checkBox173.Name = "checkBox173";
            this.checkBox173.Size = new System.Drawing.Size(15, 14);
            this.checkBox173.TabIndex = 152;
            this.checkBox173.UseVisualStyleBackColor = true;
            // 
            // comboBoxKB111
            // 
            this.comboBoxKB111.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB111.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB111.Enabled = false;
            this.comboBoxKB111.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB111.FormattingEnabled = true;
            this.comboBoxKB111.Items.AddRange(new object[] {
            "left",
            "center",
            "right"});
            this.comboBoxKB111.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB111.KeyboardLocalOn = true;
            this.comboBoxKB111.Location = new System.Drawing.Point(323, 286);
            this.comboBoxKB111.Name = "comboBoxKB111";
            this.comboBoxKB111.Size = new System.Drawing.Size(88, 21);
            this.comboBoxKB111.TabIndex = 149;
            // 
            // textBoxKB56
            // 
            this.textBoxKB56.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxKB56.Font = new System.Drawing.Font("Lucida Console", 8.25F);
            this.textBoxKB56.KeyboardCheckGlobalFirst = true;
            this.textBoxKB56.KeyboardISACTIVE = true;
            this.textBoxKB56.KeyboardLocalOn = true;
            this.textBoxKB56.KeyboardUseNumericOnly = false;
            this.textBoxKB56.KeyboardUseNumericTextMode = false;
            this.textBoxKB56.Location = new System.Drawing.Point(3, 287);
            this.textBoxKB56.MaxLength = 42;
            this.textBoxKB56.Name = "textBoxKB56";
            this.textBoxKB56.OmitAutomaticUppercase = false;
            this.textBoxKB56.OmitNewLineChars = false;
            this.textBoxKB56.ReadOnly = true;
            this.textBoxKB56.Size = new System.Drawing.Size(314, 18);
            this.textBoxKB56.TabIndex = 149;
            this.textBoxKB56.Tag = "GUESTQTY";
            this.textBoxKB56.Text = "No. of guests:";
            // 
            // checkBox168
            // 
            this.checkBox168.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox168.AutoSize = true;
            this.checkBox168.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox168.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox168.Location = new System.Drawing.Point(641, 462);
            this.checkBox168.Name = "checkBox168";
            this.checkBox168.Size = new System.Drawing.Size(15, 14);
            this.checkBox168.TabIndex = 162;
            this.checkBox168.UseVisualStyleBackColor = true;
            // 
            // checkBox169
            // 
            this.checkBox169.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox169.AutoSize = true;
            this.checkBox169.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox169.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox169.Location = new System.Drawing.Point(697, 397);
            this.checkBox169.Name = "checkBox169";
            this.checkBox169.Size = new System.Drawing.Size(15, 14);
            this.checkBox169.TabIndex = 152;
            this.checkBox169.UseVisualStyleBackColor = true;
            // 
            // checkBox170
            // 
            this.checkBox170.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox170.AutoSize = true;
            this.checkBox170.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox170.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox170.Location = new System.Drawing.Point(591, 462);
            this.checkBox170.Name = "checkBox170";
            this.checkBox170.Size = new System.Drawing.Size(15, 14);
            this.checkBox170.TabIndex = 163;
            this.checkBox170.UseVisualStyleBackColor = true;
            // 
            // checkBox165
            // 
            this.checkBox165.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox165.AutoSize = true;
            this.checkBox165.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox165.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox165.Location = new System.Drawing.Point(697, 262);
            this.checkBox165.Name = "checkBox165";
            this.checkBox165.Size = new System.Drawing.Size(15, 14);
            this.checkBox165.TabIndex = 151;
            this.checkBox165.UseVisualStyleBackColor = true;
            // 
            // checkBox171
            // 
            this.checkBox171.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox171.AutoSize = true;
            this.checkBox171.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox171.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox171.Location = new System.Drawing.Point(554, 462);
            this.checkBox171.Name = "checkBox171";
            this.checkBox171.Size = new System.Drawing.Size(15, 14);
            this.checkBox171.TabIndex = 164;
            this.checkBox171.UseVisualStyleBackColor = true;
            // 
            // checkBox166
            // 
            this.checkBox166.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox166.AutoSize = true;
            this.checkBox166.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox166.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox166.Location = new System.Drawing.Point(697, 235);
            this.checkBox166.Name = "checkBox166";
            this.checkBox166.Size = new System.Drawing.Size(15, 14);
            this.checkBox166.TabIndex = 152;
            this.checkBox166.UseVisualStyleBackColor = true;
            // 
            // comboBoxKB109
            // 
            this.comboBoxKB109.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB109.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB109.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB109.FormattingEnabled = true;
            this.comboBoxKB109.Items.AddRange(new object[] {
            "normal",
            "2x height",
            "2x width",
            "2x height&width"});
            this.comboBoxKB109.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB109.KeyboardLocalOn = true;
            this.comboBoxKB109.Location = new System.Drawing.Point(417, 459);
            this.comboBoxKB109.Name = "comboBoxKB109";
            this.comboBoxKB109.Size = new System.Drawing.Size(124, 21);
            this.comboBoxKB109.TabIndex = 161;
            // 
            // checkBox167
            // 
            this.checkBox167.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox167.AutoSize = true;
            this.checkBox167.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox167.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox167.Location = new System.Drawing.Point(697, 208);
            this.checkBox167.Name = "checkBox167";
            this.checkBox167.Size = new System.Drawing.Size(15, 14);
            this.checkBox167.TabIndex = 153;
            this.checkBox167.UseVisualStyleBackColor = true;
            // 
            // comboBoxKB110
            // 
            this.comboBoxKB110.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB110.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB110.Enabled = false;
            this.comboBoxKB110.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB110.FormattingEnabled = true;
            this.comboBoxKB110.Items.AddRange(new object[] {
            "left",
            "center",
            "right"});
            this.comboBoxKB110.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB110.KeyboardLocalOn = true;
            this.comboBoxKB110.Location = new System.Drawing.Point(323, 459);
            this.comboBoxKB110.Name = "comboBoxKB110";
            this.comboBoxKB110.Size = new System.Drawing.Size(88, 21);
            this.comboBoxKB110.TabIndex = 160;
            // 
            // checkBox164
            // 
            this.checkBox164.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox164.AutoSize = true;
            this.checkBox164.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox164.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox164.Location = new System.Drawing.Point(697, 154);
            this.checkBox164.Name = "checkBox164";
            this.checkBox164.Size = new System.Drawing.Size(15, 14);
            this.checkBox164.TabIndex = 151;
            this.checkBox164.UseVisualStyleBackColor = true;
            // 
            // textBoxKB55
            // 
            this.textBoxKB55.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxKB55.Font = new System.Drawing.Font("Lucida Console", 8.25F);
            this.textBoxKB55.KeyboardCheckGlobalFirst = true;
            this.textBoxKB55.KeyboardISACTIVE = true;
            this.textBoxKB55.KeyboardLocalOn = true;
            this.textBoxKB55.KeyboardUseNumericOnly = false;
            this.textBoxKB55.KeyboardUseNumericTextMode = false;
            this.textBoxKB55.Location = new System.Drawing.Point(3, 460);
            this.textBoxKB55.MaxLength = 42;
            this.textBoxKB55.Name = "textBoxKB55";
            this.textBoxKB55.OmitAutomaticUppercase = false;
            this.textBoxKB55.OmitNewLineChars = false;
            this.textBoxKB55.ReadOnly = true;
            this.textBoxKB55.Size = new System.Drawing.Size(314, 18);
            this.textBoxKB55.TabIndex = 165;
            this.textBoxKB55.Tag = "GROUPBY";
            this.textBoxKB55.Text = "GROUP BY (Menu Category, Report Group ...)";
            // 
            // checkBox163
            // 
            this.checkBox163.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox163.AutoSize = true;
            this.checkBox163.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox163.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox163.Location = new System.Drawing.Point(697, 19);
            this.checkBox163.Name = "checkBox163";
            this.checkBox163.Size = new System.Drawing.Size(15, 14);
            this.checkBox163.TabIndex = 149;
            this.checkBox163.UseVisualStyleBackColor = true;
            // 
            // label96
            // 
            this.label96.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.label96.AutoSize = true;
            this.label96.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.label96.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label96.Location = new System.Drawing.Point(684, 0);
            this.label96.Name = "label96";
            this.label96.Size = new System.Drawing.Size(41, 13);
            this.label96.TabIndex = 155;
            this.label96.Text = "Visible";
            this.label96.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label80
            // 
            this.label80.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.label80.AutoSize = true;
            this.label80.Font = new System.Drawing.Font("Lucida Console", 8.25F);
            this.label80.ForeColor = System.Drawing.Color.Black;
            this.label80.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label80.Location = new System.Drawing.Point(3, 418);
            this.label80.Name = "label80";
            this.label80.Size = new System.Drawing.Size(314, 11);
            this.label80.TabIndex = 158;
            this.label80.Text = "--------------------------------";
            this.label80.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox175
            // 
            this.checkBox175.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox175.AutoSize = true;
            this.checkBox175.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox175.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox175.Location = new System.Drawing.Point(641, 516);
            this.checkBox175.Name = "checkBox175";
            this.checkBox175.Size = new System.Drawing.Size(15, 14);
            this.checkBox175.TabIndex = 156;
            this.checkBox175.UseVisualStyleBackColor = true;
            // 
            // checkBox176
            // 
            this.checkBox176.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox176.AutoSize = true;
            this.checkBox176.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox176.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox176.Location = new System.Drawing.Point(591, 516);
            this.checkBox176.Name = "checkBox176";
            this.checkBox176.Size = new System.Drawing.Size(15, 14);
            this.checkBox176.TabIndex = 157;
            this.checkBox176.UseVisualStyleBackColor = true;
            // 
            // checkBox177
            // 
            this.checkBox177.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox177.AutoSize = true;
            this.checkBox177.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox177.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox177.Location = new System.Drawing.Point(554, 516);
            this.checkBox177.Name = "checkBox177";
            this.checkBox177.Size = new System.Drawing.Size(15, 14);
            this.checkBox177.TabIndex = 158;
            this.checkBox177.UseVisualStyleBackColor = true;
            // 
            // cbKitchenReceiptStyle
            // 
            this.cbKitchenReceiptStyle.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.cbKitchenReceiptStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKitchenReceiptStyle.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.cbKitchenReceiptStyle.FormattingEnabled = true;
            this.cbKitchenReceiptStyle.Items.AddRange(new object[] {
            "normal",
            "2x height",
            "2x width",
            "2x height&width"});
            this.cbKitchenReceiptStyle.KeyboardCheckGlobalFirst = true;
            this.cbKitchenReceiptStyle.KeyboardLocalOn = true;
            this.cbKitchenReceiptStyle.Location = new System.Drawing.Point(417, 513);
            this.cbKitchenReceiptStyle.Name = "cbKitchenReceiptStyle";
            this.cbKitchenReceiptStyle.Size = new System.Drawing.Size(124, 21);
            this.cbKitchenReceiptStyle.TabIndex = 155;
            // 
            // comboBoxKB118
            // 
            this.comboBoxKB118.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB118.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB118.Enabled = false;
            this.comboBoxKB118.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB118.FormattingEnabled = true;
            this.comboBoxKB118.Items.AddRange(new object[] {
            "left",
            "center",
            "right"});
            this.comboBoxKB118.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB118.KeyboardLocalOn = true;
            this.comboBoxKB118.Location = new System.Drawing.Point(323, 513);
            this.comboBoxKB118.Name = "comboBoxKB118";
            this.comboBoxKB118.Size = new System.Drawing.Size(88, 21);
            this.comboBoxKB118.TabIndex = 154;
            // 
            // textBoxKB59
            // 
            this.textBoxKB59.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxKB59.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Bold);
            this.textBoxKB59.KeyboardCheckGlobalFirst = true;
            this.textBoxKB59.KeyboardISACTIVE = true;
            this.textBoxKB59.KeyboardLocalOn = true;
            this.textBoxKB59.KeyboardUseNumericOnly = false;
            this.textBoxKB59.KeyboardUseNumericTextMode = false;
            this.textBoxKB59.Location = new System.Drawing.Point(3, 514);
            this.textBoxKB59.MaxLength = 42;
            this.textBoxKB59.Name = "textBoxKB59";
            this.textBoxKB59.OmitAutomaticUppercase = false;
            this.textBoxKB59.OmitNewLineChars = false;
            this.textBoxKB59.ReadOnly = true;
            this.textBoxKB59.Size = new System.Drawing.Size(314, 18);
            this.textBoxKB59.TabIndex = 159;
            this.textBoxKB59.Tag = "ITEMS";
            this.textBoxKB59.Text = "ITEMS";
            // 
            // label81
            // 
            this.label81.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.label81.AutoSize = true;
            this.label81.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.label81.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label81.Location = new System.Drawing.Point(620, 0);
            this.label81.Name = "label81";
            this.label81.Size = new System.Drawing.Size(58, 13);
            this.label81.TabIndex = 156;
            this.label81.Text = "Underline";
            this.label81.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label82
            // 
            this.label82.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.label82.AutoSize = true;
            this.label82.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.label82.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label82.Location = new System.Drawing.Point(583, 0);
            this.label82.Name = "label82";
            this.label82.Size = new System.Drawing.Size(31, 13);
            this.label82.TabIndex = 155;
            this.label82.Text = "Italic";
            this.label82.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label83
            // 
            this.label83.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.label83.AutoSize = true;
            this.label83.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.label83.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label83.Location = new System.Drawing.Point(547, 0);
            this.label83.Name = "label83";
            this.label83.Size = new System.Drawing.Size(30, 13);
            this.label83.TabIndex = 154;
            this.label83.Text = "Bold";
            this.label83.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textBoxKB60
            // 
            this.textBoxKB60.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxKB60.Font = new System.Drawing.Font("Lucida Console", 8.25F);
            this.textBoxKB60.KeyboardCheckGlobalFirst = true;
            this.textBoxKB60.KeyboardISACTIVE = true;
            this.textBoxKB60.KeyboardLocalOn = true;
            this.textBoxKB60.KeyboardUseNumericOnly = false;
            this.textBoxKB60.KeyboardUseNumericTextMode = false;
            this.textBoxKB60.Location = new System.Drawing.Point(3, 395);
            this.textBoxKB60.MaxLength = 42;
            this.textBoxKB60.Name = "textBoxKB60";
            this.textBoxKB60.OmitAutomaticUppercase = false;
            this.textBoxKB60.OmitNewLineChars = false;
            this.textBoxKB60.ReadOnly = true;
            this.textBoxKB60.Size = new System.Drawing.Size(314, 18);
            this.textBoxKB60.TabIndex = 108;
            this.textBoxKB60.Tag = "TAG";
            this.textBoxKB60.Text = "Tag:";
            // 
            // label84
            // 
            this.label84.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.label84.AutoSize = true;
            this.label84.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.label84.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label84.Location = new System.Drawing.Point(417, 0);
            this.label84.Name = "label84";
            this.label84.Size = new System.Drawing.Size(124, 13);
            this.label84.TabIndex = 73;
            this.label84.Text = "Style";
            this.label84.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label85
            // 
            this.label85.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.label85.AutoSize = true;
            this.label85.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.label85.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label85.Location = new System.Drawing.Point(323, 0);
            this.label85.Name = "label85";
            this.label85.Size = new System.Drawing.Size(88, 13);
            this.label85.TabIndex = 72;
            this.label85.Text = "Align";
            this.label85.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textBoxKB61
            // 
            this.textBoxKB61.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxKB61.Font = new System.Drawing.Font("Lucida Console", 8.25F);
            this.textBoxKB61.KeyboardCheckGlobalFirst = true;
            this.textBoxKB61.KeyboardISACTIVE = true;
            this.textBoxKB61.KeyboardLocalOn = true;
            this.textBoxKB61.KeyboardUseNumericOnly = false;
            this.textBoxKB61.KeyboardUseNumericTextMode = false;
            this.textBoxKB61.Location = new System.Drawing.Point(3, 17);
            this.textBoxKB61.MaxLength = 42;
            this.textBoxKB61.Name = "textBoxKB61";
            this.textBoxKB61.OmitAutomaticUppercase = false;
            this.textBoxKB61.OmitNewLineChars = false;
            this.textBoxKB61.ReadOnly = true;
            this.textBoxKB61.Size = new System.Drawing.Size(314, 18);
            this.textBoxKB61.TabIndex = 70;
            this.textBoxKB61.Tag = "DEVGROUP";
            this.textBoxKB61.Text = "// Bar, Kitchen ...";
            // 
            // comboBoxKB120
            // 
            this.comboBoxKB120.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB120.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB120.Enabled = false;
            this.comboBoxKB120.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB120.FormattingEnabled = true;
            this.comboBoxKB120.Items.AddRange(new object[] {
            "left",
            "center",
            "right"});
            this.comboBoxKB120.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB120.KeyboardLocalOn = true;
            this.comboBoxKB120.Location = new System.Drawing.Point(323, 16);
            this.comboBoxKB120.Name = "comboBoxKB120";
            this.comboBoxKB120.Size = new System.Drawing.Size(88, 21);
            this.comboBoxKB120.TabIndex = 67;
            // 
            // comboBoxKB121
            // 
            this.comboBoxKB121.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB121.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB121.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB121.FormattingEnabled = true;
            this.comboBoxKB121.Items.AddRange(new object[] {
            "normal",
            "2x height",
            "2x width",
            "2x height&width"});
            this.comboBoxKB121.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB121.KeyboardLocalOn = true;
            this.comboBoxKB121.Location = new System.Drawing.Point(417, 16);
            this.comboBoxKB121.Name = "comboBoxKB121";
            this.comboBoxKB121.Size = new System.Drawing.Size(124, 21);
            this.comboBoxKB121.TabIndex = 67;
            // 
            // checkBox178
            // 
            this.checkBox178.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox178.AutoSize = true;
            this.checkBox178.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox178.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox178.Location = new System.Drawing.Point(641, 19);
            this.checkBox178.Name = "checkBox178";
            this.checkBox178.Size = new System.Drawing.Size(15, 14);
            this.checkBox178.TabIndex = 67;
            this.checkBox178.UseVisualStyleBackColor = true;
            // 
            // checkBox179
            // 
            this.checkBox179.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox179.AutoSize = true;
            this.checkBox179.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox179.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox179.Location = new System.Drawing.Point(591, 19);
            this.checkBox179.Name = "checkBox179";
            this.checkBox179.Size = new System.Drawing.Size(15, 14);
            this.checkBox179.TabIndex = 68;
            this.checkBox179.UseVisualStyleBackColor = true;
            // 
            // checkBox180
            // 
            this.checkBox180.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox180.AutoSize = true;
            this.checkBox180.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox180.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox180.Location = new System.Drawing.Point(554, 19);
            this.checkBox180.Name = "checkBox180";
            this.checkBox180.Size = new System.Drawing.Size(15, 14);
            this.checkBox180.TabIndex = 69;
            this.checkBox180.UseVisualStyleBackColor = true;
            // 
            // label86
            // 
            this.label86.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.label86.AutoSize = true;
            this.label86.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.label86.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label86.Location = new System.Drawing.Point(3, 0);
            this.label86.Name = "label86";
            this.label86.Size = new System.Drawing.Size(314, 13);
            this.label86.TabIndex = 71;
            this.label86.Text = "Text";
            this.label86.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textBoxKB62
            // 
            this.textBoxKB62.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxKB62.Font = new System.Drawing.Font("Lucida Console", 8.25F);
            this.textBoxKB62.KeyboardCheckGlobalFirst = true;
            this.textBoxKB62.KeyboardISACTIVE = true;
            this.textBoxKB62.KeyboardLocalOn = true;
            this.textBoxKB62.KeyboardUseNumericOnly = false;
            this.textBoxKB62.KeyboardUseNumericTextMode = false;
            this.textBoxKB62.Location = new System.Drawing.Point(3, 152);
            this.textBoxKB62.MaxLength = 42;
            this.textBoxKB62.Name = "textBoxKB62";
            this.textBoxKB62.OmitAutomaticUppercase = false;
            this.textBoxKB62.OmitNewLineChars = false;
            this.textBoxKB62.ReadOnly = true;
            this.textBoxKB62.Size = new System.Drawing.Size(314, 18);
            this.textBoxKB62.TabIndex = 74;
            this.textBoxKB62.Tag = "DATE";
            this.textBoxKB62.Text = "Printed:";
            // 
            // textBoxKB63
            // 
            this.textBoxKB63.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxKB63.Font = new System.Drawing.Font("Lucida Console", 8.25F);
            this.textBoxKB63.KeyboardCheckGlobalFirst = true;
            this.textBoxKB63.KeyboardISACTIVE = true;
            this.textBoxKB63.KeyboardLocalOn = true;
            this.textBoxKB63.KeyboardUseNumericOnly = false;
            this.textBoxKB63.KeyboardUseNumericTextMode = false;
            this.textBoxKB63.Location = new System.Drawing.Point(3, 206);
            this.textBoxKB63.MaxLength = 42;
            this.textBoxKB63.Name = "textBoxKB63";
            this.textBoxKB63.OmitAutomaticUppercase = false;
            this.textBoxKB63.OmitNewLineChars = false;
            this.textBoxKB63.ReadOnly = true;
            this.textBoxKB63.Size = new System.Drawing.Size(314, 18);
            this.textBoxKB63.TabIndex = 75;
            this.textBoxKB63.Tag = "NUMBER";
            this.textBoxKB63.Text = "Receipt #   (EOD# - POS# - Order#)";
            // 
            // textBoxKB64
            // 
            this.textBoxKB64.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxKB64.Font = new System.Drawing.Font("Lucida Console", 8.25F);
            this.textBoxKB64.KeyboardCheckGlobalFirst = true;
            this.textBoxKB64.KeyboardISACTIVE = true;
            this.textBoxKB64.KeyboardLocalOn = true;
            this.textBoxKB64.KeyboardUseNumericOnly = false;
            this.textBoxKB64.KeyboardUseNumericTextMode = false;
            this.textBoxKB64.Location = new System.Drawing.Point(3, 233);
            this.textBoxKB64.MaxLength = 42;
            this.textBoxKB64.Name = "textBoxKB64";
            this.textBoxKB64.OmitAutomaticUppercase = false;
            this.textBoxKB64.OmitNewLineChars = false;
            this.textBoxKB64.ReadOnly = true;
            this.textBoxKB64.Size = new System.Drawing.Size(314, 18);
            this.textBoxKB64.TabIndex = 76;
            this.textBoxKB64.Tag = "USER";
            this.textBoxKB64.Text = "Employee:";
            // 
            // textBoxKB65
            // 
            this.textBoxKB65.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxKB65.Font = new System.Drawing.Font("Lucida Console", 8.25F);
            this.textBoxKB65.KeyboardCheckGlobalFirst = true;
            this.textBoxKB65.KeyboardISACTIVE = true;
            this.textBoxKB65.KeyboardLocalOn = true;
            this.textBoxKB65.KeyboardUseNumericOnly = false;
            this.textBoxKB65.KeyboardUseNumericTextMode = false;
            this.textBoxKB65.Location = new System.Drawing.Point(3, 260);
            this.textBoxKB65.MaxLength = 42;
            this.textBoxKB65.Name = "textBoxKB65";
            this.textBoxKB65.OmitAutomaticUppercase = false;
            this.textBoxKB65.OmitNewLineChars = false;
            this.textBoxKB65.ReadOnly = true;
            this.textBoxKB65.Size = new System.Drawing.Size(314, 18);
            this.textBoxKB65.TabIndex = 77;
            this.textBoxKB65.Tag = "TABLE";
            this.textBoxKB65.Text = "Table:";
            // 
            // comboBoxKB122
            // 
            this.comboBoxKB122.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB122.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB122.Enabled = false;
            this.comboBoxKB122.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB122.FormattingEnabled = true;
            this.comboBoxKB122.Items.AddRange(new object[] {
            "left",
            "center",
            "right"});
            this.comboBoxKB122.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB122.KeyboardLocalOn = true;
            this.comboBoxKB122.Location = new System.Drawing.Point(323, 151);
            this.comboBoxKB122.Name = "comboBoxKB122";
            this.comboBoxKB122.Size = new System.Drawing.Size(88, 21);
            this.comboBoxKB122.TabIndex = 109;
            // 
            // comboBoxKB123
            // 
            this.comboBoxKB123.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB123.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB123.Enabled = false;
            this.comboBoxKB123.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB123.FormattingEnabled = true;
            this.comboBoxKB123.Items.AddRange(new object[] {
            "left",
            "center",
            "right"});
            this.comboBoxKB123.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB123.KeyboardLocalOn = true;
            this.comboBoxKB123.Location = new System.Drawing.Point(323, 205);
            this.comboBoxKB123.Name = "comboBoxKB123";
            this.comboBoxKB123.Size = new System.Drawing.Size(88, 21);
            this.comboBoxKB123.TabIndex = 110;
            // 
            // comboBoxKB124
            // 
            this.comboBoxKB124.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB124.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB124.Enabled = false;
            this.comboBoxKB124.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB124.FormattingEnabled = true;
            this.comboBoxKB124.Items.AddRange(new object[] {
            "left",
            "center",
            "right"});
            this.comboBoxKB124.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB124.KeyboardLocalOn = true;
            this.comboBoxKB124.Location = new System.Drawing.Point(323, 232);
            this.comboBoxKB124.Name = "comboBoxKB124";
            this.comboBoxKB124.Size = new System.Drawing.Size(88, 21);
            this.comboBoxKB124.TabIndex = 111;
            // 
            // comboBoxKB125
            // 
            this.comboBoxKB125.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB125.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB125.Enabled = false;
            this.comboBoxKB125.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB125.FormattingEnabled = true;
            this.comboBoxKB125.Items.AddRange(new object[] {
            "left",
            "center",
            "right"});
            this.comboBoxKB125.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB125.KeyboardLocalOn = true;
            this.comboBoxKB125.Location = new System.Drawing.Point(323, 259);
            this.comboBoxKB125.Name = "comboBoxKB125";
            this.comboBoxKB125.Size = new System.Drawing.Size(88, 21);
            this.comboBoxKB125.TabIndex = 112;
            // 
            // comboBoxKB126
            // 
            this.comboBoxKB126.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB126.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB126.Enabled = false;
            this.comboBoxKB126.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB126.FormattingEnabled = true;
            this.comboBoxKB126.Items.AddRange(new object[] {
            "left",
            "center",
            "right"});
            this.comboBoxKB126.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB126.KeyboardLocalOn = true;
            this.comboBoxKB126.Location = new System.Drawing.Point(323, 394);
            this.comboBoxKB126.Name = "comboBoxKB126";
            this.comboBoxKB126.Size = new System.Drawing.Size(88, 21);
            this.comboBoxKB126.TabIndex = 113;
            // 
            // comboBoxKB127
            // 
            this.comboBoxKB127.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB127.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB127.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB127.FormattingEnabled = true;
            this.comboBoxKB127.Items.AddRange(new object[] {
            "normal",
            "2x height",
            "2x width",
            "2x height&width"});
            this.comboBoxKB127.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB127.KeyboardLocalOn = true;
            this.comboBoxKB127.Location = new System.Drawing.Point(417, 151);
            this.comboBoxKB127.Name = "comboBoxKB127";
            this.comboBoxKB127.Size = new System.Drawing.Size(124, 21);
            this.comboBoxKB127.TabIndex = 114;
            // 
            // comboBoxKB128
            // 
            this.comboBoxKB128.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB128.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB128.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB128.FormattingEnabled = true;
            this.comboBoxKB128.Items.AddRange(new object[] {
            "normal",
            "2x height",
            "2x width",
            "2x height&width"});
            this.comboBoxKB128.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB128.KeyboardLocalOn = true;
            this.comboBoxKB128.Location = new System.Drawing.Point(417, 205);
            this.comboBoxKB128.Name = "comboBoxKB128";
            this.comboBoxKB128.Size = new System.Drawing.Size(124, 21);
            this.comboBoxKB128.TabIndex = 115;
            // 
            // comboBoxKB129
            // 
            this.comboBoxKB129.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB129.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB129.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB129.FormattingEnabled = true;
            this.comboBoxKB129.Items.AddRange(new object[] {
            "normal",
            "2x height",
            "2x width",
            "2x height&width"});
            this.comboBoxKB129.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB129.KeyboardLocalOn = true;
            this.comboBoxKB129.Location = new System.Drawing.Point(417, 232);
            this.comboBoxKB129.Name = "comboBoxKB129";
            this.comboBoxKB129.Size = new System.Drawing.Size(124, 21);
            this.comboBoxKB129.TabIndex = 116;
            // 
            // comboBoxKB130
            // 
            this.comboBoxKB130.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB130.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB130.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB130.FormattingEnabled = true;
            this.comboBoxKB130.Items.AddRange(new object[] {
            "normal",
            "2x height",
            "2x width",
            "2x height&width"});
            this.comboBoxKB130.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB130.KeyboardLocalOn = true;
            this.comboBoxKB130.Location = new System.Drawing.Point(417, 259);
            this.comboBoxKB130.Name = "comboBoxKB130";
            this.comboBoxKB130.Size = new System.Drawing.Size(124, 21);
            this.comboBoxKB130.TabIndex = 117;
            // 
            // comboBoxKB131
            // 
            this.comboBoxKB131.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB131.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB131.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB131.FormattingEnabled = true;
            this.comboBoxKB131.Items.AddRange(new object[] {
            "normal",
            "2x height",
            "2x width",
            "2x height&width"});
            this.comboBoxKB131.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB131.KeyboardLocalOn = true;
            this.comboBoxKB131.Location = new System.Drawing.Point(417, 394);
            this.comboBoxKB131.Name = "comboBoxKB131";
            this.comboBoxKB131.Size = new System.Drawing.Size(124, 21);
            this.comboBoxKB131.TabIndex = 118;
            // 
            // checkBox181
            // 
            this.checkBox181.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox181.AutoSize = true;
            this.checkBox181.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox181.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox181.Location = new System.Drawing.Point(554, 154);
            this.checkBox181.Name = "checkBox181";
            this.checkBox181.Size = new System.Drawing.Size(15, 14);
            this.checkBox181.TabIndex = 119;
            this.checkBox181.UseVisualStyleBackColor = true;
            // 
            // checkBox182
            // 
            this.checkBox182.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox182.AutoSize = true;
            this.checkBox182.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox182.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox182.Location = new System.Drawing.Point(554, 208);
            this.checkBox182.Name = "checkBox182";
            this.checkBox182.Size = new System.Drawing.Size(15, 14);
            this.checkBox182.TabIndex = 121;
            this.checkBox182.UseVisualStyleBackColor = true;
            // 
            // checkBox183
            // 
            this.checkBox183.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox183.AutoSize = true;
            this.checkBox183.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox183.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox183.Location = new System.Drawing.Point(554, 235);
            this.checkBox183.Name = "checkBox183";
            this.checkBox183.Size = new System.Drawing.Size(15, 14);
            this.checkBox183.TabIndex = 120;
            this.checkBox183.UseVisualStyleBackColor = true;
            // 
            // checkBox184
            // 
            this.checkBox184.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox184.AutoSize = true;
            this.checkBox184.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox184.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox184.Location = new System.Drawing.Point(554, 262);
            this.checkBox184.Name = "checkBox184";
            this.checkBox184.Size = new System.Drawing.Size(15, 14);
            this.checkBox184.TabIndex = 122;
            this.checkBox184.UseVisualStyleBackColor = true;
            // 
            // checkBox185
            // 
            this.checkBox185.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox185.AutoSize = true;
            this.checkBox185.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox185.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox185.Location = new System.Drawing.Point(554, 397);
            this.checkBox185.Name = "checkBox185";
            this.checkBox185.Size = new System.Drawing.Size(15, 14);
            this.checkBox185.TabIndex = 123;
            this.checkBox185.UseVisualStyleBackColor = true;
            // 
            // checkBox186
            // 
            this.checkBox186.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox186.AutoSize = true;
            this.checkBox186.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox186.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox186.Location = new System.Drawing.Point(591, 154);
            this.checkBox186.Name = "checkBox186";
            this.checkBox186.Size = new System.Drawing.Size(15, 14);
            this.checkBox186.TabIndex = 124;
            this.checkBox186.UseVisualStyleBackColor = true;
            // 
            // checkBox187
            // 
            this.checkBox187.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox187.AutoSize = true;
            this.checkBox187.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox187.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox187.Location = new System.Drawing.Point(591, 208);
            this.checkBox187.Name = "checkBox187";
            this.checkBox187.Size = new System.Drawing.Size(15, 14);
            this.checkBox187.TabIndex = 125;
            this.checkBox187.UseVisualStyleBackColor = true;
            // 
            // checkBox188
            // 
            this.checkBox188.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox188.AutoSize = true;
            this.checkBox188.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox188.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox188.Location = new System.Drawing.Point(591, 235);
            this.checkBox188.Name = "checkBox188";
            this.checkBox188.Size = new System.Drawing.Size(15, 14);
            this.checkBox188.TabIndex = 126;
            this.checkBox188.UseVisualStyleBackColor = true;
            // 
            // checkBox189
            // 
            this.checkBox189.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox189.AutoSize = true;
            this.checkBox189.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox189.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox189.Location = new System.Drawing.Point(591, 262);
            this.checkBox189.Name = "checkBox189";
            this.checkBox189.Size = new System.Drawing.Size(15, 14);
            this.checkBox189.TabIndex = 127;
            this.checkBox189.UseVisualStyleBackColor = true;
            // 
            // checkBox190
            // 
            this.checkBox190.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox190.AutoSize = true;
            this.checkBox190.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox190.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox190.Location = new System.Drawing.Point(591, 397);
            this.checkBox190.Name = "checkBox190";
            this.checkBox190.Size = new System.Drawing.Size(15, 14);
            this.checkBox190.TabIndex = 128;
            this.checkBox190.UseVisualStyleBackColor = true;
            // 
            // checkBox191
            // 
            this.checkBox191.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox191.AutoSize = true;
            this.checkBox191.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox191.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox191.Location = new System.Drawing.Point(641, 154);
            this.checkBox191.Name = "checkBox191";
            this.checkBox191.Size = new System.Drawing.Size(15, 14);
            this.checkBox191.TabIndex = 129;
            this.checkBox191.UseVisualStyleBackColor = true;
            // 
            // checkBox192
            // 
            this.checkBox192.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox192.AutoSize = true;
            this.checkBox192.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox192.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox192.Location = new System.Drawing.Point(641, 208);
            this.checkBox192.Name = "checkBox192";
            this.checkBox192.Size = new System.Drawing.Size(15, 14);
            this.checkBox192.TabIndex = 130;
            this.checkBox192.UseVisualStyleBackColor = true;
            // 
            // checkBox193
            // 
            this.checkBox193.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox193.AutoSize = true;
            this.checkBox193.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox193.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox193.Location = new System.Drawing.Point(641, 235);
            this.checkBox193.Name = "checkBox193";
            this.checkBox193.Size = new System.Drawing.Size(15, 14);
            this.checkBox193.TabIndex = 131;
            this.checkBox193.UseVisualStyleBackColor = true;
            // 
            // checkBox194
            // 
            this.checkBox194.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox194.AutoSize = true;
            this.checkBox194.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox194.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox194.Location = new System.Drawing.Point(641, 262);
            this.checkBox194.Name = "checkBox194";
            this.checkBox194.Size = new System.Drawing.Size(15, 14);
            this.checkBox194.TabIndex = 132;
            this.checkBox194.UseVisualStyleBackColor = true;
            // 
            // checkBox195
            // 
            this.checkBox195.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox195.AutoSize = true;
            this.checkBox195.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox195.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox195.Location = new System.Drawing.Point(641, 397);
            this.checkBox195.Name = "checkBox195";
            this.checkBox195.Size = new System.Drawing.Size(15, 14);
            this.checkBox195.TabIndex = 133;
            this.checkBox195.UseVisualStyleBackColor = true;
            // 
            // textBoxKB73
            // 
            this.textBoxKB73.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxKB73.Font = new System.Drawing.Font("Lucida Console", 8.25F);
            this.textBoxKB73.KeyboardCheckGlobalFirst = true;
            this.textBoxKB73.KeyboardISACTIVE = true;
            this.textBoxKB73.KeyboardLocalOn = true;
            this.textBoxKB73.KeyboardUseNumericOnly = false;
            this.textBoxKB73.KeyboardUseNumericTextMode = false;
            this.textBoxKB73.Location = new System.Drawing.Point(3, 541);
            this.textBoxKB73.MaxLength = 42;
            this.textBoxKB73.Name = "textBoxKB73";
            this.textBoxKB73.OmitAutomaticUppercase = false;
            this.textBoxKB73.OmitNewLineChars = false;
            this.textBoxKB73.ReadOnly = true;
            this.textBoxKB73.Size = new System.Drawing.Size(314, 18);
            this.textBoxKB73.TabIndex = 162;
            this.textBoxKB73.Tag = "CHILDITEMS";
            this.textBoxKB73.Text = "  MODIFIERS";
            // 
            // checkBox4
            // 
            this.checkBox4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox4.AutoSize = true;
            this.checkBox4.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox4.Location = new System.Drawing.Point(737, 370);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(15, 14);
            this.checkBox4.TabIndex = 165;
            this.checkBox4.UseVisualStyleBackColor = true;
            // 
            // textBoxKB1
            // 
            this.textBoxKB1.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxKB1.Font = new System.Drawing.Font("Lucida Console", 8.25F);
            this.textBoxKB1.KeyboardCheckGlobalFirst = true;
            this.textBoxKB1.KeyboardISACTIVE = true;
            this.textBoxKB1.KeyboardLocalOn = true;
            this.textBoxKB1.KeyboardUseNumericOnly = false;
            this.textBoxKB1.KeyboardUseNumericTextMode = false;
            this.textBoxKB1.Location = new System.Drawing.Point(3, 179);
            this.textBoxKB1.MaxLength = 42;
            this.textBoxKB1.Name = "textBoxKB1";
            this.textBoxKB1.OmitAutomaticUppercase = false;
            this.textBoxKB1.OmitNewLineChars = false;
            this.textBoxKB1.ReadOnly = true;
            this.textBoxKB1.Size = new System.Drawing.Size(314, 18);
            this.textBoxKB1.TabIndex = 174;
            this.textBoxKB1.Tag = "POSNAME";
            this.textBoxKB1.Text = "POS:";
            // 
            // comboBoxKB3
            // 
            this.comboBoxKB3.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB3.Enabled = false;
            this.comboBoxKB3.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB3.FormattingEnabled = true;
            this.comboBoxKB3.Items.AddRange(new object[] {
            "left",
            "center",
            "right"});
            this.comboBoxKB3.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB3.KeyboardLocalOn = true;
            this.comboBoxKB3.Location = new System.Drawing.Point(323, 178);
            this.comboBoxKB3.Name = "comboBoxKB3";
            this.comboBoxKB3.Size = new System.Drawing.Size(88, 21);
            this.comboBoxKB3.TabIndex = 175;
            // 
            // comboBoxKB4
            // 
            this.comboBoxKB4.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB4.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB4.FormattingEnabled = true;
            this.comboBoxKB4.Items.AddRange(new object[] {
            "normal",
            "2x height",
            "2x width",
            "2x height&width"});
            this.comboBoxKB4.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB4.KeyboardLocalOn = true;
            this.comboBoxKB4.Location = new System.Drawing.Point(417, 178);
            this.comboBoxKB4.Name = "comboBoxKB4";
            this.comboBoxKB4.Size = new System.Drawing.Size(124, 21);
            this.comboBoxKB4.TabIndex = 176;
            // 
            // checkBox10
            // 
            this.checkBox10.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox10.AutoSize = true;
            this.checkBox10.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox10.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox10.Location = new System.Drawing.Point(554, 181);
            this.checkBox10.Name = "checkBox10";
            this.checkBox10.Size = new System.Drawing.Size(15, 14);
            this.checkBox10.TabIndex = 179;
            this.checkBox10.UseVisualStyleBackColor = true;
            // 
            // checkBox9
            // 
            this.checkBox9.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox9.AutoSize = true;
            this.checkBox9.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox9.Location = new System.Drawing.Point(591, 181);
            this.checkBox9.Name = "checkBox9";
            this.checkBox9.Size = new System.Drawing.Size(15, 14);
            this.checkBox9.TabIndex = 178;
            this.checkBox9.UseVisualStyleBackColor = true;
            // 
            // checkBox8
            // 
            this.checkBox8.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox8.AutoSize = true;
            this.checkBox8.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox8.Location = new System.Drawing.Point(641, 181);
            this.checkBox8.Name = "checkBox8";
            this.checkBox8.Size = new System.Drawing.Size(15, 14);
            this.checkBox8.TabIndex = 177;
            this.checkBox8.UseVisualStyleBackColor = true;
            // 
            // checkBox7
            // 
            this.checkBox7.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox7.AutoSize = true;
            this.checkBox7.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox7.Location = new System.Drawing.Point(697, 181);
            this.checkBox7.Name = "checkBox7";
            this.checkBox7.Size = new System.Drawing.Size(15, 14);
            this.checkBox7.TabIndex = 181;
            this.checkBox7.UseVisualStyleBackColor = true;
            // 
            // checkBox6
            // 
            this.checkBox6.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox6.AutoSize = true;
            this.checkBox6.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox6.Location = new System.Drawing.Point(737, 181);
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Size = new System.Drawing.Size(15, 14);
            this.checkBox6.TabIndex = 180;
            this.checkBox6.UseVisualStyleBackColor = true;
            // 
            // textBoxKB4
            // 
            this.textBoxKB4.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxKB4.Font = new System.Drawing.Font("Lucida Console", 8.25F);
            this.textBoxKB4.KeyboardCheckGlobalFirst = true;
            this.textBoxKB4.KeyboardISACTIVE = true;
            this.textBoxKB4.KeyboardLocalOn = true;
            this.textBoxKB4.KeyboardUseNumericOnly = false;
            this.textBoxKB4.KeyboardUseNumericTextMode = false;
            this.textBoxKB4.Location = new System.Drawing.Point(3, 44);
            this.textBoxKB4.MaxLength = 42;
            this.textBoxKB4.Name = "textBoxKB4";
            this.textBoxKB4.OmitAutomaticUppercase = false;
            this.textBoxKB4.OmitNewLineChars = false;
            this.textBoxKB4.ReadOnly = true;
            this.textBoxKB4.Size = new System.Drawing.Size(314, 18);
            this.textBoxKB4.TabIndex = 182;
            this.textBoxKB4.Tag = "ORGINTYPE";
            this.textBoxKB4.Text = "@ Uber / GloriaFood / ... @";
            // 
            // comboBoxKB6
            // 
            this.comboBoxKB6.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB6.Enabled = false;
            this.comboBoxKB6.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB6.FormattingEnabled = true;
            this.comboBoxKB6.Items.AddRange(new object[] {
            "left",
            "center",
            "right"});
            this.comboBoxKB6.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB6.KeyboardLocalOn = true;
            this.comboBoxKB6.Location = new System.Drawing.Point(323, 43);
            this.comboBoxKB6.Name = "comboBoxKB6";
            this.comboBoxKB6.Size = new System.Drawing.Size(88, 21);
            this.comboBoxKB6.TabIndex = 183;
            // 
            // comboBoxKB5
            // 
            this.comboBoxKB5.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB5.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB5.FormattingEnabled = true;
            this.comboBoxKB5.Items.AddRange(new object[] {
            "normal",
            "2x height",
            "2x width",
            "2x height&width"});
            this.comboBoxKB5.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB5.KeyboardLocalOn = true;
            this.comboBoxKB5.Location = new System.Drawing.Point(417, 43);
            this.comboBoxKB5.Name = "comboBoxKB5";
            this.comboBoxKB5.Size = new System.Drawing.Size(124, 21);
            this.comboBoxKB5.TabIndex = 184;
            // 
            // checkBox12
            // 
            this.checkBox12.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox12.AutoSize = true;
            this.checkBox12.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox12.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox12.Location = new System.Drawing.Point(554, 46);
            this.checkBox12.Name = "checkBox12";
            this.checkBox12.Size = new System.Drawing.Size(15, 14);
            this.checkBox12.TabIndex = 186;
            this.checkBox12.UseVisualStyleBackColor = true;
            // 
            // checkBox11
            // 
            this.checkBox11.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox11.AutoSize = true;
            this.checkBox11.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox11.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox11.Location = new System.Drawing.Point(641, 46);
            this.checkBox11.Name = "checkBox11";
            this.checkBox11.Size = new System.Drawing.Size(15, 14);
            this.checkBox11.TabIndex = 185;
            this.checkBox11.UseVisualStyleBackColor = true;
            // 
            // checkBox13
            // 
            this.checkBox13.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox13.AutoSize = true;
            this.checkBox13.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox13.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox13.Location = new System.Drawing.Point(591, 46);
            this.checkBox13.Name = "checkBox13";
            this.checkBox13.Size = new System.Drawing.Size(15, 14);
            this.checkBox13.TabIndex = 187;
            this.checkBox13.UseVisualStyleBackColor = true;
            // 
            // checkBox14
            // 
            this.checkBox14.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox14.AutoSize = true;
            this.checkBox14.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox14.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox14.Location = new System.Drawing.Point(697, 46);
            this.checkBox14.Name = "checkBox14";
            this.checkBox14.Size = new System.Drawing.Size(15, 14);
            this.checkBox14.TabIndex = 188;
            this.checkBox14.UseVisualStyleBackColor = true;
            // 
            // checkBox15
            // 
            this.checkBox15.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox15.AutoSize = true;
            this.checkBox15.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox15.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox15.Location = new System.Drawing.Point(737, 46);
            this.checkBox15.Name = "checkBox15";
            this.checkBox15.Size = new System.Drawing.Size(15, 14);
            this.checkBox15.TabIndex = 189;
            this.checkBox15.UseVisualStyleBackColor = true;
            // 
            // textBoxKB3
            // 
            this.textBoxKB3.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxKB3.Font = new System.Drawing.Font("Lucida Console", 8.25F);
            this.textBoxKB3.KeyboardCheckGlobalFirst = true;
            this.textBoxKB3.KeyboardISACTIVE = true;
            this.textBoxKB3.KeyboardLocalOn = true;
            this.textBoxKB3.KeyboardUseNumericOnly = false;
            this.textBoxKB3.KeyboardUseNumericTextMode = false;
            this.textBoxKB3.Location = new System.Drawing.Point(3, 71);
            this.textBoxKB3.MaxLength = 42;
            this.textBoxKB3.Name = "textBoxKB3";
            this.textBoxKB3.OmitAutomaticUppercase = false;
            this.textBoxKB3.OmitNewLineChars = false;
            this.textBoxKB3.ReadOnly = true;
            this.textBoxKB3.Size = new System.Drawing.Size(314, 18);
            this.textBoxKB3.TabIndex = 190;
            this.textBoxKB3.Tag = "SCHEDULED";
            this.textBoxKB3.Text = "Scheduled:";
            // 
            // comboBoxKB7
            // 
            this.comboBoxKB7.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB7.Enabled = false;
            this.comboBoxKB7.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB7.FormattingEnabled = true;
            this.comboBoxKB7.Items.AddRange(new object[] {
            "left",
            "center",
            "right"});
            this.comboBoxKB7.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB7.KeyboardLocalOn = true;
            this.comboBoxKB7.Location = new System.Drawing.Point(323, 70);
            this.comboBoxKB7.Name = "comboBoxKB7";
            this.comboBoxKB7.Size = new System.Drawing.Size(88, 21);
            this.comboBoxKB7.TabIndex = 191;
            // 
            // comboBoxKB8
            // 
            this.comboBoxKB8.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxKB8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKB8.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.comboBoxKB8.FormattingEnabled = true;
            this.comboBoxKB8.Items.AddRange(new object[] {
            "normal",
            "2x height",
            "2x width",
            "2x height&width"});
            this.comboBoxKB8.KeyboardCheckGlobalFirst = true;
            this.comboBoxKB8.KeyboardLocalOn = true;
            this.comboBoxKB8.Location = new System.Drawing.Point(417, 70);
            this.comboBoxKB8.Name = "comboBoxKB8";
            this.comboBoxKB8.Size = new System.Drawing.Size(124, 21);
            this.comboBoxKB8.TabIndex = 192;
            // 
            // checkBox17
            // 
            this.checkBox17.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox17.AutoSize = true;
            this.checkBox17.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox17.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox17.Location = new System.Drawing.Point(554, 73);
            this.checkBox17.Name = "checkBox17";
            this.checkBox17.Size = new System.Drawing.Size(15, 14);
            this.checkBox17.TabIndex = 193;
            this.checkBox17.UseVisualStyleBackColor = true;
            // 
            // checkBox18
            // 
            this.checkBox18.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox18.AutoSize = true;
            this.checkBox18.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox18.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox18.Location = new System.Drawing.Point(591, 73);
            this.checkBox18.Name = "checkBox18";
            this.checkBox18.Size = new System.Drawing.Size(15, 14);
            this.checkBox18.TabIndex = 195;
            this.checkBox18.UseVisualStyleBackColor = true;
            // 
            // checkBox16
            // 
            this.checkBox16.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox16.AutoSize = true;
            this.checkBox16.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox16.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox16.Location = new System.Drawing.Point(641, 73);
            this.checkBox16.Name = "checkBox16";
            this.checkBox16.Size = new System.Drawing.Size(15, 14);
            this.checkBox16.TabIndex = 194;
            this.checkBox16.UseVisualStyleBackColor = true;
            // 
            // checkBox19
            // 
            this.checkBox19.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox19.AutoSize = true;
            this.checkBox19.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox19.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox19.Location = new System.Drawing.Point(697, 73);
            this.checkBox19.Name = "checkBox19";
            this.checkBox19.Size = new System.Drawing.Size(15, 14);
            this.checkBox19.TabIndex = 196;
            this.checkBox19.UseVisualStyleBackColor = true;
            // 
            // checkBox20
            // 
            this.checkBox20.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBox20.AutoSize = true;
            this.checkBox20.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.checkBox20.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox20.Location = new System.Drawing.Point(737, 73);
            this.checkBox20.Name = "checkBox20";
            this.checkBox20.Size = new System.Drawing.Size(15, 14);
            this.checkBox20.TabIndex = 197;
            this.checkBox20.UseVisualStyleBackColor = true;
            // 
            // textBoxKB69
            // 
            this.textBoxKB69.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxKB69.Font = new System.Drawing.Font("Lucida Console", 8.25F);
            this.textBoxKB69.KeyboardCheckGlobalFirst = true;
            this.textBoxKB69.KeyboardISACTIVE = true;
            this.textBoxKB69.KeyboardLocalOn = true;
            this.textBoxKB69.KeyboardUseNumericOnly = false;
            this.textBoxKB69.KeyboardUseNumericTextMode = false;
            this.textBoxKB69.Location = new System.Drawing.Point(3, 314);
            this.textBoxKB69.MaxLength = 42;
            this.textBoxKB69.Name = "textBoxKB69";
            this.textBoxKB69.OmitAutomaticUppercase = false;
            this.textBoxKB69.OmitNewLineChars = false;
            this.textBoxKB69.ReadOnly = true;
            this.textBoxKB69.Size = new System.Drawing.Size(314, 18);
            this.textBoxKB69.TabIndex = 153;
            this.textBoxKB69.Tag = "DELIVERY";
            this.textBoxKB69.Text = "Delivery Address:";
            // 
            // textBoxKB57
            // 
            this.textBoxKB57.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxKB57.Font = new System.Drawing.Font("Lucida Console", 8.25F);
            this.textBoxKB57.KeyboardCheckGlobalFirst = true;
            this.textBoxKB57.KeyboardISACTIVE = true;
            this.textBoxKB57.KeyboardLocalOn = true;
            this.textBoxKB57.KeyboardUseNumericOnly = false;
            this.textBoxKB57.KeyboardUseNumericTextMode = false;
            this.textBoxKB57.Location = new System.Drawing.Point(3, 368);
            this.textBoxKB57.MaxLength = 42;
            this.textBoxKB57.Name = "textBoxKB57";
            this.textBoxKB57.OmitAutomaticUppercase = false;
            this.textBoxKB57.OmitNewLineChars = false;
            this.textBoxKB57.ReadOnly = true;
            this.textBoxKB57.Size = new System.Drawing.Size(314, 18);
            this.textBoxKB57.TabIndex = 149;
            this.textBoxKB57.Tag = "CUSTOMER";
            this.textBoxKB57.Text = "Customer:";
            // 
            // textBoxKB2
            // 
            this.textBoxKB2.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxKB2.Font = new System.Drawing.Font("Lucida Console", 8.25F);
            this.textBoxKB2.KeyboardCheckGlobalFirst = true;
            this.textBoxKB2.KeyboardISACTIVE = true;
            this.textBoxKB2.KeyboardLocalOn = true;
            this.textBoxKB2.KeyboardUseNumericOnly = false;
            this.textBoxKB2.KeyboardUseNumericTextMode = false;
            this.textBoxKB2.Location = new System.Drawing.Point(3, 341);
            this.textBoxKB2.MaxLength = 42;
            this.textBoxKB2.Name = "textBoxKB2";
            this.textBoxKB2.OmitAutomaticUppercase = false;
            this.textBoxKB2.OmitNewLineChars = false;
            this.textBoxKB2.ReadOnly = true;
            this.textBoxKB2.Size = new System.Drawing.Size(314, 18);
            this.textBoxKB2.TabIndex = 165;
            this.textBoxKB2.Tag = "DELIVERY_INSTR";
            this.textBoxKB2.Text = "Delivery Instructions:";
            // 
            // Sett_KitchenSlipMiddle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.panelMain);
            this.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.Name = "Sett_KitchenSlipMiddle";
            this.Size = new System.Drawing.Size(866, 638);
            ((System.ComponentModel.ISupportInitialize)(this.panelMain)).EndInit();
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.tableKitchenReceiptFields.ResumeLayout(false);
            this.tableKitchenReceiptFields.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
