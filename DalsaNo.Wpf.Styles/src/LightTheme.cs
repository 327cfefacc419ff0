/*
 * Builds the light theme's values as a map from ThemeResourceKey to an object, and every value is
 * a SolidColorBrush except ControlBorderColor, which is a Color. Most brushes sit in static
 * fields, and many fields alias an earlier one, so editing one base initializer changes every key
 * that reuses it. The constructor fills ThemeResourceValues through a fixed run of Add helpers and
 * then adds a few keys directly. Every key can be added only once, because Dictionary.Add throws
 * on a duplicate. The map has the shape Theme.LoadThemeType iterates, where each key's enum name
 * becomes the WPF resource key.
 */
using System.Collections.Generic;
using System.Windows.Media;
using DalsaNo.Wpf.Styles.Utilities;

namespace DalsaNo.Wpf.Styles
{
    /// <summary>
    /// Implements IThemeResources only through ThemeResourceValues, which is filled completely by
    /// the time the constructor returns. Nothing here reads the map back or changes it after
    /// construction.
    /// </summary>
    internal class LightTheme : IThemeResources
    {
        /// <summary>
        /// Starts empty and is filled by the constructor. The setter is public, so assigning a new
        /// dictionary afterwards drops every value the constructor added.
        /// </summary>
        public Dictionary<ThemeResourceKey, object> ThemeResourceValues { get; set; } = new Dictionary<ThemeResourceKey, object>();
        /// <summary>
        /// Stored as a Color rather than a brush and published as-is under ControlBorderColor.
        /// _controlBorderBrush reads it once during type initialization, so assigning this public
        /// field later does not change that brush. ThemeResourceValues gets whatever the field
        /// holds when a LightTheme is constructed.
        /// </summary>
        public static Color _controlBorderColor = Color.FromRgb(108, 108, 108);

        /// <summary>
        /// Static initializers run in textual order. An alias such as _controlPressedBackground =
        /// _controlHoverBackground only works while its source is declared above it; moved below,
        /// it would read null. These brushes are static, so every LightTheme instance stores the
        /// same objects.
        /// </summary>
        private static readonly SolidColorBrush _controlForeground = Colors.Black.SolidColorBrushFromColor();
        private static readonly SolidColorBrush _controlInactiveForeground = Color.FromRgb(100, 100, 100).SolidColorBrushFromColor();
        private static readonly SolidColorBrush _controlContentBackground = Colors.White.SolidColorBrushFromColor();
        private static readonly SolidColorBrush _controlHighlightContentBackground = Color.FromRgb(190, 230, 253).SolidColorBrushFromColor();
        private static readonly SolidColorBrush _controlBackground = Color.FromRgb(240, 240, 240).SolidColorBrushFromColor();
        private static readonly SolidColorBrush _controlHoverBackground = Color.FromRgb(246, 246, 246).SolidColorBrushFromColor();
        private static readonly SolidColorBrush _controlIsSelectedHoverBackground = Color.FromRgb(229, 243, 250).SolidColorBrushFromColor();
        /// <summary>
        /// Shares the hover brush instance rather than building its own. ControlPressedBackground
        /// therefore resolves to the same (246, 246, 246) brush object as ControlHoverBackground.
        /// </summary>
        private static readonly SolidColorBrush _controlPressedBackground = _controlHoverBackground;
        private static readonly SolidColorBrush _controlIsSelectedBackground = Color.FromRgb(203, 232, 246).SolidColorBrushFromColor();
        /// <summary>
        /// Built from _controlBorderColor, so it gets the (108, 108, 108) value that field holds
        /// during type initialization.
        /// </summary>
        private static readonly SolidColorBrush _controlBorderBrush = _controlBorderColor.SolidColorBrushFromColor();
        private static readonly SolidColorBrush _controlMainBorderBrush = Color.FromRgb(172, 172, 172).SolidColorBrushFromColor();
        private static readonly SolidColorBrush _controlGridBorderBrush = Color.FromRgb(203, 213, 225).SolidColorBrushFromColor();
        private static readonly SolidColorBrush _controlIsDefaultBorderBrush = Colors.Black.SolidColorBrushFromColor();
        private static readonly SolidColorBrush _controlHoverBorderBrush = Color.FromRgb(0, 143, 204).SolidColorBrushFromColor();
        /// <summary>
        /// Focus, pressed and selected borders all alias the hover border brush. Through later
        /// aliases, the button and list-item hover, focus and selected borders also end up as that
        /// one (0, 143, 204) brush object.
        /// </summary>
        private static readonly SolidColorBrush _controlFocusBorderBrush = _controlHoverBorderBrush;
        private static readonly SolidColorBrush _controlPressedBorderBrush = _controlHoverBorderBrush;
        private static readonly SolidColorBrush _controlIsSelectedBorderBrush = _controlHoverBorderBrush;
        private static readonly SolidColorBrush _scrollBarColor = Color.FromRgb(172, 172, 172).SolidColorBrushFromColor();
        private static readonly SolidColorBrush _scrollBarHoverColor = Color.FromRgb(182, 182, 182).SolidColorBrushFromColor();

