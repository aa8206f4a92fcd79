/*
 * User control for a microphone level meter that turns Level, accepted between 0 and 10, into
 * three derived values: an indicator height, a vertical offset and a scaled indicator value. Each
 * derived value comes from its coerce callback, which reads Level and ignores whatever value was
 * assigned. Setting Level runs OnValueChanged, which puts back the old value if the new one is out
 * of range and then re-coerces all three. Minimum and Maximum only set the output range of the
 * scaled value, not the accepted range of Level.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SeldaNix.AppUI.Views
{
    /// <summary>
    /// Microphone meter view. <see cref="Level" /> holds the measured value, which is decomposed
    /// into the indicator values used both by the horizontal and the vertical views.
    /// </summary>
    public partial class MicrophoneView : UserControl
    {
        /// <summary>
        /// Fixed input range for Level, separate from the Minimum and Maximum properties, which
        /// default to 0 and 100 and give only the output range.
        /// </summary>
        private const double MinimumValue = 0.0d;
        private const double MaximumValue = 10.0d;
        /// <summary>
        /// Vertical offset at Level 0; it drops by one for each unit of Level, so Level 10 gives 4.
        /// </summary>
        private const double BaseIndicatorVerticalOffset = 14.0d;

        #region dependency properties

        /// <summary>
        /// Registered with a literal name rather than nameof, so renaming ViewMode means changing
        /// this string too.
        /// </summary>
        public static readonly DependencyProperty ViewModeProperty = DependencyProperty.Register(
            "ViewMode", typeof (string), typeof (MicrophoneView), new PropertyMetadata("IconView"));

        /// <summary>
        /// The default brush in the metadata is one instance, shared by every MicrophoneView that
        /// doesn't set its own.
        /// </summary>
        public static readonly DependencyProperty OutlineBrushProperty = DependencyProperty.Register(
            nameof(OutlineBrush), typeof (Brush), typeof (MicrophoneView),
            new PropertyMetadata(new SolidColorBrush(Colors.White)));

        public static readonly DependencyProperty IndicatorBrushProperty = DependencyProperty.Register(
            nameof(IndicatorBrush), typeof (Brush), typeof (MicrophoneView),
            new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            nameof(Minimum), typeof (double), typeof (MicrophoneView), new PropertyMetadata(MinimumValue));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            nameof(Maximum), typeof (double), typeof (MicrophoneView), new PropertyMetadata(100.0d));

        /// <summary>
        /// Every change goes through OnValueChanged, which validates the value and refreshes the
        /// derived properties.
        /// </summary>
        public static readonly DependencyProperty LevelProperty = DependencyProperty.Register(
            nameof(Level), typeof (double), typeof (MicrophoneView),
            new PropertyMetadata(0.0d, OnValueChanged));

        /// <summary>
        /// The value always comes from Level through CoerceIndicatorHeight; the change callback
        /// does nothing.
        /// </summary>
        public static readonly DependencyProperty IndicatorHeightProperty =
            DependencyProperty.Register(
                nameof(IndicatorHeight), typeof (double), typeof (MicrophoneView),
                new PropertyMetadata(0.0d, OnIndicatorHeightChanged,
                    CoerceIndicatorHeight));

        // vertical view parameters
        public static readonly DependencyProperty IndicatorVerticalOffsetProperty =
            DependencyProperty.Register(
                nameof(IndicatorVerticalOffset), typeof (double), typeof (MicrophoneView),
                new PropertyMetadata(BaseIndicatorVerticalOffset,
                    OnIndicatorVerticalOffsetChanged,
                    CoerceIndicatorVerticalOffset));

        public static readonly DependencyProperty VerticialViewIndicatorValueProperty =
            DependencyProperty
                .Register(
                    nameof(VerticialViewIndicatorValue), typeof (double), typeof (MicrophoneView),
                    new PropertyMetadata(0.0d, OnVerticialViewIndicatorValueChanged,
                        CoerceVerticialViewIndicatorValue));

        #endregion dependency properties

        public MicrophoneView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// View mode property used to control the view xaml resource 
        /// could be MicrophoneView of one of the indicator animation
        /// </summary>
        public string ViewMode
        {
            get { return (string) GetValue(ViewModeProperty); }
            set { SetValue(ViewModeProperty, value); }
        }

        /// <summary>
        /// Outline indicator Brush drive the Meter outline color
        /// </summary>
        public Brush OutlineBrush
        {
            get { return (Brush) GetValue(OutlineBrushProperty); }
            set { SetValue(OutlineBrushProperty, value); }
        }

        /// <summary>
        /// <see cref="IndicatorBrushProperty"/>
        /// </summary>
        public Brush IndicatorBrush
        {
            get { return (Brush) GetValue(IndicatorBrushProperty); }
            set { SetValue(IndicatorBrushProperty, value); }
        }

        /// <summary>
        /// <see cref="Minimum"/> dependency property
        /// </summary>
        public double Minimum
        {
            get { return (double) GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        /// <summary>
        /// <see cref="MaximumProperty"/>
        /// </summary>
        public double Maximum
        {
            get { return (double) GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        /// <see cref="Level"/>
        public double Level
        {
            get { return (double) GetValue(LevelProperty); }
            set { SetValue(LevelProperty, value); }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MicrophoneView thiz = (MicrophoneView)d;
            double newValue = (double) e.NewValue;

            // Input such as 12 or -1 is refused by setting Level back to the old value; that
            // nested set re-enters this callback with the valid old value before this call goes
            // on.
            if (newValue < 0 || newValue > MaximumValue)
            {
                thiz.Level = (double)e.OldValue;
            }
            
            // Re-running the coerce callbacks is what recomputes the three derived values from the
            // current Level; without it they would keep values worked out from the earlier Level.
            thiz.CoerceValue(IndicatorHeightProperty);
            thiz.CoerceValue(IndicatorVerticalOffsetProperty);
            thiz.CoerceValue(VerticialViewIndicatorValueProperty);
        }

        /// <summary>
        /// <see cref="IndicatorHeight"/>
        /// </summary>
        public double IndicatorHeight
        {
            get { return (double) GetValue(IndicatorHeightProperty); }
            set { SetValue(IndicatorHeightProperty, value); }
        }

        private static void OnIndicatorHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static object CoerceIndicatorHeight(DependencyObject d, object value)
        {
            MicrophoneView thiz = (MicrophoneView)d;
            // Level 7.5 gives a height of 7.5, and an out-of-range Level gives 0.
            if (thiz.Level < 0 || thiz.Level > MaximumValue)
            {
                return 0.0d;
            }
            return thiz.Level;
        }

        /// <summary>
        /// <see cref="IndicatorVerticalOffsetProperty"/>
        /// </summary>
        public double IndicatorVerticalOffset
        {
            get { return (double) GetValue(IndicatorVerticalOffsetProperty); }
            set { SetValue(IndicatorVerticalOffsetProperty, value); }
        }

        private static void OnIndicatorVerticalOffsetChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
        }

        private static object CoerceIndicatorVerticalOffset(DependencyObject d, object value)
        {
            MicrophoneView thiz = (MicrophoneView)d;
            if (thiz.Level < MicrophoneView.MinimumValue ||
                thiz.Level > MicrophoneView.MaximumValue)
            {
                return BaseIndicatorVerticalOffset;
            }

            // Level 3 gives 14 - 3 = 11; Level 0 gives 14.
            return BaseIndicatorVerticalOffset - thiz.Level;
        }

        /// <summary>
        /// <see cref="VerticialViewIndicatorValueProperty"/>
        /// </summary>
        public double VerticialViewIndicatorValue
        {
            get { return (double) GetValue(VerticialViewIndicatorValueProperty); }
            set { SetValue(VerticialViewIndicatorValueProperty, value); }
        }

        private static void OnVerticialViewIndicatorValueChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
        }

        private static object CoerceVerticialViewIndicatorValue(DependencyObject d, object value)
        {
            MicrophoneView thiz = (MicrophoneView)d;
            if (thiz.Level < MicrophoneView.MinimumValue ||
                thiz.Level > MicrophoneView.MaximumValue)
            {
                // An out-of-range Level maps to the constant 0, not to the Minimum property.
                return MicrophoneView.MinimumValue;
            }
            // linear mapping y = ax + b calculated from two points
            // with the default range: y(10) = 100 and y(0) = 0, so a = 10, b = 0
            // so formula: y = 10 * x
            return thiz.Minimum + (thiz.Level - MicrophoneView.MinimumValue)
                   * (thiz.Maximum - thiz.Minimum) /
                   (MicrophoneView.MaximumValue - MicrophoneView.MinimumValue);
        }

        /// <summary>
        /// A new Guid for each control instance, fixed for its lifetime.
        /// </summary>
        public Guid Key { get; } = Guid.NewGuid();
    }
}
