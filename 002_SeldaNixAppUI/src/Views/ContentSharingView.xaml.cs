using System;
using System.Windows.Controls;
using SeldaNix.AppUI.ViewModels.ContentSharing;

namespace SeldaNix.AppUI.Views
{
    /// <summary>
    /// Interaction logic for ContentSharingView.xaml
    /// </summary>
    public partial class ContentSharingView
    {
        /// <summary>
        ///Gets key
        /// </summary>
        public Guid Key { get; } = Guid.NewGuid();

        /// <summary>
        /// Ctor this will be used for DataTemplate as it does not have any parameter.
        /// </summary>
        public ContentSharingView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Ctor used to set the view model on data context.
        /// </summary>
        /// <param name="viewModel"><see cref="ContentSharingViewModel"/></param>
        public ContentSharingView(ContentSharingViewModel viewModel)
        {
            // Set before InitializeComponent so bindings resolve against this view model during
            // the first load.
            DataContext = viewModel;
            InitializeComponent();
        }

        /// <summary>
        /// Ctor used to set the collaboration view model on data context.
        /// </summary>
        public ContentSharingView(ViewModels.Collaboration.ContentSharingViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
