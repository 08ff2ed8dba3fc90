/*
 * Forwards clicks to the owning main panel as a numbered function call with up to three string
 * arguments and a yes/no flag, and reports whether the current user may use that function. With
 * UseSmartMouseDown on, OnMouseDown stamps the press time. A release after at least
 * SmartDelaySeconds opens SmartPopupForm for the function number, while OnClick calls the function
 * only when the press was shorter. The owner panel is taken from GuiVars.CurrentMainPanel when the
 * button is built, outside the designer, and is shared by the click path and the permission check.
 */
using GUIs.Manager;
using StandardDataDb.Entities;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using StandardDataDb.Provider;
using StandardUtilities;
using StandardPure;
using Krypton.Toolkit;
using GUIs.Common.All;

namespace GUIs.Raw
{
    public class FunctionButtonRaw : FastKryptonButton, IFunctionButton
    {
        protected MainUserControl OwnerMainPanel;

        /// <summary>
        /// Press length in seconds that separates a normal click from a long press; it is compared
        /// with &gt;= in OnMouseUp and &lt; in OnClick, so exactly 0.75 s counts as long.
        /// </summary>
        public const double SmartDelaySeconds = 0.75;

        /// <summary>
        /// Defines whether permission for this button should be checks or not.
        /// </summary>
        public Boolean CheckPermission { get; set; } = true;

        [Category("Simple")]
        public virtual FnNumbers FunctionNumber { get; set; }

        [Category("Simple")]
        public virtual String FunctionArg1 { get; set; }
        [Category("Simple")]
        public virtual String FunctionArg2 { get; set; }
        [Category("Simple")]
        public virtual String FunctionArg3 { get; set; }
        [Category("Simple")]
        public virtual Boolean FunctionYesOrNo { get; set; }
        //-----------------------------------------------------------------------------------
        [Browsable(false)]
        public decimal? LastArticlePrice { get; set; }
        [Browsable(false)]
        public PriceLevels LastPriceLevel { get; set; }
        [Browsable(false)]
        public decimal? LastArticleQty { get; set; }
        [Browsable(false)]
        public Boolean LastArticleIsStock { get; set; }
        [Browsable(false)]
        public decimal? OpenQty { get; set; }

        /// <summary>
        /// The button never takes focus or a tab stop, and with mnemonics and the hotkey prefix
        /// off, an '&amp;' in the text is shown as is.
        /// </summary>
        public FunctionButtonRaw()
        {
            FunctionNumber = FnNumbers.NotSet;
            UseSmartMouseDown = false;
            TabStop = false;
            SetStyle(ControlStyles.Selectable, false);
            UseMnemonic = false;
            base.StateCommon.Content.ShortText.Prefix = Krypton.Toolkit.PaletteTextHotkeyPrefix.None;
            if (!GUIsHelper.IsDesignerMode)
            {
                // Bound once at construction, so the button stays tied to whichever panel was
                // current then; in the designer it stays null and clicks call nothing.
                OwnerMainPanel = GuiVars.CurrentMainPanel;
            }
        }

        /// <summary>
        /// MinValue means no press is recorded.
        /// </summary>
        private DateTime mouseDownTime = DateTime.MinValue;

        protected override void OnClick(EventArgs e)
        {
            // Without smart press, every click calls the function. With it, the time since the
            // recorded press must be under SmartDelaySeconds; a click with no recorded press
            // (MinValue) gives a huge elapsed time and calls nothing. Example: press at 10.00 s
            // and click at 10.40 s gives 0.40 < 0.75, so the function runs; a click at 10.90 s
            // gives 0.90, so it does not.
            if (!UseSmartMouseDown || ClockHelper.Clock.Subtract(mouseDownTime).TotalSeconds < SmartDelaySeconds)
            {
                // Clearing the stamp ends this press, so a later OnMouseUp check sees no recorded
                // press.
                mouseDownTime = DateTime.MinValue;
                if (!EditMode && OwnerMainPanel != null)
                {
                    OwnerMainPanel.CallFunction(this, FunctionNumber, FunctionArg1, FunctionArg2, FunctionArg3, FunctionYesOrNo);
                }
            }
            // Base click handling runs whether or not the function was called.
            base.OnClick(e);
        }

        /// <summary>
        /// Getting or setting this property overrides FunctionNumber checking
        /// when checking the permissions of this button.
        /// </summary>
        public FnNumbers? CheckPermissionAsFn { get; set; }

        /// <summary>
        /// Gets whether the function that this button triggers is allowed.
        /// </summary>
        public bool IsFunctionAllowed
        {
            get
            {
                try
                {
                    // Skipping the check allows the function. Otherwise CheckPermissionAsFn, when
                    // set, replaces FunctionNumber. The owner's CtrlMode is passed, or null when
                    // there is no owner, together with DbVars.user and the three arguments.
                    return CheckPermission ? DbFn.IsFunctionAllowed(OwnerMainPanel?.CtrlMode, DbVars.user,
                                       CheckPermissionAsFn ?? FunctionNumber,
                                       FunctionArg1,
                                       FunctionArg2,
                                       FunctionArg3) : true;
                }
                catch (Exception X)
                {
                    TraceHelper.Ex(X,typeof(FunctionButtonRaw));
                    // Any failure in the lookup counts as not allowed.
                    return false;
                }
            }
        }

        //-----------------------------------------------------------------------------------
        /// <summary>
        /// If user keeps the button pressed for SmartDelaySeconds, display a special form for functions that are preferred-quick-dial.
        /// </summary>
        [Category(GuiConsts.Simple)]
        public Boolean UseSmartMouseDown { get; set; }
        //-----------------------------------------------------------------------------------
        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                base.OnMouseDown(e);
                if (UseSmartMouseDown)
                {
                    // Only smart mode records the press time.
                    mouseDownTime = ClockHelper.Clock;
                }
            }
            catch (Exception X)
            {
                TraceHelper.Ex(X, typeof(FunctionButtonRaw));
            }
        }
        //-----------------------------------------------------------------------------------
        protected override void OnMouseUp(MouseEventArgs e)
        {
            try
            {
                base.OnMouseUp(e);
                // Requires a recorded press; the stamp is not cleared here, so it stays until a
                // short click clears it or the next press overwrites it.
                if (UseSmartMouseDown && mouseDownTime != DateTime.MinValue)
                {
                    if (ClockHelper.Clock.Subtract(mouseDownTime).TotalSeconds >= SmartDelaySeconds)
                    {
                        if (!EditMode)
                        {
                            // No popup is shown in EditMode.
                            SmartPopupForm.Show(this.FunctionNumber);
                        }
                    }
                }
            }
            catch (Exception X)
            {
                TraceHelper.Ex(X, typeof(FunctionButtonRaw));
            }
        }
        //-----------------------------------------------------------------------------------
    }
}
