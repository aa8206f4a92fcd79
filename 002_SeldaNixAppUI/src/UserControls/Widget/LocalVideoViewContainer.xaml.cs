/*
 * Code-behind for a user control defined entirely in XAML; the constructor only loads that markup.
 */
using System.Windows.Controls;

namespace SeldaNix.AppUI.UserControls.Widget
{
    /// <summary>
    /// Interaction logic for LocalVideoViewContainer.xaml
    /// </summary>
    public partial class LocalVideoViewContainer : UserControl
    {
        public LocalVideoViewContainer()
        {
            InitializeComponent();
        }
    }
}
