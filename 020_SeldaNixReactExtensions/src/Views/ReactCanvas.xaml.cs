/*
 * WPF user control that holds a ReactNativeHost in a bindable Source dependency property, which
 * defaults to null.
 */
using System.Windows;
using System.Windows.Controls;

namespace SeldaNix.ReactExtensions.Views
{
    /// <summary>
    /// Interaction logic for ReactCanvas.xaml.
    /// </summary>
    public partial class ReactCanvas : UserControl
    {
        public ReactNativeHost Source
        {
            get { return (ReactNativeHost)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        /// <summary>
        /// The registered name "Source" must match the wrapper property, because XAML bindings set
        /// the value through this registration and skip the wrapper.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register(
                "Source",
                typeof(ReactNativeHost),
                typeof(ReactCanvas),
                new PropertyMetadata(null)
                );

        public ReactCanvas()
        {
            InitializeComponent();
        }
    }
}
