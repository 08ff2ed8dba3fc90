/*
 * Calls the owning main panel's function with the configured number, arguments and yes/no flag
 * when the button's checked state changes, rather than on click. CallFunctionOnChecked (on by
 * default) and CallFunctionOnUnchecked choose which direction triggers the call. The owner is
 * taken from GuiVars.CurrentMainPanel at construction, outside the designer. It is also passed, as
 * its CtrlMode, to the permission check in IsFunctionAllowed.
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

namespace GUIs.Raw
{
    public class FunctionCheckButtonRaw : FastKryptonCheckButton, IFunctionButton
    {
        protected MainUserControl OwnerMainPanel;

        [Category("Simple")]
        public FnNumbers FunctionNumber { get; set; }

        [Category("Simple")]
        public String FunctionArg1 { get; set; }
        [Category("Simple")]
        public String FunctionArg2 { get; set; }
        [Category("Simple")]
        public String FunctionArg3 { get; set; }
        [Category("Simple")]
        public Boolean FunctionYesOrNo { get; set; }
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
        /// With the defaults, only checking triggers a call.
        /// </summary>
        [Category("Simple")]
        public Boolean CallFunctionOnChecked { get; set; } = true;
        [Category("Simple")]
        public Boolean CallFunctionOnUnchecked { get; set; }

        /// <summary>
        /// Defines whether permission for this button should be checks or not.
        /// </summary>
        public Boolean CheckPermission { get; set; } = true;

        /// <summary>
        /// As with the function button, the control never takes focus and shows '&amp;' literally;
        /// the owner panel is bound once here and stays null in the designer.
        /// </summary>
        public FunctionCheckButtonRaw()
        {
            FunctionNumber = FnNumbers.NotSet;
            TabStop = false;
            SetStyle(ControlStyles.Selectable, false);
            UseMnemonic = false;
            base.StateCommon.Content.ShortText.Prefix = Krypton.Toolkit.PaletteTextHotkeyPrefix.None;
            if (!GUIsHelper.IsDesignerMode)
            {
                OwnerMainPanel = GuiVars.CurrentMainPanel;
            }
        }

        /// <summary>
        /// Example: with both flags on, ticking and unticking each call the function; with the
        /// defaults, unticking calls nothing. No call happens in EditMode or without an owner
        /// panel.
        /// </summary>
        protected override void OnCheckedChanged(EventArgs e)
        {
            if (!EditMode && OwnerMainPanel != null)
            {
                var call = false;

                if (CallFunctionOnChecked && Checked) call = true;
                else if (CallFunctionOnUnchecked && !Checked) call = true;

                if (call)
                {
                    OwnerMainPanel.CallFunction(this, 
                        FunctionNumber,
                        FunctionArg1,
                        FunctionArg2,
                        FunctionArg3,
                        FunctionYesOrNo);
                }
            }

            // Base handling runs after the call, whether or not a call was made.
            base.OnCheckedChanged(e);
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
                    // Skipping the check allows the function; otherwise CheckPermissionAsFn
                    // overrides FunctionNumber, and any exception is logged and treated as denied.
                    return CheckPermission ? DbFn.IsFunctionAllowed(OwnerMainPanel?.CtrlMode, DbVars.user,
                                       CheckPermissionAsFn ?? FunctionNumber,
                                       FunctionArg1,
                                       FunctionArg2,
                                       FunctionArg3) : true;
                }
                catch (Exception X)
                {
                    TraceHelper.Ex(X,typeof(FunctionCheckButtonRaw));
                    return false;
                }
            }
        }
    }
}