        /// <summary>
        /// The button brushes only alias control brushes. For example, ButtonPressedBackground
        /// follows _controlHoverBackground and not _controlPressedBackground, though both resolve
        /// to the same object.
        /// </summary>
        private static readonly SolidColorBrush _buttonForeground = _controlForeground;
        private static readonly SolidColorBrush _buttonBackground = _controlBackground;
        private static readonly SolidColorBrush _buttonHoverBackground = _controlHoverBackground;
        private static readonly SolidColorBrush _buttonPressedBackground = _controlHoverBackground;
        private static readonly SolidColorBrush _buttonBorderBrush = _controlBorderBrush;
        private static readonly SolidColorBrush _buttonHoverBorderBrush = _controlHoverBorderBrush;
        private static readonly SolidColorBrush _buttonPressedBorderBrush = _controlPressedBorderBrush;
        private static readonly SolidColorBrush _buttonFocusBorderBrush = _controlFocusBorderBrush;

        /// <summary>
        /// Item background and border are separate transparent brushes. Unselected, unhovered list
        /// items therefore show whatever lies behind them.
        /// </summary>
        private static readonly SolidColorBrush _listItemBackground = Colors.Transparent.SolidColorBrushFromColor();
        private static readonly SolidColorBrush _listItemHoverBackground = _controlHoverBackground;
        private static readonly SolidColorBrush _listItemSelectedBackground = _controlIsSelectedBackground;
        private static readonly SolidColorBrush _listItemBorder = Colors.Transparent.SolidColorBrushFromColor();
        private static readonly SolidColorBrush _listItemSelectedBorder = _controlIsSelectedBorderBrush;
        private static readonly SolidColorBrush _listItemHoverBorderBrush = _controlHoverBorderBrush;

        /// <summary>
        /// Main tab border brushes: only the mouse-over border is shared with the control hover
        /// border. The plain and selected borders are brushes of their own.
        /// </summary>
        private static readonly SolidColorBrush _mainTabItemBorderBrush = Color.FromRgb(221, 221, 221).SolidColorBrushFromColor();
        private static readonly SolidColorBrush _mainTabItemSelectedBorderBrush = Colors.Black.SolidColorBrushFromColor();
        private static readonly SolidColorBrush _mainTabItemMouseOverBorderBrush = _controlHoverBorderBrush;
        private static readonly SolidColorBrush _mainTabItemBackground = Colors.Transparent.SolidColorBrushFromColor();

        private static readonly SolidColorBrush _mainTabItemForeground = _controlForeground;
        private static readonly SolidColorBrush _mainTabItemContentBackground = _controlBackground;
        /// <summary>
        /// Main tab selected and mouse-over backgrounds are transparent, so those tab states are
        /// set apart only by their borders and foreground.
        /// </summary>
        private static readonly SolidColorBrush _mainTabItemSelectedBackground = Colors.Transparent.SolidColorBrushFromColor();
        private static readonly SolidColorBrush _mainTabItemMouseOverBackground = Colors.Transparent.SolidColorBrushFromColor();

