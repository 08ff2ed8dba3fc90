/*
 * Lets the user pick one predefined function button and hands it to the caller in Result. Admin
 * buttons set up with a pressed colour get btnFunction_Click, which passes the clicked button to
 * SelectButton with no argument. The handlers for buttons that need a record first open an entity
 * popup and pass the chosen record's id instead. SelectButton builds the result from the clicked
 * FunctionButton and closes the form with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ePOS.Properties;
using StandardUtilities;
using GUIs.Common.All;
using StandardDataDb.Entities;
using ePOS.GUI.AdminPanels.PaymentsMgmtUC;
using ePOS.GUI.AdminPanels.RestaurantMgmtUC;
using ePOS.GUI.AdminPanels.SystemMgmtUC;

namespace ePOS.GUI.AdminPanels.ButtonsMgmtUC
{
    internal partial class MenuPredefinedForm
    {
        /// <summary>
        /// The function button the user picked; null while nothing is picked (cancel).
        /// </summary>
        public MenuPredefinedBtnResult Result;

        public MenuPredefinedForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The Admin tab's buttons between Part20 and Part22: the green column (payments and staff)
        /// and the steel-blue column (settings). functionButton107 is only begun here; Part22 ends it.
        /// </summary>
        private void InitializeComponentPart21()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuPredefinedForm));
            Color green = Color.Green, greenPressed = Color.FromArgb(0, 115, 0);
            Color blue = Color.SteelBlue, bluePressed = Color.FromArgb(63, 117, 162);
            InitializeAdminButton(resources, functionButton113, nameof(functionButton113), blue, bluePressed, FnNumbers.GoTo_Admin_StoreSettings, "home_white32.png", Resources.home_white32);
            InitializeAdminButton(resources, functionButton72, nameof(functionButton72), green, greenPressed, FnNumbers.GoTo_Admin_Payments, "payments_white32.png", Resources.payments_white32);
            InitializeAdminButton(resources, functionButton87, nameof(functionButton87), green, greenPressed, FnNumbers.GoTo_Admin_Currencies, "currencies_white32.png", Resources.currencies_white32);
            InitializeAdminButton(resources, functionButton94, nameof(functionButton94), green, greenPressed, FnNumbers.GoTo_Admin_Denominations, "money_white32.png", Resources.money_white32);
            InitializeAdminButton(resources, functionButton98, nameof(functionButton98), green, greenPressed, FnNumbers.GoTo_Admin_Discounts, "tag_white32.png", Resources.tag_white32);
            InitializeAdminButton(resources, functionButton68, nameof(functionButton68), green, greenPressed, FnNumbers.GoTo_Admin_Gratuities, "gift_white32.png", Resources.gift_white32);
            InitializeAdminButton(resources, functionButton86, nameof(functionButton86), green, greenPressed, FnNumbers.GoTo_Admin_DeleteCodes, "trash_white32.png", Resources.trash_white32);
            InitializeAdminButton(resources, functionButton147, nameof(functionButton147), green, greenPressed, FnNumbers.GoTo_Admin_Users, "users_white32.png", Resources.users_white32);
            InitializeAdminButton(resources, functionButton134, nameof(functionButton134), blue, bluePressed, FnNumbers.GoTo_Admin_UserJobs, "user_white32.png", Resources.user_white32);
            InitializeAdminButton(resources, functionButton133, nameof(functionButton133), blue, bluePressed, FnNumbers.GoTo_Admin_RevCenters, "money_left_white32.png", Resources.money_left_white32);
            InitializeAdminButton(resources, functionButton107, nameof(functionButton107), blue, null, FnNumbers.GoTo_Admin_TerminalSettings, "computer_white32.png", null);
        }

        /// <summary>
        /// The designer settings the Admin tab's buttons share; with no pressed colour only the
        /// part before Part22 is set.
        /// </summary>
        private void InitializeAdminButton(System.ComponentModel.ComponentResourceManager resources, FunctionButton btn, string name, Color color, Color? pressed, FnNumbers fnnr, string imageName, Image image)
        {
            // ApplyResources sets the properties the resources store under this name prefix, so
            // name must equal the designer field name, as nameof gives at each call.
            if (btn != functionButton113) // Part20 applied its resources
                resources.ApplyResources(btn, name);
            btn.Name = name;
            btn.BgColor = color;
            btn.CheckPermission = true;
            btn.EditMode = true;
            // The function the button stands for; SelectButton passes the whole button on to
            // MenuPredefinedBtnResult.
            btn.FunctionNumber = fnnr;
            btn.FunctionYesOrNo = false;
            btn.ImageName = imageName;
            // Both gradient colours get the same value, so this background is one solid colour.
            btn.OverrideDefault.Back.Color1 = color;
            btn.OverrideDefault.Back.Color2 = color;
            btn.ReloadTextAndImageOnSizeChanged = true;
            btn.StateCommon.Back.Color1 = color;
            btn.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Linear;
            btn.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterMiddle;
            btn.StateCommon.Content.LongText.Color1 = Color.White;
            btn.StateCommon.Content.LongText.Font = new Font("Verdana", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 238);
            btn.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            btn.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            btn.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisCharacter;
            btn.StateCommon.Content.ShortText.Color1 = Color.White;
            btn.StateCommon.Content.ShortText.Font = new Font("Verdana", 8.25F, FontStyle.Bold);
            btn.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            btn.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.EllipsisCharacter;
            // A disabled button shows a grey background with light grey long text, whatever its
            // own colour.
            btn.StateDisabled.Back.Color1 = Color.Gray;
            btn.StateDisabled.Content.LongText.Color1 = Color.FromArgb(224, 224, 224);
            // With no pressed colour the method stops here, and the caller must set the disabled
            // short-text colour, pressed colour, texts, image and Click handler itself.
            if (pressed == null)
                return;
            btn.StateDisabled.Content.ShortText.Color1 = Color.FromArgb(224, 224, 224);
            btn.StatePressed.Back.Color1 = pressed.Value;
            btn.TabStop = false;
            btn.TextWrapping = true;
            btn.UseMnemonic = false;
            btn.UseSmartMouseDown = false;
            // Extra text and text are read from the resources under keys such as
            // functionButton72.Values.Text; GetString gives null for a key that is not there.
            btn.Values.ExtraText = resources.GetString(name + ".Values.ExtraText");
            btn.Values.Image = image;
            btn.Values.Text = resources.GetString(name + ".Values.Text");
            // A click on this button selects it with its own first argument.
            btn.Click += new EventHandler(btnFunction_Click);
        }

        #region Button clicks

        private void btnFunction_Click(object sender, EventArgs e)
        {
            // null keeps the first argument the button already carries.
            SelectButton(sender, null);
        }

        // The "X ..." buttons take the record chosen in the popup as their first argument; a popup
        // closed without a choice leaves the form open.

        private void btnFunctionGratuity_Click(object sender, EventArgs e)
        {
            // The pattern test fails both for null and for anything that is not a Gratuities
            // record, so a cancelled popup selects nothing; a chosen record's id becomes the first
            // argument as text.
            if (EntityPopup<Gratuities>.Popup(null, new GratuitiesUC()) is Gratuities gratuity)
                SelectButton(sender, gratuity.id.ToString());
        }

        private void btnFunctionPriceLevel_Click(object sender, EventArgs e)
        {
            if (EntityPopup<PriceLevels>.Popup(null, new PriceLevelsUC()) is PriceLevels priceLevel)
                SelectButton(sender, priceLevel.id.ToString());
        }

        private void btnFunctionDiscount_Click(object sender, EventArgs e)
        {
            if (EntityPopup<Discounts>.Popup(null, new DiscountsUC()) is Discounts discount)
                SelectButton(sender, discount.id.ToString());
        }

        private void btnFunctionPayment_Click(object sender, EventArgs e)
        {
            if (EntityPopup<Payments>.Popup(null, new PaymentsUC()) is Payments payment)
                SelectButton(sender, payment.id.ToString());
        }

        private void btnFunctionOrderState_Click(object sender, EventArgs e)
        {
            if (EntityPopup<OrderStates>.Popup(null, new OrderStatesUC()) is OrderStates orderState)
                SelectButton(sender, orderState.id.ToString());
        }

        private void btnFunctionLabel_Click(object sender, EventArgs e)
        {
            // LabelsUC lists labels as Articles records, so the pick is tested for Articles.
            if (EntityPopup<Articles>.Popup(null, new LabelsUC()) is Articles label)
                SelectButton(sender, label.id.ToString());
        }

        /// <summary>
        /// Takes the clicked button as the result and closes the form with OK; a given fnArg1
        /// replaces the button's own first argument.
        /// </summary>
        private void SelectButton(object sender, string fnArg1)
        {
            // sender must be a FunctionButton; the cast throws for any other control.
            Result = new MenuPredefinedBtnResult((FunctionButton)sender);
            // Only null keeps the button's argument; an empty string would still replace it.
            if (fnArg1 != null)
                Result.FnArg1 = fnArg1;
            // Setting DialogResult on a form shown with ShowDialog closes it, and the caller then
            // reads Result.
            DialogResult = DialogResult.OK;
        }

        #endregion
    }
}
