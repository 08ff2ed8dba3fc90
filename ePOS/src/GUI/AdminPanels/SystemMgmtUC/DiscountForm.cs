using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.SystemMgmtUC
{
    /// <summary>
    /// Edit form of a discount (DiscountsUC); Discount is the stored entity when IsSuccess.
    /// </summary>
    internal class DiscountForm : EntityEditForm<Discounts>
    {
        public DiscountForm(GlobalUserControl.FormMode mode, Discounts ent, EntityUserControl<Discounts> uc)
            : base(mode, ent, uc)
        {
        }

        public Discounts Discount => Entity;
    }
}
