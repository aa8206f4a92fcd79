using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.DTOs.Extensions;
using SeldaNix.MediaClient.Exceptions;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaClient.WPF.Commands;
using SeldaNix.MediaClient.WPF.Utilities;

namespace SeldaNix.MediaClient.WPF.ViewModels
{
   /// <summary>
   /// Represents the media stream(s) that can be displayed in a VideoPresenter
   /// </summary>
   public class VideoLayoutViewModel : MediaLayoutItemViewModel
   {
      private Stretch stretchMode;
      private bool showInfoBar;
      private bool showDiagnosticsBar;
      private DTOs.PanningInputMode panningInputMode;
      private double zoomFactor = 1.0;
      private bool enableScaleMode;
      private double horizontalOffset;
      private double verticalOffset;
      private double dpiScale = 1.0;
      private bool shouldRetainLastFrame;
      private bool isBlurred;
      private bool flipHorizontally;
      private bool flipVertically;

      private DelegateCommand resetStreamCommand;
      private DelegateCommand toggleShowInformationCommand;
      private DelegateCommand toggleShowDiagnosticsCommand;
      private DelegateCommand<string> changeStretchModeCommand;
      private DelegateCommand<string> changePanningInputModeCommand;
      private DelegateCommand<string> mediaFrameSourceTestCommand;

      private bool disposedValue;

      // -----------------------------------------------------------------------------------------------------------
      // Construction
      // -----------------------------------------------------------------------------------------------------------
      #region Construction
      /// <summary>
      /// Creates a new instance of the MediaPresenter using the provided visual layout participant and media stream.
      /// </summary>
      /// <param name="mediaStream">Media stream to use for media frame source</param>
      public VideoLayoutViewModel(SeldaNix.MediaClient.Interfaces.IMediaStream mediaStream)
         : this(default(VisualLayoutParticipant), mediaStream)
      {
      }

      /// <summary>
      /// Creates a new instance of the MediaPresenter using the provided media frame source.
      /// </summary>
      /// <param name="mediaFrameSource">Media frame source to use</param>
      public VideoLayoutViewModel(IMediaFrameSource mediaFrameSource)
         : this((VisualLayoutParticipant)null, mediaFrameSource)
      {
      }
      
      /// <summary>
      /// Creates a new instance of the MediaPresenter using the provided visual layout participant and media stream.
      /// </summary>
      /// <param name="visualParticipant">Optional participant related to the stream</param>
      /// <param name="mediaStream">Media stream to use for media frame source</param>
      public VideoLayoutViewModel(VisualLayoutParticipant visualParticipant, SeldaNix.MediaClient.Interfaces.IMediaStream mediaStream)
      {
         // The participant is deep-copied so later edits by the caller do not reach this instance;
         // a null participant becomes an empty one so VisualParticipant is never null.
         VisualParticipant = visualParticipant?.DeepCopy() ?? new VisualLayoutParticipant();

         // The participant is assigned before the stream checks, so a throw here still leaves it
         // set on the partly built object.
         if (mediaStream is null)
         {
            throw new ArgumentNullException(nameof(mediaStream), "THe media stream argument is required!");
         }

         if (mediaStream.StreamInfo is null)
         {
            throw new ArgumentException("THe media stream must have a valid media stream info!", nameof(mediaStream));
         }

         // The view model owns this frame source from here on and disposes it in Dispose and
         // UpdateMediaStream.
         MediaFrameSource = mediaStream.CreateMediaFrameSource();

         if (MediaFrameSource is null)
         {
            throw new MediaClientException("Failed to create media frame source");
         }

         // Both constructors start in interactive panning; the field defaults to the enum's zero
         // value otherwise.
         this.panningInputMode = DTOs.PanningInputMode.Interactive;
      }

      /// <summary>
      /// Creates a new instance of the MediaPresenter using the provided visual layout participant and media frame source.
      /// </summary>
      /// <param name="visualParticipant">Optional participant related to the stream</param>
      /// <param name="mediaFrameSource">Media frame source to use</param>
      public VideoLayoutViewModel(VisualLayoutParticipant visualParticipant, IMediaFrameSource mediaFrameSource)
      {
         // Deep copy for the same reason as the stream constructor; null becomes an empty
         // participant.
         VisualParticipant = visualParticipant?.DeepCopy() ?? new VisualLayoutParticipant();

         MediaFrameSource = mediaFrameSource ?? throw new ArgumentNullException(nameof(mediaFrameSource), "THe media frame source argument is required!");

         this.panningInputMode = DTOs.PanningInputMode.Interactive;
      }