        private static readonly SolidColorBrush _tabItemOkForeground = Colors.ForestGreen.SolidColorBrushFromColor();
        /// <summary>
        /// FromArgb with alpha 0xFF gives a fully opaque colour, equivalent to FromRgb with the
        /// remaining three bytes.
        /// </summary>
        private static readonly SolidColorBrush _tabItemErrorForeground = Color.FromArgb(0xFF, 0xFF, 0x5B, 0x5B).SolidColorBrushFromColor();
        private static readonly SolidColorBrush _tabItemWarningForeground = Color.FromArgb(0xFF, 0xFF, 0xC8, 0x00).SolidColorBrushFromColor();
        private static readonly SolidColorBrush _tabItemNewItemForeground = Color.FromRgb(0, 0, 255).SolidColorBrushFromColor();

        /// <summary>
        /// Three separate brush instances with identical (172, 172, 172) values rather than
        /// aliases. Each can be changed independently of _controlMainBorderBrush and
        /// _scrollBarColor, which use the same numbers.
        /// </summary>
        private static readonly SolidColorBrush _secondaryTabItemBorderBrush = Color.FromRgb(172, 172, 172).SolidColorBrushFromColor();
        private static readonly SolidColorBrush _secondaryTabItemSelectedBorderBrush = Color.FromRgb(172, 172, 172).SolidColorBrushFromColor();
        private static readonly SolidColorBrush _secondaryTabItemMouseOverBorderBrush = Color.FromRgb(172, 172, 172).SolidColorBrushFromColor();

        /// <summary>
        /// Secondary tab backgrounds reuse the white content brush for plain, content and selected
        /// states. Only mouse-over switches to the highlight brush.
        /// </summary>
        private static readonly SolidColorBrush _secondaryTabItemBackground = _controlContentBackground;
        private static readonly SolidColorBrush _secondaryTabItemForeground = Colors.Black.SolidColorBrushFromColor();
        private static readonly SolidColorBrush _secondaryTabItemContentBackground = _controlContentBackground;
        private static readonly SolidColorBrush _secondaryTabItemSelectedBackground = _controlContentBackground;
        private static readonly SolidColorBrush _secondaryTabItemMouseOverBackground = _controlHighlightContentBackground;

        private static readonly SolidColorBrush _defaultTextBoxBorderBrush = Color.FromRgb(203, 232, 246).SolidColorBrushFromColor();
        private static readonly SolidColorBrush _helperTextForeground = Color.FromRgb(128, 128, 128).SolidColorBrushFromColor();

        private static readonly SolidColorBrush _warningTextForeground = Color.FromRgb(212, 151, 151).SolidColorBrushFromColor();

        private static readonly SolidColorBrush _layoutExpanderBackground = Color.FromRgb(241, 245, 249).SolidColorBrushFromColor();

        /// <summary>
        /// Every helper and every direct Add below must use a distinct key. A repeated key makes
        /// Dictionary.Add throw and aborts construction. The order of the calls has no other
        /// effect, because no step reads a value an earlier step stored.
        /// </summary>
        public LightTheme()
        {
            AddColors();
            AddWindowResource();
            AddButtonResources();
            AddTabResources();
            AddControlsResources();
            AddGroupBoxResources();
            AddListViewResources();
            AddXamlImageResources();

            // The border key is given the background brush itself, so the expander's border and
            // background are drawn from one brush object.
            ThemeResourceValues.Add(ThemeResourceKey.LayoutExpanderBackground, _layoutExpanderBackground);
            ThemeResourceValues.Add(ThemeResourceKey.LayoutExpanderBorderBrush, _layoutExpanderBackground);
            ThemeResourceValues.Add(ThemeResourceKey.ScrollBarColor, _scrollBarColor);
            ThemeResourceValues.Add(ThemeResourceKey.ScrollBarHoverColor, _scrollBarHoverColor);
            ThemeResourceValues.Add(ThemeResourceKey.ContentBackground, _controlContentBackground);
            ThemeResourceValues.Add(ThemeResourceKey.ContentOuterBackground, _controlBackground);
            ThemeResourceValues.Add(ThemeResourceKey.DefaultTextBoxBorderBrush, _defaultTextBoxBorderBrush);
            ThemeResourceValues.Add(ThemeResourceKey.HelperTextForeground, _helperTextForeground);
            ThemeResourceValues.Add(ThemeResourceKey.WarningTextForeground, _warningTextForeground);
            // Brushes created inline here, and in the helpers that do the same, are new objects
            // for each LightTheme instance. The static fields above are shared by all instances.
            ThemeResourceValues.Add(ThemeResourceKey.WarningContentBackground, Color.FromRgb(255, 222, 173).SolidColorBrushFromColor());
            ThemeResourceValues.Add(ThemeResourceKey.ValidLabelForeground, Colors.Green.SolidColorBrushFromColor());
            ThemeResourceValues.Add(ThemeResourceKey.WarningLabelForeground, Colors.DarkOrange.SolidColorBrushFromColor());
        }

