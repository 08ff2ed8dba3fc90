// Stand-in for the Krypton.Navigator library (not served by any registry), written from the
// callers in this tree: KryptonNavigator is a tab-control-like control holding KryptonPages. A bar
// of buttons (one per visible page, none in NavigatorMode.Panel or Group) selects the page shown in the
// rest of the control; with AllowPageReorder, a button released over another moves its page
// (TabMoved), and the ButtonSpecs follow the pages' buttons. Bar and button settings are held; the
// StateCommon/StateSelected colours and fonts of the check buttons (or tabs) go to the bar buttons.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Krypton.Toolkit;

namespace Krypton.Navigator
{
    /// <summary>State of a navigator or page: page and panel backs, tabs, check buttons, header group.</summary>
    public class PaletteNavigatorState
    {
        public PaletteNavigatorState(Action changed)
        {
            Page = new PaletteBack(changed);
            Panel = new PaletteBack(changed);
            Tab = new PaletteTriple(changed);
            CheckButton = new PaletteTriple(changed);
            HeaderGroup = new PaletteTriple(changed);
        }

        public PaletteBack Page { get; }
        public PaletteBack Panel { get; }
        public PaletteTriple Tab { get; }
        public PaletteTriple CheckButton { get; }
        /// <summary>
        /// Nothing in this stub reads HeaderGroup: only Page, Panel, Tab and CheckButton reach the
        /// controls, whereas Krypton applies HeaderGroup to the header group of its HeaderGroup
        /// modes.
        /// </summary>
        public PaletteTriple HeaderGroup { get; }
    }

    public class NavigatorBar
    {
        public MapKryptonPageImage BarMapImage { get; set; } = MapKryptonPageImage.Small;
        public MapKryptonPageText BarMapText { get; set; } = MapKryptonPageText.TextTitle;
        /// <summary>
        /// Of the bar settings, only BarOrientation, ItemSizing, ItemMinimumSize, BarMapText and
        /// BarMapImage are read here. The rest, such as BarMapExtraText, BarMultiline,
        /// ItemMaximumSize and TabStyle, are held without effect, whereas Krypton lays out and
        /// draws its bar by them.
        /// </summary>
        public MapKryptonPageText BarMapExtraText { get; set; } = MapKryptonPageText.None;
        public BarMultiline BarMultiline { get; set; }
        public VisualOrientation BarOrientation { get; set; }
        public int BarMinimumHeight { get; set; }
        public bool BarAnimation { get; set; }
        public RelativePositionAlign ItemAlignment { get; set; }
        public Size ItemMaximumSize { get; set; } = new Size(200, 200);
        public Size ItemMinimumSize { get; set; } = new Size(20, 20);
        public ButtonOrientation ItemOrientation { get; set; }
        public BarItemSizing ItemSizing { get; set; }
        public TabBorderStyle TabBorderStyle { get; set; }
        public TabStyle TabStyle { get; set; }
        public ButtonStyle CheckButtonStyle { get; set; }
    }

    /// <summary>Settings of the stack of check buttons in the Stack modes.</summary>
    public class NavigatorStack
    {
        public ButtonStyle CheckButtonStyle { get; set; }
        public MapKryptonPageText StackMapText { get; set; } = MapKryptonPageText.TextTitle;
        /// <summary>
        /// StackMapExtraText and CheckButtonStyle are only held. The Stack modes are shown as the
        /// same bar of flat buttons as the bar modes, not as Krypton's stack of check buttons.
        /// </summary>
        public MapKryptonPageText StackMapExtraText { get; set; } = MapKryptonPageText.None;
        public MapKryptonPageImage StackMapImage { get; set; } = MapKryptonPageImage.Small;
    }

    public class ButtonImageStates
    {
        public Image ImageDisabled { get; set; }
    }