      /// <summary>
      /// Clean up managed/unmanaged resources
      /// </summary>
      /// <param name="disposing">Set to true if the Dispose() method has been called</param>
      protected override void Dispose(bool disposing)
      {
         // Guards against double disposal, so a second call neither unsubscribes nor disposes the
         // frame source again.
         if (!disposedValue)
         {
            if (disposing)
            {
               // Unsubscribing must come before disposal, because UnsubscribeFromEvents skips its
               // work once the source reports closing or closed.
               UnsubscribeFromEvents();

               MediaFrameSource?.Dispose();
            }

            disposedValue = true;
         }
      }
      #endregion

      // -----------------------------------------------------------------------------------------------------------
      // Commands
      // -----------------------------------------------------------------------------------------------------------
      #region Commands

      /// <summary>
      /// Gets a command used to reset the media stream.
      /// </summary>
      public ICommand ResetStreamCommand
      {
         get
         {
            return resetStreamCommand
               ?? (resetStreamCommand = new DelegateCommand(OnExecuteResetStreamCommand));
         }
      }

      /// <summary>
      /// Async void because command handlers cannot return a task; an exception from the reset is
      /// caught here, as no caller observes it.
      /// </summary>
      private async void OnExecuteResetStreamCommand()
      {
         // A closing or closed source is not reset, so the command does nothing rather than
         // failing.
         if (!CheckAvailability())
         {
            return;
         }

         // Continuation does not return to the UI thread; nothing after the await touches UI
         // state.
         try
         {
            await ResetStreamAsync().ConfigureAwait(continueOnCapturedContext: false);
         }
         catch (Exception)
         {
         }
      }

      public ICommand MediaFrameSourceTestCommand
      {
         get
         {
            return mediaFrameSourceTestCommand
               ?? (mediaFrameSourceTestCommand = new DelegateCommand<string>(OnExecuteMediaFrameSourceTestCommand));
         }
      }

      /// <summary>
      /// Test hook driven by a string parameter; matching ignores case, so "start" and "START" both
      /// work, and unknown values do nothing.
      /// </summary>
      private void OnExecuteMediaFrameSourceTestCommand(string parameter)
      {
         if (string.IsNullOrWhiteSpace(parameter))
         {
            return;
         }

         try
         {
            // Read once so every branch works on the same instance even if the property is
            // replaced meanwhile.
            IMediaFrameSource mediaFrameSource = MediaFrameSource;

            switch (parameter.ToUpperInvariant())
            {
               case "DISPOSE":
               {
                  mediaFrameSource?.Dispose();
                  return;
               }
               case "CLOSE":
               {
                  mediaFrameSource?.Close();
                  return;
               }
               case "START":
               {
                  mediaFrameSource?.Start();
                  return;
               }
               case "STOP":
               {
                  mediaFrameSource?.Stop();
                  return;
               }
               case "SNAPSHOT":
               {
                  VideoLayoutViewModel.TakeSnapShot(mediaFrameSource, base64: false);
                  return;
               }
               case "SNAPSHOT64":
               {
                  VideoLayoutViewModel.TakeSnapShot(mediaFrameSource, base64: true);
                  return;
               }
            }
         }
         catch (Exception)
         {
         }
      }

      /// <summary>
      /// Gets a command used to show or hide the diagnostics text within the video stream.
      /// </summary>
      public ICommand ToggleShowDiagnosticsCommand
      {
         get
         {
            return toggleShowDiagnosticsCommand
               ?? (toggleShowDiagnosticsCommand = new DelegateCommand(OnExecuteToggleShowDiagnosticsCommand));
         }
      }

      private void OnExecuteToggleShowDiagnosticsCommand()
      {
         if (!CheckAvailability())
         {
            return;
         }

         ShowDiagnostics = !ShowDiagnostics;
      }

      /// <summary>
      /// Gets a command used to show or hide information dialog for display within the video stream.
      /// </summary>
      public ICommand ToggleShowInformationCommand
      {
         get
         {
            return toggleShowInformationCommand
               ?? (toggleShowInformationCommand = new DelegateCommand(OnExecuteToggleShowInformationCommand));
         }
      }

      private void OnExecuteToggleShowInformationCommand()
      {
         if (!CheckAvailability())
         {
            return;
         }

         ShowInfoBar = !ShowInfoBar;
      }

