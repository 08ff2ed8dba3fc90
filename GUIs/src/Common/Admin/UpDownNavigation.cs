using Krypton.Toolkit;
using StandardUtilities;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GUIs.Common.Admin
{
    /// <summary>
    /// Record navigation under a back-office grid: first, up, down and last move the binding
    /// source, a label shows "position / count", and a refresh button asks the page to reload.
    /// </summary>
    public class UpDownNavigation : UserControl
    {
        private BindingSource bindingSource;
        private readonly KryptonButton btnFirst, btnUp, btnDown, btnLast, btnRefresh;
        private readonly Label lInfo;

        public UpDownNavigation()
        {
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
            btnFirst = NewButton("btnFirst", "|<", (s, e) => BindingSource?.MoveFirst());
            btnUp = NewButton("btnUp", "<", (s, e) => BindingSource?.MovePrevious());
            btnDown = NewButton("btnDown", ">", (s, e) => BindingSource?.MoveNext());
            btnLast = NewButton("btnLast", ">|", (s, e) => BindingSource?.MoveLast());
            btnRefresh = NewButton("btnRefresh", "Refresh", (s, e) => RefreshButtonClicked?.Invoke(this, EventArgs.Empty));
            btnRefresh.Width = 80;
            lInfo = new Label { Name = "lInfo", AutoSize = false, Size = new Size(100, 40), TextAlign = ContentAlignment.MiddleCenter };
            flow.Controls.AddRange(new Control[] { btnFirst, btnUp, lInfo, btnDown, btnLast, btnRefresh });
            Controls.Add(flow);
            Height = 48;
        }

        private KryptonButton NewButton(string name, string text, EventHandler click)
        {
            var btn = new KryptonButton { Name = name, Text = text, Size = new Size(48, 40), TabStop = false };
            btn.Click += click;
            btn.Click += (s, e) => AnyButtonClicked?.Invoke(this, e);
            return btn;
        }

        /// <summary>
        /// Raised after any of the buttons was pressed.
        /// </summary>
        public event EventHandler AnyButtonClicked;

        public event EventHandler RefreshButtonClicked;

        [Category("Simple")]
        public BindingSource BindingSource
        {
            get { return bindingSource; }
            set
            {
                if (bindingSource != null)
                {
                    bindingSource.PositionChanged -= BindingSource_Changed;
                    bindingSource.ListChanged -= BindingSource_Changed;
                }
                bindingSource = value;
                if (bindingSource != null)
                {
                    bindingSource.PositionChanged += BindingSource_Changed;
                    bindingSource.ListChanged += BindingSource_Changed;
                }
                RefreshInfo();
            }
        }

        [Category("Simple")]
        public bool RefreshButtonVisible
        {
            get { return btnRefresh.Visible; }
            set { btnRefresh.Visible = value; }
        }

        private void BindingSource_Changed(object sender, EventArgs e)
        {
            RefreshInfo();
        }

        /// <summary>
        /// Shows "position / count" (position from 1; "0 / 0" for an empty list) and enables only
        /// the moves that are possible.
        /// </summary>
        public void RefreshInfo()
        {
            int count = bindingSource?.Count ?? 0;
            int position = count > 0 ? bindingSource.Position + 1 : 0;
            lInfo.Text = $"{position} / {count}";
            btnFirst.Enabled = btnUp.Enabled = position > 1;
            btnDown.Enabled = btnLast.Enabled = position < count;
        }

        /// <summary>
        /// Colours the refresh button orange while the list shown is older than any of the latest
        /// versions given, so the user knows a refresh brings changes.
        /// </summary>
        public void SetRefreshButtonBgColor(CacheVid shownVid, params CacheVid[] latestVids)
        {
            bool outdated = false;
            foreach (var latest in latestVids)
                if (shownVid != null && latest != null && shownVid.NotEq(latest))
                    outdated = true;
            btnRefresh.StateCommon.Back.Color1 = outdated ? Color.Orange : Color.Empty;
        }
    }
}
