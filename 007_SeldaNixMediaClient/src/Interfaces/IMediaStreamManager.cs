/*
 * Declares the contract for looking up media streams by MediaStreamKey or MediaStreamType, listing
 * them all, resetting one stream or all of them, and building an IMediaFrameSource for a key. Most
 * queries come in synchronous and Task-returning pairs. Four events report stream attach, update,
 * error and detach, and IsInitialized exposes whether the manager is ready.
 */
#region Using Directives

using System;
using System.Threading.Tasks;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;

#endregion

namespace SeldaNix.MediaClient.Interfaces
{
    public interface IMediaStreamManager
    {
        #region Events

        event EventHandler<MediaStreamAttachEventArgs> StreamAttachEvent;
        event EventHandler<MediaStreamUpdateEventArgs> StreamUpdateEvent;
        event EventHandler<MediaStreamErrorEventArgs> StreamErrorEvent;
        event EventHandler<MediaStreamDetachEventArgs> StreamDetachEvent;

        #endregion

        #region Public Properties

        bool IsInitialized { get; }

        #endregion

        #region Public Methods

        /// <summary>
        /// A boolean check by key, for callers that want to test before calling FindStream or
        /// CreateMediaFrameSource.
        /// </summary>
        bool HasStream(
            MediaStreamKey mediaStreamKey);

        IMediaStream FindStream(
            MediaStreamKey mediaStreamKey);

        Task<IMediaStream> FindStreamAsync(
            MediaStreamKey mediaStreamKey);

        /// <summary>
        /// The parameterless overload returns a MediaStreamCollection with no type filter.
        /// </summary>
        MediaStreamCollection FindStreams();

        Task<MediaStreamCollection> FindStreamsAsync();

        MediaStreamCollection FindStreams(
            MediaStreamType mediaStreamType);

        Task<MediaStreamCollection> FindStreamsAsync(
            MediaStreamType mediaStreamType);

        /// <summary>
        /// Resets are declared only as Task-returning methods, with no synchronous counterpart.
        /// </summary>
        Task ResetStreamAsync(
            MediaStreamKey mediaStreamKey);

        Task ResetAllStreamsAsync();

        IMediaFrameSource CreateMediaFrameSource(
            MediaStreamKey mediaStreamKey);

        Task<IMediaFrameSource> CreateMediaFrameSourceAsync(
            MediaStreamKey mediaStreamKey);

        #endregion
    }
}
