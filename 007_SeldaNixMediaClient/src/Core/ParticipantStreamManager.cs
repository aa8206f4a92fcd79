/*
 * Keeps one participant stream for each contributing source (CSRC) of camera media streams. It
 * creates, refreshes and removes these streams as the injected media stream manager reports
 * changes, and re-raises attach, update and detach events to its own subscribers. A source-update
 * event attaches or refreshes a participant stream, then runs an immediate consistency check
 * unless a debounce is pending. Camera attach and detach events only restart the debounce timer,
 * whose callback runs a forced check. A check marks each participant stream active when a camera
 * media stream carries its CSRC; the switching step then disposes and detaches the inactive ones
 * and asks the rest to check for updates. Subscription starts in the constructor, Initialize and
 * Deinitialize re-subscribe and unsubscribe, and Dispose deinitializes before disposing every held
 * stream.
 */
using System;

using System.Collections.Concurrent;

using System.Collections.Generic;

using System.Linq;

using System.Threading.Tasks;

using SeldaNix.Logging;

using SeldaNix.Logging.Interfaces;

using SeldaNix.MediaClient.DTOs;

using SeldaNix.MediaClient.Events;

using SeldaNix.MediaClient.Exceptions;

using SeldaNix.MediaClient.Interfaces;

using SeldaNix.MediaClient.Properties;

using SeldaNix.MediaClient.Utilities;

using SeldaNix.MediaFacade.Interfaces;
using IMediaFacade = SeldaNix.MediaFacade.Interfaces.IMediaFacade;



namespace SeldaNix.MediaClient.Core

{

    public class ParticipantStreamManager : MediaFacadeHost, IParticipantStreamManager

    {

        #region Members



        /// <summary>
        /// Maps each participant's CSRC key to its stream, so a key appears at most once and a
        /// second attach for the same key fails at TryAdd. It is written from media stream event
        /// handlers and the debounce callback and read by the Find methods, including through
        /// Task.Run, which is why it is a concurrent dictionary.
        /// </summary>
        private readonly ConcurrentDictionary<CSRCKey, ParticipantStream> participantStreamCollection = new ConcurrentDictionary<CSRCKey, ParticipantStream>();



        private readonly ILogger logger;



        /// <summary>
        /// Its callback, set in the constructor, is the only path to the forced consistency pass.
        /// HandleMediaStreamSourceUpdateEvent checks whether it is active to decide if an immediate
        /// check is still needed.
        /// </summary>
        private DebounceTimer participantSwitchingTimer;



        #endregion Members



        #region Constructors



        /// <summary>
        /// Same as the full constructor with no logger facade; the null is passed on to the stream
        /// factory and LazyLogger as given.
        /// </summary>
        internal ParticipantStreamManager(

            IMediaFacade mediaFacade,

            IMediaStreamManager mediaStreamManager,

            IMediaFrameSourceFactory mediaFrameSourceFactory)

            : this(mediaFacade, mediaStreamManager, mediaFrameSourceFactory, null)

        {

        }



        internal ParticipantStreamManager(

            IMediaFacade mediaFacade,

            IMediaStreamManager mediaStreamManager,

            IMediaFrameSourceFactory mediaFrameSourceFactory,

            ILoggerFacade loggerFacade)

            : base(mediaFacade)

        {

            this.MediaStreamManager = mediaStreamManager ?? throw new ArgumentNullException("mediaStreamManager", "Media stream manager argument is required!");



            if (mediaFrameSourceFactory == null)

            {

                throw new ArgumentNullException("mediaFrameSourceFactory", "Media frame source factory argument is required!");

            }



            // The factory receives a locator built over the same media stream manager whose events
            // this class handles.
            MediaStreamLocator mediaStreamLocator = new MediaStreamLocator(this.MediaStreamManager);



            this.ParticipantStreamFactory = new ParticipantStreamFactory(mediaStreamLocator, mediaFrameSourceFactory, loggerFacade);



            // Subscribing here lets media stream events reach the handlers before Initialize is
            // called. Initialize's later subscription does not double them, because the subscribe
            // method removes the handlers first.
            SubscribeToMediaStreamManagerEvents();



            // The interval comes from application settings; Restart calls from the camera attach
            // and detach handlers lead to CheckAndPerformStreamsConsistency.
            participantSwitchingTimer = new DebounceTimer(Settings.Default.ParticipantSwitchingDebounceInterval, CheckAndPerformStreamsConsistency);



            logger = new LazyLogger<ParticipantStreamManager>(loggerFacade);



            logger.Trace("Created");

        }