        /// <summary>
        /// Adds the spinner colour and the parameter-state colours. Each one is a fresh brush made
        /// from its own RGB value, with no aliasing to the control fields.
        /// </summary>
        private void AddColors()
        {
            ThemeResourceValues.Add(ThemeResourceKey.ProgressSpinnerColor, Color.FromRgb(0, 140, 200).SolidColorBrushFromColor());

            ThemeResourceValues.Add(ThemeResourceKey.Color_readOnlyValue, Color.FromRgb(246, 246, 246).SolidColorBrushFromColor());
            ThemeResourceValues.Add(ThemeResourceKey.Color_sharedParameter, Color.FromRgb(155, 211, 211).SolidColorBrushFromColor());
            ThemeResourceValues.Add(ThemeResourceKey.Color_newSharedParameter, Color.FromRgb(38, 198, 177).SolidColorBrushFromColor());
            ThemeResourceValues.Add(ThemeResourceKey.Color_newParameter, Color.FromRgb(181, 223, 159).SolidColorBrushFromColor());
            ThemeResourceValues.Add(ThemeResourceKey.Color_missingParameter, Color.FromRgb(240, 142, 142).SolidColorBrushFromColor());
            ThemeResourceValues.Add(ThemeResourceKey.Color_typeParameter, Colors.LightGray.SolidColorBrushFromColor());
            ThemeResourceValues.Add(ThemeResourceKey.Color_FamilyParameter, Color.FromRgb(180, 130, 70).SolidColorBrushFromColor());
            ThemeResourceValues.Add(ThemeResourceKey.Color_instanceParameter, Colors.White.SolidColorBrushFromColor());
            ThemeResourceValues.Add(ThemeResourceKey.Color_noParameter, Color.FromRgb(135, 135, 135).SolidColorBrushFromColor());

            ThemeResourceValues.Add(ThemeResourceKey.Color_changedInstanceType, Color.FromRgb(110, 160, 140).SolidColorBrushFromColor());
            ThemeResourceValues.Add(ThemeResourceKey.Color_changedGroup, Color.FromRgb(128, 128, 0).SolidColorBrushFromColor());
            ThemeResourceValues.Add(ThemeResourceKey.Color_changedParameterType, Color.FromRgb(64, 0, 64).SolidColorBrushFromColor());
            ThemeResourceValues.Add(ThemeResourceKey.Color_changedBuiltInParameter, Color.FromRgb(255, 128, 192).SolidColorBrushFromColor());
            ThemeResourceValues.Add(ThemeResourceKey.Color_changedIsShared, Color.FromRgb(255, 230, 140).SolidColorBrushFromColor());
            ThemeResourceValues.Add(ThemeResourceKey.Color_changedValue, Color.FromRgb(0, 130, 0).SolidColorBrushFromColor());
            ThemeResourceValues.Add(ThemeResourceKey.Color_modifiedParameter, Color.FromRgb(253, 207, 102).SolidColorBrushFromColor());
            ThemeResourceValues.Add(ThemeResourceKey.Color_definedByFormula, Color.FromRgb(226, 219, 114).SolidColorBrushFromColor());
            ThemeResourceValues.Add(ThemeResourceKey.Color_CreateSubCategories, Color.FromRgb(170, 170, 0).SolidColorBrushFromColor());
        }

        /// <summary>
        /// Window chrome brushes are built inline. Their values equal some control colours, but
        /// they are separate objects from those fields.
        /// </summary>
        private void AddWindowResource()
        {
            ThemeResourceValues.Add(ThemeResourceKey.WindowHeaderBackground, Colors.White.SolidColorBrushFromColor());
            ThemeResourceValues.Add(ThemeResourceKey.WindowHeaderForeground, Colors.Black.SolidColorBrushFromColor());
            ThemeResourceValues.Add(ThemeResourceKey.WindowControlMouseOverBackground, Color.FromRgb(240, 240, 240).SolidColorBrushFromColor());
            ThemeResourceValues.Add(ThemeResourceKey.WindowBorder, Color.FromRgb(221, 221, 221).SolidColorBrushFromColor());
        }

