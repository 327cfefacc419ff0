/*
 * Declares two enumerations. The first names each themed value the styles library can refer to:
 * window and content colors, control brushes and thicknesses, heights and widths, margin and
 * spacing variants, button, tab item, font and progress settings, and per-state parameter colors.
 * The second names the two theme variants. Neither enum holds any actual color or size; each
 * member is only a key.
 */
using System.Windows;

namespace DalsaNo.Wpf.Styles
{
    /// <summary>
    /// Members get implicit integer values from zero in declaration order, so WindowBorder is 0,
    /// WindowActiveBorder 1 and WindowControlMouseOverBackground 2. Inserting or removing a member
    /// shifts the number of every later member, and anything relying on those numbers shifts with
    /// it. Appending at the end keeps existing values. ToString returns the member name exactly as
    /// spelled.
    /// </summary>
    public enum ThemeResourceKey
    {
        WindowBorder,
        WindowActiveBorder,
        WindowControlMouseOverBackground,

        WindowHeaderBackground,
        WindowHeaderForeground,

        ContentBackground,
        ContentOuterBackground,
        ContentForeground,
        ContentControlMargin,

        ControlBorderThinThickness,
        ControlBorderDefaultThickness,

        ControlForeground,
        ControlInactiveForeground,

        ControlBackground,
        ControlContentBackground,
        ControlHighlightBackground,
        ControlHoverBackground,
        ControlIsSelectedHoverBackground,
        ControlPressedBackground,
        ControlIsSelectedBackground,

        ControlBorderBrush,
        ControlMainBorderBrush,
        ControlGridBorderBrush,
        ControlIsDefaultBorderBrush,
        ControlHoverBorderBrush,
        ControlFocusBorderBrush,
        ControlPressedBorderBrush,
        ControlIsSelectedBorderBrush,

        ScrollBarColor,
        ScrollBarHoverColor,
        ScrollBarWidth,

        /// <summary>
        /// The three radius keys cover all corners, only the top corners and only the bottom
        /// corners.
        /// </summary>
        ControlBorderRadius,
        ControlBorderRadiusTop,
        ControlBorderRadiusBottom,

        ControlDisabledOpacity,

        ControlSmallHeight,
        ControlDefaultHeight,
        ControlBigHeight,

        ControlSmallWidth,
        ControlMediumWidth,
        ControlBigWidth,

        ZeroMargin,

        /// <summary>
        /// Spacing names give a size (Main, Default, Small) followed by the sides it applies to.
        /// The side order is not consistent: SpacingMainBottomTop sits beside
        /// SpacingMainTopLeftRight. Look up the exact spelling rather than composing a name from
        /// the sides.
        /// </summary>
        SpacingMain,
        SpacingMainLeft,
        SpacingMainLeftRight,
        SpacingMainRight,

        SpacingMainTop,
        SpacingMainTopLeft,
        SpacingMainTopRight,
        SpacingMainTopLeftRight,
        SpacingMainTopRightBottom,

        SpacingMainBottom,
        SpacingMainBottomLeft,
        SpacingMainBottomTop,
        SpacingMainBottomRight,
        SpacingMainBottomLeftRight,

        SpacingDefault,
        SpacingDefaultLeft,
        SpacingDefaultLeftRight,
        SpacingDefaultLeftTopBottom,

        SpacingDefaultTop,
        SpacingDefaultTopLeft,
        SpacingDefaultTopRight,
        SpacingDefaultTopRightBottom,
        SpacingDefaultTopLeftRight,

        SpacingDefaultRight,

        SpacingDefaultBottom,
        SpacingDefaultBottomTop,
        SpacingDefaultBottomLeft,
        SpacingDefaultBottomRight,
        SpacingDefaultBottomLeftRight,

        SpacingSmall,
        SpacingSmallLeft,
        SpacingSmallRight,
        SpacingSmallLeftRight,

        SpacingSmallBottomTop,
        SpacingSmallBottom,
        SpacingSmallBottomLeft,
        SpacingSmallBottomRight,
        SpacingSmallBottomLeftRight,

        SpacingSmallTop,
        SpacingSmallTopLeft,
        SpacingSmallTopRight,
        SpacingSmallTopLeftRight,

        /// <summary>
        /// Negative variants exist only for the top side, one for each of the three sizes.
        /// </summary>
        SpacingSmallTopNegative,
        SpacingDefaultTopNegative,
        SpacingMainTopNegative,

        /// <summary>
        /// These keys mix two sizes in one key. Medium appears only in these combined and left-side
        /// keys.
        /// </summary>
        SpacingDefaultTopMainLeft,
        SpacingMediumLeftRightMainTopBottom,
        SpacingMediumLeft,

        LayoutExpanderBackground,
        LayoutExpanderBorderBrush,

        GroupBoxHeaderBorder,

        GroupBoxHeaderForeground,

        ListItemBackground,
        ListItemHoverBackground,
        ListItemSelectedBackground,
        ListItemBorderBrush,
        ListItemHoverBorderBrush,
        ListItemSelectedBorderBrush,

