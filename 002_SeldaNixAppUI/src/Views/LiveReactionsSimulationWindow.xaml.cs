using System.Windows;
using SeldaNix.AppUI.ViewModels;

namespace SeldaNix.AppUI.Views
{
    /// <summary>
    /// Interaction logic for LiveReactionsSimulationWindow.xaml
    /// </summary>
    public partial class LiveReactionsSimulationWindow : Window
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LiveReactionsSimulationWindow"/> class.
        /// </summary>
        /// <param name="dataContext">
        /// The live reactions simulation view model.
        /// </param>
        public LiveReactionsSimulationWindow(LiveReactionsSimulationViewModel dataContext)
        {
            InitializeComponent();
            // Set after InitializeComponent so bindings resolve against the supplied view model;
            // the window never creates its own.
            DataContext = dataContext;
        }
    }
}
