/*
 * Keeps the list of remote video tiles a view binds to, with the layout mode and the display flags
 * shared by the tiles. AddStream validates a stream, wraps it in a SeldaNixViewModel, adds it and
 * starts it. RemoveStream and RemoveAllStreams take tiles out and dispose them. Every access to
 * RemoteVideoList in this class takes remoteVideoListLocker, the lock registered with WPF, so the
 * list can change off the UI thread while bound. The view reads it through RemoteVideoSource,
 * sorted by StreamComparer.
 */
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaClient.WPF.DTOs;
using System;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.Windows.Media;
using SeldaNix.MediaClient.WPF.Utilities;

namespace SeldaNix.MediaClient.WPF.ViewModels {
    public class RemoteVideoViewModel : PropertyChangedBase {
        private const int MaxConstantPresenceCount = 16; //Hard limit for the ConstantPresence layout
        private const int MaxContinuousPresenceCount = 6; //Hard limit for the ContinuousPresence layout
        private const int MaxFilmStripCount = 6; //Really hard limit for the FilmStrip layout

        private readonly ILogger logger;
        private readonly object remoteVideoListLocker = new object();

        /// <summary>
        /// This is the tile limit for the current mode and is assigned only in the LayoutMode
        /// setter. Until that setter runs it is 0.
        /// </summary>
        private int currentLimit;

        private bool showDiagnostics;
        private bool showSignalStrengthIndicators;
        private bool showInfobar;

        private LayoutMode layoutMode = LayoutMode.ContinuousPresence;

        public ObservableCollection<MediaLayoutItemViewModel> RemoteVideoList { get; } = new ObservableCollection<MediaLayoutItemViewModel>();

        //Neccessery for UI synchronization
        public RemoteVideoViewModel() {
            // Registers the lock with WPF so the binding system takes it whenever it reads the
            // collection. This lets the locked adds and removes below run from other threads.
            BindingOperations.EnableCollectionSynchronization(RemoteVideoList, remoteVideoListLocker);

            RemoteVideoSource = new CollectionViewSource {Source = RemoteVideoList};
            // A CollectionViewSource over an IList such as ObservableCollection yields a
            // ListCollectionView, and that type exposes CustomSort.
            var view = (ListCollectionView)RemoteVideoSource.View;
            view.CustomSort = new StreamComparer();

            logger = LoggerFactory.GetLogger("RemoteVideoViewModel");
        }

        //Used by the View
        public CollectionViewSource RemoteVideoSource { get; }

        public LayoutMode LayoutMode {
            get { return layoutMode; }
            set {
                // Only when SetProperty reports a change does the setter pick a limit and refresh
                // the sorted view. ConstantPresence maps to 16, ContinuousPresence to 6, and
                // Filmstrip or any other value to 6.
                if (SetProperty(ref layoutMode, value)) {
                    switch (value) {
                        case LayoutMode.ConstantPresence:
                            currentLimit = MaxConstantPresenceCount;
                            break;
                        case LayoutMode.ContinuousPresence:
                            currentLimit = MaxContinuousPresenceCount;
                            break;
                        default:
                            currentLimit = MaxFilmStripCount;
                            break;
                    }
                    RemoteVideoSource.View.Refresh();
                }
            }
        }

        /// <summary>
        /// A change to this flag is pushed to the tiles already in the list, and the next two flags
        /// work the same way. New tiles read a flag only through the AddStream overloads that pass
        /// it on.
        /// </summary>
        public bool ShowSignalStrengthIndicators {
            get { return showSignalStrengthIndicators; }
            set {
                if (SetProperty(ref showSignalStrengthIndicators, value)) {
                    EnableSignalStrengthIndicators(value);
                }
            }
        }

        public bool ShowInfobar {
            get { return showInfobar; }
            set {
                if (SetProperty(ref showInfobar, value)) {
                    EnableInfobar(value);
                }
            }
        }

        public bool ShowDiagnostics {
            get { return showDiagnostics; }
            set {
                if (SetProperty(ref showDiagnostics, value)) {
                    EnableDiagnostics(value);
                }
            }
        }

