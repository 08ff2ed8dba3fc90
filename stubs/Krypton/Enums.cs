// Stand-in for the Krypton.Toolkit and Krypton.Navigator libraries (not served by any registry),
// written from the callers in this tree: only the enums and values that the files use.
namespace Krypton.Toolkit
{
    /// <summary>
    /// Each enum declares only some of Krypton's members; where the numbers skip, as in
    /// PaletteImageStyle or TabBorderStyle, Krypton has members that are left out here.
    /// </summary>
    public enum PaletteRelativeAlign { Inherit = -1, Near = 0, Center = 1, Far = 2 }

    public enum PaletteRelativeEdgeAlign { Inherit = -1, Near = 0, Far = 1 }

    public enum PaletteTextTrim { Inherit = -1, Hide = 0, Character = 1, Word = 2, EllipsisCharacter = 3, EllipsisWord = 4 }

    public enum PaletteTextHotkeyPrefix { Inherit = -1, None = 0 }

    public enum PaletteColorStyle { Inherit = -1, Solid, Sigma, HalfCut, OneNote, Linear, Rounded, Dashed, Switch25, Switch33 }

    public enum PaletteImageStyle { Inherit = -1, Stretch = 0, CenterLeft = 5, CenterMiddle = 6, TopLeft = 8, TopRight = 10 }

    [System.Flags]
    public enum PaletteDrawBorders { None = 0, Top = 1, Bottom = 2, Left = 4, Right = 8, LeftRight = 12, All = 15, Inherit = 16 }

    public enum PaletteButtonOrientation { Inherit = -1, Auto = 0 }

    public enum PaletteBackStyle { ControlClient = 0, GridDataCellCustom3 = 19 }

    public enum PaletteState { Normal }

    public enum InheritBool { Inherit, True, False }

    public enum VisualOrientation { Top, Bottom, Left, Right }

    public enum ButtonOrientation { Auto, FixedTop }

    public enum ButtonStyle { Standalone }

    public enum ButtonCheckState { NotCheckButton, Unchecked, Checked }

    public enum RelativePositionAlign { Near, Center }

    public enum TabStyle { HighProfile }

    public enum TabBorderStyle { RoundedEqualLarge = 4, RoundedOutsizeMedium = 7, SquareEqualMedium = 10 }

    public enum HeaderStyle { DockActive }

    public enum HeaderLocation { PrimaryHeader, SecondaryHeader }
}

namespace Krypton.Navigator
{
    public enum NavigatorMode { BarTabGroup, BarCheckButtonGroupOutside, HeaderGroupTab, StackCheckButtonGroup, StackCheckButtonHeaderGroup, Group, Panel }

    public enum BarItemSizing { Individual = 0, SameHeight = 1, SameWidthAndHeight = 3 }

    public enum BarMultiline { Singleline, Multiline }

    public enum ButtonDisplay { Hide = 0, Logic = 3 }

    public enum ButtonDisplayLogic { None, Context, NextPrevious, ContextNextPrevious }

    public enum DirectionButtonAction { ModeAppropriateAction = 3 }

    public enum CloseButtonAction { None = 0, RemovePageAndDispose = 2 }

    public enum ContextButtonAction { None, SelectPage }

    public enum MapKryptonPageText { None, Text, Title, Description, TextTitle }

    public enum MapKryptonPageImage { None, Small }
}
