using SeldaNix.AppUI.ViewModels.Diagnostics;
using System.Windows;

namespace SeldaNix.AppUI.Views
{
    /// <summary>
    /// Interaction logic for DiagnosticsWindow.xaml
    /// </summary>
    public partial class DiagnosticsWindow : Window
    {
        /// <summary>
        /// Constructor that sets the given view model as data context.
        /// </summary>
        public DiagnosticsWindow(DiagnosticsViewModel dataContext)
        {
            // Builds the visual tree from the XAML before the data context is assigned, so the
            // bindings exist when the context arrives.
            InitializeComponent();

            // A null view model is not assigned, which leaves any inherited or XAML-set data
            // context in place.
            if (dataContext is not null)
            {
                this.DataContext = dataContext;
            }
        }
    }
}
