/*
 * Code-behind for a user control whose only logic is the constructor loading its XAML content
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace SeldaNix.AppUI.UserControls.Widget
{
    /// <summary>
    /// Interaction logic for VerticallyStackedLayoutView.xaml
    /// </summary>
    public partial class VerticallyStackedLayoutView : UserControl
    {
        public VerticallyStackedLayoutView()
        {
            InitializeComponent();
        }
    }
}
