/*
 * Code-behind for an overlay window that takes one of two content-share view models as its data
 * context and, once loaded, has the window utilities keep the window out of screen capture. Each
 * constructor throws on a null view model before InitializeComponent runs, so the XAML bindings
 * are set up against a data context that is already there.
 */
using System;
using System.Windows;
using SeldaNix.AppUI.ViewModels.ContentSharing;
using SeldaNix.Windows.Common.Utilities;

namespace SeldaNix.AppUI.Views
{
    /// <summary>
    /// Interaction logic for ContentShareOverlayWindow.xaml
    /// </summary>
    public partial class ContentShareOverlayWindow
    {
        /// <summary>
        /// A bool property that defaults to false; this code-behind neither reads nor writes it.
        /// </summary>
        public static readonly DependencyProperty ShowOverlayProperty =
            DependencyProperty.Register(nameof(ContentShareOverlayWindow.ShowOverlay), typeof (bool),
                typeof (ContentShareOverlayWindow), new PropertyMetadata(false));

        public bool ShowOverlay
        {
            get { return (bool)GetValue(ShowOverlayProperty); }
            set { SetValue(ShowOverlayProperty, value); }
        }

        /// <summary>
        /// Yields null when the data context holds the collaboration view model, because the cast
        /// uses as.
        /// </summary>
        private ContentShareOverlayViewModel ViewModel
        {
            get => DataContext as ContentShareOverlayViewModel;
            set { DataContext = value; }
        }

        public ContentShareOverlayWindow(ContentShareOverlayViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException(nameof(viewModel), @"Failed to create content share overlay window");
            }

            ViewModel = viewModel;

            InitializeComponent();
            Loaded += OnWindowLoaded;
        }

        /// <summary>
        /// The same, over the collaboration version of the view model.
        /// </summary>
        public ContentShareOverlayWindow(ViewModels.Collaboration.ContentShareOverlayViewModel viewModel)
        {
            DataContext = viewModel ?? throw new ArgumentNullException(nameof(viewModel), @"Failed to create content share overlay window");
            InitializeComponent();
            Loaded += OnWindowLoaded;
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // exclude content share overlay window from screen capture
            WindowUtilities.ExcludeWindowFromCapture(this);
        }
    }
}