        /// <summary>
        /// The stream's StreamKey text becomes the speaker name, the signal level is 4 and the mic
        /// shows unmuted. The current ShowSignalStrengthIndicators and ShowInfobar flags apply. The
        /// null check comes first because StreamKey is read while the arguments are built.
        /// </summary>
        public void AddStream(IMediaStream mediaStream) {
            if (mediaStream == null) {
                throw new ArgumentNullException("mediaStream", "MediaStream argument is required!");
            }

            AddStream(mediaStream,
                      mediaStream.StreamKey.ToString(),
                      ShowSignalStrengthIndicators,
                      4,
                      MicIconMode.Unmuted,
                      ShowInfobar);
        }

        /// <summary>
        /// Takes the signal-strength flag from ShowSignalStrengthIndicators and passes everything
        /// else through.
        /// </summary>
        public void AddStream(IMediaStream mediaStream, string speakerName, int signalStrengthLevel, MicIconMode micIconMode, bool showInformationBar) {
            AddStream(mediaStream,
                      speakerName,
                      ShowSignalStrengthIndicators,
                      signalStrengthLevel,
                      micIconMode,
                      showInformationBar);
        }

        /// <summary>
        /// Checks run in order: null, then type must be Remote (incoming video), then a valid key. Each failure is
        /// logged and throws. A duplicate key is only logged and ignored.
        /// </summary>
        public void AddStream(IMediaStream mediaStream, string speakerName, bool showSignalStrengthIndicator, int signalStrengthLevel, MicIconMode micIconMode,
                              bool showInformationBar) {
            if (mediaStream == null) {
                logger.Error("Failed to add remote stream - The media stream was not specified.");
                throw new ArgumentNullException("mediaStream", "Failed to add remote stream - The media stream argument is required!");
            }
            // The key is read before the type and validity checks so that their error logs can
            // name it.
            MediaStreamKey streamKey = mediaStream.MediaStreamKey;

            if (mediaStream.MediaStreamType != MediaStreamType.Remote) {
                logger.Error($"Failed to add remote stream [{streamKey}] - The media stream type is invalid.");
                throw new ArgumentException("Failed to add remote stream - Invalid media stream type", "mediaStream");
            }

            if (!streamKey.IsValid()) {
                logger.Error($"Failed to add remote stream [{streamKey}] - Invalid media stream key");
                throw new ArgumentException("Failed to add remote stream - Invalid media stream key", "mediaStream");
            }

            if (HasStream(streamKey)) {
                logger.Warn($"The stream [{streamKey}] is already attached");

                return;
            }

            lock (remoteVideoListLocker) {
                // New tiles scale uniformly and take ShowDiagnostics from this view model. The
                // other display settings come from the arguments.
                var remoteVideoViewModel = new SeldaNixViewModel(mediaStream) {
                    StretchMode = Stretch.Uniform,
                    ShowSignalStrengthIndicator = showSignalStrengthIndicator,
                    SignalStrengthLevel = signalStrengthLevel,
                    ShowInfoBar = showInformationBar,
                    ShowDiagnostics = ShowDiagnostics,
                    SpeakerName = speakerName,
                    AudioIndicatorMode = micIconMode
                };

                RemoteVideoList.Add(remoteVideoViewModel);
                // Refreshing re-applies StreamComparer so the new tile lands in its sorted
                // position in the view.
                RemoteVideoSource.View.Refresh();

                // Start runs only after the tile is in the list, and still under the lock.
                remoteVideoViewModel.Start();

                logger.Info($"The remote stream [{streamKey}] has been added.");
            }
        }

        /// <summary>
        /// Unlike AddStream, a null argument or an unknown key is only logged as a warning, and
        /// nothing is thrown.
        /// </summary>
        public void RemoveStream(MediaStreamInfo streamInfo) {
            if (streamInfo == null) {
                logger.Warn("Failed to remove remote stream - The stream information was not specified.");

                return;
            }

            MediaStreamKey streamKey = streamInfo.MediaStreamKey;

            VideoLayoutViewModel remoteVideoViewModel = FindStream(streamKey);

            if (remoteVideoViewModel == null) {
                logger.Warn($"Failed to remove the remote stream [{streamKey}] - Stream Not Found!");

                return;
            }

            lock (remoteVideoListLocker) {
                RemoteVideoList.Remove(remoteVideoViewModel);
                remoteVideoViewModel.Dispose();
                logger.Info($"The remote stream [{streamKey}] has been removed.");
            }
        }

