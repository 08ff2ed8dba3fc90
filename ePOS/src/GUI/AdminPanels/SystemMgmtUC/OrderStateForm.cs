using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.SystemMgmtUC
{
    /// <summary>
    /// Edit form of an order state (OrderStatesUC); OrderState is the stored entity when IsSuccess.
    /// </summary>
    internal class OrderStateForm : EntityEditForm<OrderStates>
    {
        public OrderStateForm(GlobalUserControl.FormMode mode, OrderStates ent, EntityUserControl<OrderStates> uc)
            : base(mode, ent, uc)
        {
        }

        public OrderStates OrderState => Entity;
    }
}
