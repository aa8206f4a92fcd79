/*
 * Code-behind for a layout user control defined in XAML; its constructor only loads the markup,
 * with no added logic.
 */
using System.Windows.Controls;
using SeldaNix.MediaClient.WPF.Controls;

namespace SeldaNix.AppUI.UserControls.Widget
{
    /// <summary>
    /// Interaction logic for PictureInPictureLayoutView.xaml
    /// </summary>
    public partial class PictureInPictureLayoutView: UserControl
    {
        public PictureInPictureLayoutView()
        {
            InitializeComponent();
        }
    }
}