        #endregion Constructors



        #region Public Methods



        public event EventHandler<ParticipantStreamAttachEventArgs> ParticipantStreamAttachEvent;



        public event EventHandler<ParticipantStreamUpdateEventArgs> ParticipantStreamUpdateEvent;



        public event EventHandler<ParticipantStreamDetachEventArgs> ParticipantStreamDetachEvent;



        /// <summary>
        /// Set by Initialize and cleared by Deinitialize; the constructor's subscription does not
        /// set it, so events are handled while it is still false.
        /// </summary>
        public bool IsInitialized { get; private set; }



        public bool HasStream(CSRCKey participantKey)

        {

            // An invalid key short-circuits to false before the dictionary is consulted.
            return participantKey.IsValid() && this.participantStreamCollection.ContainsKey(participantKey);

        }



        /// <summary>
        /// Only camera keys can match, because participant streams are attached only for camera
        /// media streams; the answer comes from a linear scan over each stream's MediaStreamKey.
        /// </summary>
        public bool HasStream(MediaStreamKey mediaStreamKey)

        {

            if (mediaStreamKey.StreamType != MediaStreamType.Camera)

            {

                return false;

            }



            foreach (var kvp in this.participantStreamCollection)

            {

                if (mediaStreamKey == kvp.Value.MediaStreamKey)

                {

                    return true;

                }

            }



            return false;

        }



        /// <summary>
        /// Returns null in all three failure cases: disposed manager, invalid key or no entry. Only
        /// the first two are logged; a plain miss is silent.
        /// </summary>
        public IParticipantStream FindStream(CSRCKey participantKey)

        {

            if (this.CheckDisposed())

            {

                this.logger.Warn($"Failed to find participant stream[{participantKey}] - The participant stream manager is disposed.");



                return null;

            }



            if (!participantKey.IsValid())

            {

                this.logger.Error($"Failed to find participant stream[{participantKey}] - The participant key is invalid.");



                return null;

            }



            if (!this.participantStreamCollection.TryGetValue(participantKey, out var participantStream))

            {

                return null;

            }



            return participantStream;

        }



        /// <summary>
        /// Repeats the disposed and key checks so failures are logged before any thread switch. It
        /// then runs the synchronous lookup on the thread pool, which checks them again, and
        /// ConfigureAwait(false) keeps the continuation off the caller's context.
        /// </summary>
        public async Task<IParticipantStream> FindStreamAsync(CSRCKey participantKey)

        {

            if (this.CheckDisposed())

            {

                this.logger.Warn($"Failed to find participant stream[{participantKey}] - The participant stream manager is disposed.");



                return null;

            }



            if (!participantKey.IsValid())

            {

                this.logger.Error($"Failed to find participant stream[{participantKey}] - The participant key is invalid.");



                return null;

            }



            return await Task.Run(() =>

            {

                return FindStream(participantKey);

            }).ConfigureAwait(false);

        }



        /// <summary>
        /// With several participant streams sharing the same backing key, the first one the
        /// dictionary enumerates is returned; a non-camera key is logged as invalid and gives null.
        /// </summary>
        public IParticipantStream FindStream(MediaStreamKey mediaStreamKey)

        {

            if (this.CheckDisposed())

            {

                this.logger.Warn($"Failed to find participant stream with media stream [{mediaStreamKey}] - The participant stream manager is disposed.");



                return null;

            }



            if (mediaStreamKey.StreamType != MediaStreamType.Camera)

            {

                this.logger.Error($"Failed to find participant stream with media stream [{mediaStreamKey}] - The media stream key is invalid.");



                return null;

            }



            foreach (var kvp in this.participantStreamCollection)

            {

                if (mediaStreamKey == kvp.Value.MediaStreamKey)

                {

                    return kvp.Value;

                }

            }



            return null;

        }



