/*
 * A Krypton check button that remembers its text, extra text, image and background image as they
 * were set (the Original values) and lays them out again through FastKryptonButton.SetTextAndImage
 * whenever its size changes. When TextWrapping is on, any text it is given goes through
 * FastKryptonButton.GetWrappedText for the current size. Each colour property writes several
 * palette states at once, and the pressed states take a colour a fifth darker from KryptonHelper.
 * A click first raises Clicking and then CheckedChanging, and the base toggle runs only when
 * neither handler sets Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Krypton.Toolkit;

namespace GUIs.Raw {
    /// <summary>
    /// The check-button twin of FastKryptonButton: keeps Original items (Text, ExtraText, Images),
    /// wraps its text to its size, and names the colours of its unchecked and checked states.
    /// </summary>
    public class FastKryptonCheckButton : KryptonCheckButton, IOriginalButton {
        #region Fields
        /// <summary>
        /// These hold the values as given, before any wrapping. Null means none was set, and
        /// OnSizeChanged then uses the button's current text.
        /// </summary>
        private string _OriginalText, _OriginalExtraText;
        /// <summary>
        /// The background image takes priority over the foreground image when the button is laid
        /// out again on resize.
        /// </summary>
        private Image _OriginalImage, _OriginalBackImage;
        #endregion

        #region Properties
        // autoredims image and text paddings on resize
        public virtual bool ReloadTextAndImageOnSizeChanged { get; set; } = true;
        public virtual bool TextWrapping { get; set; } = true;
        public bool EditMode { get; set; }

        [Category("Simple")]
        public Color BgColor {
            get {
                return StateCommon.Back.Color1;
            }
            // Sets the normal back colour and both override-default colours, so the focused
            // default look keeps this colour. Each pressed channel is value*4/5 in integer
            // arithmetic: (255,200,100,50) becomes (255,160,80,40), and an empty colour stays
            // empty.
            set {
                StateCommon.Back.Color1 = value;
                OverrideDefault.Back.Color1 = value;
                OverrideDefault.Back.Color2 = value;
                StatePressed.Back.Color1 = KryptonHelper.PaletteGetBackColor1_Button_DarkerPressed(value);
            }
        }

        [Category("Simple")]
        public Color BgColorChecked {
            get {
                return StateCheckedNormal.Back.Color1;
            }
            // Normal and tracking get the same colour, so hovering over a checked button leaves it
            // unchanged. Only the pressed state is darker.
            set {
                StateCheckedNormal.Back.Color1 = value;
                StateCheckedTracking.Back.Color1 = value;
                StateCheckedPressed.Back.Color1 = KryptonHelper.PaletteGetBackColor1_Button_DarkerPressed(value);
            }
        }

        [Category("Simple")]
        public Color BorderColor {
            get {
                return StateCommon.Border.Color1;
            }
            set {
                StateCommon.Border.Color1 = value;
            }
        }

        [Category("Simple")]
        public Color BorderColorChecked {
            get {
                return StateCheckedNormal.Border.Color1;
            }
            set {
                StateCheckedNormal.Border.Color1 = value;
            }
        }

        [Category("Simple")]
        public int BorderWidthChecked {
            get {
                return StateCheckedNormal.Border.Width;
            }
            // Only the checked-normal state takes this width.
            set {
                StateCheckedNormal.Border.Width = value;
            }
        }

        public string OriginalText {
            get {
                return _OriginalText;
            }
            // The field keeps the unwrapped value, and the assignment goes through the Text
            // override, so the shown text may be wrapped.
            set {
                Text = _OriginalText = value;
            }
        }

        public string OriginalExtraText {
            get {
                return _OriginalExtraText;
            }
            set {
                Values.ExtraText = _OriginalExtraText = value;
            }
        }

        public Image OriginalImage {
            get {
                return _OriginalImage;
            }
            set {
                Values.Image = _OriginalImage = value;
            }
        }

        public Image OriginalBackImage {
            get {
                return _OriginalBackImage;
            }
            set {
                StateCommon.Back.Image = _OriginalBackImage = value;
            }
        }

        [Category("Simple")]
        public override string Text {
            get {
                return base.Text;
            }
            // When TextWrapping is on, Text later returns the wrapped result, not the value that
            // was assigned.
            set {
                base.Text = TextWrapping ? FastKryptonButton.GetWrappedText(this, value) : value;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Only stores the value. The button shows it only after the next resize or an explicit
        /// layout.
        /// </summary>
        public string SetOriginalText(string text) {
            return _OriginalText = text;
        }

        public string SetOriginalExtraText(string text) {
            return _OriginalExtraText = text;
        }

        /// <summary>
        /// isBackground decides whether img becomes the background or the foreground original.
        /// </summary>
        public Image SetOriginalImages(Image img, bool isBackground) {
            if (isBackground) {
                return _OriginalBackImage = img;
            }
            return _OriginalImage = img;
        }

        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);
            if (ReloadTextAndImageOnSizeChanged) {
                // When any background image exists, it is passed instead of the foreground image,
                // and the last argument marks it as the background.
                Image bgImage = OriginalBackImage ?? StateCommon.Back.Image;
                // Without an original, the text already shown is reused, and it may already be
                // wrapped.
                FastKryptonButton.SetTextAndImage(this, OriginalText ?? Text, OriginalExtraText ?? Values.ExtraText,
                    bgImage ?? OriginalImage ?? Values.Image, bgImage != null);
            }
        }
        #endregion

        #region Events
        public event CancelEventHandler Clicking;
        /// <summary>
        /// Raised before a click changes Checked; a Cancel keeps the state.
        /// </summary>
        public event CancelEventHandler CheckedChanging;

        /// <summary>
        /// Clicking handlers run first, then CheckedChanging; if either sets Cancel, the click
        /// neither toggles the button nor raises Click.
        /// </summary>
        protected override void OnClick(EventArgs e) {
            // Both events share one args object. CheckedChanging is raised only while Cancel is
            // still false.
            var ce = new CancelEventArgs();
            Clicking?.Invoke(this, ce);
            if (ce.Cancel) {
                return;
            }
            CheckedChanging?.Invoke(this, ce);
            if (ce.Cancel) {
                return;
            }

            // The base toggles Checked and raises Click.
            base.OnClick(e);
        }
        #endregion
    }
}
