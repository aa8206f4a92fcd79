using System;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.WPF.ViewModels
{
    /// <summary>
    /// <para>
    /// Base class for all media layout items (commonly known by their viewmodels).
    /// </para>
    /// </summary>
    public abstract class MediaLayoutItemViewModel : PropertyChangedBase, IDisposable
    {
        /// <value>
        /// This value determine how the caller container handle this type.
        /// </value>
        public abstract MediaLayoutItemType ItemType { get; }

        /// <value>
        /// This value determine how the caller container identify and handle this item.
        /// </value>
        public abstract string ItemKey { get; }

        /// <summary>
        /// The border stays hidden until a container sets this.
        /// </summary>
        private bool showBorder = false;

        /// <value>
        /// Determine the value to show or hide bottom border.
        /// </value>
        public bool ShowBorder
        {
            get
            {
                return showBorder;
            }
            // The setter uses the base class's SetProperty rather than writing the field directly.
            set { SetProperty(ref showBorder, value); }
        }

        #region IDisposable Members

        /// <summary>
        /// Releases the resources of this item.
        /// Derived classes override this method to add their own cleanup.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Empty. will be overridden by child class if necessary.
        }

        /// <summary>
        /// This method will be called by the garbage collector if it happens to be performed without explicit user's request.
        /// </summary>
        ~MediaLayoutItemViewModel()
        {
            // Passes false because other managed objects may already be finalized at this point.
            // Overrides must touch only unmanaged state on this path.
            Dispose(false);
        }

        /// <summary>
        /// Method indicates it's intent to dispose unused instance and cease object operation.
        /// </summary>
        public void Dispose()
        {
            // Overrides run with disposing true first. SuppressFinalize then stops the finalizer
            // from calling Dispose(false) later. The base has no guard against repeated calls, so
            // overrides must tolerate them.
            Dispose(true);
            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