        /// <summary>
        /// Follows the same guard-then-Task.Run pattern as the CSRC overload.
        /// </summary>
        public async Task<IParticipantStream> FindStreamAsync(MediaStreamKey mediaStreamKey)

        {

            if (this.CheckDisposed())

            {

                this.logger.Warn($"Failed to find participant stream with media stream [{mediaStreamKey}] - The participant stream manager is disposed.");



                return null;

            }



            if (mediaStreamKey.StreamType != MediaStreamType.Camera)

            {

                this.logger.Error($"Failed to find participant stream with media stream [{mediaStreamKey}] - The media stream key is invalid.");



                return null;

            }



            return await Task.Run(() =>

            {

                return FindStream(mediaStreamKey);

            }).ConfigureAwait(false);

        }



        /// <summary>
        /// Builds a fresh collection from the dictionary's Values snapshot, or an empty one when
        /// disposed, so the caller always gets an object.
        /// </summary>
        public ParticipantStreamCollection FindStreams()

        {

            if (this.CheckDisposed())

            {

                this.logger.Warn("Failed to find participant streams - The participant stream manager is disposed.");



                return new ParticipantStreamCollection();

            }



            return new ParticipantStreamCollection(this.participantStreamCollection.Values);

        }



        public async Task<ParticipantStreamCollection> FindStreamsAsync()

        {

            if (this.CheckDisposed())

            {

                this.logger.Warn("Failed to find participant streams - The participant stream manager is disposed.");



                return new ParticipantStreamCollection();

            }



            return await Task.Run(() =>

            {

                return FindStreams();

            }).ConfigureAwait(false);

        }



        /// <summary>
        /// Every failure ends in a log entry and a completed task. The not-found exception thrown
        /// below is caught by this method's own catch, so a missing stream is logged twice and
        /// never reaches the caller.
        /// </summary>
        public async Task ResetStreamAsync(CSRCKey participantKey)

        {

            if (this.CheckDisposed())

            {

                this.logger.Warn($"Failed to reset participant stream[{participantKey}] - The participant stream manager is disposed.");



                return;

            }



            if (!participantKey.IsValid())

            {

                this.logger.Error($"Failed to reset participant stream[{participantKey}] - The participant stream key is invalid.");



                return;

            }



            try

            {

                var participantStream = await this.FindStreamAsync(participantKey).ConfigureAwait(false);



                if (participantStream == null)

                {

                    this.logger.Error($"Failed to reset participant stream[{participantKey}] - The participant stream was not found.");



                    throw new ParticipantStreamNotFoundException("Participant stream not found!");

                }



                await participantStream.ResetStreamAsync().ConfigureAwait(false);

            }

            catch (Exception ex)

            {

                this.logger.Error($"Failed to reset participant stream[{participantKey}] - {ex}");

            }

        }



        /// <summary>
        /// Asks the media facade directly for the last video frame, so no entry in the dictionary
        /// is needed. An invalid key or an exception from the facade gives null.
        /// </summary>
        public VideoFrameData GetLastFrameForParticipant(CSRCKey participantKey)

        {

            // These assert helpers sit outside the try, so anything they raise reaches the caller,
            // unlike facade failures.
            this.AssertDisposed();

            this.AssertMediaFacade();



            try

            {

                if (participantKey.IsValid())

                {

                    return MediaFacade.GetLastFrameForParticipant(participantKey);

                }

            }

            catch (Exception ex)

            {

                this.logger.Error($"Failed to get last frame for participant [{participantKey}] - {ex.Message}");

            }



            return null;

        }



        #endregion Public Methods



        #region Internal Methods



        /// <summary>
        /// A second call only logs a warning. Re-subscribing after the constructor's subscription
        /// leaves one handler per event, since the subscribe method unsubscribes first.
        /// </summary>
        internal void Initialize()

        {

            this.AssertDisposed();

            this.AssertMediaFacade();



            try

            {

                if (IsInitialized)

                {

                    logger.Warn("Already initialized");



                    return;

                }



                logger.Trace("Initializing...");



                SubscribeToMediaStreamManagerEvents();



                logger.Trace("Initialized");



                // Set only after subscription succeeds, so a failure leaves it false and the
                // wrapped ComponentInitializeException carries the original as inner exception.
                IsInitialized = true;

            }

            catch (Exception ex)

            {

                this.logger.Error($"Failed to initialize with exception - {ex}");



                throw new ComponentInitializeException("Participant Stream Manager", "Failed to initialize the participant stream manager", ex);

            }

        }



