// Stand-in for the Krypton.Toolkit library (not served by any registry), written from the callers
// in this tree: the state objects (StateCommon, StateDisabled, OverrideDefault, ...) that the
// designers set. They hold the values; each tells its owner when it changes, and the owner applies
// what maps plainly onto WinForms colours, fonts and images.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Krypton.Toolkit
{
    /// <summary>Base of the state objects: calls the owner's refresh after a change.</summary>
    public abstract class PaletteItem
    {
        private readonly Action _changed;

        protected PaletteItem(Action changed)
        {
            _changed = changed;
        }

        protected void Set<T>(ref T field, T value)
        {
            field = value;
            _changed?.Invoke();
        }
    }

    public class PaletteBack : PaletteItem
    {
        private Color _color1 = Color.Empty, _color2 = Color.Empty;
        private Image _image;
        private PaletteImageStyle _imageStyle = PaletteImageStyle.Inherit;

        public PaletteBack(Action changed) : base(changed) { }

        public Color Color1 { get => _color1; set => Set(ref _color1, value); }
        public Color Color2 { get => _color2; set => Set(ref _color2, value); }
        public PaletteColorStyle ColorStyle { get; set; } = PaletteColorStyle.Inherit;
        public float ColorAngle { get; set; } = -1;
        public Image Image { get => _image; set => Set(ref _image, value); }
        public PaletteImageStyle ImageStyle { get => _imageStyle; set => Set(ref _imageStyle, value); }

        /// <summary>The layout of a WinForms background image that the image style stands for.</summary>
        public ImageLayout ImageLayout
        {
            get
            {
                switch (_imageStyle)
                {
                    case PaletteImageStyle.Stretch: return ImageLayout.Stretch;
                    case PaletteImageStyle.CenterMiddle: return ImageLayout.Center;
                    default: return ImageLayout.None;
                }
            }
        }
    }

    public class PaletteBorder : PaletteItem
    {
        private Color _color1 = Color.Empty;
        private PaletteDrawBorders _drawBorders = PaletteDrawBorders.Inherit;
        private int _width = -1;

        public PaletteBorder(Action changed) : base(changed) { }

        public Color Color1 { get => _color1; set => Set(ref _color1, value); }
        public Color Color2 { get; set; } = Color.Empty;
        public PaletteColorStyle ColorStyle { get; set; } = PaletteColorStyle.Inherit;
        public PaletteDrawBorders DrawBorders { get => _drawBorders; set => Set(ref _drawBorders, value); }
        public int Width { get => _width; set => Set(ref _width, value); }
        public float Rounding { get; set; } = -1;
    }

    /// <summary>Short (main) or long (extra) text of a content.</summary>
    public class PaletteContentText : PaletteItem
    {
        private Font _font;
        private Color _color1 = Color.Empty;
        private PaletteRelativeAlign _textH = PaletteRelativeAlign.Inherit, _textV = PaletteRelativeAlign.Inherit;

        public PaletteContentText(Action changed) : base(changed) { }

        public Font Font { get => _font; set => Set(ref _font, value); }
        public Color Color1 { get => _color1; set => Set(ref _color1, value); }
        public PaletteColorStyle ColorStyle { get; set; } = PaletteColorStyle.Inherit;
        public PaletteRelativeAlign TextH { get => _textH; set => Set(ref _textH, value); }
        public PaletteRelativeAlign TextV { get => _textV; set => Set(ref _textV, value); }
        public InheritBool MultiLine { get; set; } = InheritBool.Inherit;
        public PaletteRelativeAlign MultiLineH { get; set; } = PaletteRelativeAlign.Inherit;
        public PaletteTextTrim Trim { get; set; } = PaletteTextTrim.Inherit;
        public PaletteTextHotkeyPrefix Prefix { get; set; } = PaletteTextHotkeyPrefix.Inherit;

        /// <summary>The WinForms alignment for TextH/TextV; an inherited side takes the given default.</summary>
        public ContentAlignment Alignment(PaletteRelativeAlign defaultH, PaletteRelativeAlign defaultV)
        {
            int h = (int)(_textH == PaletteRelativeAlign.Inherit ? defaultH : _textH);
            int v = (int)(_textV == PaletteRelativeAlign.Inherit ? defaultV : _textV);
            // ContentAlignment: TopLeft = 1, each step right doubles, each row down multiplies by 16.
            return (ContentAlignment)((1 << h) << (4 * v));
        }
    }

    public class PaletteContentImage
    {
        public PaletteRelativeAlign ImageH { get; set; } = PaletteRelativeAlign.Inherit;
        public PaletteRelativeAlign ImageV { get; set; } = PaletteRelativeAlign.Inherit;
    }

    public class PaletteContent
    {
        public PaletteContent(Action changed)
        {
            ShortText = new PaletteContentText(changed);
            LongText = new PaletteContentText(changed);
        }

        public PaletteContentText ShortText { get; }
        public PaletteContentText LongText { get; }
        public PaletteContentImage Image { get; } = new PaletteContentImage();
        public Padding Padding { get; set; } = new Padding(-1);
    }

    /// <summary>Back, border and content of one state of a control.</summary>
    public class PaletteTriple
    {
        public PaletteTriple(Action changed)
        {
            Back = new PaletteBack(changed);
            Border = new PaletteBorder(changed);
            Content = new PaletteContent(changed);
        }

        public PaletteBack Back { get; }
        public PaletteBorder Border { get; }
        public PaletteContent Content { get; }
    }

    /// <summary>Content of an input control (text box, combo box): its font and text colour.</summary>
    public class PaletteInputContent : PaletteItem
    {
        private Font _font;
        private Color _color1 = Color.Empty;

        public PaletteInputContent(Action changed) : base(changed) { }

        public Font Font { get => _font; set => Set(ref _font, value); }
        public Color Color1 { get => _color1; set => Set(ref _color1, value); }
    }

    /// <summary>Back, border and content of an input control.</summary>
    public class PaletteInputControl
    {
        public PaletteInputControl(Action changed)
        {
            Back = new PaletteBack(changed);
            Border = new PaletteBorder(changed);
            Content = new PaletteInputContent(changed);
        }

        public PaletteBack Back { get; }
        public PaletteBorder Border { get; }
        public PaletteInputContent Content { get; }
    }

    public class PaletteComboBox
    {
        public PaletteComboBox(Action changed)
        {
            ComboBox = new PaletteInputControl(changed);
        }

        public PaletteInputControl ComboBox { get; }
    }
}