        /// <summary>
        /// Publishes the button aliases, so each button key resolves to a control brush instance.
        /// </summary>
        private void AddButtonResources()
        {
            ThemeResourceValues.Add(ThemeResourceKey.ButtonForeground, _buttonForeground);
            ThemeResourceValues.Add(ThemeResourceKey.ButtonBackground, _buttonBackground);
            ThemeResourceValues.Add(ThemeResourceKey.ButtonHoverBackground, _buttonHoverBackground);
            ThemeResourceValues.Add(ThemeResourceKey.ButtonPressedBackground, _buttonPressedBackground);
            ThemeResourceValues.Add(ThemeResourceKey.ButtonBorderBrush, _buttonBorderBrush);
            ThemeResourceValues.Add(ThemeResourceKey.ButtonHoverBorderBrush, _buttonHoverBorderBrush);
            ThemeResourceValues.Add(ThemeResourceKey.ButtonPressedBorderBrush, _buttonPressedBorderBrush);
            ThemeResourceValues.Add(ThemeResourceKey.ButtonFocusBorderBrush, _buttonFocusBorderBrush);
        }

        /// <summary>
        /// Adds main tab, secondary tab and tab status foreground keys in three groups. All of them
        /// come from static fields.
        /// </summary>
        private void AddTabResources()
        {
            ThemeResourceValues.Add(ThemeResourceKey.MainTabItemBorderBrush, _mainTabItemBorderBrush);
            ThemeResourceValues.Add(ThemeResourceKey.MainTabItemSelectedBorderBrush, _mainTabItemSelectedBorderBrush);
            ThemeResourceValues.Add(ThemeResourceKey.MainTabItemMouseOverBorderBrush, _mainTabItemMouseOverBorderBrush);
            ThemeResourceValues.Add(ThemeResourceKey.MainTabItemBackground, _mainTabItemBackground);
            ThemeResourceValues.Add(ThemeResourceKey.MainTabItemForeground, _mainTabItemForeground);
            ThemeResourceValues.Add(ThemeResourceKey.MainTabItemContentBackground, _mainTabItemContentBackground);
            ThemeResourceValues.Add(ThemeResourceKey.MainTabItemSelectedBackground, _mainTabItemSelectedBackground);
            ThemeResourceValues.Add(ThemeResourceKey.MainTabItemMouseOverBackground, _mainTabItemMouseOverBackground);

            ThemeResourceValues.Add(ThemeResourceKey.SecondaryTabItemBorderBrush, _secondaryTabItemBorderBrush);
            ThemeResourceValues.Add(ThemeResourceKey.SecondaryTabItemSelectedBorderBrush, _secondaryTabItemSelectedBorderBrush);
            ThemeResourceValues.Add(ThemeResourceKey.SecondaryTabItemMouseOverBorderBrush, _secondaryTabItemMouseOverBorderBrush);
            ThemeResourceValues.Add(ThemeResourceKey.SecondaryTabItemBackground, _secondaryTabItemBackground);
            ThemeResourceValues.Add(ThemeResourceKey.SecondaryTabItemForeground, _secondaryTabItemForeground);
            ThemeResourceValues.Add(ThemeResourceKey.SecondaryTabItemContentBackground, _secondaryTabItemContentBackground);
            ThemeResourceValues.Add(ThemeResourceKey.SecondaryTabItemSelectedBackground, _secondaryTabItemSelectedBackground);
            ThemeResourceValues.Add(ThemeResourceKey.SecondaryTabItemMouseOverBackground, _secondaryTabItemMouseOverBackground);

            ThemeResourceValues.Add(ThemeResourceKey.TabItemErrorForeground, _tabItemErrorForeground);
            ThemeResourceValues.Add(ThemeResourceKey.TabItemOkForeground, _tabItemOkForeground);
            ThemeResourceValues.Add(ThemeResourceKey.TabItemWarningForeground, _tabItemWarningForeground);
            ThemeResourceValues.Add(ThemeResourceKey.TabItemNewItemForeground, _tabItemNewItemForeground);
        }