        /// <summary>
        /// Unsubscribes whether or not the manager was initialized, and the finally always clears
        /// IsInitialized. During disposal it neither warns about a repeated call nor rethrows, so
        /// Dispose can go on to clean up the streams.
        /// </summary>
        internal void Deinitialize()

        {

            try

            {

                if (IsInitialized)

                {

                    logger.Trace("Deinitializing...");

                }

                else if (!IsDisposing)

                {

                    logger.Warn("Already deinitialized...");

                }



                UnsubscribeFromMediaStreamManagerEvents();

            }

            catch (Exception ex)

            {

                this.logger.Error($"Failed to deinitialize with exception: {ex}");



                if (!IsDisposing)

                {

                    throw new ComponentDeinitializeException("Media Stream Manager", "Failed to deinitialize the media stream manager", ex);

                }

            }

            finally

            {

                // Read before the flag is cleared, so the Deinitialized trace appears only when
                // the manager was initialized on entry, even if unsubscribing failed.
                if (IsInitialized)

                {

                    logger.Trace("Deinitialized");

                }



                IsInitialized = false;

            }

        }



        #endregion Internal Methods



        #region Protected Methods



        /// <summary>
        /// A second Dispose only reaches the base implementation. Otherwise IsDisposing is set
        /// first so Deinitialize stays quiet; for managed disposal each stream is unhooked and
        /// disposed and the dictionary is emptied. Unlike the switching path, no detach events are
        /// raised here. Cleanup exceptions are only logged, and base Dispose runs in the finally
        /// either way.
        /// </summary>
        protected override void Dispose(bool disposing)

        {

            if (CheckDisposed())

            {

                base.Dispose(disposing);

            }

            else

            {

                try

                {

                    logger.Trace("Disposing");



                    IsDisposing = true;



                    if (disposing)

                    {

                        Deinitialize();

                        foreach (KeyValuePair<CSRCKey, ParticipantStream> participantStreamKeyValue in participantStreamCollection)

                        {

                            participantStreamKeyValue.Value.ParticipantStreamUpdateEvent -= OnParticipantStreamUpdateEvent;

                            participantStreamKeyValue.Value.Dispose();

                        }

                        participantStreamCollection.Clear();

                    }

                }

                catch (Exception e)

                {

                    this.logger.Error($"An exception occurred while disposing component - {e}");

                }

                finally

                {

                    logger.Trace("Disposed");



                    base.Dispose(disposing);

                }

            }

        }



        /// <summary>
        /// Removing the handlers before adding them means each handler is attached once from this
        /// instance. The constructor and Initialize both call this, and each event still ends up
        /// with one handler, not two.
        /// </summary>
        protected void SubscribeToMediaStreamManagerEvents()

        {

            this.AssertDisposed();

            this.AssertMediaFacade();



            UnsubscribeFromMediaStreamManagerEvents();



            this.MediaStreamManager.StreamSourceUpdateEvent += OnMediaStreamSourceUpdateEvent;

            this.MediaStreamManager.StreamAttachEvent += OnMediaStreamAttachEvent;

            this.MediaStreamManager.StreamDetachEvent += OnMediaStreamDetachEvent;

        }



        /// <summary>
        /// Also called at the start of every subscription as well as from Deinitialize.
        /// </summary>
        protected void UnsubscribeFromMediaStreamManagerEvents()

        {

            if (this.MediaStreamManager != null)

            {

                this.MediaStreamManager.StreamSourceUpdateEvent -= OnMediaStreamSourceUpdateEvent;

                this.MediaStreamManager.StreamAttachEvent -= OnMediaStreamAttachEvent;

                this.MediaStreamManager.StreamDetachEvent -= OnMediaStreamDetachEvent;

            }

        }



        #endregion Protected Methods



        #region Private Properties



        private IMediaStreamManager MediaStreamManager { get; }



        private ParticipantStreamFactory ParticipantStreamFactory { get; }



