/*
 * Edits the kitchenreceipt_info setting through a table of designer-made rows, not through the
 * list of entries the other pages in this namespace pass to the SettingsPage constructor. The
 * constructor builds the controls, sets the heading and has StoreSettingsUC.LoadHeadersFooters
 * fill tableKitchenReceiptFields from the stored setting. SaveSettings then hands the same table
 * to StoreSettingsUC.SaveHeadersFooters. The table is the only state the two steps share, so
 * whatever the user leaves in its rows at save time is what gets written. Of the fields below,
 * only tableKitchenReceiptFields is named by this class's methods.
 */
using ePOS.GUI.AdminPanels.SettingsMgmtUC;
using ePOS.GUI.Controls.Settings;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    /// <summary>
    /// The fields of the kitchen slip's body (the kitchenreceipt_info setting): one designer row
    /// per field, keyed by the Tag of its text box, with its look and whether it shows.
    /// </summary>
    internal partial class Sett_KitchenSlipMiddle : SettingsPage
    {
        /// <summary>
        /// The one setting name used by both load and save, so the page reads back what it writes.
        /// Changing it moves both calls, and data stored under the old name is no longer loaded by
        /// this page.
        /// </summary>
        private const string AppsettName = "kitchenreceipt_info";

        /// <summary>
        /// Calls SettingsPage's parameterless constructor with no entries, unlike the sibling
        /// pages. The rows come from the designer controls and the load below.
        /// </summary>
        public Sett_KitchenSlipMiddle()
        {
            // Must stay first. The load below works on tableKitchenReceiptFields, which in the
            // WinForms designer pattern is created here. If the load ran earlier, it would get a
            // null table.
            InitializeComponent();

            // Set after InitializeComponent so this heading replaces any Text the designer
            // assigned.
            Text = "Kitchen Slip - Middle";
            // Loads the stored value once, at construction. This class has no other load, so later
            // changes to the setting made elsewhere are not re-read while the page exists. The
            // trailing true matches the one passed to SaveHeadersFooters.
            StoreSettingsUC.LoadHeadersFooters(AppsettName, tableKitchenReceiptFields, true);
        }

        /// <summary>
        /// Overrides the page save without calling base.SaveSettings, so only this table is
        /// written. It passes the same setting name and trailing flag as the load, plus a leading
        /// null that the load call does not take.
        /// </summary>
        public override void SaveSettings()
        {
            // Nothing in this class keeps row values between load and save. The helper gets only
            // the table as it stands at this moment.
            StoreSettingsUC.SaveHeadersFooters(null, AppsettName, tableKitchenReceiptFields, true);
        }

        #region Controls

        /// <summary>
        /// Host panel from the Krypton toolkit, created by the designer. Neither the constructor
        /// nor SaveSettings names it.
        /// </summary>
        private Krypton.Toolkit.KryptonPanel panelMain;
        /// <summary>
        /// The only control passed to both helpers. A field control placed outside this table is
        /// reached by neither the load nor the save.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableKitchenReceiptFields;
        /// <summary>
        /// Row controls follow: CheckBox, ComboBoxKB and TextBoxKB inputs with plain labels. The
        /// numbers in their names are not consecutive in this list. No method of this class relies
        /// on them.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox checkBox5;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB1;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox checkBox3;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB2;
        private System.Windows.Forms.CheckBox checkBox255;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB137;
        private System.Windows.Forms.CheckBox checkBox256;
        private System.Windows.Forms.CheckBox checkBox215;
        private System.Windows.Forms.CheckBox checkBox257;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB138;
        private System.Windows.Forms.CheckBox checkBox258;
        private System.Windows.Forms.CheckBox checkBox259;
        private System.Windows.Forms.CheckBox checkBox212;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB103;
        private System.Windows.Forms.CheckBox checkBox213;
        /// <summary>
        /// Declaring a field adds nothing to the form. A control appears only once designer code
        /// adds it to a container, and it reaches the load and save only from inside
        /// tableKitchenReceiptFields. The order of these declarations therefore does not set the
        /// order of the rows.
        /// </summary>
        private GUIs.Keyboard.TextBoxKB textBoxKB52;
        private System.Windows.Forms.CheckBox checkBox214;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB104;
        private System.Windows.Forms.CheckBox checkBox208;
        private System.Windows.Forms.CheckBox checkBox207;
        private System.Windows.Forms.CheckBox checkBox209;
        private System.Windows.Forms.CheckBox checkBox206;
        private System.Windows.Forms.CheckBox checkBox210;
        private System.Windows.Forms.CheckBox checkBox204;
        private System.Windows.Forms.CheckBox checkBox211;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB101;
        private System.Windows.Forms.CheckBox checkBox205;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB99;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB102;
        private GUIs.Keyboard.TextBoxKB textBoxKB51;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB100;
        private GUIs.Keyboard.TextBoxKB textBoxKB49;
        private System.Windows.Forms.CheckBox checkBox160;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB95;
        private System.Windows.Forms.CheckBox checkBox161;
        private GUIs.Keyboard.TextBoxKB textBoxKB48;
        private System.Windows.Forms.CheckBox checkBox203;
        private System.Windows.Forms.CheckBox checkBox202;
        private System.Windows.Forms.CheckBox checkBox162;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB96;
        private System.Windows.Forms.CheckBox checkBox159;
        private System.Windows.Forms.CheckBox checkBox155;
        private System.Windows.Forms.CheckBox checkBox141;
        private System.Windows.Forms.CheckBox checkBox156;
        private System.Windows.Forms.CheckBox checkBox140;
        private System.Windows.Forms.CheckBox checkBox157;
        private System.Windows.Forms.CheckBox checkBox142;
        private System.Windows.Forms.CheckBox checkBox158;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB93;
        private System.Windows.Forms.CheckBox checkBox139;
        private System.Windows.Forms.CheckBox checkBox143;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB94;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB88;
        private GUIs.Keyboard.TextBoxKB textBoxKB47;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB87;
        private GUIs.Keyboard.TextBoxKB textBoxKB44;
        private System.Windows.Forms.CheckBox checkBox237;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB132;
        private System.Windows.Forms.CheckBox checkBox238;
        private System.Windows.Forms.CheckBox checkBox236;
        private System.Windows.Forms.CheckBox checkBox239;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB145;
        private System.Windows.Forms.CheckBox checkBox240;
        private System.Windows.Forms.CheckBox checkBox235;
        private System.Windows.Forms.CheckBox checkBox234;
        private System.Windows.Forms.CheckBox checkBox233;
        private System.Windows.Forms.CheckBox checkBox230;
        private System.Windows.Forms.CheckBox checkBox232;
        private System.Windows.Forms.CheckBox checkBox227;
        private System.Windows.Forms.CheckBox checkBox231;
        private System.Windows.Forms.CheckBox checkBox228;
        private System.Windows.Forms.CheckBox checkBox229;
        /// <summary>
        /// Labels are declared among the inputs like every other field here. Only the designer code
        /// decides which cell each one occupies.
        /// </summary>
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.CheckBox checkBox197;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB113;
        private System.Windows.Forms.CheckBox checkBox198;
        private System.Windows.Forms.CheckBox checkBox217;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB114;
        private System.Windows.Forms.CheckBox checkBox218;
        private System.Windows.Forms.CheckBox checkBox172;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB112;
        private System.Windows.Forms.CheckBox checkBox196;
        private System.Windows.Forms.CheckBox checkBox174;
        private System.Windows.Forms.CheckBox checkBox173;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB111;
        private GUIs.Keyboard.TextBoxKB textBoxKB56;
        private System.Windows.Forms.CheckBox checkBox168;
        private System.Windows.Forms.CheckBox checkBox169;
        private System.Windows.Forms.CheckBox checkBox170;
        private System.Windows.Forms.CheckBox checkBox165;
        private System.Windows.Forms.CheckBox checkBox171;
        private System.Windows.Forms.CheckBox checkBox166;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB109;
        private System.Windows.Forms.CheckBox checkBox167;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB110;
        private System.Windows.Forms.CheckBox checkBox164;
        private GUIs.Keyboard.TextBoxKB textBoxKB55;
        private System.Windows.Forms.CheckBox checkBox163;
        private System.Windows.Forms.Label label96;
        private System.Windows.Forms.Label label80;
        private System.Windows.Forms.CheckBox checkBox175;
        private System.Windows.Forms.CheckBox checkBox176;
        private System.Windows.Forms.CheckBox checkBox177;
        /// <summary>
        /// The one combo box with a descriptive name. Like the others, it is not named by the
        /// constructor or SaveSettings, so its value is covered by the load and save only if it
        /// sits inside tableKitchenReceiptFields.
        /// </summary>
        private GUIs.Keyboard.ComboBoxKB cbKitchenReceiptStyle;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB118;
        private GUIs.Keyboard.TextBoxKB textBoxKB59;
        private System.Windows.Forms.Label label81;
        private System.Windows.Forms.Label label82;
        private System.Windows.Forms.Label label83;
        private GUIs.Keyboard.TextBoxKB textBoxKB60;
        private System.Windows.Forms.Label label84;
        private System.Windows.Forms.Label label85;
        private GUIs.Keyboard.TextBoxKB textBoxKB61;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB120;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB121;
        private System.Windows.Forms.CheckBox checkBox178;
        private System.Windows.Forms.CheckBox checkBox179;
        private System.Windows.Forms.CheckBox checkBox180;
        private System.Windows.Forms.Label label86;
        private GUIs.Keyboard.TextBoxKB textBoxKB62;
        private GUIs.Keyboard.TextBoxKB textBoxKB63;
        private GUIs.Keyboard.TextBoxKB textBoxKB64;
        private GUIs.Keyboard.TextBoxKB textBoxKB65;
        /// <summary>
        /// From here to comboBoxKB131, and then from checkBox181 to checkBox195, runs of one type
        /// appear in number order. As elsewhere in this list, that order carries no meaning for the
        /// code in this class.
        /// </summary>
        private GUIs.Keyboard.ComboBoxKB comboBoxKB122;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB123;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB124;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB125;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB126;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB127;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB128;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB129;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB130;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB131;
        private System.Windows.Forms.CheckBox checkBox181;
        private System.Windows.Forms.CheckBox checkBox182;
        private System.Windows.Forms.CheckBox checkBox183;
        private System.Windows.Forms.CheckBox checkBox184;
        private System.Windows.Forms.CheckBox checkBox185;
        private System.Windows.Forms.CheckBox checkBox186;
        private System.Windows.Forms.CheckBox checkBox187;
        private System.Windows.Forms.CheckBox checkBox188;
        private System.Windows.Forms.CheckBox checkBox189;
        private System.Windows.Forms.CheckBox checkBox190;
        private System.Windows.Forms.CheckBox checkBox191;
        private System.Windows.Forms.CheckBox checkBox192;
        private System.Windows.Forms.CheckBox checkBox193;
        private System.Windows.Forms.CheckBox checkBox194;
        private System.Windows.Forms.CheckBox checkBox195;
        private GUIs.Keyboard.TextBoxKB textBoxKB73;
        private System.Windows.Forms.CheckBox checkBox4;
        private GUIs.Keyboard.TextBoxKB textBoxKB1;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB3;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB4;
        private System.Windows.Forms.CheckBox checkBox10;
        private System.Windows.Forms.CheckBox checkBox9;
        private System.Windows.Forms.CheckBox checkBox8;
        private System.Windows.Forms.CheckBox checkBox7;
        private System.Windows.Forms.CheckBox checkBox6;
        private GUIs.Keyboard.TextBoxKB textBoxKB4;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB6;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB5;
        private System.Windows.Forms.CheckBox checkBox12;
        private System.Windows.Forms.CheckBox checkBox11;
        private System.Windows.Forms.CheckBox checkBox13;
        private System.Windows.Forms.CheckBox checkBox14;
        private System.Windows.Forms.CheckBox checkBox15;
        private GUIs.Keyboard.TextBoxKB textBoxKB3;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB7;
        private GUIs.Keyboard.ComboBoxKB comboBoxKB8;
        private System.Windows.Forms.CheckBox checkBox17;
        private System.Windows.Forms.CheckBox checkBox18;
        private System.Windows.Forms.CheckBox checkBox16;
        private System.Windows.Forms.CheckBox checkBox19;
        private System.Windows.Forms.CheckBox checkBox20;
        private GUIs.Keyboard.TextBoxKB textBoxKB69;
        private GUIs.Keyboard.TextBoxKB textBoxKB57;
        /// <summary>
        /// To add a field, declare its controls here, create them in InitializeComponent and add
        /// them to tableKitchenReceiptFields. A control left out of the table is seen by neither
        /// LoadHeadersFooters nor SaveHeadersFooters.
        /// </summary>
        private GUIs.Keyboard.TextBoxKB textBoxKB2;

        #endregion
    }
}
