using GUIs.Keyboard;
using Krypton.Navigator;
using Krypton.Toolkit;
using System.ComponentModel;
using System.Windows.Forms;

namespace ePOS.GUI.Forms
{
  internal partial class LoyaltyBoxMemberForm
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

    private ErrorProvider errorProvider;
    private KryptonPanel panelMain;
    private KryptonNavigator tabControl;
    private KryptonPage tpSearch;
    private KryptonPanel kryptonPanel1;
    private TableLayoutPanel tableSearch;
    private TableLayoutPanel tableLayoutPanel1;
    private KryptonButton btnCl;
    private KryptonButton kryptonFunctionButton9;
    private KryptonButton kryptonFunctionButton10;
    private KryptonButton kryptonFunctionButton11;
    private KryptonButton kryptonFunctionButton7;
    private KryptonButton kryptonFunctionButton8;
    private KryptonButton kryptonFunctionButton1;
    private KryptonButton kryptonFunctionButton2;
    private KryptonButton kryptonFunctionButton3;
    private KryptonButton kryptonFunctionButton6;
    private KryptonButton btnBs;
    private KryptonButton btn0;
    private KryptonButton btnSearch;
    private KryptonButton btnCustomerLookup;
    private Label lSearch;
    private Panel panel1;
    private KryptonButton btnSearchOnScrnKey;
    private TextBoxKB tbSearch;
    private TableLayoutPanel tableLayoutPanel2;
    private Label lSearchStatus;
    private KryptonPage tpMember;
    private KryptonPanel kryptonPanel4;
    private TableLayoutPanel tableLayoutPanel3;
    private Label label9;
    private Label lAddress1;
    private Label label11;
    private Label lAddressCity;
    private Label label6;
    private Label lAddressPostal;
    private Label label13;
    private Label lAddressCountry;
    private Label lPointsLabel;
    private Label label7;
    private Label lPoints;
    private Label lFirstName;
    private Label label4;
    private Label lEmail;
    private Label label3;
    private Label lPhoneNo;
    private Label label5;
    private Label lAddress2;
    private Label label1;
    private Label lAddressState;
    private Label label2;
    private Label label8;
    private Label lBirthday;
    private Label lGender;
    private Label label10;
    private Label lExpire;
    private TableLayoutPanel tableLayoutPanel9;
    private Label lRefreshStatus;
    private TableLayoutPanel tableLayoutPanel7;
    private KryptonButton btnMemberRefresh;
    private KryptonButton btnPrintBalance;
    private KryptonButton btnCardEdit;
    private KryptonButton btnMemberEdit;
    private KryptonPage tpNewMember;
    private KryptonPanel kryptonPanel2;
    private TableLayoutPanel tableNew;
    private Label label24;
    private Label label23;
    private Label label22;
    private Label label19;
    private TextBoxKB tbNewFirstName;
    private Label label20;
    private TextBoxKB tbNewEmail;
    private Label label12;
    private TextBoxKB tbNewPostal;
    private TextBoxKB tbNewCity;
    private Label fastLabel40;
    private Label label14;
    private TextBoxKB tbNewLastName;
    private TextBoxKB tbNewAddress2;
    private Label label15;
    private Label label16;
    private Label label17;
    private Label label18;
    private TextBoxKB tbNewAddress1;
    private TextBoxKB tbNewPhone;
    private TextBoxKB tbNewState;
    private Label label21;
    private FlowLayoutPanel flowLayoutPanel1;
    private KryptonRadioButton rbNewGenderM;
    private KryptonRadioButton rbNewGenderF;
    private TableLayoutPanel tableLayoutPanel5;
    private DecimalTextBoxKB tbNewBDay;
    private Label label27;
    private DecimalTextBoxKB tbNewBMonth;
    private Label label26;
    private Label label25;
    private DecimalTextBoxKB tbNewBYear;
    private ComboBoxKB cbNewCountry;
    private TableLayoutPanel tableLayoutPanel10;
    private KryptonButton btnNewCardScrnKey;
    private TextBoxKB tbNewCard;
    private TableLayoutPanel tableLayoutPanel8;
    private Label lNewStatus;
    private TableLayoutPanel tableLayoutPanel6;
    private KryptonButton btnNewUpdate;
    private KryptonButton btnNewCreate;
    private KryptonPage tpCardUpdate;
    private KryptonPanel kryptonPanel3;
    private TableLayoutPanel tableCard;
    private Label label30;
    private KryptonButton btnCardActivate;
    private KryptonButton btnCardDeactivate;
    private TableLayoutPanel tableLayoutPanel11;
    private KryptonButton btnActivateCardScrnKey;
    private TextBoxKB tbActivateCard;
    private TableLayoutPanel tableLayoutPanel12;
    private Label lCardStatus;
    private KryptonPanel panelButtons;
    private TableLayoutPanel tableLayoutPanel4;
    private KryptonButton btnOk;
    private KryptonButton btnClose;
  }
}
