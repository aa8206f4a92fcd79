using SeldaNix.AppUI.DTOs.Collaboration;
using SeldaNix.AppUI.DTOs.ContentSharing;
using SeldaNix.ApplicationCore.DTOs;
using Prism.Mvvm;
using System.Windows.Media;

namespace SeldaNix.AppUI.ViewModels.Collaboration
{
    /// <summary>
    /// Base class for ViewModels of content share descriptors.
    /// </summary>
    public class BaseDescriptorViewModel : BindableBase
    {
        private bool isSelected;
        private UIContentShareType contentShareType;
        private AppIcon iconBase64;
        private int applicationId;
        private string applicationName;
        private string deviceName;


        /// <summary>
        /// Gets or sets flag indicating if this is selected.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected;  }
            set { SetProperty(ref isSelected, value); }
        }

        /// <summary>
        /// Gets or sets content share descriptor type.
        /// </summary>
        public UIContentShareType ItemType
        {
            get { return contentShareType; }
            set { SetProperty(ref contentShareType, value); }
        }

        /// <summary>
        /// Gets unique identifier of the content share descriptor.
        /// </summary>
        public int Id
        {
            get;
            // Only derived classes can assign Id; it stays 0 unless a subclass sets it.
            protected set;
        }

        /// <summary>
        /// Gets or sets Base64 encode icon string.
        /// </summary>
        public AppIcon IconBase64 
        {
            get { return iconBase64; }
            set
            {
                SetProperty(ref iconBase64, value);
                // Icon is derived from iconBase64 and has no setter, so its bindings refresh only
                // through this extra notification. It is raised even when SetProperty found the
                // value unchanged.
                RaisePropertyChanged("Icon");
            }
        }

        /// <summary>
        /// Gets the desktop icon of the application.
        /// </summary>
        public ImageSource Icon
        {
            // Null while no icon is set.
            get { return iconBase64?.ImageSource; }
        }

        /// <summary>
        /// Gets or sets id of application that owns Window.
        /// </summary>
        public int ApplicationId
        {
            get { return applicationId; }
            set { SetProperty(ref applicationId, value); }
        }

        /// <summary>
        /// Gets or sets name of the application that owns Window.
        /// </summary>
        public string ApplicationName
        {
            get { return applicationName; }
            set { SetProperty(ref applicationName, value); }
        }

        /// <summary>
        /// Gets or sets name of the device that owns Window.
        /// </summary>
        public string DeviceName
        {
            get { return deviceName; }
            set { SetProperty(ref deviceName, value); }
        }
    }
}
