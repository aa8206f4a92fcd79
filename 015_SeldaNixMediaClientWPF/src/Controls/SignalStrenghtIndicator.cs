using System.Windows;
using System.Windows.Controls;

namespace SeldaNix.MediaClient.WPF.Controls
{
    /// <summary>
    ///     Control emulating a typical three green bar signal strength indicator (0-3 bars)  
    /// </summary>
    public class SignalStrenghtIndicator : Control
    {
        /// <summary>
        ///     Identifies the SignalStrenghtLevel dependency property.
        /// </summary>
        public static readonly DependencyProperty SignalStrenghtLevelProperty;

        /// <summary>
        ///     Initializes the <see cref="SignalStrenghtIndicator"/> class.
        /// </summary>
        static SignalStrenghtIndicator()
        {
            // The default level is 1 bar, not 0, so an unset indicator shows one bar. No coerce or
            // validate callback exists, so values outside 0 to 3 are stored as given.
            SignalStrenghtLevelProperty = DependencyProperty.Register("SignalStrenghtLevel", typeof (int),
                typeof (SignalStrenghtIndicator), new PropertyMetadata(1));

            // Without this override the control would pick up the base Control style and render
            // nothing, since its look comes only from a theme style keyed on this type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SignalStrenghtIndicator),
               new FrameworkPropertyMetadata(typeof(SignalStrenghtIndicator)));
        }

        /// <summary>
        ///     Gets or sets the lenght of the signal strenght indicator (0-3 bars).
        /// </summary>
        public int SignalStrenghtLevel
        {
            // The CLR wrapper must only call GetValue and SetValue, because bindings and styles
            // set the dependency property directly and skip this property.
            get { return (int) GetValue(SignalStrenghtLevelProperty); }
            set { SetValue(SignalStrenghtLevelProperty, value); }
        }
    }
}
