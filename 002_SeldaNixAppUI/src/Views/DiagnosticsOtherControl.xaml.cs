using System.Windows.Controls;

namespace SeldaNix.AppUI.Views
{
    /// <summary>
    /// Interaction logic for DiagnosticsOtherControl.xaml
    /// </summary>
    public partial class DiagnosticsOtherControl : UserControl
    {
        /// <summary>
        /// Default constructor - so you'll be able to edit the view in the designer.
        /// </summary>
        public DiagnosticsOtherControl()
        {
            // Loads the markup for this control; any data it shows comes from an inherited data
            // context.
            InitializeComponent();
        }
    }
}
