// Stand-in for the Krypton.Toolkit library (not served by any registry), written from the callers
// in this tree: the Values objects of the controls. Text and Image act on the WinForms control.
using System;
using System.Drawing;

namespace Krypton.Toolkit
{
    /// <summary>Values of a button, label or check box: Text is the control's own text.</summary>
    public class ButtonValues
    {
        private readonly Func<string> _getText;
        private readonly Action<string> _setText;
        private readonly Action _changed;
        private string _extraText;
        private Image _image;

        public ButtonValues(Func<string> getText, Action<string> setText, Action changed)
        {
            _getText = getText;
            _setText = setText;
            _changed = changed;
        }

        public string Text { get => _getText(); set => _setText(value); }
        public string ExtraText { get => _extraText; set { _extraText = value; _changed(); } }
        public Image Image { get => _image; set { _image = value; _changed(); } }
        public Color ImageTransparentColor { get; set; } = Color.Empty;
    }

    /// <summary>Caption of a group box or header.</summary>
    public class CaptionValues
    {
        private readonly Action _changed;
        private string _heading;
        private Image _image;

        public CaptionValues(Action changed)
        {
            _changed = changed;
        }

        public string Heading { get => _heading; set { _heading = value; _changed(); } }
        public Image Image { get => _image; set { _image = value; _changed(); } }
    }
}
