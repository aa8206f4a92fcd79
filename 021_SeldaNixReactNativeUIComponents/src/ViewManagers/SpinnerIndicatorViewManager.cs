using SeldaNix.ReactNative.UIComponents.Controls;
using SeldaNix.ReactNative.UIComponents.DTOs;
using ReactNative.Bridge;
using ReactNative.UIManager;
using ReactNative.UIManager.Annotations;
using System;
using System.Windows.Media;

namespace SeldaNix.ReactNative.UIComponents.ViewManagers
{
    /// <summary>
    /// Represents the view manager for the spinner indicator view.
    /// </summary>
    public sealed class SpinnerIndicatorViewManager : SimpleViewManager<SpinnerIndicator>
    {
        /// <inheritdoc/>
        public override string Name
        {
            get
            {
                // The string is the native component name the JavaScript side requires by;
                // renaming it breaks every existing usage.
                return "RCTSpinnerIndicator";
            }
        }

        private ReactContext Context { get; }

        public SpinnerIndicatorViewManager(ReactContext reactContext)
        {
            // The context is kept only for the lifetime of this manager; a null one fails at
            // construction rather than on first use.
            Context = reactContext ?? throw new ArgumentNullException("reactContext", "Failed to create spinner indicator view manager");
        }

        /// <summary>
        /// Creates the spinner indicator view instance.
        /// </summary>
        /// <param name="reactContext">The react context.</param>
        /// <returns>
        /// The view instance.
        /// </returns>
        protected override SpinnerIndicator CreateViewInstance(ThemedReactContext reactContext)
        {
            try
            {
                // Spinners start animating as soon as they are created, before any "animating"
                // prop arrives.
                var spinner = new SpinnerIndicator
                {
                    IsAnimating = true
                };

                return spinner;
            }
            catch (Exception)
            {
                // The original exception is discarded, so only this message reaches the caller.
                throw new InvalidOperationException("Failed to create 'SpinnerIndicatorViewManager' instance");
            }
        }

        /// <summary>
        /// Called when view is detached from view manager.
        /// </summary>
        /// <param name="reactContext">The React context to use when creating the native view.</param>
        /// <param name="view">The view.</param>
        public override void OnDropViewInstance(ThemedReactContext reactContext, SpinnerIndicator view)
        {
            // Ignore if the instance is null
            if (view is null) return;

            // Null views return early so the base class never sees a null instance.
            base.OnDropViewInstance(reactContext, view);
        }

        /// <summary>
        /// Sets the animating state of the spinner.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="value"></param>
        [ReactProp("animating")]
        public void SetAnimating(SpinnerIndicator view, bool value)
        {
            if (view != null)
            {
                view.IsAnimating = value;
            }
        }

        /// <summary>
        /// Sets the animation mode.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="value"></param>
        [ReactProp("animationMode")]
        public void SetAnimationMode(SpinnerIndicator view, string value)
        {
            if(view is null) return;

            /// safe enum parsing
            /// default value is <see cref="SpinnerAnimationMode.Normal"/>
            if (!Enum.TryParse(value, true, out SpinnerAnimationMode result))
            {
                // Null, empty or unknown strings fall back to Normal, so the view's validation
                // callback never rejects a value set from here.
                result = SpinnerAnimationMode.Normal;
            }

            view.AnimationMode = result;
        }

        /// <summary>
        /// Sets the color of the spinner foreground color.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="color"></param>
        [ReactProp("color", CustomType = "Color")]
        public void SetColor(SpinnerIndicator view, uint? color)
        {
            if (view != null)
            {
                // A cleared colour (null) resets to gray rather than leaving the previous brush in
                // place.
                view.Foreground = color.HasValue ? new SolidColorBrush(ColorHelpers.Parse(color.Value)) : new SolidColorBrush(Colors.Gray);
            }
        }

        /// <summary>
        /// Sets the track color.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="color"></param>
        [ReactProp("trackColor", CustomType = "Color")]
        public void SetTrackColor(SpinnerIndicator view, uint? color)
        {
            if (view != null)
            {
                // A cleared track colour becomes transparent, which hides the track even if its
                // thickness is non-zero.
                view.TrackBrush = color.HasValue ? new SolidColorBrush(ColorHelpers.Parse(color.Value)) : new SolidColorBrush(Colors.Transparent);
            }
        }

        /// <summary>
        /// Sets the background color.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="color"></param>
        [ReactProp("backgroundColor", CustomType = "Color")]
        public void SetBackgroundColor(SpinnerIndicator view, uint? color)
        {
            if (view != null)
            {
                view.Background = color.HasValue ? new SolidColorBrush(ColorHelpers.Parse(color.Value)) : new SolidColorBrush(Colors.Transparent);
            }
        }

        /// <summary>
        /// Sets the indicator size (should get confined from 0 to 100)
        /// </summary>
        /// <param name="view"></param>
        /// <param name="value"></param>
        [ReactProp("indicatorSize")]
        public void SetIndicatorSize(SpinnerIndicator view, double value)
        {
            if (view != null)
            {
                // constrain the value if lower than the lower limit.
                if (value < 0) value = 0;

                // constrain the lower if it exceeds the upper limit.
                if (value > 100) value = 100;

                // The clamped size is written to the progress Value, so it is read on a 0 to 100
                // scale.
                view.Value = value;
            }
        }

        /// <summary>
        /// Sets the indicator thickness (<see cref="SpinnerIndicator"/>.)
        /// </summary>
        /// <param name="view"></param>
        /// <param name="value"></param>
        [ReactProp("indicatorThickness")]
        public void SetIndicatorThickness(SpinnerIndicator view, double value)
        {
            if (view != null)
            {
                // at least 1px, for visibility
                if (value < 0) value = 1;

                // Only negatives are replaced; zero passes through unchanged, so a thickness of 0
                // is still possible.
                view.IndicatorThickness = value;
            }
        }

        /// <summary>
        /// Sets the spinner track thickness (<see cref="SpinnerIndicator"/>.)
        /// </summary>
        /// <param name="view"></param>
        /// <param name="value"></param>
        [ReactProp("trackThickness")]
        public void SetTrackThickness(SpinnerIndicator view, double value)
        {
            if (view != null)
            {
                // 0px means, no track.
                if (value < 0) value = 0;

                // Negative thickness is clamped to 0, which draws no track.
                view.TrackThickness = value;
            }
        }

        /// <summary>
        /// Sets the whipping scale (<see cref="SpinnerIndicator"/>.)
        /// </summary>
        /// <param name="view"></param>
        /// <param name="value"></param>
        [ReactProp("whippingScale")]
        public void SetWhippingScale(SpinnerIndicator view, int value)
        {
            if (view != null)
            {
                // Values snap up to the next step of 25. For example 10 becomes 25, 30 becomes 50,
                // 60 becomes 75 and 140 becomes 100.
                if (value < 0)
                {
                    value = 0;
                }

                if (value > 0 && value < 25)
                {
                    value = 25;
                }

                // Exactly 25, 50 and 75 match none of these ranges and are kept, while values from
                // 76 to 99 pass through unsnapped.
                if (value > 25 && value < 50)
                {
                    value = 50;
                }

                if (value > 50 && value < 75)
                {
                    value = 75;
                }

                if (value > 100)
                {
                    value = 100;
                }

                view.WhippingScale = value;
            }
        }
    }
}
