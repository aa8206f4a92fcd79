using SeldaNix.ReactNative.UIComponents.DTOs;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SeldaNix.ReactNative.UIComponents.Controls
{
    /// <summary>
    /// Represents a spinner, a busy indicator.
    /// </summary>
    public class SpinnerIndicator : CircularProgressBar
    {
        #region [init]

        /// <summary>
        /// If true the spinner should start/continue animating, or stop otherwise.
        /// True by default.
        /// </summary>
        public static readonly DependencyProperty IsAnimatingProperty =
            DependencyProperty.Register("IsAnimating", typeof(bool), typeof(SpinnerIndicator),
                new PropertyMetadata(true, OnIsAnimatingChanged)
            );

        /// <summary>
        /// The animation mode that this spinner should perform. 
        /// </summary>
        public static readonly DependencyProperty AnimationModeProperty =
            DependencyProperty.Register("AnimationMode", typeof(SpinnerAnimationMode), typeof(SpinnerIndicator),
                new FrameworkPropertyMetadata(SpinnerAnimationMode.Normal, FrameworkPropertyMetadataOptions.None, OnAnimationModeChanged), ValidateAnimationModeValue
            );

        /// <summary>
        /// Override for dependency properties.
        /// </summary>
        static SpinnerIndicator()
        {
            // Without this override the control would use the CircularProgressBar template instead
            // of its own default style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SpinnerIndicator), new FrameworkPropertyMetadata(typeof(SpinnerIndicator)));
        }


        /// <summary>
        /// Initializes a new spinner.
        /// </summary>
        public SpinnerIndicator()
        {
            // The constructor sets IsIndeterminate to true to match the IsAnimating default of
            // true, since the change callback does not run for default values.
            IsIndeterminate = true;
        }

        #endregion

        #region [dependency properties]

        /// <summary>
        /// Gets or sets the value of <see cref="IsAnimatingProperty"/>.
        /// </summary>
        public bool IsAnimating
        {
            get
            {
                return (bool)GetValue(IsAnimatingProperty);
            }
            set
            {
                SetValue(IsAnimatingProperty, value);
            }
        }
        /// <summary>
        /// Handles <see cref="IsAnimating"/> changing.
        /// </summary>
        /// <param name="d">The dependency object that has been changed.</param>
        /// <param name="e">Event arguments.</param>
        private static void OnIsAnimatingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // IsAnimating is mirrored onto IsIndeterminate, so when it stops animating the control
            // shows its determinate Value.
            if (d is ProgressBar p && e.NewValue is bool val)
            {
                p.IsIndeterminate = val;
            }
        }

        /// <summary>
        /// Gets or sets the value of <see cref="AnimationModeProperty"/>.
        /// </summary>
        public SpinnerAnimationMode AnimationMode
        {
            get
            {
                return (SpinnerAnimationMode)GetValue(AnimationModeProperty);
            }
            set
            {
                SetValue(AnimationModeProperty, value);
            }
        }
        /// <summary>
        /// Handles <see cref="AnimationMode"/> changing.
        /// </summary>
        /// <param name="d">The dependency object that has been changed.</param>
        /// <param name="e">Event arguments.</param>
        private static void OnAnimationModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Animation mode maps to IsFullyIndeterminate: Whipping sets it to true, and Normal or
            // any other value sets it to false.
            if (d is CircularProgressBar p)
            {
                switch ((SpinnerAnimationMode)e.NewValue)
                {
                    case SpinnerAnimationMode.Normal:
                    default:
                        {
                            p.IsFullyIndeterminate = false;
                        }
                        break;

                    case SpinnerAnimationMode.Whipping:
                        {
                            p.IsFullyIndeterminate = true;
                        }
                        break;
                }
                
            }

        }
        /// <summary>
        /// Validates the spinner animation mode value.
        /// </summary>
        /// <param name="value"></param>
        /// <returns>True of valid value, false otherwise.</returns>
        private static bool ValidateAnimationModeValue(object value)
        {
            // The cast assumes the value is a SpinnerAnimationMode. Any integer outside the two
            // defined members fails validation, and SetValue then throws.
            var x = (SpinnerAnimationMode)value;
            return x == SpinnerAnimationMode.Normal || x == SpinnerAnimationMode.Whipping;
        }

        #endregion
    }

    /// <summary>
    /// Represents a circular progress bar control.
    /// </summary>
    public class CircularProgressBar : ProgressBar
    {
        /// <summary>
        /// Denotes if the progress bar animation is "fully"
        /// </summary>
        public static readonly DependencyProperty IsFullyIndeterminateProperty =
            DependencyProperty.Register("IsFullyIndeterminate", typeof(bool), typeof(CircularProgressBar), new PropertyMetadata(false));

        /// <summary>
        /// The main indicator thickness.
        /// </summary>
        public static readonly DependencyProperty IndicatorThicknessProperty =
            DependencyProperty.Register("IndicatorThickness", typeof(double), typeof(CircularProgressBar), new PropertyMetadata(3.0));

        /// <summary>
        /// The track thickness.
        /// </summary>
        public static readonly DependencyProperty TrackThicknessProperty =
            DependencyProperty.Register("TrackThickness", typeof(double), typeof(CircularProgressBar), new PropertyMetadata(0.0));

        /// <summary>
        /// Circular progress track brush.
        /// </summary>
        public static readonly DependencyProperty TrackBrushProperty =
            DependencyProperty.Register("TrackBrush", typeof(Brush), typeof(CircularProgressBar), new PropertyMetadata(new SolidColorBrush(Colors.Transparent)));

        /// <summary>
        /// The scale for whipping transition (getting bigger when animating)
        /// </summary>
        public static readonly DependencyProperty WhippingScaleProperty =
            DependencyProperty.Register("WhippingScale", typeof(int), typeof(CircularProgressBar), new PropertyMetadata(100));


        static CircularProgressBar()
        {
            // This gives the base control its own default style key, so the theme must supply a
            // style for CircularProgressBar.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CircularProgressBar), new FrameworkPropertyMetadata(typeof(CircularProgressBar)));
        }

        /// <summary>
        /// Initializes a new instance of <see cref="CircularProgressBar"/>.
        /// </summary>
        public CircularProgressBar()
        {
        }


        /// <summary>
        /// Gets or sets an indication if the animation is "fully" or basic animation.
        /// </summary>
        public bool IsFullyIndeterminate
        {
            get
            {
                return (bool)GetValue(IsFullyIndeterminateProperty);
            }
            set
            {
                SetValue(IsFullyIndeterminateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the indicator thickness.
        /// </summary>
        public double IndicatorThickness
        {
            get
            {
                return (double)GetValue(IndicatorThicknessProperty);
            }
            set
            {
                SetValue(IndicatorThicknessProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the track thickness.
        /// </summary>
        public double TrackThickness
        {
            get
            {
                return (double)GetValue(TrackThicknessProperty);
            }
            set
            {
                SetValue(TrackThicknessProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the track brush.
        /// </summary>
        public Brush TrackBrush
        {
            get
            {
                return (Brush)GetValue(TrackBrushProperty);
            }
            set
            {
                SetValue(TrackBrushProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the whipping scale.
        /// </summary>
        public int WhippingScale
        {
            get
            {
                return (int)GetValue(WhippingScaleProperty);
            }
            set
            {
                SetValue(WhippingScaleProperty, value);
            }
        }
    }
}
