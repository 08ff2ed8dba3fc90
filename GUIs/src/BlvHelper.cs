using Equin.ApplicationFramework;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GUIs
{
    /// <summary>
    /// Reads entities back from a binding source whose list is a BindingListView.
    /// </summary>
    public static class BlvHelper
    {
        /// <summary>
        /// Makes a view over the list, or points the existing view at it and refreshes it.
        /// </summary>
        public static BindingListView<T> NewOrReload<T>(BindingListView<T> view, IList<T> list)
        {
            if (view == null)
                return new BindingListView<T>((System.Collections.IList)list);
            view.DataSource = (System.Collections.IList)list;
            view.Refresh();
            return view;
        }

        /// <summary>
        /// The entity at the row index of the binding source; null when the index is out of range.
        /// </summary>
        public static T GetByIndex<T>(this BindingSource bs, int index) where T : class
        {
            if (bs == null || index < 0 || index >= bs.Count)
                return null;
            return bs[index] as T;
        }

        public static T GetCurrent<T>(BindingSource bs) where T : class
        {
            return bs?.Current as T;
        }

        /// <summary>
        /// Moves the binding source to the entity with the id and returns it; null (position left
        /// as it was) when the list holds no such entity.
        /// </summary>
        public static T SelectById<T>(BindingSource bs, Guid id) where T : IdEntity
        {
            if (bs == null)
                return null;
            for (int i = 0; i < bs.Count; i++)
            {
                if (bs[i] is T ent && ent.id == id)
                {
                    bs.Position = i;
                    return ent;
                }
            }
            return null;
        }
    }
}
