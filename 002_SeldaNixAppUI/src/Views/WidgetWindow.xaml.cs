using System;
using System.Linq;
using System.Windows;
using SeldaNix.AppUI.DTOs.Widget;
using SeldaNix.AppUI.ViewModels.Widget;
using CSize = SeldaNix.AppUI.DTOs.Widget.WindowSize;

namespace SeldaNix.AppUI.Views
{
    /// <summary>
    /// The meeting widget: a small window over the other applications with the meeting's tool bar,
    /// its video layout, closed captions and live reactions, shown from the <see cref="WidgetViewModel"/>.
    /// </summary>
    public partial class WidgetWindow : Window
    {
        private readonly WidgetViewModel viewModel;

        public WidgetWindow(WidgetViewModel viewModel)
        {
            this.viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            DataContext = viewModel;
            InitializeComponent();
        }

        /// <summary>
        /// Fills in the window's part of the remote layout details: how many participants show video
        /// and how many are audio only, the size of the layout container and the largest size a video
        /// gets in it when the videos share its width.
        /// </summary>
        public void GetRemoteLayoutDetails(WidgetRemoteLayoutDetails details)
        {
            if (details == null)
            {
                return;
            }

            var participants = viewModel.MeetingInfo?.VisualParticipants;
            details.AudioOnlyCount = participants?.Count(p => p != null && p.IsAudioOnly) ?? 0;
            details.VideoCount = participants?.Count(p => p != null && !p.IsAudioOnly) ?? 0;

            var width = (int)LayoutContainer.ActualWidth;
            var height = (int)LayoutContainer.ActualHeight;
            details.LayoutContainerSize = new CSize(width, height);
            details.MaxVideoSize = details.VideoCount > 0 ? new CSize(width / details.VideoCount, height) : CSize.Empty();
        }
    }
}
