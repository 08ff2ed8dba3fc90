using StandardDataDb.Entities;
using System;

namespace GUIs.Common.Restaurant
{
    /// <summary>
    /// A tab or table button on the floor: the receipt it stands for, and its enabling by the
    /// user's rights.
    /// </summary>
    public interface ITabTableCtrl
    {
        Receipts CurrentReceipt { get; }

        void Events_EnableDisableCtrl(object sender, EventArgs e);
    }
}