        #endregion Private Properties



        #region Private Methods



        /// <summary>
        /// The event's NewValue is taken as the participant key for the updated media stream.
        /// </summary>
        private void OnMediaStreamSourceUpdateEvent(object sender, MediaStreamSourceUpdateEventArgs e)

        {

            HandleMediaStreamSourceUpdateEvent(e.MediaStreamKey, e.NewValue);

        }



        /// <summary>
        /// Non-camera attaches are ignored. A camera attach creates no participant stream itself;
        /// it only restarts the debounce so the forced check runs from the timer callback.
        /// </summary>
        private void OnMediaStreamAttachEvent(object sender, MediaStreamAttachEventArgs e)

        {

            if (e.StreamInfo.MediaStreamType != MediaStreamType.Camera)

            {

                return;

            }



            participantSwitchingTimer.Restart();

        }



        /// <summary>
        /// Nothing is removed here. A stale participant stream goes only when a later check finds
        /// no camera stream carrying its CSRC.
        /// </summary>
        private void OnMediaStreamDetachEvent(object sender, MediaStreamDetachEventArgs e)

        {

            if (e.StreamInfo.MediaStreamType != MediaStreamType.Camera)

            {

                return;

            }



            participantSwitchingTimer.Restart();

        }



        /// <summary>
        /// Relays updates from each held participant stream to this manager's subscribers. The
        /// handler is hooked on attach and unhooked on detach and dispose.
        /// </summary>
        private void OnParticipantStreamUpdateEvent(object sender, ParticipantStreamUpdateEventArgs e)

        {

            FireParticipantStreamUpdateEvent(e);

        }



        /// <summary>
        /// Ignores non-camera streams and invalid keys. An existing entry gets a new timestamp and
        /// its detach mark cleared, but keeps its own MediaStreamKey. The incoming mediaStreamKey
        /// is used only when a new participant stream is attached.
        /// </summary>
        private void HandleMediaStreamSourceUpdateEvent(MediaStreamKey mediaStreamKey, CSRCKey participantKey)

        {

            if ((mediaStreamKey.StreamType != MediaStreamType.Camera) || !participantKey.IsValid())

            {

                return;

            }



            logger.Info($"HandleMediaStreamSourceUpdateEvent [{mediaStreamKey}, {participantKey}]");



            if (participantStreamCollection.TryGetValue(participantKey, out ParticipantStream participantStream))

            {

                participantStream.LastUpdated = DateTime.UtcNow;

                participantStream.MarkedForDetach = false;



                logger.Info($"An existing participant stream [{participantKey}] was found with backing media stream [{participantStream.MediaStreamKey}] and media stream history [{participantStream.MediaStreamHistoryString}].");

            }

            else

            {

                AttachParticipantStream(participantKey, mediaStreamKey);

            }



            // While the debounce timer is active, the pending forced pass will run the check. An
            // immediate, non-forced check runs only when the timer is idle.
            if (!participantSwitchingTimer.IsActive())

            {

                CheckStreamsConsistency();

            }

        }



        private void CheckAndPerformStreamsConsistency()

        {

            // Keeps a timer callback arriving after Dispose from working on the cleared
            // dictionary.
            if (CheckDisposed())

            {

                return;

            }

            CheckStreamsConsistency(forcePerforming : true);

        }



        /// <summary>
        /// Compares the camera media stream count with the number of participant streams that have
        /// at least one camera stream carrying their key, setting IsActive on each. Switching runs
        /// when the counts match or when forced. Example: streams from A and B with participants A,
        /// B, C give 2 against 2, so C is removed. Two streams from A with participant A give 1
        /// against 2, so only a forced pass switches.
        /// </summary>
        private void CheckStreamsConsistency(bool forcePerforming = false)