      /// <summary>
      /// Gets a command used to change the stretch mode of the video stream.
      /// </summary>
      public ICommand ChangeStretchModeCommand
      {
         get
         {
            return changeStretchModeCommand
               ?? (changeStretchModeCommand = new DelegateCommand<string>(OnExecuteChangeStretchModeCommand));
         }
      }

      private void OnExecuteChangeStretchModeCommand(string value)
      {
         // An unparsable or empty value leaves the stretch mode unchanged rather than resetting
         // it.
         if (!CheckAvailability() || string.IsNullOrEmpty(value))
         {
            return;
         }

         // Enum.TryParse is case-sensitive here and also accepts numeric strings, so "2" maps to
         // the third Stretch value.
         if (Enum.TryParse(value, out Stretch result))
         {
            this.StretchMode = result;
         }
      }

      /// <summary>
      /// Gets a command used to change panning input mode.
      /// </summary>
      public ICommand ChangePanningInputModeCommand
      {
         get
         {
            return changePanningInputModeCommand
               ?? (changePanningInputModeCommand = new DelegateCommand<string>(OnExecuteChangePanningInputModeCommand));
         }
      }

      private void OnExecuteChangePanningInputModeCommand(string value)
      {
         if (!CheckAvailability() || string.IsNullOrEmpty(value))
         {
            return;
         }

         // Same parsing rules as the stretch command: case-sensitive names or numeric values,
         // failures ignored.
         if (Enum.TryParse(value, out DTOs.PanningInputMode result))
         {
            this.PanningInputMode = result;
         }
      }

      #endregion

      // -----------------------------------------------------------------------------------------------------------
      // Functions
      // -----------------------------------------------------------------------------------------------------------
      #region Functions

      /// <summary>
      /// Starts the media frame source unless it is already started.
      /// </summary>
      public void Start()
      {
         Start(initialFrame: null);
      }

      /// <summary>
      /// Starts the media frame source unless it is already started.
      /// </summary>
      /// <param name="initialFrame">Optional first video frame to use</param>
      public void Start(VideoFrame initialFrame)
      {
         // Unlike Stop, Start throws when there is no frame source, since nothing could be
         // started.
         if (MediaFrameSource is null)
         {
            throw new InvalidOperationException("Media frame source is not available");
         }

         // The tag is copied to the source only when it is a string; other tag types leave the
         // source tag untouched.
         string nameTag = this.Tag as string;
         if (nameTag != null)
         {
            this.MediaFrameSource.Tag = $"[{nameTag}][Source Instance: {this.MediaFrameSource.ObjectId}]";
         }

         // Raising the bound properties before starting lets the view show the current stream info
         // before the first update arrives.
         UpdateMediaFrameSourceProperties();

         // Subscribing before Start means no Updated event raised during start-up is missed.
         SubscribeToEvents();

         this.MediaFrameSource.Start(initialFrame);
      }

      /// <summary>
      /// Stops the media frame source.
      /// </summary>
      public void Stop()
      {
         // Events are detached first so no update handler runs while the source stops.
         UnsubscribeFromEvents();

         this.MediaFrameSource?.Stop();
      }

      /// <summary>
      /// Updates the associated media stream info.
      /// </summary>
      /// <param name="streamInfo">New media stream info instance to use</param>
      public void Update(IMediaStreamInfo streamInfo)
      {
         // The stream info argument itself is not stored; a non-null value only triggers a refresh
         // of the bound properties.
         if (streamInfo is null)
         {
            return;
         }

         UpdateMediaFrameSourceProperties();
      }

      /// <summary>
      /// Attempts to reset the associated media stream.
      /// </summary>
      public async Task ResetStreamAsync()
      {
         // Throws a null reference if there is no frame source; the command path checks
         // availability first, direct callers do not.
         await this.MediaFrameSource.ResetAsync().ConfigureAwait(continueOnCapturedContext: false);
      }