        /// <summary>
        /// ControlBorderColor is the only key stored as a Color rather than a brush. A consumer
        /// that expects a Brush under this key gets a Color value instead.
        /// </summary>
        private void AddControlsResources()
        {
            ThemeResourceValues.Add(ThemeResourceKey.ControlBorderColor, _controlBorderColor);
            ThemeResourceValues.Add(ThemeResourceKey.ControlForeground, _controlForeground);
            ThemeResourceValues.Add(ThemeResourceKey.ControlInactiveForeground, _controlInactiveForeground);
            ThemeResourceValues.Add(ThemeResourceKey.ControlContentBackground, _controlContentBackground);
            ThemeResourceValues.Add(ThemeResourceKey.ControlHighlightBackground, _controlHighlightContentBackground);
            ThemeResourceValues.Add(ThemeResourceKey.ControlBackground, _controlBackground);
            ThemeResourceValues.Add(ThemeResourceKey.ControlHoverBackground, _controlHoverBackground);
            ThemeResourceValues.Add(ThemeResourceKey.ControlIsSelectedHoverBackground, _controlIsSelectedHoverBackground);
            ThemeResourceValues.Add(ThemeResourceKey.ControlPressedBackground, _controlPressedBackground);
            ThemeResourceValues.Add(ThemeResourceKey.ControlIsSelectedBackground, _controlIsSelectedBackground);
            ThemeResourceValues.Add(ThemeResourceKey.ControlBorderBrush, _controlBorderBrush);
            ThemeResourceValues.Add(ThemeResourceKey.ControlMainBorderBrush, _controlMainBorderBrush);
            ThemeResourceValues.Add(ThemeResourceKey.ControlGridBorderBrush, _controlGridBorderBrush);
            ThemeResourceValues.Add(ThemeResourceKey.ControlIsDefaultBorderBrush, _controlIsDefaultBorderBrush);
            ThemeResourceValues.Add(ThemeResourceKey.ControlHoverBorderBrush, _controlHoverBorderBrush);
            ThemeResourceValues.Add(ThemeResourceKey.ControlFocusBorderBrush, _controlFocusBorderBrush);
            ThemeResourceValues.Add(ThemeResourceKey.ControlPressedBorderBrush, _controlPressedBorderBrush);
            ThemeResourceValues.Add(ThemeResourceKey.ControlIsSelectedBorderBrush, _controlIsSelectedBorderBrush);
        }

        /// <summary>
        /// The header border is an inline brush, while the header foreground reuses
        /// _controlForeground.
        /// </summary>
        private void AddGroupBoxResources()
        {
            ThemeResourceValues.Add(ThemeResourceKey.GroupBoxHeaderBorder, Color.FromRgb(220, 220, 230).SolidColorBrushFromColor());
            ThemeResourceValues.Add(ThemeResourceKey.GroupBoxHeaderForeground, _controlForeground);
        }

        /// <summary>
        /// Publishes list-item state brushes. The selected background and the hover and selected
        /// borders alias control brushes.
        /// </summary>
        private void AddListViewResources()
        {
            ThemeResourceValues.Add(ThemeResourceKey.ListItemBackground, _listItemBackground);
            ThemeResourceValues.Add(ThemeResourceKey.ListItemHoverBackground, _listItemHoverBackground);
            ThemeResourceValues.Add(ThemeResourceKey.ListItemSelectedBackground, _listItemSelectedBackground);
            ThemeResourceValues.Add(ThemeResourceKey.ListItemBorderBrush, _listItemBorder);
            ThemeResourceValues.Add(ThemeResourceKey.ListItemSelectedBorderBrush, _listItemSelectedBorder);
            ThemeResourceValues.Add(ThemeResourceKey.ListItemHoverBorderBrush, _listItemHoverBorderBrush);
        }

        /// <summary>
        /// Glyph foreground is a fresh inline brush, separate from _controlForeground.
        /// </summary>
        private void AddXamlImageResources()
        {
            ThemeResourceValues.Add(ThemeResourceKey.GlyphForeground, Color.FromRgb(30, 30, 30).SolidColorBrushFromColor());
        }
    }
}
