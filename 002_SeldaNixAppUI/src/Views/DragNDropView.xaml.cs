using System.Windows.Controls;

namespace SeldaNix.AppUI.Views
{
    /// <summary>
    /// Interaction logic for DragNDropView.xaml
    /// </summary>
    public partial class DragNDropView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DragNDropView()
        {
            // Loads the markup for this view; the code-behind adds no state or handlers of its
            // own.
            InitializeComponent();
        }
    }
}
