using Krypton.Navigator;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace GUIs
{
    /// <summary>
    /// Control helpers: thread marshalling, layout suspension, clearing and disposing children,
    /// and value conversions for colours and check states.
    /// </summary>
    public static class CtrlHelper
    {
        /// <summary>
        /// False for a null, disposed or disposing control; with needHandle, also false while it has
        /// no window handle.
        /// </summary>
        public static bool IsControlValid(Control ctrl, bool needHandle = false)
        {
            return ctrl != null && !ctrl.IsDisposed && !ctrl.Disposing && (!needHandle || ctrl.IsHandleCreated);
        }

        /// <summary>
        /// Queues the action on the control's thread; nothing runs when the control has gone.
        /// </summary>
        public static void BeginInvoke(Control ctrl, Action action)
        {
            try
            {
                if (IsControlValid(ctrl, true))
                    ctrl.BeginInvoke(action);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(CtrlHelper), false);
            }
        }

        /// <summary>
        /// Runs the action at once on the control's thread, or queues it there from another thread.
        /// </summary>
        public static void BeginInvokeIfRequired(this Control ctrl, MethodInvoker action)
        {
            if (ctrl.InvokeRequired)
                ctrl.BeginInvoke(action);
            else
                action();
        }

        /// <summary>
        /// BeginInvokeIfRequired for a control that may have gone or have no handle yet: nothing
        /// runs once it has gone; without a handle yet, the action is queued once the handle is
        /// made; from a pool thread it is always queued. With traceExceptions, a failing action is
        /// traced instead of thrown.
        /// </summary>
        public static void SafeBeginInvokeIfRequired(this Control ctrl, MethodInvoker action, bool traceExceptions = false)
        {
            try
            {
                if (!IsControlValid(ctrl))
                    return;
                MethodInvoker run = action;
                if (traceExceptions)
                    run = () =>
                    {
                        try { action(); }
                        catch (Exception ex) { TraceHelper.Ex(ex, typeof(CtrlHelper), false); }
                    };
                if (!ctrl.IsHandleCreated)
                {
                    int queued = 0;
                    EventHandler onHandle = null;
                    onHandle = (s, e) =>
                    {
                        ctrl.HandleCreated -= onHandle;
                        if (Interlocked.Exchange(ref queued, 1) == 0)
                            ctrl.BeginInvoke(run);
                    };
                    ctrl.HandleCreated += onHandle;
                    // The handle may have come between the check and the subscription.
                    if (ctrl.IsHandleCreated)
                        onHandle(ctrl, EventArgs.Empty);
                    return;
                }
                // Under Mono, InvokeRequired is still false on another thread while the handle is
                // being made, so a pool thread always queues the action on the control's thread.
                if (Thread.CurrentThread.IsThreadPoolThread)
                    ctrl.BeginInvoke(run);
                else
                    BeginInvokeIfRequired(ctrl, run);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(CtrlHelper), false);
            }
        }

        /// <summary>
        /// Suspends the layout of the control, and of its parent and children when asked.
        /// </summary>
        public static void SuspendLayout(this Control ctrl, bool suspendParent = false, bool suspendChildren = false)
        {
            if (ctrl == null)
                return;
            if (suspendParent)
                ctrl.Parent?.SuspendLayout();
            ctrl.SuspendLayout();
            if (suspendChildren)
                foreach (Control child in ctrl.Controls)
                    child.SuspendLayout();
        }

        /// <summary>
        /// Undoes SuspendLayout with the same arguments, children first, and lays the control out.
        /// </summary>
        public static void ResumeLayout(this Control ctrl, bool resumeParent = false, bool resumeChildren = false)
        {
            if (ctrl == null)
                return;
            if (resumeChildren)
                foreach (Control child in ctrl.Controls)
                    child.ResumeLayout(true);
            ctrl.ResumeLayout(true);
            if (resumeParent)
                ctrl.Parent?.ResumeLayout(true);
        }

        /// <summary>
        /// Removes and disposes every child except the ones given, which stay in place.
        /// </summary>
        public static void ControlsClearAndDispose(Control parent, params Control[] except)
        {
            if (parent == null)
                return;
            for (int i = parent.Controls.Count - 1; i >= 0; i--)
            {
                var ctrl = parent.Controls[i];
                if (except != null && except.Contains(ctrl))
                    continue;
                parent.Controls.RemoveAt(i);
                ctrl.Dispose();
            }
        }

        public static void ControlsRemoveAndDispose(this Control parent, Control ctrl)
        {
            if (ctrl == null)
                return;
            parent?.Controls.Remove(ctrl);
            ctrl.Dispose();
        }

        public static void ControlsRemoveAtAndDispose(this Control parent, int index)
        {
            var ctrl = parent.Controls[index];
            parent.Controls.RemoveAt(index);
            ctrl.Dispose();
        }

        public static void PagesClearAndDispose(this KryptonNavigator navigator)
        {
            if (navigator == null)
                return;
            var pages = navigator.Pages.ToList();
            navigator.Pages.Clear();
            foreach (var page in pages)
                page.Dispose();
        }

        public static void PagesRemoveAndDispose(this KryptonNavigator navigator, KryptonPage page)
        {
            if (page == null)
                return;
            navigator?.Pages.Remove(page);
            page.Dispose();
        }

        /// <summary>
        /// Disposes the control (or form) unless it is null or already disposed; a failure is
        /// only traced.
        /// </summary>
        public static void SafeDispose(Control ctrl)
        {
            try
            {
                if (ctrl != null && !ctrl.IsDisposed)
                    ctrl.Dispose();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(CtrlHelper), false);
            }
        }

        public static void TabPagesClearAndDispose(TabControl tabControl)
        {
            if (tabControl == null)
                return;
            var pages = tabControl.TabPages.Cast<TabPage>().ToList();
            tabControl.TabPages.Clear();
            foreach (var page in pages)
                page.Dispose();
        }

        /// <summary>
        /// Every control under the parent, at any depth, of the given type (or of any type when
        /// type is null).
        /// </summary>
        public static IEnumerable<Control> GetAll(Control parent, Type type = null)
        {
            var result = new List<Control>();
            if (parent == null)
                return result;
            foreach (Control ctrl in parent.Controls)
            {
                if (type == null || type.IsInstanceOfType(ctrl))
                    result.Add(ctrl);
                result.AddRange(GetAll(ctrl, type));
            }
            return result;
        }

        /// <summary>
        /// The control in the cell, whether it starts there or spans into it; null when the cell
        /// is empty.
        /// </summary>
        public static Control GetAnyControlFromPosition(TableLayoutPanel table, int column, int row)
        {
            var ctrl = table.GetControlFromPosition(column, row);
            if (ctrl != null)
                return ctrl;
            foreach (Control c in table.Controls)
            {
                var pos = table.GetPositionFromControl(c);
                if (column >= pos.Column && column < pos.Column + table.GetColumnSpan(c)
                    && row >= pos.Row && row < pos.Row + table.GetRowSpan(c))
                    return c;
            }
            return null;
        }

        /// <summary>
        /// Scrolls back to a saved position, kept within the scroll range.
        /// </summary>
        public static void SafeVerticalScrollValue(ScrollableControl ctrl, int value)
        {
            if (ctrl == null)
                return;
            var scroll = ctrl.VerticalScroll;
            scroll.Value = Math.Max(scroll.Minimum, Math.Min(value, scroll.Maximum));
            ctrl.PerformLayout();
        }

        private static ColorDialog colorDialog;

        /// <summary>
        /// One colour dialog shared by all callers, so a colour read after ShowDialog is the one
        /// picked.
        /// </summary>
        public static ColorDialog GetColorDialog()
        {
            return colorDialog ?? (colorDialog = new ColorDialog { FullOpen = true });
        }

        public static Color IntNullableToColor(int? argb, Color defaultColor)
        {
            return argb != null ? Color.FromArgb(argb.Value) : defaultColor;
        }

        /// <summary>
        /// "#RRGGBB", "#AARRGGBB" (the # may be left out) or a colour name; null when the text is
        /// empty or unreadable.
        /// </summary>
        public static Color? HexColorToColor(string hex)
        {
            if (string.IsNullOrWhiteSpace(hex))
                return null;
            var s = hex.Trim().TrimStart('#');
            if ((s.Length == 6 || s.Length == 8) && int.TryParse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int value))
                return s.Length == 6 ? Color.FromArgb(255, Color.FromArgb(value)) : Color.FromArgb(value);
            var named = Color.FromName(hex.Trim());
            return named.IsKnownColor ? named : (Color?)null;
        }

        public static CheckState BoolN2CheckState(bool? value)
        {
            return value == null ? CheckState.Indeterminate : value.Value ? CheckState.Checked : CheckState.Unchecked;
        }

        public static bool? CheckState2BoolN(this CheckState state)
        {
            return state == CheckState.Indeterminate ? (bool?)null : state == CheckState.Checked;
        }

        /// <summary>
        /// Fills the combo box with the values of the enum, shown by name; SelectedValue is the
        /// value's number, as the callers set and read it.
        /// </summary>
        public static void SetEnums<T>(this ComboBox comboBox) where T : struct
        {
            comboBox.DisplayMember = "Key";
            comboBox.ValueMember = "Value";
            comboBox.DataSource = Enum.GetValues(typeof(T)).Cast<object>().Select(v => new KeyValuePair<string, int>(v.ToString(), Convert.ToInt32(v))).ToList();
        }

        /// <summary>
        /// Breaks the text into lines at spaces so each line fits the width in the font; a word
        /// longer than the width is cut. Lines that would pass the height are dropped.
        /// </summary>
        public static string MakeMultiline(string text, Font font, int width, int height = int.MaxValue)
        {
            if (string.IsNullOrEmpty(text) || font == null || width <= 0)
                return text;
            var lines = new List<string>();
            var line = string.Empty;
            foreach (var word in text.Split(' '))
            {
                var candidate = line.Length == 0 ? word : line + " " + word;
                if (TextRenderer.MeasureText(candidate, font).Width <= width)
                {
                    line = candidate;
                    continue;
                }
                if (line.Length > 0)
                    lines.Add(line);
                line = word;
                while (line.Length > 1 && TextRenderer.MeasureText(line, font).Width > width)
                {
                    int cut = line.Length - 1;
                    while (cut > 1 && TextRenderer.MeasureText(line.Substring(0, cut), font).Width > width)
                        cut--;
                    lines.Add(line.Substring(0, cut));
                    line = line.Substring(cut);
                }
            }
            if (line.Length > 0)
                lines.Add(line);
            int maxLines = Math.Max(1, height / Math.Max(1, font.Height));
            return string.Join(Environment.NewLine, lines.Take(maxLines));
        }
    }
}
