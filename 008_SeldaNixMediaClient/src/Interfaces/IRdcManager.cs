using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs.Rdc;
using SeldaNix.MediaClient.Events;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Provides a way to create, start, stop, and close RDC connections.
    /// </summary>
    public interface IRdcManager
    {
        /// <summary>
        /// Triggered anytime the session state is updated (for both a controller and controllee).
        /// </summary>
        event EventHandler<RdcEventArgs> SessionUpdated;

        /// <summary>
        /// Gets the RDC session state.
        /// </summary>
        RdcSessionState State { get; }

        /// <summary>
        /// Gets whether this device is a controller.
        /// </summary>
        bool IsController { get; }

        /// <summary>
        /// Gets the controller GUID.
        /// </summary>
        string ControllerGuid { get; }

        /// <summary>
        /// Gets the controllee GUID.
        /// </summary>
        string ControlleeGuid { get; }

        /// <summary>
        /// Gets the RDC session.
        /// </summary>
        /// <returns>The RDC session.</returns>
        IInteractionSink GetSession();

        /// <summary>
        /// Releases connection for a specific GUID asynchronously.
        /// </summary>
        /// <param name="guid">The GUID.</param>
        /// <returns>A Task.</returns>
        Task ReleaseAsync(string guid);

        /// <summary>
        /// Releases a connection to a controllee asynchronously.
        /// </summary>
        /// <returns>A Task.</returns>
        Task ReleaseAsync();

        /// <summary>
        /// Sends a request to a controllee asynchronously.
        /// </summary>
        /// <param name="settings">The RDC request settings.</param>
        /// <returns>A Task.</returns>
        Task RequestAsync(RdcRequestSettings settings);

        /// <summary>
        /// Determines whether to grant a request asynchronously.
        /// </summary>
        /// <param name="settings">The RDC grant settings.</param>
        /// <returns>A Task.</returns>
        Task GrantStatusAsync(RdcGrantSettings settings);

        /// <summary>
        /// Sends Collaboration Events coordinates to the controller asynchronously.
        /// </summary>
        /// <param name="collaborationObjects">The Collaboration Object contains the coordinates information.</param>
        /// <returns>A Task.</returns>
        Task SendCollaborationEvents(Collection<CollaborationObject> collaborationObjects);
        
        /// <summary>
        /// Sends UploadStatus coordinates to the file manager
        /// </summary>
        /// <param name="uploadStatus">The status of the file upload</param>
        void SendUploadStatusAsync(ClipboardUploadStatus uploadStatus);

        /// <summary>
        /// Enables coordinates convertion on the RDC session.
        /// </summary>
        /// <param name="convertionParams">The RDC object contains the UI height and the Y translate. These values are necessary for the coordinates convertion.</param>
        /// <returns>A Task.</returns>
        Task EnableMouseCoordinatesConvertion(CoordinateConvertionParameters convertionParams);
    }
}