        public void RemoveAllStreams() {
            // Disposing every tile (null entries are skipped) and clearing the list happen under
            // one lock, so no locked add or remove can run in between.
            lock (remoteVideoListLocker) {
                foreach (MediaLayoutItemViewModel mediaPanel in RemoteVideoList) {
                    mediaPanel?.Dispose();
                }

                RemoteVideoList.Clear();
            }
        }

        /// <summary>
        /// Matches only VideoLayoutViewModel entries and compares keys with ==. FindStream walks
        /// the list the same way and returns the first match, or null.
        /// </summary>
        public bool HasStream(MediaStreamKey streamKey) {
            lock (remoteVideoListLocker) {
                foreach (MediaLayoutItemViewModel remotePanel in RemoteVideoList) {
                    if (remotePanel is VideoLayoutViewModel remoteVideoViewModel && streamKey == remoteVideoViewModel.MediaStreamKey) {
                        return true;
                    }
                }
            }

            return false;
        }

        public VideoLayoutViewModel FindStream(MediaStreamKey streamKey) {
            lock (remoteVideoListLocker) {
                foreach (MediaLayoutItemViewModel remotePanel in RemoteVideoList) {
                    if (remotePanel is VideoLayoutViewModel remoteVideoViewModel && streamKey == remoteVideoViewModel.MediaStreamKey) {
                        return remoteVideoViewModel;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Matches any item by ItemKey with string ==, which compares ordinally, so a null itemKey
        /// matches an item whose ItemKey is null. FindItem returns that item instead of true.
        /// </summary>
        public bool HasItem(string itemKey) {
            lock (remoteVideoListLocker) {
                foreach (MediaLayoutItemViewModel remotePanel in RemoteVideoList) {
                    MediaLayoutItemViewModel mediaLayoutItemViewModel = remotePanel;

                    if (mediaLayoutItemViewModel != null && itemKey == mediaLayoutItemViewModel.ItemKey) {
                        return true;
                    }
                }
            }

            return false;
        }

        public MediaLayoutItemViewModel FindItem(string itemKey) {
            lock (remoteVideoListLocker) {
                foreach (MediaLayoutItemViewModel remotePanel in RemoteVideoList) {
                    MediaLayoutItemViewModel mediaLayoutItemViewModel = remotePanel;

                    if (mediaLayoutItemViewModel != null && itemKey == mediaLayoutItemViewModel.ItemKey) {
                        return mediaLayoutItemViewModel;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// These loops hold the list lock so no locked add or remove changes RemoteVideoList
        /// mid-enumeration, which the ObservableCollection enumerator would reject with an
        /// exception.
        /// </summary>
        private void EnableDiagnostics(bool enable) {
            lock (remoteVideoListLocker) {
                foreach (MediaLayoutItemViewModel mediaPanel in RemoteVideoList) {
                    if (mediaPanel is VideoLayoutViewModel remoteVideoViewModel) {
                        remoteVideoViewModel.ShowDiagnostics = enable;
                    }
                }
            }
        }

        private void EnableSignalStrengthIndicators(bool enable) {
            lock (remoteVideoListLocker) {
                foreach (MediaLayoutItemViewModel mediaPanel in RemoteVideoList) {
                    // Only SeldaNixViewModel tiles get this flag, while diagnostics and the info
                    // bar go to every VideoLayoutViewModel.
                    if (mediaPanel is SeldaNixViewModel remoteVideoViewModel) {
                        remoteVideoViewModel.ShowSignalStrengthIndicator = enable;
                    }
                }
            }
        }

        private void EnableInfobar(bool show) {
            lock (remoteVideoListLocker) {
                foreach (MediaLayoutItemViewModel mediaPanel in RemoteVideoList) {
                    if (mediaPanel is VideoLayoutViewModel remoteVideoViewModel) {
                        remoteVideoViewModel.ShowInfoBar = show;
                    }
                }
            }
        }
    }
}
