using Krypton.Toolkit;
using StandardDataDb.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace GUIs.Raw
{
    /// <summary>
    /// Button that shows a chosen record (or a list of them) by name and keeps it in its Tag; the
    /// caller's Click handler does the choosing.
    /// </summary>
    public class EntityDropButton : KryptonDropButton
    {
        public EntityDropButton()
        {
            UseMnemonic = false;
        }

        /// <summary>
        /// Raised after SetEntity or SetEntities changed the Tag.
        /// </summary>
        public event EventHandler TagChanged;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RawBaseEntity TagRawBaseEntity
        {
            get { return Tag as RawBaseEntity; }
            set { SetEntity(value); }
        }

        public void SetEntity(object entity)
        {
            Tag = entity;
            Values.Text = GetDisplayName(entity);
            TagChanged?.Invoke(this, EventArgs.Empty);
        }

        public void ClearEntity()
        {
            SetEntity(null);
        }

        /// <summary>
        /// Keeps the list in the Tag and shows the names joined with commas.
        /// </summary>
        public void SetEntities<T>(IList<T> entities)
        {
            Tag = entities;
            Values.Text = entities == null ? string.Empty : string.Join(", ", entities.Select(e => GetDisplayName(e)));
            TagChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The record in the Tag as T; null when the Tag holds none.
        /// </summary>
        public T GetTagEntity<T>() where T : class
        {
            return Tag as T;
        }

        /// <summary>
        /// The records in the Tag: the list set by SetEntities, or the single record; null when the
        /// Tag holds neither.
        /// </summary>
        public IList<T> GetTagEntities<T>()
        {
            if (Tag is IEnumerable<T> list)
                return list.ToList();
            if (Tag is T single)
                return new List<T> { single };
            return null;
        }

        private static string GetDisplayName(object entity)
        {
            if (entity == null)
                return string.Empty;
            return entity is RawBaseEntity raw ? raw.name : entity.ToString();
        }
    }
}
