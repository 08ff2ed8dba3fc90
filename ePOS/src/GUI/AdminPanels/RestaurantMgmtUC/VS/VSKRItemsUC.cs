/*
 * Base class for the ticket-item list. It runs a caller-supplied query, then hands the KRItems
 * list to the inherited reload routine, together with the subclass's grid, binding source and
 * navigation bar.
 */
using GUIs.Raw;
using Krypton.Toolkit;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using StandardPure;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC.VS
{
    internal abstract class VSKRItemsUC : UserControl4
    {
        #region Protected Methods 
        protected virtual bool TaskRunTemplateReloadMainlist(bool forceReload, Func<IList<KRItems>> FuncReloadList, Func<int?> FuncReloadRowCount, SortableBindingList<KRItems> specifyDataSource)
        {
            // The query runs at once on the calling thread, so any exception it throws reaches the
            // caller.
            var reloadList = FuncReloadList();

            TaskRunTemplateReloadMainlist(forceReload, reloadList, SwitchGui.ShowCancel, Dgv, Bs, NavigationUpDown, specifyDataSource);

            return true;
        }
        protected abstract bool TemplateReloadMainlist(bool forceReload);
        #endregion

    }
}
