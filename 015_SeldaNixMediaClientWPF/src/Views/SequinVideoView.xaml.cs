/*
 * Code-behind that only loads the view's XAML through InitializeComponent.
 */
using System.Windows.Controls;

namespace SeldaNix.MediaClient.WPF.Views {
    public partial class SequinVideoView : UserControl {
        public SequinVideoView() {
            InitializeComponent();
        }
    }
}
