using System;
using System.Windows.Media;
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.AppUI.DTOs.ContentSharing;
using Prism.Mvvm;

namespace SeldaNix.AppUI.ViewModels.ContentSharing
{
    /// <summary>
    /// Manages the content share selection view model
    /// </summary>
    public class ContentShareSelectionViewModel : BindableBase
    {
        #region Fields

        /// <summary>
        /// The backing field for the selection
        /// </summary>
        private readonly ContentShareSelection selection;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Creates an instance of the content share selection view model
        /// </summary>
        /// <param name="selection"></param>
        public ContentShareSelectionViewModel(ContentShareSelection selection)
        {
            // Check it out
            if (selection == null)
            {
                // Null is rejected here, so every property below can read the copy without a null
                // check.
                throw new ArgumentNullException(nameof(selection), "Failed to content share selection view model");
            }

            // Create a local copy
            this.selection = selection.DeepCopy();
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the selection
        /// </summary>
        public ContentShareSelection Selection => this.selection?.DeepCopy();

        /// <summary>
        /// Gets the share type
        /// </summary>
        public UIContentShareType ShareType => this.selection.ShareType;

        /// <summary>
        /// Gets the monitor id
        /// </summary>
        public string MonitorId => this.selection.MonitorId;

        /// <summary>
        /// Gets the monitor number
        /// </summary>
        public int MonitorNumber => this.selection.MonitorNumber;

        /// <summary>
        /// Gets the icon as Base64 encoded string
        /// </summary>
        public AppIcon IconBase64 => this.selection.Icon;

        /// <summary>
        /// Gets the image source
        /// </summary>
        public ImageSource Icon => IconBase64?.ImageSource;

        /// <summary>
        /// Gets the app id
        /// </summary>
        public int ApplicationId =>  this.selection.ApplicationId;

        /// <summary>
        /// Gets the app name
        /// </summary>
        public string ApplicationName => this.selection.ApplicationName;

        /// <summary>
        /// Gets the window title
        /// </summary>
        public string WindowTitle => this.selection.WindowTitle;
        #endregion Properties
    }
}
