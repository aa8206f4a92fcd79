using System;
using SeldaNix.MediaClient.Exceptions;
using SeldaNix.MediaFacade.Interfaces;

namespace SeldaNix.MediaClient.Core
{
    /// <summary>
    /// Base of the media client's managers: holds the media facade that a manager delegates to.
    /// </summary>
    public abstract class MediaFacadeHost : DisposableObject
    {
        #region Constructor

        /// <summary>
        /// Creates the host over the given media facade.
        /// </summary>
        /// <param name="mediaFacade">The media facade the manager delegates to.</param>
        protected MediaFacadeHost(IMediaFacade mediaFacade)
        {
            MediaFacade = mediaFacade ?? throw new ArgumentNullException(nameof(mediaFacade), "Media facade argument is required!");
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the media facade; null once the host is disposed.
        /// </summary>
        protected IMediaFacade MediaFacade { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Throws when the media facade is gone or closed.
        /// </summary>
        protected void AssertMediaFacade()
        {
            if (MediaFacade == null || MediaFacade.IsClosed)
            {
                throw new ComponentDependencyException(nameof(IMediaFacade), "Media facade dependency is required!");
            }
        }

        /// <summary>
        /// Releases the facade reference; the facade itself belongs to the media client.
        /// </summary>
        /// <param name="disposing">Dispose method is called explicitly.</param>
        protected override void Dispose(bool disposing)
        {
            MediaFacade = null;
            base.Dispose(disposing);
        }

        #endregion
    }
}