      /// <summary>
      /// Updates the visual layout participant associated with this instance.
      /// </summary>
      /// <param name="participant">New visual layout participant</param>
      public void UpdateVisualParticipant(VisualLayoutParticipant participant)
      {
         // A null participant is ignored and the current values stay in place.
         if (participant == default(VisualLayoutParticipant))
         {
            return;
         }

         // Fields are copied one by one into the existing participant so bindings to
         // VisualParticipant keep the same object; the participant identifier is not copied, so
         // ItemKey stays stable.
         VisualParticipant.IsAudioOnly = participant.IsAudioOnly;
         VisualParticipant.IsSuspendedVideo = participant.IsSuspendedVideo;
         VisualParticipant.MediaStreamKey = participant.MediaStreamKey;
         VisualParticipant.MediaStreamType = participant.MediaStreamType;
         VisualParticipant.MediaStreamIndex = participant.MediaStreamIndex;
         VisualParticipant.ContributingSource = participant.ContributingSource;
         VisualParticipant.ParticipantName = participant.ParticipantName;
         VisualParticipant.IsAudioLocalMuted = participant.IsAudioLocalMuted;
         VisualParticipant.IsAudioRemoteMuted = participant.IsAudioRemoteMuted;
         VisualParticipant.IsPSTNParticipant = participant.IsPSTNParticipant;
         VisualParticipant.ShowSuspendedVideoWarning = participant.ShowSuspendedVideoWarning;
         VisualParticipant.LastFrameImage = participant.LastFrameImage;
         VisualParticipant.SignalStrength = participant.SignalStrength;
      }

      /// <summary>
      /// Replaces the frame source with one created from the new stream. The old source's Updated
      /// handler is not moved over, so Start must be called again to receive updates.
      /// </summary>
      public void UpdateMediaStream(SeldaNix.MediaClient.Interfaces.IMediaStream mediaStream)
      {
         if (mediaStream is null)
         {
            throw new ArgumentNullException(nameof(mediaStream), "The media stream argument is required!");
         }

         if (mediaStream.StreamInfo is null)
         {
            throw new ArgumentException("The media stream must have a valid media stream info!", nameof(mediaStream));
         }

         // The old source is disposed before the new one is created, so a failure below leaves
         // this instance with no usable source.
         MediaFrameSource.Dispose();

         // Cleared so that, if creation throws, the property does not still point at the disposed
         // source.
         MediaFrameSource = null;

         MediaFrameSource = mediaStream.CreateMediaFrameSource();

         if (MediaFrameSource is null)
         {
            throw new MediaClientException("Failed to create media frame source");
         }
      }
      #endregion

      // -----------------------------------------------------------------------------------------------------------
      // Eventing
      // -----------------------------------------------------------------------------------------------------------
      #region Eventing

      private void SubscribeToEvents()
      {
         // No subscription on a missing, closing or closed source.
         if (!CheckAvailability())
         {
            return;
         }

         // Removing first keeps the handler attached at most once, so repeated Start calls do not
         // raise property changes several times per update.
         UnsubscribeFromEvents();

         this.MediaFrameSource.Updated += OnMediaFrameSourceUpdated;
      }

      private void UnsubscribeFromEvents()
      {
         if (!CheckAvailability())
         {
            return;
         }

         this.MediaFrameSource.Updated -= OnMediaFrameSourceUpdated;
      }


      /// <summary>
      /// Raised by the frame source, possibly off the UI thread.
      /// </summary>
      private void OnMediaFrameSourceUpdated(object sender, System.EventArgs e)
      {
         if (!CheckAvailability())
         {
            return;
         }

         // Handles updated events to turn around and fire property changed events for those
         // properties that are tied to media frame source properties changes.
         UpdateMediaFrameSourceProperties();
      }

      #endregion 

      // -----------------------------------------------------------------------------------------------------------
      // Private Helpers
      // -----------------------------------------------------------------------------------------------------------
      #region Private Helpers

      private static int GenerateObjectId()
      {
         // Interlocked keeps ids unique when instances are built on several threads; the first id
         // is 1.
         return Interlocked.Increment(ref nextObjectId);
      }

      /// <summary>
      /// Returns false if the media frame source is not available; otherwise returns true
      /// </summary>
      /// <returns>True if available; otherwise false</returns>
      protected bool CheckAvailability()
      {
         // True only when a source exists and is neither closing nor closed.
         return (null != MediaFrameSource) ? ((false == MediaFrameSource.IsClosing) && (false == MediaFrameSource.IsClosed)) : false;
      }

      /// <summary>
      /// Every property derived from the frame source info is re-announced, because the info can
      /// change without this class knowing which field did.
      /// </summary>
      private void UpdateMediaFrameSourceProperties()
      {
         this.RaisePropertyChanged(nameof(VideoLayoutViewModel.MediaFrameSourceInfo));
         this.RaisePropertyChanged(nameof(VideoLayoutViewModel.MediaStreamKey));
         this.RaisePropertyChanged(nameof(VideoLayoutViewModel.MediaStreamIndex));
         this.RaisePropertyChanged(nameof(VideoLayoutViewModel.MediaStreamType));
         this.RaisePropertyChanged(nameof(VideoLayoutViewModel.StreamState));
         this.RaisePropertyChanged(nameof(VideoLayoutViewModel.VideoFrameFormat));
         this.RaisePropertyChanged(nameof(VideoLayoutViewModel.ContributingSource));
      }

