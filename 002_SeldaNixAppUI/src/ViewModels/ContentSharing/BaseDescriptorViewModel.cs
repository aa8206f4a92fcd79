using System.Windows.Media;
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.AppUI.DTOs.ContentSharing;
using SeldaNix.Common.Utilities;
using Prism.Mvvm;

namespace SeldaNix.AppUI.ViewModels.ContentSharing
{
    /// <summary>
    /// Manages the view model for a base descriptor
    /// </summary>
    public class BaseDescriptorViewModel : BindableBase
    {
        #region Fields

        /// <summary>
        ///  The backing to field whether the item is selected or nor!
        /// </summary>
        private bool isSelected;

        /// <summary>
        /// The backing field for the content share type
        /// </summary>
        private UIContentShareType contentShareType;

        /// <summary>
        /// The backing field for icon
        /// </summary>
        private AppIcon iconBase64;

        /// <summary>
        /// The backing field for application id
        /// </summary>
        private int applicationId;

        /// <summary>
        /// The backing field for application name
        /// </summary>
        private string applicationName;

        /// <summary>
        /// The backing field for monitor id
        /// </summary>
        private string monitorId;

        /// <summary>
        /// THe backing field for monitor number
        /// </summary>
        private int monitorNumber;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets whether the item is selected or not
        /// </summary>
        public bool IsSelected
        {
            get { return this.isSelected; }
            // Only a flag for the view; nothing in this class keeps one item selected across a
            // list.
            set { SetProperty(ref this.isSelected, value); }
        }

        /// <summary>
        /// Gets or sets the item type
        /// </summary>
        public UIContentShareType ItemType
        {
            get { return this.contentShareType; }
            set { SetProperty(ref this.contentShareType, value); }
        }

        /// <summary>
        /// Gets or sets the icon as Base64 encoded string
        /// </summary>
        public AppIcon IconBase64
        {
            get { return this.iconBase64; }
            // Icon is derived from IconBase64, so both change notifications are raised here; Icon
            // is null while no AppIcon is set.
            set { SetProperty(ref this.iconBase64, value); RaisePropertyChanged(nameof(Icon)); }
        }

        /// <summary>
        /// Gets the Icon created from the IconBase64
        /// </summary>
        public ImageSource Icon => this.iconBase64?.ImageSource;

        /// <summary>
        /// Gets or sets the application id
        /// </summary>
        public int ApplicationId
        {
            get { return this.applicationId; }
            set { SetProperty(ref this.applicationId, value); }
        }

        /// <summary>
        /// Gets or sets the application name
        /// </summary>
        public string ApplicationName
        {
            get { return this.applicationName; }
            set { SetProperty(ref this.applicationName, value); }
        }

        /// <summary>
        /// Gets or sets the monitor id
        /// </summary>
        public string MonitorId
        {
            get { return this.monitorId; }
            // MonitorNumber always follows MonitorId: every set reparses it and raises a change
            // for MonitorNumber as well.
            set { SetProperty(ref this.monitorId, value); MonitorNumber = MonitorUtilities.ParseMonitorNumber(MonitorId);  }
        }

        /// <summary>
        /// Gets or sets the monitor number
        /// </summary>
        public int MonitorNumber
        {
            get { return this.monitorNumber; }
            // Setting MonitorNumber directly is allowed, but the next MonitorId set overwrites it.
            set { SetProperty(ref this.monitorNumber, value); }
        }

        #endregion Properties
    }
}
