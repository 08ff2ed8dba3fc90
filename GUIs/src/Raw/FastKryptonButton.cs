/*
 * A KryptonButton that keeps its "original" text, extra text, foreground image and background
 * image apart from what is shown. This lets it rebuild the display whenever its size changes. The
 * Text override wraps the text to the button's client area. OnSizeChanged feeds the stored
 * originals back through SetTextAndImage, which rescales the image to the new size. The Original*
 * properties store a value and show it too, while the Set* methods only store it. The Clicking
 * event lets handlers cancel a click before Click is raised.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Krypton.Toolkit;
using StandardDataDb.Entities;
using StandardPure;

namespace GUIs.Raw {
    /// <summary>
    /// Represents a stronly typed KryptonButton. 
    /// Allows setting Original items (Text, ExtraText, Images)
    /// Includes static helper methods
    /// </summary>
    public class FastKryptonButton : KryptonButton, IOriginalButton {
        #region Public
        #region Static        
        /// <summary>
        /// Fallback font for measuring wrapped text when the content font is not set.
        /// </summary>
        public static Font InitFont = new Font("Verdana", 9, System.Drawing.FontStyle.Bold);
        public static Font InitExtraFont = new Font("Verdana", 7, System.Drawing.FontStyle.Bold);
        #endregion
        // autoredims image and text paddings on resize
        public virtual bool ReloadTextAndImageOnSizeChanged { get; set; } = true;
        public virtual bool TextWrapping { get; set; } = true;        
        #endregion
        #region Fields
        private string _OriginalText, _OriginalExtraText;
        private System.Drawing.Image _OriginalImage, _OriginalBackImage;
        #endregion

        #region Constructors
        public FastKryptonButton() : base() {
        }

        /// <summary>
        /// A call of new FastKryptonButton() with no argument picks the parameterless constructor,
        /// so styles are copied only when a sample is passed explicitly.
        /// </summary>
        public FastKryptonButton(KryptonButton btnSample = null) : this() {
            FastKryptonButtonHelper.CopyStyles(this, btnSample);
        }
        #endregion

        #region Properties
        public bool EditMode { get; set; }

        [Category("Simple")]
        public Color BgColor { 
            get {
                return StateCommon.Back.Color1;
            }
            // The pressed state gets a darker shade derived from the same colour, while the getter
            // reads back only the common Color1.
            set {
                StateCommon.Back.Color1 = value;
                OverrideDefault.Back.Color1 = value;
                OverrideDefault.Back.Color2 = value;
                StatePressed.Back.Color1 = KryptonHelper.PaletteGetBackColor1_Button_DarkerPressed(value);
            }
        }

        public string OriginalText {
            get {
                return _OriginalText;
            }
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

        public System.Drawing.Image OriginalImage {
            get {
                return _OriginalImage;
            }
            set {
                Values.Image = _OriginalImage = value;
            }
        }

        public System.Drawing.Image OriginalBackImage {
            get {
                return _OriginalBackImage;
            }
            set {
                StateCommon.Back.Image = _OriginalBackImage = value;
            }
        }

        #endregion
        #region Public Methods

        public string SetOriginalText(string text) {
            return _OriginalText = text;
        }

        public string SetOriginalExtraText(string text) {
            return _OriginalExtraText = text;
        }

        public System.Drawing.Image SetOriginalImages(System.Drawing.Image img, bool isBackground) {
            if (isBackground) {
                return _OriginalBackImage = img;
            }
            return _OriginalImage = img;
        }

        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);
            if (ReloadTextAndImageOnSizeChanged) {
                // resize image if size changed, on events like MaximizeBox
                System.Drawing.Image bgImage = OriginalBackImage ?? StateCommon.Back.Image;
                // A background image takes priority: when one exists it is passed on and
                // imageToBackground is true, so the image is placed behind the text instead of
                // beside it.
                SetTextAndImage(this, OriginalText ?? Text, OriginalExtraText ?? Values.ExtraText,
                    bgImage ?? OriginalImage ?? Values.Image, bgImage != null);
            }
        }

        [Category("Simple")]
        public override string Text {
            get {
                return base.Text;
            }
        
            set {
                // Because Text is virtual, SetTextAndImage assigning btn.Text on this class also
                // passes through this wrapping.
                base.Text = TextWrapping ? GetWrappedText(this, value) : value;
            }
        }
        /// <summary>
        /// Wraps the text to fit the button's client area
        /// </summary>        
        public static string GetWrappedText(KryptonButton btn, string text) {
            try {
                if (string.IsNullOrEmpty(text)) {
                    return text;
                }

                int borderWidth = btn.StateCommon.Border.Width > 0 ? btn.StateCommon.Border.Width : 0;
                System.Drawing.Font font = btn.StateCommon.Content.ShortText.Font ?? FastKryptonButton.InitFont;
                // The usable width is the button width minus horizontal padding, border and one
                // space. For example, width 100, padding 5 + 5, border 1 and a 4-pixel space leave
                // 85.
                int width = btn.Width - btn.Padding.Left - btn.Padding.Right - borderWidth - TextRenderer.MeasureText(" ", font).Width;

                if (btn.Values.Image != null) {
                    // Center is recoded on both sides before the comparison (text to -1, image to
                    // Inherit), and the image width is subtracted only when the two recoded
                    // alignments compare equal as integers.
                    int textV = btn.StateCommon.Content.ShortText.TextV == PaletteRelativeAlign.Center
                        ? -1 : (int)btn.StateCommon.Content.ShortText.TextV;

                    PaletteRelativeAlign imageV = btn.StateCommon.Content.Image.ImageV == PaletteRelativeAlign.Center
                        ? PaletteRelativeAlign.Inherit : btn.StateCommon.Content.Image.ImageV;
                    bool isTextUnderImage = textV == (int)imageV;

                    if (isTextUnderImage) {
                        width -= btn.Values.Image.Width;
                    }
                }

                int height = btn.ClientSize.Height - borderWidth - btn.Padding.Top - btn.Padding.Bottom;

                // Carriage returns are dropped and line feeds become spaces, so earlier line
                // breaks, including ones from a previous wrap, are discarded before rewrapping. On
                // any exception, the unwrapped text is returned instead.
                return CtrlHelper.MakeMultiline(text
                    .Replace("\r", "")
                    .Replace('\n', ' '), font, width, height);
            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(FastKryptonButton));
                return text;
            }
        }

        /// <summary>
        /// Alows setting image and texts in single step
        /// </summary>        
        public static void SetTextAndImage(KryptonButton btn, string text, string extraText, object imageObject, bool imageToBackground) {
            try {
                System.Drawing.Image img = null;
                // Accepts either an Images entity, whose small bitmap is used, or a plain Image;
                // any other type or null leaves img null and clears the image slot.
                if (imageObject != null) {
                    if (imageObject is Images imgEntity) {
                        img = imgEntity.GetImageBitmapSmall() as System.Drawing.Image;
                    } else if (imageObject is System.Drawing.Image image) {
                        img = image;
                    }
                }

                if (img != null) {
                    System.Drawing.Font font = btn.StateCommon.Content.ShortText.Font ?? btn.Font;
                    // Two lines of text height are kept free when there is text. For example, a
                    // font height of 14 on an 80 x 100 button leaves 80 x 72 for the image.
                    int textToUseHeight = !string.IsNullOrEmpty(text) ? font.Height * 2 : 0;
                    img = ImageHelper.Resize(img, btn.Width, btn.Height - textToUseHeight, true, false);
                }

                // In background mode, Values.Image is left unchanged and the text is pushed to the
                // top when an image exists.
                if (imageToBackground) {
                    btn.StateCommon.Back.Image = img;
                    btn.StateCommon.Content.ShortText.TextV = img != null ? PaletteRelativeAlign.Near : PaletteRelativeAlign.Inherit;
                    btn.StateCommon.Back.ImageStyle = !string.IsNullOrEmpty(text) ? PaletteImageStyle.CenterLeft : PaletteImageStyle.TopLeft;
                } else {
                    btn.Values.Image = img;
                }
                btn.Text = text;
                btn.Values.ExtraText = extraText;
            } catch (Exception ex) {
                // Exceptions are logged and swallowed, so the button can be left partly updated.
                TraceHelper.Ex(ex, typeof(FastKryptonButton));
            }
        }
        #endregion

        #region Events
        public event CancelEventHandler Clicking;
        protected override void OnClick(EventArgs e) {
            var ce = new CancelEventArgs();
            if (Clicking != null) {
                Clicking(this, ce);
            }
            // If a Clicking handler sets Cancel, base.OnClick is skipped and the Click event is
            // never raised.
            if (ce.Cancel) {
                return;
            }

            base.OnClick(e);
        }
        #endregion
    }
}
