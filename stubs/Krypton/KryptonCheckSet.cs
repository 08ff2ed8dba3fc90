// Stand-in for the Krypton.Toolkit library (not served by any registry), written from the callers
// in this tree: KryptonCheckSet keeps at most one of its check buttons checked.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Krypton.Toolkit
{
    public class KryptonCheckSet : Component, ISupportInitialize
    {
        private KryptonCheckButton _checkedButton;

        public KryptonCheckSet()
        {
            CheckButtons = new CheckButtonCollection(this);
        }

        public KryptonCheckSet(IContainer container) : this()
        {
            container?.Add(this);
        }

        public CheckButtonCollection CheckButtons { get; }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>When false, the checked button cannot be unchecked by a click.</summary>
        [DefaultValue(false)]
        public bool AllowUncheck { get; set; }

        public event EventHandler CheckedButtonChanged;

        public KryptonCheckButton CheckedButton
        {
            get { return _checkedButton; }
            set
            {
                if (value != null)
                {
                    value.Checked = true;
                }
                else if (_checkedButton != null)
                {
                    _checkedButton.Checked = false;
                    SetChecked(null);
                }
            }
        }

        private void SetChecked(KryptonCheckButton button)
        {
            if (_checkedButton == button) return;
            _checkedButton = button;
            CheckedButtonChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnButtonCheckedChanged(object sender, EventArgs e)
        {
            var button = (KryptonCheckButton)sender;
            if (button.Checked)
            {
                foreach (KryptonCheckButton other in CheckButtons)
                {
                    if (other != button) other.Checked = false;
                }
                SetChecked(button);
            }
            else if (button == _checkedButton)
            {
                SetChecked(null);
            }
        }

        public class CheckButtonCollection : Collection<KryptonCheckButton>
        {
            private readonly KryptonCheckSet _set;

            internal CheckButtonCollection(KryptonCheckSet set)
            {
                _set = set;
            }

            protected override void InsertItem(int index, KryptonCheckButton item)
            {
                base.InsertItem(index, item);
                item.CheckSet = _set;
                item.CheckedChanged += _set.OnButtonCheckedChanged;
                if (item.Checked) _set.OnButtonCheckedChanged(item, EventArgs.Empty);
            }

            protected override void RemoveItem(int index)
            {
                KryptonCheckButton item = this[index];
                item.CheckSet = null;
                item.CheckedChanged -= _set.OnButtonCheckedChanged;
                base.RemoveItem(index);
                if (item == _set._checkedButton) _set.SetChecked(null);
            }

            protected override void ClearItems()
            {
                while (Count > 0) RemoveItem(Count - 1);
            }
        }
    }
}