        /// <summary>
        /// Buttons have three parallel sets: IsDefault, IsCancel and plain. Each set has a
        /// foreground plus background, border brush, hover and pressed backgrounds, and hover,
        /// pressed and focus border brushes. Adding a state to one set leaves the other two without
        /// it.
        /// </summary>
        ButtonForeground,
        ButtonIsDefaultForeground,
        ButtonIsCancelForeground,
        ButtonIsDefaultBackground,
        ButtonIsCancelBackground,
        ButtonIsDefaultBorderBrush,
        ButtonIsCancelBorderBrush,
        ButtonIsDefaultHoverBackground,
        ButtonIsDefaultPressedBackground,
        ButtonIsCancelHoverBackground,
        ButtonIsCancelPressedBackground,
        ButtonIsDefaultHoverBorderBrush,
        ButtonIsDefaultPressedBorderBrush,
        ButtonIsDefaultFocusBorderBrush,
        ButtonIsCancelHoverBorderBrush,
        ButtonIsCancelPressedBorderBrush,
        ButtonIsCancelFocusBorderBrush,
        ButtonBackground,
        ButtonHoverBackground,
        ButtonPressedBackground,
        ButtonBorderBrush,
        ButtonHoverBorderBrush,
        ButtonPressedBorderBrush,
        ButtonFocusBorderBrush,

        ButtonBorderRadius,

        ButtonMinHeight,
        ButtonMinWidth,

        ButtonContentPadding,

        OkButtonBorderBrush,

        /// <summary>
        /// Underscored names are kept as written. The three paddings below follow the same small,
        /// plain and big split.
        /// </summary>
        Button_Icon,
        Button_Small,
        Button_Big,

        IconButtonSmallContentPadding,
        IconButtonContentPadding,
        IconButtonBigContentPadding,

        GlyphForeground,

        BrandPurpleForeground,

        ValidLabelForeground,
        WarningLabelForeground,

        ValueChangedBackgroundBrush,

        HasErrorBorderBrush,
        HasErrorBackgroundBrush,
        HasErrorForeground,

        ErrorLabelForeground,

        WarningContentBackground,

        /// <summary>
        /// MainTabItem and SecondaryTabItem each carry the same seventeen suffixes, from Height to
        /// SelectedOverFontWeight. Keep the two groups in step when adding or renaming one.
        /// </summary>
        MainTabItemHeight,
        MainTabItemMinWidth,
        MainTabItemMargin,
        MainTabItemPadding,
        MainTabItemSelectedBorderThickness,
        MainTabItemNotSelectedBorderThickness,
        MainTabItemBackground,
        MainTabItemForeground,
        MainTabItemContentBackground,
        MainTabItemBorderBrush,
        MainTabItemMouseOverBorderBrush,
        MainTabItemSelectedBorderBrush,
        MainTabItemMouseOverBackground,
        MainTabItemSelectedBackground,
        MainTabItemFontWeight,
        MainTabItemMouseOverFontWeight,
        MainTabItemSelectedOverFontWeight,

        /// <summary>
        /// These four foregrounds are per item state, with no Main or Secondary prefix.
        /// </summary>
        TabItemErrorForeground,
        TabItemWarningForeground,
        TabItemNewItemForeground,
        TabItemOkForeground,

        SecondaryTabItemHeight,
        SecondaryTabItemMinWidth,
        SecondaryTabItemMargin,
        SecondaryTabItemPadding,
        SecondaryTabItemSelectedBorderThickness,
        SecondaryTabItemNotSelectedBorderThickness,
        SecondaryTabItemBackground,
        SecondaryTabItemForeground,
        SecondaryTabItemContentBackground,
        SecondaryTabItemBorderBrush,
        SecondaryTabItemMouseOverBorderBrush,
        SecondaryTabItemSelectedBorderBrush,
        SecondaryTabItemMouseOverBackground,
        SecondaryTabItemSelectedBackground,
        SecondaryTabItemFontWeight,
        SecondaryTabItemMouseOverFontWeight,
        SecondaryTabItemSelectedOverFontWeight,


        /// <summary>
        /// Font sizes run from BigHeaderFontSize down to SmallFontSize, alongside a single font
        /// family key.
        /// </summary>
        DefaultFontFamily,
        BigHeaderFontSize,
        MediumHeaderFontSize,
        HeaderFontSize,
        DefaultFontSize,
        MediumFontSize,
        SmallFontSize,

        DefaultTextBoxBorderBrush,
        HelperTextForeground,
        WarningTextForeground,

        ControlBorderColor,
        ControlDisabledForegroundColor,

        ProgressSpinnerColor,

        ProgressBarColor,
        ProgressBarBackgroundColor,
        ProgressBarHeight,
        ProgressBarBorderThickness,
        ProgressBarBorderBrush,

        /// <summary>
        /// Each key names one parameter state. The casing varies, as in Color_FamilyParameter and
        /// Color_CreateSubCategories versus Color_sharedParameter, so names must be matched exactly
        /// as written.
        /// </summary>
        Color_sharedParameter,
        Color_newSharedParameter,
        Color_newParameter,
        Color_missingParameter,
        Color_typeParameter,
        Color_FamilyParameter,
        Color_instanceParameter,
        Color_noParameter,
        Color_changedInstanceType,
        Color_changedGroup,
        Color_changedParameterType,
        Color_changedBuiltInParameter,
        Color_changedIsShared,
        Color_changedValue,
        Color_readOnlyValue,
        Color_modifiedParameter,
        Color_definedByFormula,
        Color_CreateSubCategories,

    }

    /// <summary>
    /// Light is 0 and Dark is 1, so an unset ThemeType field or default(ThemeType) reads as Light.
    /// </summary>
    public enum ThemeType
    {
        Light,
        Dark
    }

}
