/*
 * Both constructors apply the helper's initial styles first. The entity constructor then copies a
 * sample button's styles and fills content through FunctionButton.SetFields, which the check
 * button shares with FunctionButton.
 */
using GUIs.Raw;
using Krypton.Toolkit;
using StandardDataDb.Entities;

namespace GUIs.Common.All {
    /// <summary>
    /// Touch check button filled from a database record the same way as FunctionButton.
    /// </summary>
    public class FunctionCheckButton : FunctionCheckButtonRaw {
        public FunctionCheckButton() {
            FastKryptonButtonHelper.SetInitStyles(this);
        }

        /// <summary>
        /// : this() runs first, so the sample's styles are copied over the initial ones.
        /// </summary>
        public FunctionCheckButton(object entity, KryptonCheckButton btnSample = null, bool imageToBackground = true, PriceLevels receiptPriceLevel = null, bool? editMode = null) : this() {
            FastKryptonButtonHelper.CopyStyles(this, btnSample);
            FunctionButton.SetFields(this, entity, imageToBackground, receiptPriceLevel, editMode);
        }

        /// <summary>
        /// Refilling always passes imageToBackground as true and returns SetFields' result
        /// unchanged.
        /// </summary>
        public bool SetFields(object entity, PriceLevels receiptPriceLevel = null, bool? editMode = null) {
            return FunctionButton.SetFields(this, entity, true, receiptPriceLevel, editMode);
        }
    }
}