        {

            this.logger.Debug($"CheckStreamsConsistency [forcePerforming={forcePerforming}]");

            var mediaStreams = MediaStreamManager.FindStreams(MediaStreamType.Camera);

            int mediaStreamsAmount = mediaStreams.Count();

            int activeParticipantStreamsAmount = 0;



            foreach (KeyValuePair<CSRCKey, ParticipantStream> participantStreamKeyValue in participantStreamCollection)

            {

                // Entries keyed by CSRCKey.Invalid are neither counted nor have their IsActive
                // changed.
                if (participantStreamKeyValue.Key == CSRCKey.Invalid)

                {

                    continue;

                }



                int mediaStreamAmountForParticipant = mediaStreams.Where(mediaStream => mediaStream.StreamInfo.ContributingSource == participantStreamKeyValue.Key).Count();



                if (mediaStreamAmountForParticipant == 0)

                {

                    participantStreamKeyValue.Value.IsActive = false;



                    this.logger.Debug($"ParticipantStream [{participantStreamKeyValue.Key}] is NOT active");

                }

                else

                {

                    participantStreamKeyValue.Value.IsActive = true;



                    activeParticipantStreamsAmount++;



                    this.logger.Debug($"ParticipantStream [{participantStreamKeyValue.Key}] is active");

                }

            }



            this.logger.Debug($"ActiveParticipantStreamsAmount = {activeParticipantStreamsAmount}, MediaStreamsAmount = {mediaStreamsAmount}");



            if (activeParticipantStreamsAmount == mediaStreamsAmount || forcePerforming)

            {

                PerfomStreamsSwitching();

            }

        }



        /// <summary>
        /// Removes inactive entries first, so the update loop below visits only the survivors.
        /// RemoveAll hands back the removed pairs, and DetachParticipants disposes and announces
        /// them.
        /// </summary>
        private void PerfomStreamsSwitching()

        {

            this.DetachParticipants(this.participantStreamCollection.RemoveAll((CSRCKey k, ParticipantStream v) => !v.IsActive));



            foreach (KeyValuePair<CSRCKey, ParticipantStream> participantStreamKeyValue in participantStreamCollection)

            {

                if (participantStreamKeyValue.Key == CSRCKey.Invalid)

                {

                    continue;

                }



                participantStreamKeyValue.Value.CheckForUpdate();

            }

        }



        /// <summary>
        /// Checks that the key is for a camera stream the media stream manager still holds, then
        /// creates the stream through the factory. Only when TryAdd succeeds is the update relay
        /// hooked and the attach event raised. Every failure, including its own thrown exceptions,
        /// is caught and logged, so the source-update handler never sees it.
        /// </summary>
        private void AttachParticipantStream(CSRCKey participantKey, MediaStreamKey mediaStreamKey)

        {

            try

            {

                if (mediaStreamKey.StreamType != MediaStreamType.Camera)

                {

                    logger.Warn($"Attaching participant stream [{participantKey}] with an unexpected backing media stream key [{mediaStreamKey}] - Ignoring");

                    return;

                }



                if (!this.MediaStreamManager.HasStream(mediaStreamKey))

                {

                    throw new ParticipantStreamException("Media stream not found!");

                }



                ParticipantStreamSettings participantStreamSettings = new ParticipantStreamSettings(participantKey, mediaStreamKey);

                ParticipantStream participantStream = this.ParticipantStreamFactory.Create(participantStreamSettings);



                if (participantStream == null)

                {

                    throw new ParticipantStreamException("Participant stream could not be created!");

                }



                // Start runs before the entry is added, so any stream visible through the Find
                // methods has already been started.
                participantStream.Start();



                if (this.participantStreamCollection.TryAdd(participantKey, participantStream))

                {

                    participantStream.ParticipantStreamUpdateEvent += OnParticipantStreamUpdateEvent;



                    FireParticipantStreamAttachEvent(participantStream);

                }

            }

            catch (Exception ex)

            {

                this.logger.Error($"Failed to attach participant stream [{participantKey}] with backing media stream[{mediaStreamKey} - {ex}");

            }

        }



        /// <summary>
        /// Removes one entry by key and raises its detach event without disposing the stream. A
        /// missing entry or a null value is logged as a warning.
        /// </summary>
        private void DetachParticipantStream(CSRCKey participantKey)

        {

            if (this.participantStreamCollection.TryRemove(participantKey, out var participantStream))

            {

                if (participantStream != null)

                {

                    participantStream.ParticipantStreamUpdateEvent -= OnParticipantStreamUpdateEvent;



                    FireParticipantStreamDetachEvent(participantStream);

                }

                else

                {

                    this.logger.Warn($"Unable to detach participant stream [{participantKey}] - Stream is not available!");

                }

            }

            else

            {

                this.logger.Warn($"Unable to detach participant stream [{participantKey}] - Stream not found!");

            }

        }



