/*
 * Builds one flat map from ThemeResourceKey to ready-made WPF values: brushes, thicknesses, corner
 * radii, sizes, font sizes and font weights. The constructor first loads a XAML resource
 * dictionary compiled into this assembly. Any of seven known keys found there overrides the field
 * default for that measure. It then fills the map, partly inline and partly through four private
 * helpers. Those helpers read the spacing and radius fields, so the overrides must run before
 * them. Every value is built once at construction; later changes to the fields, including the
 * public statics, do not reach map entries already added.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using DalsaNo.Wpf.Styles.Utilities;

namespace DalsaNo.Wpf.Styles
{
    /// <summary>
    /// Theme-independent values shared by every theme; the colour entries here are fixed and do not
    /// vary with light or dark.
    /// </summary>
    internal class CommonTheme : IThemeResources
    {
        /// <summary>
        /// Filled only by the constructor and its helpers using Dictionary.Add, so each key may
        /// appear once; adding a key a second time throws ArgumentException during construction.
        /// </summary>
        public Dictionary<ThemeResourceKey, object> ThemeResourceValues { get; set; } =
            new Dictionary<ThemeResourceKey, object>();

        public CommonTheme()
        {
            // Setting Source loads the XAML at once. The pack URI names the DalsaNo.Wpf.Styles
            // assembly, so the file must be compiled into it as a resource.
            _commonResourceDic = new ResourceDictionary
            {
                Source = new System.Uri(
                    @"pack://application:,,,/DalsaNo.Wpf.Styles;component\Themes\DimsAndSpacingValues.xaml",
                    System.UriKind.RelativeOrAbsolute)
            };

            // Each lookup is guarded by Contains, so a missing key keeps the field's initializer
            // value. The cast unboxes, so the XAML value must be a double; an integer-typed
            // resource would throw InvalidCastException.
            if (_commonResourceDic.Contains("BorderRadius"))
            {
                _borderRadius = (double)_commonResourceDic["BorderRadius"];
                // The button radius has no key of its own and follows the general radius; with no
                // BorderRadius entry, both stay at 0 and the corners are square.
                _buttonBorderRadius = _borderRadius;
            }

            if (_commonResourceDic.Contains("SmallSpacing"))
            {
                this._smallSpacing = (double)_commonResourceDic["SmallSpacing"];
                // The negative twin is recomputed here, so an override of 6 yields -6 instead of
                // the initializer's -4.
                this._smallSpacingNegative = this._smallSpacing * -1;
            }

            if (_commonResourceDic.Contains("DefaultSpacing"))
            {
                // These write public static fields, so constructing a theme changes the values
                // every other reader of CommonTheme sees. The negative is recomputed only when the
                // key exists; otherwise it keeps its static initial value of -5.
                DefaultSpacing = (double)_commonResourceDic["DefaultSpacing"];
                DefaultSpacingNegative = DefaultSpacing * -1;
            }

            if (_commonResourceDic.Contains("MainSpacing"))
            {
                MainSpacing = (double)_commonResourceDic["MainSpacing"];
                MainSpacingNegative = MainSpacing * -1;
            }

            // Widths have no derived values, so only the base field is overridden.
            if (_commonResourceDic.Contains("ControlSmallWidth"))
            {
                _controlSmallWidth = (double)_commonResourceDic["ControlSmallWidth"];
            }

            if (_commonResourceDic.Contains("ControlMediumWidth"))
            {
                _controlMediumWidth = (double)_commonResourceDic["ControlMediumWidth"];
            }

            if (_commonResourceDic.Contains("ControlBigWidth"))
            {
                _controlBigWidth = (double)_commonResourceDic["ControlBigWidth"];
            }


            // The helpers run after all XAML overrides, so the spacing Thickness values they build
            // use the loaded numbers, not the initializer defaults.
            ThemeResourceValues.Add(ThemeResourceKey.BrandPurpleForeground, _brandPurpleColor);
            AddProgressBarResources();
            AddWindowResources();
            AddMarginResources();
            AddButtonResources();
            AddTabControlResources();

            // ScrollBarWidth is a public static, so its value at construction time is the one
            // captured here.
            ThemeResourceValues.Add(ThemeResourceKey.ScrollBarWidth, ScrollBarWidth);
            ThemeResourceValues.Add(ThemeResourceKey.ButtonIsDefaultForeground, _buttonIsDefaultForeground);
            ThemeResourceValues.Add(ThemeResourceKey.ButtonIsCancelForeground, _buttonIsCancelForeground);
            ThemeResourceValues.Add(ThemeResourceKey.ButtonIsDefaultBackground, _buttonIsDefaultBackground);
            ThemeResourceValues.Add(ThemeResourceKey.ButtonIsCancelBackground, _buttonIsCancelBackground);
            ThemeResourceValues.Add(ThemeResourceKey.ButtonIsDefaultBorderBrush, _buttonIsDefaultBorderBrush);
            ThemeResourceValues.Add(ThemeResourceKey.ButtonIsCancelBorderBrush, _buttonIsCancelBorderBrush);
            ThemeResourceValues.Add(ThemeResourceKey.ButtonIsDefaultHoverBackground, _buttonIsDefaultHoverBackground);
            ThemeResourceValues.Add(ThemeResourceKey.ButtonIsDefaultPressedBackground,
                _buttonIsDefaultPressedBackground);
            ThemeResourceValues.Add(ThemeResourceKey.ButtonIsCancelHoverBackground, _buttonIsCancelHoverBackground);
            ThemeResourceValues.Add(ThemeResourceKey.ButtonIsCancelPressedBackground,
                _buttonIsCancelPressedBackground);

            ThemeResourceValues.Add(ThemeResourceKey.ButtonIsDefaultHoverBorderBrush,
                _buttonIsDefaultHoverBorderBrush);
            ThemeResourceValues.Add(ThemeResourceKey.ButtonIsDefaultPressedBorderBrush,
                _buttonIsDefaultPressedBorderBrush);
            ThemeResourceValues.Add(ThemeResourceKey.ButtonIsDefaultFocusBorderBrush,
                _buttonIsDefaultFocusBorderBrush);
            ThemeResourceValues.Add(ThemeResourceKey.ButtonIsCancelHoverBorderBrush, _buttonIsCancelHoverBorderBrush);
            ThemeResourceValues.Add(ThemeResourceKey.ButtonIsCancelPressedBorderBrush,
                _buttonIsCancelPressedBorderBrush);
            ThemeResourceValues.Add(ThemeResourceKey.ButtonIsCancelFocusBorderBrush, _buttonIsCancelFocusBorderBrush);
            
            // Thickness takes left, top, right and bottom in that order; all four sides get the
            // same 1-unit border here.
            ThemeResourceValues.Add(ThemeResourceKey.ControlBorderThinThickness,
                new Thickness(_borderThinThickness, _borderThinThickness, _borderThinThickness,
                    _borderThinThickness));
            ThemeResourceValues.Add(ThemeResourceKey.ControlBorderDefaultThickness,
                new Thickness(_borderDefaultThickness, _borderDefaultThickness, _borderDefaultThickness,
                    _borderDefaultThickness));
            ThemeResourceValues.Add(ThemeResourceKey.ControlDisabledOpacity, _disabledControlOpacity);
            // A single-value CornerRadius rounds all four corners; with BorderRadius 3, every
            // corner gets radius 3.
            ThemeResourceValues.Add(ThemeResourceKey.ControlBorderRadius, new CornerRadius(_borderRadius));
            // CornerRadius order is top-left, top-right, bottom-right, bottom-left, so this rounds
            // only the top edge and the next entry rounds only the bottom edge.
            ThemeResourceValues.Add(ThemeResourceKey.ControlBorderRadiusTop,
                new CornerRadius(_borderRadius, _borderRadius, 0, 0));
            ThemeResourceValues.Add(ThemeResourceKey.ControlBorderRadiusBottom,
                new CornerRadius(0, 0, _borderRadius, _borderRadius));
            // Height entries reuse the same fields the button helper uses, so a change to
            // _controlDefaultHeight moves both ControlDefaultHeight and ButtonMinHeight.
            ThemeResourceValues.Add(ThemeResourceKey.ControlSmallHeight, _controlSmallHeight);
            ThemeResourceValues.Add(ThemeResourceKey.ControlDefaultHeight, _controlDefaultHeight);
            ThemeResourceValues.Add(ThemeResourceKey.ControlBigHeight, ControlBigHeight);
            ThemeResourceValues.Add(ThemeResourceKey.ControlSmallWidth, _controlSmallWidth);
            ThemeResourceValues.Add(ThemeResourceKey.ControlMediumWidth, _controlMediumWidth);
            ThemeResourceValues.Add(ThemeResourceKey.ControlBigWidth, _controlBigWidth);

            // These state colours are fixed named WPF colours and take no values from the XAML
            // dictionary.
            ThemeResourceValues.Add(ThemeResourceKey.ValueChangedBackgroundBrush,
                ColorUtils.SolidColorBrushFromColor(Colors.LightSteelBlue));
            ThemeResourceValues.Add(ThemeResourceKey.HasErrorBorderBrush,
                ColorUtils.SolidColorBrushFromColor(Colors.Red));
            ThemeResourceValues.Add(ThemeResourceKey.HasErrorBackgroundBrush,
                ColorUtils.SolidColorBrushFromColor(Colors.LightCoral));
            ThemeResourceValues.Add(ThemeResourceKey.HasErrorForeground,
                ColorUtils.SolidColorBrushFromColor(Colors.White));

            ThemeResourceValues.Add(ThemeResourceKey.ErrorLabelForeground,
                ColorUtils.SolidColorBrushFromColor(Colors.Red));

            // Created by family name; WPF falls back to another font when this one is not
            // installed.
            ThemeResourceValues.Add(ThemeResourceKey.DefaultFontFamily, new FontFamily("Segoe UI"));
            ThemeResourceValues.Add(ThemeResourceKey.DefaultFontSize, _defaultFontSize);

            ThemeResourceValues.Add(ThemeResourceKey.MediumFontSize, _mediumFontSize);
            ThemeResourceValues.Add(ThemeResourceKey.SmallFontSize, _smallFontSize);
            ThemeResourceValues.Add(ThemeResourceKey.BigHeaderFontSize, _bigHeaderFontSize);
            ThemeResourceValues.Add(ThemeResourceKey.MediumHeaderFontSize, _mediumHeaderFontSize);
            // HeaderFontSize reuses the default size of 12 rather than a separate header field.
            ThemeResourceValues.Add(ThemeResourceKey.HeaderFontSize, _defaultFontSize);
        }

        /// <summary>
        /// Adds the progress bar's size, colours and a zero border; the border brush is
        /// transparent, so no border shows even if the thickness is changed.
        /// </summary>
        private void AddProgressBarResources()
        {
            ThemeResourceValues.Add(ThemeResourceKey.ProgressBarHeight, _progressBarHeight);
            ThemeResourceValues.Add(ThemeResourceKey.ProgressBarColor, _progressBarColor);
            ThemeResourceValues.Add(ThemeResourceKey.ProgressBarBackgroundColor, _progressBarBackgroundColor);
            ThemeResourceValues.Add(ThemeResourceKey.ProgressBarBorderThickness, _zeroThickness);
            ThemeResourceValues.Add(ThemeResourceKey.ProgressBarBorderBrush,
                ColorUtils.SolidColorBrushFromColor(Colors.Transparent));
        }

        /// <summary>
        /// Window border brushes come from hex strings through ColorUtils, unlike the other colours
        /// here, which use RGB or named colours.
        /// </summary>
        private void AddWindowResources()
        {
            ThemeResourceValues.Add(ThemeResourceKey.WindowBorder,
                ColorUtils.SolidColorBrushFromHex("#FFFFFF"));
            ThemeResourceValues.Add(ThemeResourceKey.WindowActiveBorder,
                ColorUtils.SolidColorBrushFromHex("#DDDDDD"));
        }

        /// <summary>
        /// Builds margin Thickness values from the small, default and main spacing fields, plus the
        /// fixed medium spacing. Each Thickness is left, top, right, bottom; for example, with
        /// MainSpacing 10, SpacingMainBottomLeft is (10, 0, 0, 10).
        /// </summary>
        private void AddMarginResources()
        {
            ThemeResourceValues.Add(ThemeResourceKey.ZeroMargin, new Thickness(0, 0, 0, 0));
            // With the default small spacing of 4, this is (4, 4, 4, 4). The side-specific entries
            // below place 4 only at the listed positions of the left, top, right, bottom order.
            ThemeResourceValues.Add(ThemeResourceKey.SpacingSmall,
                new Thickness(_smallSpacing, _smallSpacing, _smallSpacing, _smallSpacing));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingSmallLeft,
                new Thickness(_smallSpacing, 0, 0, 0));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingSmallRight,
                new Thickness(0, 0, _smallSpacing, 0));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingSmallLeftRight,
                new Thickness(_smallSpacing, 0, _smallSpacing, 0));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingSmallBottomTop,
                new Thickness(0, _smallSpacing, 0, _smallSpacing));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingSmallBottom,
                new Thickness(0, 0, 0, _smallSpacing));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingSmallBottomLeft,
                new Thickness(_smallSpacing, 0, 0, _smallSpacing));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingSmallBottomRight,
                new Thickness(0, 0, _smallSpacing, _smallSpacing));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingSmallBottomLeftRight,
                new Thickness(_smallSpacing, 0, _smallSpacing, _smallSpacing));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingSmallTop,
                new Thickness(0, _smallSpacing, 0, 0));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingSmallTopLeft,
                new Thickness(_smallSpacing, _smallSpacing, _smallSpacing, 0));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingSmallTopRight,
                new Thickness(0, _smallSpacing, _smallSpacing, 0));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingSmallTopLeftRight,
                new Thickness(_smallSpacing, _smallSpacing, _smallSpacing, 0));

            // The default-spacing block reads the static DefaultSpacing as set by the constructor;
            // with the default of 5, SpacingDefaultLeftRight is (5, 0, 5, 0).
            ThemeResourceValues.Add(ThemeResourceKey.SpacingDefault,
                new Thickness(DefaultSpacing, DefaultSpacing, DefaultSpacing, DefaultSpacing));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingDefaultLeft,
                new Thickness(DefaultSpacing, 0, 0, 0));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingDefaultLeftRight,
                new Thickness(DefaultSpacing, 0, DefaultSpacing, 0));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingDefaultLeftTopBottom,
                new Thickness(DefaultSpacing, DefaultSpacing, 0, DefaultSpacing));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingDefaultRight,
                new Thickness(0, 0, DefaultSpacing, 0));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingDefaultTop,
                new Thickness(0, DefaultSpacing, 0, 0));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingDefaultTopLeft,
                new Thickness(DefaultSpacing, DefaultSpacing, DefaultSpacing, 0));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingDefaultTopRight,
                new Thickness(0, DefaultSpacing, DefaultSpacing, 0));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingDefaultTopRightBottom,
                new Thickness(0, DefaultSpacing, DefaultSpacing, DefaultSpacing));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingDefaultTopLeftRight,
                new Thickness(DefaultSpacing, DefaultSpacing, DefaultSpacing, 0));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingDefaultBottomTop,
                new Thickness(0, DefaultSpacing, 0, DefaultSpacing));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingDefaultBottom,
                new Thickness(0, 0, 0, DefaultSpacing));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingDefaultBottomLeft,
                new Thickness(DefaultSpacing, 0, 0, DefaultSpacing));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingDefaultBottomRight,
                new Thickness(0, 0, DefaultSpacing, DefaultSpacing));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingDefaultBottomLeftRight,
                new Thickness(DefaultSpacing, 0, DefaultSpacing, DefaultSpacing));

            // The main-spacing block uses MainSpacing, 10 by default, so SpacingMainTopRight is
            // (0, 10, 10, 0).
            ThemeResourceValues.Add(ThemeResourceKey.SpacingMain,
                new Thickness(MainSpacing, MainSpacing, MainSpacing, MainSpacing));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingMainLeft,
                new Thickness(MainSpacing, 0, 0, 0));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingMainRight,
                new Thickness(0, 0, MainSpacing, 0));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingMainLeftRight,
                new Thickness(MainSpacing, 0, MainSpacing, 0));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingMainBottomTop,
                new Thickness(0, MainSpacing, 0, MainSpacing));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingMainBottom,
                new Thickness(0, 0, 0, MainSpacing));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingMainBottomLeft,
                new Thickness(MainSpacing, 0, 0, MainSpacing));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingMainBottomRight,
                new Thickness(0, 0, MainSpacing, MainSpacing));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingMainBottomLeftRight,
                new Thickness(MainSpacing, 0, MainSpacing, MainSpacing));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingMainTop,
                new Thickness(0, MainSpacing, 0, 0));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingMainTopLeft,
                new Thickness(MainSpacing, MainSpacing, MainSpacing, 0));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingMainTopRight,
                new Thickness(0, MainSpacing, MainSpacing, 0));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingMainTopLeftRight,
                new Thickness(MainSpacing, MainSpacing, MainSpacing, 0));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingMainTopRightBottom,
                new Thickness(0, MainSpacing, MainSpacing, MainSpacing));

            // The negative offsets use the precomputed negative fields; with default values, they
            // give tops of -4, -5 and -10.
            ThemeResourceValues.Add(ThemeResourceKey.SpacingSmallTopNegative,
                new Thickness(0, _smallSpacingNegative, 0, 0));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingDefaultTopNegative,
                new Thickness(0, DefaultSpacingNegative, 0, 0));
            ThemeResourceValues.Add(ThemeResourceKey.SpacingMainTopNegative,
                new Thickness(0, MainSpacingNegative, 0, 0));


            // Mixes two scales: left comes from MainSpacing (10) and top from DefaultSpacing (5),
            // giving (10, 5, 0, 0).
            ThemeResourceValues.Add(ThemeResourceKey.SpacingDefaultTopMainLeft,
                new Thickness(MainSpacing, DefaultSpacing, 0, 0));

            // MediumSpacing is static readonly and not read from the XAML, so this is (15, 10, 15,
            // 10) unless MainSpacing is overridden.
            ThemeResourceValues.Add(ThemeResourceKey.SpacingMediumLeftRightMainTopBottom,
                new Thickness(MediumSpacing, MainSpacing, MediumSpacing, MainSpacing));

            ThemeResourceValues.Add(ThemeResourceKey.SpacingMediumLeft,
                new Thickness(MediumSpacing, 0, 0, 0));
        }

        /// <summary>
        /// Button sizes reuse the control height fields, so Button_Small, Button_Icon and
        /// Button_Big are 20, 23 and 27 by default.
        /// </summary>
        private void AddButtonResources()
        {
            ThemeResourceValues.Add(ThemeResourceKey.ButtonBorderRadius, new CornerRadius(_buttonBorderRadius));
            ThemeResourceValues.Add(ThemeResourceKey.ButtonMinHeight, _controlDefaultHeight);
            ThemeResourceValues.Add(ThemeResourceKey.ButtonMinWidth, _minButtonLength);
            // Horizontal padding only, taken from DefaultSpacing, so 5 on the left and right by
            // default.
            ThemeResourceValues.Add(ThemeResourceKey.ButtonContentPadding, new Thickness(DefaultSpacing, 0, DefaultSpacing, 0));
            ThemeResourceValues.Add(ThemeResourceKey.Button_Small, _controlSmallHeight);
            ThemeResourceValues.Add(ThemeResourceKey.Button_Icon, _controlDefaultHeight);
            ThemeResourceValues.Add(ThemeResourceKey.Button_Big, ControlBigHeight);
            // The icon paddings are literal values and do not follow the spacing fields.
            ThemeResourceValues.Add(ThemeResourceKey.IconButtonSmallContentPadding, new Thickness(2, 2, 2, 2));
            ThemeResourceValues.Add(ThemeResourceKey.IconButtonContentPadding, new Thickness(2, 2, 2, 2));
            ThemeResourceValues.Add(ThemeResourceKey.IconButtonBigContentPadding, new Thickness(3, 3, 3, 3));
            
            ThemeResourceValues.Add(ThemeResourceKey.OkButtonBorderBrush, ColorUtils.SolidColorBrushFromColor(Colors.Black));
        }

        /// <summary>
        /// Main and secondary tabs share _tabPadding and _minTabLength but have separate heights,
        /// margins and border thicknesses.
        /// </summary>
        private void AddTabControlResources()
        {
            ThemeResourceValues.Add(ThemeResourceKey.MainTabItemHeight, _mainTabHeight);
            ThemeResourceValues.Add(ThemeResourceKey.MainTabItemMinWidth, _minTabLength);
            ThemeResourceValues.Add(ThemeResourceKey.MainTabItemMargin, _mainTabMargin);
            ThemeResourceValues.Add(ThemeResourceKey.MainTabItemPadding, _tabPadding);
            ThemeResourceValues.Add(ThemeResourceKey.MainTabItemSelectedBorderThickness,
                _mainTabBorderThicknessSelected);
            ThemeResourceValues.Add(ThemeResourceKey.MainTabItemNotSelectedBorderThickness, _mainTabBorderThickness);

            // All three main-tab weights are Normal, so main tab text does not change weight
            // between states.
            ThemeResourceValues.Add(ThemeResourceKey.MainTabItemFontWeight, FontWeights.Normal);
            ThemeResourceValues.Add(ThemeResourceKey.MainTabItemMouseOverFontWeight, FontWeights.Normal);
            ThemeResourceValues.Add(ThemeResourceKey.MainTabItemSelectedOverFontWeight, FontWeights.Normal);


            ThemeResourceValues.Add(ThemeResourceKey.SecondaryTabItemHeight, _secondaryTabHeight);
            ThemeResourceValues.Add(ThemeResourceKey.SecondaryTabItemMinWidth, _minTabLength);
            ThemeResourceValues.Add(ThemeResourceKey.SecondaryTabItemMargin, _secondaryTabMargin);
            ThemeResourceValues.Add(ThemeResourceKey.SecondaryTabItemPadding, _tabPadding);
            ThemeResourceValues.Add(ThemeResourceKey.SecondaryTabItemSelectedBorderThickness,
                _secondaryTabBorderThicknessSelected);

            ThemeResourceValues.Add(ThemeResourceKey.SecondaryTabItemNotSelectedBorderThickness,
                _secondaryTabBorderThickness);

            ThemeResourceValues.Add(ThemeResourceKey.SecondaryTabItemFontWeight,
                FontWeights.Normal);
            ThemeResourceValues.Add(ThemeResourceKey.SecondaryTabItemMouseOverFontWeight,
                FontWeights.Normal);
            // Only the selected secondary tab is set to Bold; its other states stay Normal.
            ThemeResourceValues.Add(ThemeResourceKey.SecondaryTabItemSelectedOverFontWeight,
                FontWeights.Bold);
        }

        /// <summary>
        /// Holds the dictionary loaded in the constructor; it is read only during construction.
        /// </summary>
        private readonly ResourceDictionary _commonResourceDic;

        /// <summary>
        /// Public and mutable. A value assigned before a CommonTheme is built is the one captured
        /// in its map.
        /// </summary>
        public static double ScrollBarWidth = 10;

        /// <summary>
        /// Static brushes are created once per process and shared by every CommonTheme instance;
        /// every map holds these same objects.
        /// </summary>
        private static readonly SolidColorBrush _brandPurpleColor =
            ColorUtils.SolidColorBrushFromColor(Color.FromRgb(95, 50, 190));

        /// <summary>
        /// No initializer, so this stays 0 unless the XAML supplies BorderRadius.
        /// </summary>
        private readonly double _borderRadius;

        private readonly double _disabledControlOpacity = 0.3;
        private readonly double _progressBarHeight = 10;
        private readonly double _buttonBorderRadius;
        /// <summary>
        /// Defaults used when the XAML lacks SmallSpacing; the constructor may overwrite both,
        /// keeping the second equal to the first times -1.
        /// </summary>
        private readonly double _smallSpacing = 4;
        private readonly double _smallSpacingNegative = -4;

        private static readonly SolidColorBrush _buttonIsDefaultForeground =
            ColorUtils.SolidColorBrushFromColor(Colors.Black);
        private static readonly SolidColorBrush _buttonIsCancelForeground =
            ColorUtils.SolidColorBrushFromColor(Colors.Black);

        /// <summary>
        /// Default and cancel buttons get identical but separate brush instances for foreground,
        /// background and border.
        /// </summary>
        private static readonly SolidColorBrush _buttonIsDefaultBackground =
            ColorUtils.SolidColorBrushFromColor(Color.FromRgb(246, 246, 246));

        private static readonly SolidColorBrush _buttonIsCancelBackground =
            ColorUtils.SolidColorBrushFromColor(Color.FromRgb(246, 246, 246));

        private static readonly SolidColorBrush _buttonIsDefaultBorderBrush =
            ColorUtils.SolidColorBrushFromColor(Color.FromRgb(64, 64, 64));

        private static readonly SolidColorBrush _buttonIsCancelBorderBrush =
            ColorUtils.SolidColorBrushFromColor(Color.FromRgb(64, 64, 64));

        /// <summary>
        /// This brush serves as the hover, pressed and cancel backgrounds below. Those fields refer
        /// to this one object instead of copies.
        /// </summary>
        private static readonly SolidColorBrush _buttonIsDefaultHoverBackground =
            ColorUtils.SolidColorBrushFromColor(Color.FromRgb(229, 241, 251));

        /// <summary>
        /// Static initializers run in textual order, so the source field must stay declared above;
        /// moved below, this would read null.
        /// </summary>
        private static readonly SolidColorBrush _buttonIsDefaultPressedBackground =
            _buttonIsDefaultHoverBackground;

        private static readonly SolidColorBrush _buttonIsCancelHoverBackground =
            _buttonIsDefaultHoverBackground;

        private static readonly SolidColorBrush _buttonIsCancelPressedBackground =
            _buttonIsDefaultHoverBackground;

        /// <summary>
        /// One brush instance is shared by all hover, pressed and focus border states of both
        /// button kinds below; the same ordering rule applies.
        /// </summary>
        private static readonly SolidColorBrush _buttonIsDefaultHoverBorderBrush =
            ColorUtils.SolidColorBrushFromColor(Color.FromRgb(0, 120, 215));

        private static readonly SolidColorBrush _buttonIsDefaultPressedBorderBrush =
            _buttonIsDefaultHoverBorderBrush;

        private static readonly SolidColorBrush _buttonIsDefaultFocusBorderBrush =
            _buttonIsDefaultHoverBorderBrush;

        private static readonly SolidColorBrush _buttonIsCancelHoverBorderBrush =
            _buttonIsDefaultHoverBorderBrush;

        private static readonly SolidColorBrush _buttonIsCancelPressedBorderBrush =
            _buttonIsDefaultHoverBorderBrush;

        private static readonly SolidColorBrush _buttonIsCancelFocusBorderBrush =
            _buttonIsDefaultHoverBorderBrush;


        /// <summary>
        /// Same RGB values as the hover border and hover background, but built as separate brush
        /// instances.
        /// </summary>
        private static readonly SolidColorBrush _progressBarColor =
            ColorUtils.SolidColorBrushFromColor(Color.FromRgb(0, 120, 215));

        private static readonly SolidColorBrush _progressBarBackgroundColor =
            ColorUtils.SolidColorBrushFromColor(Color.FromRgb(229, 241, 251));

        /// <summary>
        /// Public mutable statics. The constructor overwrites DefaultSpacing and MainSpacing from
        /// the XAML, and the helpers read them afterwards.
        /// </summary>
        public static double DefaultSpacing = 5;
        public static double MainSpacing = 10;
        /// <summary>
        /// Readonly and absent from the XAML lookups, so this stays at 15.
        /// </summary>
        public static readonly double MediumSpacing = 15;
        /// <summary>
        /// Computed once from the initial values above, -5 and -10, because static initializers run
        /// in order; the constructor updates them only when the matching key is present.
        /// </summary>
        public static double DefaultSpacingNegative = DefaultSpacing * -1;
        public static double MainSpacingNegative = MainSpacing * -1;

        /// <summary>
        /// Shared by the progress bar border entry; it is a struct, so the map stores its own boxed
        /// copy.
        /// </summary>
        private readonly Thickness _zeroThickness = new Thickness(0, 0, 0, 0);
        private readonly double _controlSmallHeight = 20;
        private readonly double _controlDefaultHeight = 23;
        /// <summary>
        /// Public static, unlike the other heights, and read by both the height and the Button_Big
        /// entries.
        /// </summary>
        public static double ControlBigHeight = 27;
        /// <summary>
        /// Width defaults of 75, 150 and 300 apply when the matching XAML keys are absent.
        /// </summary>
        private readonly double _controlSmallWidth = 75;
        private readonly double _controlMediumWidth = 150;
        private readonly double _controlBigWidth = 300;

        /// <summary>
        /// Left, top, right, bottom: 15 and 20 of horizontal padding and no vertical padding; both
        /// tab kinds use it.
        /// </summary>
        private readonly Thickness _tabPadding = new Thickness(15, 0, 20, 0);
        private readonly double _mainTabHeight = 35;
        private readonly Thickness _mainTabMargin = new Thickness(0, 0, 0, 0);
        /// <summary>
        /// Selected and unselected main tabs both have a 3-unit bottom border only.
        /// </summary>
        private readonly Thickness _mainTabBorderThickness = new Thickness(0, 0, 0, 3);
        private readonly Thickness _mainTabBorderThicknessSelected = new Thickness(0, 0, 0, 3);

        private readonly double _secondaryTabHeight = 25;
        private readonly Thickness _secondaryTabMargin = new Thickness(0, 0, 0, 0);
        /// <summary>
        /// Secondary tabs have a 1-unit border on the left, top and right and none on the bottom,
        /// whether selected or not.
        /// </summary>
        private readonly Thickness _secondaryTabBorderThickness = new Thickness(1, 1, 1, 0);
        private readonly Thickness _secondaryTabBorderThicknessSelected = new Thickness(1, 1, 1, 0);
        /// <summary>
        /// Used for ButtonMinWidth and for both tab kinds' minimum widths.
        /// </summary>
        private readonly double _minButtonLength = 85;
        private readonly double _minTabLength = 85;

        /// <summary>
        /// Both thickness fields are 1, so the thin and default border entries are identical.
        /// </summary>
        private readonly double _borderThinThickness = 1;
        private readonly double _borderDefaultThickness = 1;

        /// <summary>
        /// Font sizes run from 16 down to 9; these fields take nothing from the XAML dictionary.
        /// </summary>
        private readonly double _bigHeaderFontSize = 16;
        private readonly double _mediumHeaderFontSize = 14;
        private readonly double _defaultFontSize = 12;
        private readonly double _mediumFontSize = 11;
        private readonly double _smallFontSize = 9;
    }
}