      /// <summary>
      /// Writes a snapshot next to the executing assembly in a Snapshot folder; all failures are
      /// swallowed, so a failed snapshot leaves no file and no error.
      /// </summary>
      private static void TakeSnapShot(SeldaNix.MediaClient.Interfaces.IMediaFrameSource mediaFrameSource, bool base64 = false)
      {
         if (mediaFrameSource is null)
         {
            return;
         }

         try
         {
            // CodeBase is a file URI; it is unescaped so folders with spaces such as "%20" map
            // back to the real path.
            string codeBase = Assembly.GetExecutingAssembly().CodeBase;
            UriBuilder uri = new UriBuilder(codeBase);

            string assemblyFolder = Uri.UnescapeDataString(uri.Path);
            string outputFolder = Path.GetDirectoryName(assemblyFolder) + @"\Snapshot";

            if (!Directory.Exists(outputFolder))
            {
               Directory.CreateDirectory(outputFolder);
            }

            string extension = base64 ? "b64" : "png";

            // Tick count in the name keeps repeated snapshots of the same stream from overwriting
            // each other.
            string outputFileName = $"{mediaFrameSource.SourceInfo.MediaStreamKey}[{DateTime.Now.Ticks}].{extension}";

            string outputFilePath = Path.Combine(outputFolder, outputFileName);

            // Stream keys go into the file name, so a key with invalid path characters makes the
            // snapshot be skipped.
            if (outputFilePath.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
               return;
            }

            FileInfo outputFile = new FileInfo(outputFilePath);

            if (base64)
            {
               string base64Image = new VideoSnapshotManager(mediaFrameSource).TakeSnapShotToBase64();

               // An unavailable frame still writes a file, holding an empty string.
               File.WriteAllText(outputFile.FullName, base64Image);
            }
            else
            {
               new VideoSnapshotManager(mediaFrameSource).TakeSnapShotToFile(outputFile);
            }
         }
         catch
         {
         }
      }

      #endregion

      // -----------------------------------------------------------------------------------------------------------
      // Properties
      // -----------------------------------------------------------------------------------------------------------
      #region Properties

      private static int nextObjectId;

      /// <summary>
      /// Gets a read-only object identifier that is unique across all instances, given that no more than Int32.MaxValue number of instances is created in your program.
      /// </summary>
      public int ObjectId { get; } = GenerateObjectId();

      /// <summary>
      /// An empty string rather than null when there is no participant identifier.
      /// </summary>
      public override string ItemKey => VisualParticipant?.ParticipantGuid ?? string.Empty;

      public override MediaLayoutItemType ItemType => MediaLayoutItemType.VideoStream;

      /// <summary>
      /// Gets the visual media stream participant associated with this instance.
      /// </summary>
      public VisualLayoutParticipant VisualParticipant { get; private set; }

      /// <summary>
      /// Gets the media frame source associated with this instance.
      /// </summary>
      public IMediaFrameSource MediaFrameSource { get; private set; }

      /// <summary>
      /// Gets the media frame source info associated with this instance.
      /// </summary>
      public IMediaFrameSourceInfo MediaFrameSourceInfo => MediaFrameSource?.SourceInfo ?? null;

      /// <summary>
      /// Each stream property falls back to an Invalid value, or -1 for the index, when no source
      /// info exists, so bindings never see null.
      /// </summary>
      public StreamKey StreamKey => MediaFrameSourceInfo?.StreamKey ?? StreamKey.Invalid;

      public StreamCategory StreamCategory => MediaFrameSourceInfo?.StreamCategory ?? StreamCategory.Invalid;

      public MediaStreamState StreamState => MediaFrameSourceInfo?.StreamState ?? MediaStreamState.Invalid;

      public MediaStreamKey MediaStreamKey => MediaFrameSourceInfo?.MediaStreamKey ?? MediaStreamKey.Invalid;

      public int MediaStreamIndex => MediaFrameSourceInfo?.MediaStreamIndex ?? -1;

      public MediaStreamType MediaStreamType => MediaFrameSourceInfo?.MediaStreamType ?? MediaStreamType.Invalid;

