/*
 * Code-behind for a XAML user control whose constructor only loads its markup.
 */
using System.Windows.Controls;

namespace SeldaNix.AppUI.Views
{
    /// <summary>
    /// Interaction logic for LiveReactionSimulationControlPanel.xaml
    /// </summary>
    public partial class LiveReactionSimulationControlPanel : UserControl
    {
        public LiveReactionSimulationControlPanel()
        {
            InitializeComponent();
        }
    }
}
