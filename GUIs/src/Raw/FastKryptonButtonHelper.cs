using Krypton.Toolkit;

namespace GUIs.Raw
{
    /// <summary>
    /// Style helpers shared by the fast Krypton buttons.
    /// </summary>
    public static class FastKryptonButtonHelper
    {
        /// <summary>
        /// The fonts a new button starts with: InitFont for the text, InitExtraFont for the extra
        /// text in the lower right corner.
        /// </summary>
        public static void SetInitStyles(KryptonButton btn)
        {
            btn.StateCommon.Content.ShortText.Font = FastKryptonButton.InitFont;
            btn.StateCommon.Content.LongText.Font = FastKryptonButton.InitExtraFont;
            btn.StateCommon.Content.LongText.TextH = PaletteRelativeAlign.Far;
            btn.StateCommon.Content.LongText.TextV = PaletteRelativeAlign.Far;
        }

        /// <summary>
        /// Takes size and state styles from the sample; without a sample nothing changes.
        /// </summary>
        public static void CopyStyles(KryptonButton btn, KryptonButton btnSample)
        {
            if (btnSample == null)
                return;
            btn.Size = btnSample.Size;
            btn.Margin = btnSample.Margin;
            btn.Padding = btnSample.Padding;
            CopyTriple(btn.StateCommon, btnSample.StateCommon);
            CopyTriple(btn.StateDisabled, btnSample.StateDisabled);
            CopyTriple(btn.StateNormal, btnSample.StateNormal);
            CopyTriple(btn.StatePressed, btnSample.StatePressed);
            CopyTriple(btn.StateTracking, btnSample.StateTracking);
            CopyTriple(btn.OverrideDefault, btnSample.OverrideDefault);
            CopyTriple(btn.OverrideFocus, btnSample.OverrideFocus);
            if (btn is KryptonCheckButton cbtn && btnSample is KryptonCheckButton cbtnSample)
            {
                CopyTriple(cbtn.StateCheckedNormal, cbtnSample.StateCheckedNormal);
                CopyTriple(cbtn.StateCheckedPressed, cbtnSample.StateCheckedPressed);
                CopyTriple(cbtn.StateCheckedTracking, cbtnSample.StateCheckedTracking);
            }
        }

        private static void CopyTriple(PaletteTriple to, PaletteTriple from)
        {
            to.Back.Color1 = from.Back.Color1;
            to.Back.Color2 = from.Back.Color2;
            to.Back.ColorStyle = from.Back.ColorStyle;
            to.Border.Color1 = from.Border.Color1;
            to.Border.Color2 = from.Border.Color2;
            to.Border.ColorStyle = from.Border.ColorStyle;
            to.Border.DrawBorders = from.Border.DrawBorders;
            to.Border.Width = from.Border.Width;
            CopyText(to.Content.ShortText, from.Content.ShortText);
            CopyText(to.Content.LongText, from.Content.LongText);
        }

        private static void CopyText(PaletteContentText to, PaletteContentText from)
        {
            to.Font = from.Font;
            to.Color1 = from.Color1;
            to.TextH = from.TextH;
            to.TextV = from.TextV;
        }

        /// <summary>
        /// Gives the default (focused) look the button's own back and border colours, so an
        /// override left from an earlier fill does not show over them.
        /// </summary>
        public static void FixOverrideColors(KryptonButton btn)
        {
            btn.OverrideDefault.Back.Color1 = btn.StateCommon.Back.Color1;
            btn.OverrideDefault.Back.Color2 = btn.StateCommon.Back.Color2;
            btn.OverrideDefault.Border.Color1 = btn.StateCommon.Border.Color1;
            btn.OverrideDefault.Border.Color2 = btn.StateCommon.Border.Color2;
        }
    }
}
