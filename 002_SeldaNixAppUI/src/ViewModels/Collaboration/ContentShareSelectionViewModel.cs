using SeldaNix.AppUI.DTOs.Collaboration;
using SeldaNix.AppUI.DTOs.ContentSharing;
using SeldaNix.ApplicationCore.DTOs;
using Prism.Mvvm;
using System;
using System.Windows.Media;

namespace SeldaNix.AppUI.ViewModels.Collaboration
{
    /// <summary>
    /// View Model class that represents shared content selection
    /// </summary>
    public class ContentShareSelectionViewModel : BindableBase
    {
        private readonly ContentShareSelection selection;

        /// <summary>
        /// Constructs a ContentShareSelectionViewModel
        /// </summary>
        public ContentShareSelectionViewModel(ContentShareSelection selection)
        {
            // Null is rejected here because every getter below reads the stored copy without a
            // null check.
            if (selection == null)
            {
                throw new ArgumentNullException(nameof(selection), "Failed to content share selection view model");
            }

            // Stores its own copy, so later changes to the caller's object do not alter what this
            // view model shows. The field is readonly, so every getter reflects the state at
            // construction and no change notification is ever raised.
            this.selection = selection.DeepCopy();
        }

        /// <summary>
        /// Gets selection
        /// </summary>
        public ContentShareSelection Selection
        {
            // Returns a fresh copy on each read, so callers cannot modify the stored selection
            // through it.
            get { return selection?.DeepCopy(); }
        }

        /// <summary>
        /// Plain pass-through of the stored selection's type, which is fixed for the life of this
        /// instance.
        /// </summary>
        public UIContentShareType ShareType
        {
            get { return selection.ShareType; }
        }

        /// <summary>
        /// Gets device name containing shared content
        /// </summary>
        public string DeviceName
        {
            get { return selection.DeviceName; }
        }

        /// <summary>
        /// Gets monitor number where shared content is displayed
        /// </summary>
        public int MonitorNumber
        {
            get { return selection.MonitorNumber; }
        }

        /// <summary>
        /// Gets Base64 encode icon string of the shared application
        /// </summary>
        public AppIcon IconBase64
        {
            get { return selection.Icon; }
        }

        /// <summary>
        /// Gets icon of the shared application
        /// </summary>
        public ImageSource Icon
        {
            // Null when the selection carries no icon, so the view shows no image.
            get { return IconBase64?.ImageSource; }
        }


        /// <summary>
        /// Gets id of the application whose Window is shared
        /// </summary>
        public int ApplicationId
        {
            get { return selection.ApplicationId; }
        }

        /// <summary>
        /// Gets name of the application whose Window is shared
        /// </summary>
        public string ApplicationName
        {
            get { return selection.ApplicationName; }
        }

        /// <summary>
        /// Gets window title of the window that is being shared
        /// </summary>
        public string WindowTitle
        {
            get { return selection.WindowTitle; }
        }
    }
}
