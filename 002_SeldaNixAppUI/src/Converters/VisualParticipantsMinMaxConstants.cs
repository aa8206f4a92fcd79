namespace SeldaNix.AppUI.Converters
{
    /// <summary>
    ///     Set of constants used when scaling the fontsize and icon size between the range of 0 and 100.
    ///     And the constants for video thumbnail heights and content warning icon font size.
    /// </summary>
    internal static class VisualParticipantsMinMaxConstants
    {
        /// <summary>
        ///     The minimum font size.
        /// </summary>
        public const double FontSizeMinSize = 5;

        /// <summary>
        ///     The maximum font size.
        /// </summary>
        public const double FontSizeMaxSize = 95;

        /// <summary>
        ///     The minimum icon size.
        /// </summary>
        public const double IconMinSize = 18;

        /// <summary>
        ///     The maximum icon size.
        /// </summary>
        public const double IconMaxSize = 220;

        /// <summary>
        ///     The minimum Phone icon size.
        /// </summary>
        public const double PhoneIconMinSize = 9;

        /// <summary>
        ///     The maximum Phone icon size.
        /// </summary>
        public const double PhoneIconMaxSize = 96;

        /// <summary>
        ///     The medium thumbnail height.
        /// </summary>
        public const double ThumbnailMediumHeight = 45;

        /// <summary>
        ///     The large thumbnail height.
        /// </summary>
        public const double ThumbnailLargeHeight = 75;

        /// <summary>
        ///     The warning icon fontsize for the small size Phone thumbnail.
        /// </summary>
        public const double WarningIconSmallSize = 10;

        /// <summary>
        ///     The warning icon fontsize for the medium size thumbnail.
        /// </summary>
        public const double WarningIconMediumSize = 13;

        /// <summary>
        ///     The warning icon fontsize for the large size thumbnail.
        /// </summary>
        public const double WarningIconLargeSize = 16;

        /// <summary>
        ///     The extra-large thumbnail height.
        /// </summary>
        public const double ThumbnailExtraLargeHeight = 225;

        /// <summary>
        ///     The maximum warning icon size.
        /// </summary>
        public const double WarningIconMaxSize = 48;

        /// <summary>
        ///     The amount by which the icon grows on auto set color icons.
        /// </summary>
        public const double WarningIconIncreaseAmount = 100;

        /// <summary>
        ///     The amount by which to increase the size of some icons so they appear
        ///     the same as EVA or Synapse icons.
        /// </summary>
        public const double WarningIconSizeInflationRatio = 0.1;

        /// <summary>
        ///     The size in device independent pixels of the tiny SelfView element.
        /// </summary>
        public const double SelfViewTinySize = 45;

        /// <summary>
        ///     The size in device independent pixels of the small SelfView element.
        /// </summary>
        public const double SelfViewSmallSize = 90;

        /// <summary>
        ///     The size in device independent pixels of the medium SelfView element.
        /// </summary>
        public const double SelfViewMediumSize = 180;

        /// <summary>
        ///     The thickness of the tiny SelfView element stroke.
        /// </summary>
        public const double SelfViewTinyStrokeThickness = 1;

        /// <summary>
        ///     The thickness of the small SelfView element stroke.
        /// </summary>
        public const double SelfViewSmallStrokeThickness = 1.5;

        /// <summary>
        ///     The thickness of the medium SelfView element stroke.
        /// </summary>
        public const double SelfViewMediumStrokeThickness = 2;

        /// <summary>
        ///     The thickness of the large SelfView element stroke.
        /// </summary>
        public const double SelfViewLargeStrokeThickness = 3;
    }
}
