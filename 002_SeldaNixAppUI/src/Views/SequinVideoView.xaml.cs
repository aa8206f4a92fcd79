/*
 * Code-behind for a user control that only loads its XAML.
 */
using System.Windows.Controls;

namespace SeldaNix.AppUI.Views
{
    public partial class SequinVideoView : UserControl
    {
        public SequinVideoView()
        {
            InitializeComponent();
        }
    }
}
