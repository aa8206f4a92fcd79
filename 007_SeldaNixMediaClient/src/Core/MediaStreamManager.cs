using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Exceptions;
using SeldaNix.MediaClient.Interfaces;
using IMediaFacade = SeldaNix.MediaFacade.Interfaces.IMediaFacade;

namespace SeldaNix.MediaClient.Core
{
    /// <summary>
    /// The media client's stream manager: follows the streams the media facade attaches and
    /// detaches, and hands their events on. It also answers for participant (CSRC) streams, which
    /// the facade does not report: 007's ParticipantStreamManager derives them from media stream
    /// objects, which are not part of this build, so none is ever attached here.
    /// </summary>
    internal sealed class MediaStreamManager : MediaFacadeHost, IMediaStreamManager, IParticipantStreamManager
    {
        private readonly ConcurrentDictionary<MediaStreamKey, MediaStreamInfo> streams = new ConcurrentDictionary<MediaStreamKey, MediaStreamInfo>();
        private uint sequenceNumber;

        public event EventHandler<MediaStreamAttachEventArgs> StreamAttachEvent;
        public event EventHandler<MediaStreamUpdateEventArgs> StreamUpdateEvent;
        public event EventHandler<MediaStreamSourceUpdateEventArgs> StreamSourceUpdateEvent;
        public event EventHandler<MediaStreamErrorEventArgs> StreamErrorEvent;
        public event EventHandler<MediaStreamDetachEventArgs> StreamDetachEvent;

#pragma warning disable CS0067 // no participant stream is ever attached (see the class comment)
        public event EventHandler<ParticipantStreamAttachEventArgs> ParticipantStreamAttachEvent;
        public event EventHandler<ParticipantStreamUpdateEventArgs> ParticipantStreamUpdateEvent;
        public event EventHandler<ParticipantStreamDetachEventArgs> ParticipantStreamDetachEvent;
#pragma warning restore CS0067

        public MediaStreamManager(IMediaFacade mediaFacade) : base(mediaFacade)
        {
            mediaFacade.MediaStreamManagerEventSource.StreamAttachEvent += OnStreamAttached;
            mediaFacade.MediaStreamManagerEventSource.StreamDetachEvent += OnStreamDetached;
            IsInitialized = true;
        }

        public bool IsInitialized { get; private set; }

        public bool HasStream(MediaStreamKey mediaStreamKey) => mediaStreamKey != null && streams.ContainsKey(mediaStreamKey);

        public bool HasStream(CSRCKey participantKey) => false;

        public IMediaStream FindStream(MediaStreamKey mediaStreamKey) => throw NoStreamObjects();

        public Task<IMediaStream> FindStreamAsync(MediaStreamKey mediaStreamKey) => throw NoStreamObjects();

        public IMediaStream FindStream(CSRCKey participantKey) => throw NoStreamObjects();

        public Task<IMediaStream> FindStreamAsync(CSRCKey participantKey) => throw NoStreamObjects();

        public MediaStreamCollection FindStreams() => throw NoStreamObjects();

        public Task<MediaStreamCollection> FindStreamsAsync() => throw NoStreamObjects();

        public MediaStreamCollection FindStreams(MediaStreamType mediaStreamType) => throw NoStreamObjects();

        public Task<MediaStreamCollection> FindStreamsAsync(MediaStreamType mediaStreamType) => throw NoStreamObjects();

        public Task ResetStreamAsync(MediaStreamKey mediaStreamKey)
        {
            AssertMediaFacade();
            return MediaFacade.ResetStreamAsync(mediaStreamKey);
        }

        public Task ResetAllStreamsAsync()
        {
            AssertMediaFacade();
            return MediaFacade.ResetAllStreamsAsync();
        }

        public Task<bool> SetPropertyAsync(PropertyObject propertyObject)
        {
            AssertMediaFacade();
            return MediaFacade.SetPropertyAsync(propertyObject);
        }

        public IMediaFrameSource CreateMediaFrameSource(MediaStreamKey mediaStreamKey) => throw NoStreamObjects();

        public Task<IMediaFrameSource> CreateMediaFrameSourceAsync(MediaStreamKey mediaStreamKey) => throw NoStreamObjects();

        IParticipantStream IParticipantStreamManager.FindStream(CSRCKey participantKey) => throw NoParticipantStream();

        Task<IParticipantStream> IParticipantStreamManager.FindStreamAsync(CSRCKey participantKey) => throw NoParticipantStream();

        IParticipantStream IParticipantStreamManager.FindStream(MediaStreamKey mediaStreamKey) => throw NoParticipantStream();

        Task<IParticipantStream> IParticipantStreamManager.FindStreamAsync(MediaStreamKey mediaStreamKey) => throw NoParticipantStream();

        ParticipantStreamCollection IParticipantStreamManager.FindStreams() => new ParticipantStreamCollection();

        Task<ParticipantStreamCollection> IParticipantStreamManager.FindStreamsAsync() => Task.FromResult(new ParticipantStreamCollection());

        Task IParticipantStreamManager.ResetStreamAsync(CSRCKey participantKey) => throw NoParticipantStream();

        public VideoFrameData GetLastFrameForParticipant(CSRCKey participantKey)
        {
            AssertMediaFacade();
            return MediaFacade.GetLastFrameForParticipant(participantKey);
        }

        private static ParticipantStreamNotFoundException NoParticipantStream() => new ParticipantStreamNotFoundException("No participant stream is attached");

        /// <summary>
        /// The stream objects (MediaStream, built by 007's MediaStreamFactory) are not part of this
        /// build; only the attach/detach tracking is.
        /// </summary>
        private static NotSupportedException NoStreamObjects() => new NotSupportedException("Media stream objects are not available");

        private void OnStreamAttached(object sender, SeldaNix.MediaFacade.Events.MediaStreamAttachEventArgs e)
        {
            if (e?.MediaStreamSettings == null || IsDisposed)
            {
                return;
            }

            var key = e.MediaStreamSettings.MediaStreamKey;
            var info = new MediaStreamInfo(key);
            streams[key] = info;
            StreamAttachEvent?.Invoke(this, new MediaStreamAttachEventArgs(info, ++sequenceNumber));
        }

        private void OnStreamDetached(object sender, SeldaNix.MediaFacade.Events.MediaStreamDetachEventArgs e)
        {
            if (e == null || IsDisposed || !streams.TryRemove(e.MediaStreamKey, out var info))
            {
                return;
            }

            StreamDetachEvent?.Invoke(this, new MediaStreamDetachEventArgs
            {
                StreamKey = info.StreamKey,
                MediaStreamKey = e.MediaStreamKey,
                StreamInfo = info,
                SequenceNumber = ++sequenceNumber,
                LastFrame = e.LastFrame,
            });
        }
    }
}
