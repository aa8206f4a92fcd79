using System.Windows.Controls;

namespace SeldaNix.AppUI.Views
{
    /// <summary>
    /// Interaction logic for ContentShareDetailsView.xaml
    /// </summary>
    public partial class ContentShareDetailsView : UserControl
    {
        /// <summary>
        /// ctor
        /// </summary>
        public ContentShareDetailsView()
        {
            // Loads the markup for this view; data comes from an inherited data context.
            InitializeComponent();
        }
    }
}