        /// <summary>
        /// For each removed stream the relay is unhooked before Dispose, so updates from a
        /// disposing stream are not forwarded. The detach event is raised last, from the disposed
        /// stream's info. Null or empty input does nothing.
        /// </summary>
        private void DetachParticipants(List<KeyValuePair<CSRCKey, ParticipantStream>> detachedParticipantStreamCollection)

        {

            if (detachedParticipantStreamCollection != null && detachedParticipantStreamCollection.Count > 0)

            {

                foreach (ParticipantStream participantStream in detachedParticipantStreamCollection.Select(detachedParticipantStreamKeyValue => detachedParticipantStreamKeyValue.Value))

                {

                    participantStream.ParticipantStreamUpdateEvent -= OnParticipantStreamUpdateEvent;



                    participantStream.Dispose();



                    FireParticipantStreamDetachEvent(participantStream);

                }

            }

        }



        /// <summary>
        /// Builds the arguments from a new ParticipantStreamInfo made from the stream's info and
        /// the next number from the generator that detach events also use. Attach and detach
        /// announcements from this class therefore share one sequence.
        /// </summary>
        private void FireParticipantStreamAttachEvent(ParticipantStream participantStream)

        {

            if (participantStream == null)

            {

                this.logger.Warn("Failed to raise participant stream detach event - No participant stream specified!");



                return;

            }



            var participantStreamInfo = new ParticipantStreamInfo(participantStream.ParticipantStreamInfo);

            var sequenceNumber = StreamEventSequenceGenerator.ParticipantAttachDetachSequenceNumberGenerator.GetNext();

            var args = new ParticipantStreamAttachEventArgs(participantStreamInfo, sequenceNumber);

            FireParticipantStreamAttachEvent(args);

        }



        private void FireParticipantStreamAttachEvent(ParticipantStreamAttachEventArgs args)

        {

            // Attach and detach arguments are recorded by MediaStreamEventLogger before dispatch;
            // update events are not.
            MediaStreamEventLogger.Record(args);



            // The callback logs any exception the dispatcher reports, under the event's name.
            EventDispatcher.Dispatch(this, ParticipantStreamAttachEvent, args, true, (ex) =>

            {

                EventDispatcherLoggerHelper.LogError(this.logger, "ParticipantStreamAttachEvent", ex);

            });

        }



        /// <summary>
        /// Arguments from the participant stream are passed on unchanged and are not recorded.
        /// </summary>
        private void FireParticipantStreamUpdateEvent(ParticipantStreamUpdateEventArgs args)

        {

            EventDispatcher.Dispatch(this, ParticipantStreamUpdateEvent, args, true, (ex) =>

            {

                EventDispatcherLoggerHelper.LogError(this.logger, "ParticipantStreamUpdateEvent", ex);

            });

        }



        /// <summary>
        /// Built the same way as the attach variant, drawing from the same sequence.
        /// </summary>
        private void FireParticipantStreamDetachEvent(ParticipantStream participantStream)

        {

            if (participantStream == null)

            {

                this.logger.Warn("Failed to raise participant stream detach event - No participant stream specified!");



                return;

            }



            var participantStreamInfo = new ParticipantStreamInfo(participantStream.ParticipantStreamInfo);

            var sequenceNumber = StreamEventSequenceGenerator.ParticipantAttachDetachSequenceNumberGenerator.GetNext();

            var args = new ParticipantStreamDetachEventArgs(participantStreamInfo, sequenceNumber);

            FireParticipantStreamDetachEvent(args);

        }



        private void FireParticipantStreamDetachEvent(ParticipantStreamDetachEventArgs args)

        {

            // Recorded before dispatch, as attach events are.
            MediaStreamEventLogger.Record(args);



            EventDispatcher.Dispatch(this, ParticipantStreamDetachEvent, args, true, (ex) =>

            {

                EventDispatcherLoggerHelper.LogError(this.logger, "ParticipantStreamDetachEvent", ex);

            });

        }



        #endregion Private Methods

    }

}
