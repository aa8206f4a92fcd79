/*
 * Builds the bindable row for one ApplicationDescriptor. The constructor rejects null and then
 * runs SetValues once. SetValues fills the base identity, device name and icon fields and the
 * title fields from the descriptor, and wraps every non-null child window in a
 * WindowDescriptorViewModel. ShowWindowList is switched on only when more than one window was
 * wrapped, so rows with zero or one window show no sub-list.
 */
using SeldaNix.AppUI.DTOs.Collaboration;
using SeldaNix.AppUI.DTOs.ContentSharing;
using SeldaNix.ApplicationCore.DTOs;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace SeldaNix.AppUI.ViewModels.Collaboration
{
    public sealed class ApplicationDescriptorViewModel : BaseDescriptorViewModel
    {
        private bool showWindowList;
        private ObservableCollection<WindowDescriptorViewModel> windows;
        private string windowTitle;

        public ApplicationDescriptorViewModel(ApplicationDescriptor descriptor)
        {
            if (descriptor == null)
            {
                throw new ArgumentNullException(nameof(descriptor), "Failed to create the application descriptor view model");
            }

            SetValues(descriptor);
        }

        public string WindowTitle
        {
            get => windowTitle;
            set => SetProperty(ref windowTitle, value);
        }

        public bool ShowWindowList
        {
            get => showWindowList;
            set => SetProperty(ref showWindowList, value);
        }

        public ObservableCollection<WindowDescriptorViewModel> WindowList
        {
            get => windows;
            set => SetProperty(ref windows, value);
        }

        /// <summary>
        /// Only SetValues assigns this, from the descriptor's WindowsOnMultipleMonitors value, so
        /// it does not change after construction.
        /// </summary>
        public bool IsAppWithWindowsOnMultipleMonitors { get; private set; }

        private void SetValues(ApplicationDescriptor descriptor)
        {
            if (descriptor == null)
            {
                return;
            }

            Id = descriptor.Id;
            ItemType = UIContentShareType.Application;
            DeviceName = descriptor.DeviceName;
            IconBase64 = descriptor.ApplicationIcon;

            // Id and ApplicationId both take descriptor.Id, so the row's base identity and its
            // application identity are the same number.
            ApplicationId = descriptor.Id;
            ApplicationName = descriptor.Title;
            WindowTitle = descriptor.MainWindowTitle;
            IsAppWithWindowsOnMultipleMonitors = descriptor.WindowsOnMultipleMonitors;

            // Child windows
            var windowList = descriptor.Windows;
            // A new collection is assigned every time, even when the descriptor has no windows, so
            // WindowList is not null right after construction.
            var updatedWindows = new ObservableCollection<WindowDescriptorViewModel>();
            if (windowList != null && windowList.Any())
            {
                foreach (var window in windowList)
                {
                    if (window == null)
                    {
                        continue;
                    }
                    var viewModel = new WindowDescriptorViewModel(window);
                    updatedWindows.Add(viewModel);
                }
            }
            WindowList = updatedWindows;
            // Example: three non-null windows give Count 3 and the list is shown; a single window
            // leaves ShowWindowList at its default false.
            if (WindowList.Count > 1)
            {
                ShowWindowList = true;
            }
        }
    }
}