      public VideoFrameFormat VideoFrameFormat => MediaFrameSourceInfo?.VideoFrameFormat ?? VideoFrameFormat.MakeEmpty();

      public CSRCKey ContributingSource => MediaFrameSourceInfo?.ContributingSource ?? CSRCKey.Invalid;

      /// <summary>
      /// Gets and sets the stretch mode of the video display.
      /// </summary>
      public Stretch StretchMode
      {
         get
         {
            return this.stretchMode;
         }

         set
         {
            this.SetProperty(ref this.stretchMode, value);
         }
      }

      /// <summary>
      /// Gets or sets whether or not scale mode is enabled on the video stream.
      /// </summary>
      public bool EnableScaleMode
      {
         get
         {
            return this.enableScaleMode;
         }

         set
         {
            this.SetProperty(ref this.enableScaleMode, value);
         }
      }

      /// <summary>
      /// Gets and sets whether or not the information bar is visible.
      /// </summary>
      public bool ShowInfoBar
      {
         get
         {
            return this.showInfoBar;
         }

         set
         {
            this.SetProperty(ref this.showInfoBar, value);
         }
      }

      /// <summary>
      /// Gets and sets whether or not the diagnostics text is shown.
      /// </summary>
      public bool ShowDiagnostics
      {
         get
         {
            return this.showDiagnosticsBar;
         }

         set
         {
            this.SetProperty(ref this.showDiagnosticsBar, value);
         }
      }

      /// <summary>
      /// Gets and sets the current panning input mode of the video instance.
      /// </summary>
      public DTOs.PanningInputMode PanningInputMode
      {
         get
         {
            return this.panningInputMode;
         }

         set
         {
            this.SetProperty(ref this.panningInputMode, value);
         }
      }

      /// <summary>
      /// Gets and sets the current zoom factor used by the ZoomView instance that is part of the video stream.
      /// </summary>
      public double ZoomFactor
      {
         get
         {
            return this.zoomFactor;
         }

         set
         {
            this.SetProperty(ref this.zoomFactor, value, nameof(this.ZoomFactor));
         }
      }

      /// <summary>
      /// Gets and sets the current horizontal offset used by the ZoomView instance that is part of the video stream.
      /// </summary>
      public double HorizontalOffset
      {
         get
         {
            return this.horizontalOffset;
         }

         set
         {
            this.SetProperty(ref this.horizontalOffset, value, nameof(this.HorizontalOffset));
         }
      }

      /// <summary>
      /// Gets and sets the current vertical offset used by the ZoomView instance that is part of the video stream.
      /// </summary>
      public double VerticalOffset
      {
         get
         {
            return this.verticalOffset;
         }
         
         set
         {
            this.SetProperty(ref this.verticalOffset, value, nameof(this.VerticalOffset));
         }
      }

      /// <summary>
      /// Gets and sets the current DPI scale of the video stream.
      /// </summary>
      public double DpiScale
      {
         get
         {
            return this.dpiScale;
         }

         set
         {
            this.SetProperty(ref this.dpiScale, value, nameof(this.DpiScale));
         }
      }

      /// <summary>
      /// Gets and sets an opaque value specified by the user of an instance of this class
      /// </summary>
      public object Tag { get; set; }

      /// <summary>
      /// Gets or sets whether the last frame should be returned by the Media Frame Source when stopped or closed.
      /// </summary>
      public bool ShouldRetainLastFrame
      {
         get
         {
            return this.shouldRetainLastFrame;
         }

         set
         {
            // The value is pushed to the current source; a source created later by
            // UpdateMediaStream does not receive it.
            if (null != this.MediaFrameSource)
            {
               this.MediaFrameSource.ShouldRetainLastFrame = value;
            }

            this.SetProperty(ref this.shouldRetainLastFrame, value, nameof(this.ShouldRetainLastFrame));
         }
      }

      public bool IsBlurred
      {
         get
         {
            return this.isBlurred;
         }

         set
         {
            this.SetProperty(ref this.isBlurred, value, nameof(this.IsBlurred));
         }
      }
      public bool FlipHorizontally
      {
         get { return this.flipHorizontally; }
         set
         {
            this.SetProperty(ref this.flipHorizontally, value, nameof(this.FlipHorizontally));
         }
      }

      public bool FlipVertically
      {
         get { return this.flipVertically; }
         set
         {
            this.SetProperty(ref this.flipVertically, value, nameof(this.FlipVertically));
         }
      }
      #endregion
   }
}
