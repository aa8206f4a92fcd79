/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace SeldaNix.AppUI.UserControls.Widget.RemoteVideo
{
    /// <summary>
    /// Interaction logic for RemoteVideoLayout.xaml
    /// </summary>
    public partial class RemoteVideoLayout : UserControl
    {
        public RemoteVideoLayout()
        {
            InitializeComponent();
        }
    }
}