    /// <summary>A button of the navigator's header (previous, next, context, or one of ButtonSpecs, shown after the pages' buttons).</summary>
    public class ButtonSpecNavigator : Component
    {
        public string UniqueName { get; set; }
        public Image Image { get; set; }
        public ButtonImageStates ImageStates { get; } = new ButtonImageStates();
        /// <summary>
        /// Edge, Orientation, HeaderLocation and ImageStates have no effect here: every spec button
        /// goes at the end of the bar, whereas Krypton places it on the chosen header and edge.
        /// </summary>
        public PaletteRelativeEdgeAlign Edge { get; set; }
        public PaletteButtonOrientation Orientation { get; set; }
        public HeaderLocation HeaderLocation { get; set; }
        public string Text { get; set; }
        public ButtonCheckState Checked { get; set; } = ButtonCheckState.NotCheckButton;

        public event EventHandler Click;

        /// <summary>Clicks the button: a check button flips between checked and unchecked first.</summary>
        public void PerformClick()
        {
            if (Checked != ButtonCheckState.NotCheckButton)
            {
                Checked = Checked == ButtonCheckState.Checked ? ButtonCheckState.Unchecked : ButtonCheckState.Checked;
            }
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    public class NavigatorButton
    {
        public ButtonDisplayLogic ButtonDisplayLogic { get; set; }
        /// <summary>
        /// None of the close, context, next or previous settings is acted on. These buttons and
        /// their shortcuts never appear in this stub, unlike Krypton's navigator, which shows them
        /// by their display setting and performs their action.
        /// </summary>
        public ButtonDisplay CloseButtonDisplay { get; set; }
        public CloseButtonAction CloseButtonAction { get; set; }
        public Keys CloseButtonShortcut { get; set; }
        public ButtonDisplay ContextButtonDisplay { get; set; }
        public ContextButtonAction ContextButtonAction { get; set; }
        public Keys ContextButtonShortcut { get; set; }
        public MapKryptonPageImage ContextMenuMapImage { get; set; }
        public MapKryptonPageText ContextMenuMapText { get; set; }
        public ButtonDisplay NextButtonDisplay { get; set; }
        public DirectionButtonAction NextButtonAction { get; set; }
        public Keys NextButtonShortcut { get; set; }
        public ButtonDisplay PreviousButtonDisplay { get; set; }
        public DirectionButtonAction PreviousButtonAction { get; set; }
        public Keys PreviousButtonShortcut { get; set; }
        public ButtonSpecNavigator ContextButton { get; } = new ButtonSpecNavigator();
        public ButtonSpecNavigator NextButton { get; } = new ButtonSpecNavigator();
        public ButtonSpecNavigator PreviousButton { get; } = new ButtonSpecNavigator();
        public List<ButtonSpecNavigator> ButtonSpecs { get; } = new List<ButtonSpecNavigator>();
    }

    public class KryptonPageEventArgs : EventArgs
    {
        public KryptonPageEventArgs(KryptonPage page, int index)
        {
            Item = page;
            Index = index;
        }

        public KryptonPage Item { get; }
        public int Index { get; }
    }

    public class TabMovedEventArgs : EventArgs
    {
        public TabMovedEventArgs(KryptonPage page, int index)
        {
            Page = page;
            Index = index;
        }

        public KryptonPage Page { get; }
        public int Index { get; }
    }

    /// <summary>A page of a navigator: a panel whose Text, TextTitle and ImageSmall label its bar button.</summary>
    public class KryptonPage : Panel, ISupportInitialize
    {
        private bool _visible = true;
        private string _textTitle, _textDescription;
        private Image _imageSmall;

        public KryptonPage()
        {
            StateCommon = new PaletteNavigatorState(Changed);
            StateSelected = new PaletteNavigatorState(Changed);
        }

        internal KryptonNavigator Navigator { get; set; }

        public PaletteNavigatorState StateCommon { get; }
        public PaletteNavigatorState StateSelected { get; }
        public string UniqueName { get; set; }
        public int Flags { get; set; }
        public Size AutoHiddenSlideSize { get; set; }
        public string TextTitle { get => _textTitle; set { _textTitle = value; Changed(); } }
        public string TextDescription { get => _textDescription; set { _textDescription = value; Changed(); } }
        public Image ImageSmall { get => _imageSmall; set { _imageSmall = value; Changed(); } }

        /// <summary>Whether the page has a place in its navigator; the navigator shows only the selected one.</summary>
        public new bool Visible { get => _visible; set { _visible = value; Changed(); } }
        public bool LastVisibleSet { get => _visible; set => Visible = value; }

        internal void Show(bool shown) => base.Visible = shown;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Changed();
        }

        private void Changed()
        {
            if (!StateCommon.Page.Color1.IsEmpty) BackColor = StateCommon.Page.Color1;
            Navigator?.PagesChanged();
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class KryptonPageCollection : Collection<KryptonPage>
    {
        private readonly KryptonNavigator _navigator;

        internal KryptonPageCollection(KryptonNavigator navigator)
        {
            _navigator = navigator;
        }

        public void AddRange(KryptonPage[] pages)
        {
            foreach (KryptonPage page in pages) Add(page);
        }

        /// <summary>Moves a page to another place without removing it from the navigator.</summary>
        internal void Move(KryptonPage page, int index)
        {
            Items.Remove(page);
            Items.Insert(index, page);
        }

        protected override void InsertItem(int index, KryptonPage item)
        {
            base.InsertItem(index, item);
            _navigator.PageAdded(item);
        }

        protected override void SetItem(int index, KryptonPage item)
        {
            _navigator.PageRemoved(this[index]);
            base.SetItem(index, item);
            _navigator.PageAdded(item);
        }

        protected override void RemoveItem(int index)
        {
            KryptonPage page = this[index];
            base.RemoveItem(index);
            _navigator.PageRemoved(page);
        }

        protected override void ClearItems()
        {
            List<KryptonPage> pages = this.ToList();
            base.ClearItems();
            foreach (KryptonPage page in pages) _navigator.PageRemoved(page);
        }
    }

    public class KryptonNavigator : Control, ISupportInitialize
    {
        private readonly FlowLayoutPanel _bar = new FlowLayoutPanel { AutoSize = true, WrapContents = true };
        private readonly Panel _client = new Panel { Dock = DockStyle.Fill };
        private readonly Dictionary<KryptonPage, System.Windows.Forms.Button> _buttons = new Dictionary<KryptonPage, System.Windows.Forms.Button>();
        private readonly Dictionary<ButtonSpecNavigator, System.Windows.Forms.Button> _specButtons = new Dictionary<ButtonSpecNavigator, System.Windows.Forms.Button>();
        private KryptonPage _selectedPage;
        private NavigatorMode _mode;
        private bool _updating;

        public KryptonNavigator()
        {
            Pages = new KryptonPageCollection(this);
            StateCommon = new PaletteNavigatorState(PagesChanged);
            StateSelected = new PaletteNavigatorState(PagesChanged);
            Controls.Add(_client);
            Controls.Add(_bar);
            Size = new Size(250, 150);
        }

        public KryptonPageCollection Pages { get; }
        public NavigatorBar Bar { get; } = new NavigatorBar();
        public NavigatorButton Button { get; } = new NavigatorButton();
        public NavigatorStack Stack { get; } = new NavigatorStack();
        public PaletteNavigatorState StateCommon { get; }
        public PaletteNavigatorState StateSelected { get; }
        public bool AllowPageReorder { get; set; }
        public bool AllowTabFocus { get; set; }
        /// <summary>
        /// AllowTabFocus, ControlKryptonFormFeatures, Owner and PageBackStyle are held without
        /// effect, whereas Krypton uses them for tab focus, form integration and page backgrounds.
        /// </summary>
        public bool ControlKryptonFormFeatures { get; set; }
        public KryptonForm Owner { get; set; }
        public PaletteBackStyle PageBackStyle { get; set; }

        public event EventHandler SelectedPageChanged;
        public event EventHandler<KryptonPageEventArgs> TabClicked;
        public event EventHandler<KryptonPageEventArgs> TabDoubleClicked;
        public event EventHandler<TabMovedEventArgs> TabMoved;

        public NavigatorMode NavigatorMode
        {
            get { return _mode; }
            set { _mode = value; PagesChanged(); }
        }

        public KryptonPage SelectedPage
        {
            get { return _selectedPage; }
            set
            {
                if (value == _selectedPage || (value != null && !Pages.Contains(value))) return;
                _selectedPage = value;
                PagesChanged();
                SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public int SelectedIndex
        {
            get { return _selectedPage == null ? -1 : Pages.IndexOf(_selectedPage); }
            set { SelectedPage = value >= 0 && value < Pages.Count ? Pages[value] : null; }
        }

        internal void PageAdded(KryptonPage page)
        {
            page.Navigator = this;
            page.Dock = DockStyle.Fill;
            page.Show(false);
            _client.Controls.Add(page);
            if (_selectedPage == null && page.Visible) SelectedPage = page; else PagesChanged();
        }

        internal void PageRemoved(KryptonPage page)
        {
            page.Navigator = null;
            _client.Controls.Remove(page);
            if (page == _selectedPage) SelectedPage = Pages.FirstOrDefault(p => p.Visible); else PagesChanged();
        }

        /// <summary>Rebuilds the bar and shows the selected page after pages, mode or states change.</summary>
        internal void PagesChanged()
        {
            if (_updating) return;
            _updating = true;
            try
            {
                if (!StateCommon.Panel.Color1.IsEmpty) _client.BackColor = StateCommon.Panel.Color1;
                VisualOrientation side = Bar.BarOrientation;
                _bar.Dock = side == VisualOrientation.Top ? DockStyle.Top : side == VisualOrientation.Bottom ? DockStyle.Bottom : side == VisualOrientation.Left ? DockStyle.Left : DockStyle.Right;
                _bar.FlowDirection = side == VisualOrientation.Left || side == VisualOrientation.Right ? FlowDirection.TopDown : FlowDirection.LeftToRight;
                // Only Panel and Group hide the bar. Every other mode, HeaderGroupTab included,
                // shows the same button bar and no heading, unlike Krypton, which draws a
                // different layout for each mode.
                _bar.Visible = _mode != NavigatorMode.Panel && _mode != NavigatorMode.Group;
                foreach (KryptonPage gone in _buttons.Keys.Where(p => !Pages.Contains(p) || !p.Visible).ToList())
                {
                    _buttons[gone].Dispose();
                    _buttons.Remove(gone);
                }
                int place = 0;
                foreach (KryptonPage page in Pages)
                {
                    page.Show(page == _selectedPage);
                    if (page.StateCommon.Page.Color1.IsEmpty && !StateCommon.Page.Color1.IsEmpty) page.BackColor = StateCommon.Page.Color1;
                    if (!page.Visible) continue;
                    if (!_buttons.TryGetValue(page, out System.Windows.Forms.Button button))
                    {
                        _buttons[page] = button = NewBarButton(page);
                        _bar.Controls.Add(button);
                    }
                    _bar.Controls.SetChildIndex(button, place++);
                    UpdateBarButton(page, button);
                }
                foreach (ButtonSpecNavigator spec in Button.ButtonSpecs)
                {
                    if (!_specButtons.TryGetValue(spec, out System.Windows.Forms.Button button))
                    {
                        _specButtons[spec] = button = new System.Windows.Forms.Button { FlatStyle = FlatStyle.Flat, AutoSize = true, TextImageRelation = TextImageRelation.ImageBeforeText };
                        button.Click += (s, e) => { spec.PerformClick(); PagesChanged(); };
                        _bar.Controls.Add(button);
                    }
                    _bar.Controls.SetChildIndex(button, place++);
                    button.Text = spec.Text;
                    button.Image = spec.Image;
                    // A checked spec button shows a thicker border.
                    button.FlatAppearance.BorderSize = spec.Checked == ButtonCheckState.Checked ? 3 : 1;
                }
            }
            finally
            {
                _updating = false;
            }
        }

        private System.Windows.Forms.Button NewBarButton(KryptonPage page)
        {
            var button = new System.Windows.Forms.Button { FlatStyle = FlatStyle.Flat, TextImageRelation = TextImageRelation.ImageBeforeText, Tag = page };
            button.Click += (s, e) =>
            {
                SelectedPage = page;
                TabClicked?.Invoke(this, new KryptonPageEventArgs(page, Pages.IndexOf(page)));
            };
            button.DoubleClick += (s, e) => TabDoubleClicked?.Invoke(this, new KryptonPageEventArgs(page, Pages.IndexOf(page)));
            button.MouseUp += (s, e) => BarButtonMouseUp(page, button, e);
            return button;
        }

        /// <summary>Text, image, size and the check button (or tab) colours and fonts of a page's bar button.</summary>
        private void UpdateBarButton(KryptonPage page, System.Windows.Forms.Button button)
        {
            bool selected = page == _selectedPage;
            bool checkButtons = _mode.ToString().Contains("CheckButton");
            bool stack = _mode.ToString().StartsWith("Stack");
            // The page's own states come before the navigator's, the selected states before the common ones.
            var states = new List<PaletteNavigatorState>();
            if (selected) states.AddRange(new[] { page.StateSelected, StateSelected });
            states.AddRange(new[] { page.StateCommon, StateCommon });
            List<PaletteTriple> triples = states.Select(st => checkButtons ? st.CheckButton : st.Tab).ToList();
            button.AutoSize = Bar.ItemSizing == BarItemSizing.Individual;
            button.MinimumSize = Bar.ItemMinimumSize;
            button.Text = MapText(page, stack ? Stack.StackMapText : Bar.BarMapText);
            button.Image = (stack ? Stack.StackMapImage : Bar.BarMapImage) == MapKryptonPageImage.None ? null : page.ImageSmall;
            Color back = triples.Select(t => t.Back.Color1).FirstOrDefault(c => !c.IsEmpty);
            button.BackColor = back.IsEmpty ? SystemColors.Control : back; // not the parent's, which may be dark
            Font font = triples.Select(t => t.Content.ShortText.Font).FirstOrDefault(f => f != null);
            if (font == null) button.ResetFont(); else button.Font = font;
            Color fore = triples.Select(t => t.Content.ShortText.Color1).FirstOrDefault(c => !c.IsEmpty);
            button.ForeColor = fore.IsEmpty ? SystemColors.ControlText : fore;
        }

        /// <summary>
        /// A mouse up on a bar button is the navigator's too. Released over another page's button,
        /// with AllowPageReorder, it moves the page to that place and raises TabMoved.
        /// </summary>
        private void BarButtonMouseUp(KryptonPage page, Control button, MouseEventArgs e)
        {
            Point onBar = _bar.PointToClient(button.PointToScreen(e.Location));
            if (AllowPageReorder && _bar.GetChildAtPoint(onBar)?.Tag is KryptonPage target && target != page)
            {
                int index = Pages.IndexOf(target);
                Pages.Move(page, index);
                PagesChanged();
                TabMoved?.Invoke(this, new TabMovedEventArgs(page, index));
            }
            Point onNavigator = PointToClient(button.PointToScreen(e.Location));
            OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, onNavigator.X, onNavigator.Y, e.Delta));
        }

        private static string MapText(KryptonPage page, MapKryptonPageText map)
        {
            switch (map)
            {
                case MapKryptonPageText.None: return string.Empty;
                case MapKryptonPageText.Text: return page.Text;
                case MapKryptonPageText.Title: return page.TextTitle;
                case MapKryptonPageText.Description: return page.TextDescription;
                default: return string.IsNullOrEmpty(page.Text) ? page.TextTitle : page.Text;
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            PagesChanged();
        }

        public void BeginInit() { }
        public void EndInit() => PagesChanged();
    }
}
