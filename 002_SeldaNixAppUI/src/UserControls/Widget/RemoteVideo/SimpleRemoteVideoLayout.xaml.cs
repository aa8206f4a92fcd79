/*
 * Code-behind for a user control; its constructor only builds the markup-defined content by
 * calling InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace SeldaNix.AppUI.UserControls.Widget.RemoteVideo
{
    /// <summary>
    /// Interaction logic for SimpleRemoteVideoLayout.xaml
    /// </summary>
    public partial class SimpleRemoteVideoLayout : UserControl
    {
        public SimpleRemoteVideoLayout()
        {
            InitializeComponent();
        }
    }
}
