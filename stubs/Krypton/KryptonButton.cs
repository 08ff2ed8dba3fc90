// Stand-in for the Krypton.Toolkit library (not served by any registry), written from the callers
// in this tree: KryptonButton and KryptonCheckButton are flat WinForms buttons; Values.Text/Image
// are the button's Text/Image, the state colours and fonts become BackColor, ForeColor, Font and
// the flat appearance, and Values.ExtraText is drawn where LongText aligns it (lower right by default).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Krypton.Toolkit
{
    public class KryptonButton : Button
    {
        public KryptonButton()
        {
            FlatStyle = FlatStyle.Flat;
            TextImageRelation = TextImageRelation.ImageBeforeText;
            Values = new ButtonValues(() => base.Text, v => base.Text = v, ApplyStates);
            StateCommon = new PaletteTriple(ApplyStates);
            StateDisabled = new PaletteTriple(ApplyStates);
            StateNormal = new PaletteTriple(ApplyStates);
            StatePressed = new PaletteTriple(ApplyStates);
            StateTracking = new PaletteTriple(ApplyStates);
            OverrideDefault = new PaletteTriple(ApplyStates);
            OverrideFocus = new PaletteTriple(ApplyStates);
        }

        public ButtonValues Values { get; }
        public PaletteTriple StateCommon { get; }
        public PaletteTriple StateDisabled { get; }
        public PaletteTriple StateNormal { get; }
        public PaletteTriple StatePressed { get; }
        public PaletteTriple StateTracking { get; }
        public PaletteTriple OverrideDefault { get; }
        public PaletteTriple OverrideFocus { get; }

        /// <summary>Back colour of the current state (checked state for a check button), empty for none.</summary>
        protected virtual Color StateBackColor()
        {
            if (!Enabled && !StateDisabled.Back.Color1.IsEmpty)
            {
                return StateDisabled.Back.Color1;
            }
            return !StateNormal.Back.Color1.IsEmpty ? StateNormal.Back.Color1 : StateCommon.Back.Color1;
        }

        /// <summary>Applies the held state values that map onto the WinForms button.</summary>
        protected void ApplyStates()
        {
            Color back = StateBackColor();
            if (back.IsEmpty) ResetBackColor(); else BackColor = back;
            PaletteContentText text = StateCommon.Content.ShortText;
            if (text.Font != null) Font = text.Font;
            if (!text.Color1.IsEmpty) ForeColor = text.Color1;
            TextAlign = text.Alignment(PaletteRelativeAlign.Center, PaletteRelativeAlign.Center);
            Image = Values.Image;
            BackgroundImage = StateCommon.Back.Image;
            BackgroundImageLayout = StateCommon.Back.ImageLayout;
            PaletteBorder border = StateCommon.Border;
            FlatAppearance.BorderSize = border.DrawBorders == PaletteDrawBorders.None ? 0 : (border.Width >= 0 ? border.Width : 1);
            if (!border.Color1.IsEmpty) FlatAppearance.BorderColor = border.Color1;
            if (!StatePressed.Back.Color1.IsEmpty) FlatAppearance.MouseDownBackColor = StatePressed.Back.Color1;
            if (!StateTracking.Back.Color1.IsEmpty) FlatAppearance.MouseOverBackColor = StateTracking.Back.Color1;
            Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            ApplyStates();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!string.IsNullOrEmpty(Values.ExtraText))
            {
                PaletteContentText extra = StateCommon.Content.LongText;
                Color color = !extra.Color1.IsEmpty ? extra.Color1 : ForeColor;
                // LongText.TextH/TextV place the extra text, in the lower right corner by default.
                PaletteRelativeAlign h = extra.TextH == PaletteRelativeAlign.Inherit ? PaletteRelativeAlign.Far : extra.TextH;
                PaletteRelativeAlign v = extra.TextV == PaletteRelativeAlign.Inherit ? PaletteRelativeAlign.Far : extra.TextV;
                TextFormatFlags flags = TextFormatFlags.WordBreak
                    | (h == PaletteRelativeAlign.Near ? TextFormatFlags.Left : h == PaletteRelativeAlign.Center ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Right)
                    | (v == PaletteRelativeAlign.Near ? TextFormatFlags.Top : v == PaletteRelativeAlign.Center ? TextFormatFlags.VerticalCenter : TextFormatFlags.Bottom);
                TextRenderer.DrawText(e.Graphics, Values.ExtraText, extra.Font ?? Font, ClientRectangle, color, flags);
            }
        }
    }

    /// <summary>A button that stays pressed: a click toggles Checked.</summary>
    public class KryptonCheckButton : KryptonButton
    {
        private bool _checked;

        public KryptonCheckButton()
        {
            StateCheckedNormal = new PaletteTriple(ApplyStates);
            StateCheckedPressed = new PaletteTriple(ApplyStates);
            StateCheckedTracking = new PaletteTriple(ApplyStates);
        }

        public PaletteTriple StateCheckedNormal { get; }
        public PaletteTriple StateCheckedPressed { get; }
        public PaletteTriple StateCheckedTracking { get; }

        /// <summary>The check set that keeps one of its buttons checked, if any.</summary>
        internal KryptonCheckSet CheckSet { get; set; }

        public event EventHandler CheckedChanged;

        [DefaultValue(false)]
        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value) return;
                _checked = value;
                ApplyStates();
                OnCheckedChanged(EventArgs.Empty);
            }
        }

        protected virtual void OnCheckedChanged(EventArgs e)
        {
            CheckedChanged?.Invoke(this, e);
        }

        protected override Color StateBackColor()
        {
            if (_checked && Enabled && !StateCheckedNormal.Back.Color1.IsEmpty)
            {
                return StateCheckedNormal.Back.Color1;
            }
            return base.StateBackColor();
        }

        protected override void OnClick(EventArgs e)
        {
            // The checked button of a check set that allows no uncheck stays checked.
            if (!(_checked && CheckSet != null && !CheckSet.AllowUncheck))
            {
                Checked = !_checked;
            }
            base.OnClick(e);
        }
    }
}
