using System.Windows;
using SeldaNix.MediaClient.ViewModels;

namespace SeldaNix.MediaClient.Views
{
    /// <summary>
    /// The window that shows one media stream; the video window service moves, clips and parents it.
    /// </summary>
    public partial class VideoControlHostWindow : Window
    {
        internal VideoControlHostWindow(VideoControlHostWindowViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
