// Stand-in for the Krypton.Toolkit library (not served by any registry), written from the callers
// in this tree: the plain controls, each the WinForms control it stands for. Values.Text/Image act
// on the control, StateCommon colours and fonts become its BackColor, ForeColor and Font.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Krypton.Toolkit
{
    public class KryptonPanel : Panel, ISupportInitialize
    {
        public KryptonPanel()
        {
            StateCommon = new PaletteBack(ApplyStates);
        }

        public PaletteBack StateCommon { get; }

        private void ApplyStates()
        {
            if (!StateCommon.Color1.IsEmpty) BackColor = StateCommon.Color1;
            BackgroundImage = StateCommon.Image;
            BackgroundImageLayout = StateCommon.ImageLayout;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Applies a content's font and text colour to a control.</summary>
    internal static class ContentApply
    {
        internal static void Text(Control control, PaletteContentText text)
        {
            if (text.Font != null) control.Font = text.Font;
            if (!text.Color1.IsEmpty) control.ForeColor = text.Color1;
        }

        internal static void Input(Control control, PaletteInputControl state)
        {
            PaletteInputContent content = state.Content;
            if (!state.Back.Color1.IsEmpty) control.BackColor = state.Back.Color1;
            if (content.Font != null) control.Font = content.Font;
            if (!content.Color1.IsEmpty) control.ForeColor = content.Color1;
        }
    }

    public class KryptonLabel : Label
    {
        public KryptonLabel()
        {
            AutoSize = true;
            Values = new ButtonValues(() => base.Text, v => base.Text = v, ApplyStates);
            StateCommon = new PaletteContent(ApplyStates);
        }

        public ButtonValues Values { get; }
        public PaletteContent StateCommon { get; }

        private void ApplyStates()
        {
            ContentApply.Text(this, StateCommon.ShortText);
            TextAlign = StateCommon.ShortText.Alignment(PaletteRelativeAlign.Near, PaletteRelativeAlign.Center);
            Image = Values.Image;
        }
    }

    public class KryptonWrapLabel : Label
    {
        public KryptonWrapLabel()
        {
            StateCommon = new PaletteWrapLabel(() => { if (StateCommon.Font != null) Font = StateCommon.Font; });
        }

        public PaletteWrapLabel StateCommon { get; }
    }

    public class PaletteWrapLabel : PaletteItem
    {
        private Font _font;

        public PaletteWrapLabel(Action changed) : base(changed) { }

        public Font Font { get => _font; set => Set(ref _font, value); }
    }

    public class KryptonCheckBox : CheckBox
    {
        public KryptonCheckBox()
        {
            AutoSize = true;
            Values = new ButtonValues(() => base.Text, v => base.Text = v, ApplyStates);
            StateCommon = new PaletteContent(ApplyStates);
        }

        public ButtonValues Values { get; }
        public PaletteContent StateCommon { get; }

        private void ApplyStates()
        {
            ContentApply.Text(this, StateCommon.ShortText);
            TextAlign = StateCommon.ShortText.Alignment(PaletteRelativeAlign.Near, PaletteRelativeAlign.Center);
            Image = Values.Image;
        }
    }

    public class KryptonRadioButton : RadioButton
    {
        public KryptonRadioButton()
        {
            AutoSize = true;
            Values = new ButtonValues(() => base.Text, v => base.Text = v, ApplyStates);
            StateCommon = new PaletteContent(ApplyStates);
        }

        public ButtonValues Values { get; }
        public PaletteContent StateCommon { get; }

        private void ApplyStates()
        {
            ContentApply.Text(this, StateCommon.ShortText);
            Image = Values.Image;
        }
    }

    /// <summary>A group box whose controls go into its Panel; Values.Heading is the caption.</summary>
    public class KryptonGroupBox : GroupBox, ISupportInitialize
    {
        public KryptonGroupBox()
        {
            Panel = new KryptonPanel { Dock = DockStyle.Fill };
            Controls.Add(Panel);
            Values = new CaptionValues(ApplyStates);
            StateCommon = new PaletteTriple(ApplyStates);
        }

        public KryptonPanel Panel { get; }
        public CaptionValues Values { get; }
        public PaletteTriple StateCommon { get; }
        public double CaptionOverlap { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        // Mono leaves the docked Panel at its first size when the group box is sized while its
        // layout is suspended (ResumeLayout(false)), so the Panel follows every size change.
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (Panel != null) Panel.Bounds = DisplayRectangle;
        }

        private void ApplyStates()
        {
            Text = Values.Heading;
            if (!StateCommon.Back.Color1.IsEmpty) BackColor = StateCommon.Back.Color1;
            ContentApply.Text(this, StateCommon.Content.ShortText);
        }
    }

    /// <summary>A panel with a heading label on top and its controls in Panel.</summary>
    public class KryptonHeaderGroup : Panel, ISupportInitialize
    {
        private readonly Label _header = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 24, TextAlign = ContentAlignment.MiddleLeft, ImageAlign = ContentAlignment.MiddleLeft };

        public KryptonHeaderGroup()
        {
            Panel = new KryptonPanel { Dock = DockStyle.Fill };
            Controls.Add(Panel);
            Controls.Add(_header);
            ValuesPrimary = new CaptionValues(() => { _header.Text = ValuesPrimary.Heading; _header.Image = ValuesPrimary.Image; });
        }

        public KryptonPanel Panel { get; }
        public CaptionValues ValuesPrimary { get; }
        /// <summary>
        /// HeaderStylePrimary and HeaderVisibleSecondary are only held. The header label looks the
        /// same for every style and no secondary header is ever shown, unlike Krypton's header
        /// group, which draws its headers by style and can show a second one at the bottom.
        /// </summary>
        public HeaderStyle HeaderStylePrimary { get; set; }
        public bool HeaderVisibleSecondary { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>
    /// This is a blank control: it draws no line and cannot be dragged, unlike Krypton's separator,
    /// which draws a bar the user can drag and raises splitter move events.
    /// </summary>
    public class KryptonSeparator : Control, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class KryptonTextBox : TextBox
    {
        public KryptonTextBox()
        {
            StateCommon = new PaletteInputControl(ApplyStates);
        }

        public PaletteInputControl StateCommon { get; }

        private void ApplyStates()
        {
            ContentApply.Input(this, StateCommon);
            if (StateCommon.Border.DrawBorders == PaletteDrawBorders.None) BorderStyle = BorderStyle.None;
        }
    }

    public class KryptonComboBox : ComboBox, ISupportInitialize
    {
        public KryptonComboBox()
        {
            StateCommon = new PaletteComboBox(() => ContentApply.Input(this, StateCommon.ComboBox));
        }

        public PaletteComboBox StateCommon { get; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class KryptonListBox : ListBox
    {
    }

    /// <summary>A button that raises DropDown when pressed.</summary>
    public class KryptonDropButton : KryptonButton
    {
    }

    public class ContextPositionMenuArgs : CancelEventArgs
    {
    }

    /// <summary>
    /// This is a plain WinForms form, whereas Krypton's own form paints its title bar and borders
    /// from the palette.
    /// </summary>
    public class KryptonForm : Form
    {
    }

    /// <summary>
    /// This class is empty, so none of the global palette settings that Krypton's manager holds
    /// exist, and no palette can be chosen through it.
    /// </summary>
    public class KryptonManager : Component
    {
    }

    public class KryptonCustomPaletteBase : Component
    {
    }
}
