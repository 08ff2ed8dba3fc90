using Krypton.Toolkit;
using System;

namespace GUIs.Raw
{
    /// <summary>
    /// Button that clears the record of its EntityDropButton.
    /// </summary>
    public class EntityClearButton : KryptonButton
    {
        public EntityDropButton EntityDropButton { get; set; }

        protected override void OnClick(EventArgs e)
        {
            EntityDropButton?.ClearEntity();
            base.OnClick(e);
        }
    }
}
