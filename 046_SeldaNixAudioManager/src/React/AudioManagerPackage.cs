/*
 * Connects audio player and recorder managers to React Native. CreateNativeModules and
 * CreateViewManagers each attach the React context, create and initialize any missing manager,
 * then build the bridge modules or the meter view manager from those managers. Lifecycle callbacks
 * from the context drive the managers: a suspend deinitializes them but keeps the instances, and a
 * resume brings them back. OnDestroy and Dispose(true) tear everything down and null each field,
 * so a later creation call builds fresh instances.
 */
using System;
using System.Collections.Generic;
using SeldaNix.AudioDriver;
using SeldaNix.Logging.Interfaces;
using SeldaNix.AudioManager.Impl;
using SeldaNix.AudioManager.Interfaces;
using SeldaNix.AudioManager.Views.AudioMeter;
using SeldaNix.Logging;
using ReactNative.Bridge;
using ReactNative.Modules.Core;
using ReactNative.UIManager;

namespace SeldaNix.AudioManager.React
{
public class AudioManagerPackage : IReactPackage, ILifecycleEventListener, IAudioManagerPackage, IDisposable
{
    private readonly AudioDriverManager audioDriverManager;
    private AudioPlayerManager audioPlayerManager;
    private AudioRecorderManager audioRecorderManager;
    private AudioManagerModule audioManagerModule;
    private AudioMeterViewManager audioMeterViewManager;
    private AudioShareDeviceModule audioShareDeviceModule;
    /// <summary>
    /// Set once the package is torn down through Dispose; OnDestroy does not set it.
    /// </summary>
    private bool isDisposed;
    /// <summary>
    /// True between OnSuspend and the next OnResume, while the managers exist but are
    /// deinitialized.
    /// </summary>
    private bool isSuspended;

    private ReactContext Context { get; set; }

    /// <summary>
    /// The public entry points take this lock and then call private helpers that take it again; C#
    /// lock is re-entrant on the same thread, so this nesting does not deadlock.
    /// </summary>
    private readonly object objectLocker = new object();
    private readonly ILogger logger = new LazyLogger<AudioManagerPackage>();

    public AudioManagerPackage(AudioDriverManager audioDriverManager)
    {
        this.audioDriverManager = audioDriverManager;
    }

    /// <summary>
    /// From the finalizer, disposing is false and only the flag is set, so no managed members are
    /// touched. The flag is set in finally, so even if DestroyPackage throws, later Dispose calls
    /// return at once.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (isDisposed) return;

        try
        {
            if (disposing)
            {
                DestroyPackage();
            }
        }
        finally
        {
            isDisposed = true;
        }
    }

    ~AudioManagerPackage()
    {
        Dispose(false);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Because isDisposed stays false here, a later Dispose runs DestroyPackage again. By then each
    /// field is null, so each step is skipped.
    /// </summary>
    public void OnDestroy()
    {
        logger.Trace("Destroying package...");
        DestroyPackage();
    }

    /// <summary>
    /// Re-initializes managers kept across a suspend, and creates and initializes a player or
    /// recorder manager where that field is still null.
    /// </summary>
    public void OnResume()
    {
        // After a suspend, the managers still exist and only need Initialize again.
        // InitializeCollaborators then creates only the managers whose field is null, for example
        // after OnDestroy.
        if (isSuspended)
        {
            audioPlayerManager?.Initialize();
            audioRecorderManager?.Initialize();
            isSuspended = false;
        }
        InitializeCollaborators();
    }

    public void OnSuspend()
    {
        // Unlike DestroyCollaborators, this keeps the instances so OnResume can reuse them.
        DeinitializeCollaborators();
        isSuspended = true;
    }

    /// <summary>
    /// Creates the native modules of this <see cref="IReactPackage"/>.
    /// </summary>
    /// <param name="reactContext"></param>
    public IReadOnlyList<INativeModule> CreateNativeModules(ReactContext reactContext)
    {
        logger.Trace("Creating native modules...");

        lock (objectLocker)
        {
            SubscribeReactContext(reactContext);
            // The managers must exist before the private CreateNativeModules, which throws if
            // either is null.
            InitializeCollaborators();

            return CreateNativeModules();
        }
    }

    /// <summary>
    /// Creates the <see cref="IViewManager"/> instances of this package.
    /// </summary>
    /// <param name="reactContext"></param>
    public IReadOnlyList<IViewManager> CreateViewManagers(ReactContext reactContext)
    {
        logger.Trace("Creating native view managers...");

        lock (objectLocker)
        {
            SubscribeReactContext(reactContext);
            InitializeCollaborators();

            return CreateViewManagers();
        }
    }

    public IAudioManagerModule AudioManagerModule => audioManagerModule;

    private void SubscribeReactContext(ReactContext context)
    {
        lock (objectLocker)
        {
            // A null context throws before any listener is added, leaving Context unchanged.
            Context = context ?? throw new ArgumentNullException(nameof(context), "Failed to initialize react context");
            Context.AddLifecycleEventListener(this);
        }
    }

    private void UnsubscribeReactContext()
    {
        lock (objectLocker)
        {
            Context?.RemoveLifecycleEventListener(this);
            Context = null;
        }
    }

    private void InitializeCollaborators()
    {
        InitializeAudioPlayerManager();
        InitializeAudioRecorderManager();
    }

    private void InitializeAudioPlayerManager()
    {
        // Returns early once a manager exists, so repeated calls neither recreate nor
        // re-initialize it. Re-initializing an existing manager is left to OnResume.
        if (audioPlayerManager != null) return;

        audioPlayerManager = new AudioPlayerManager();
        audioPlayerManager.Initialize();
    }

    private void InitializeAudioRecorderManager()
    {
        if (audioRecorderManager != null) return;

        audioRecorderManager = new AudioRecorderManager();
        audioRecorderManager.Initialize();
    }

    private void DeinitializeCollaborators()
    {
        audioPlayerManager?.Deinitialize();
        audioRecorderManager?.Deinitialize();
    }

    private void DestroyCollaborators()
    {
        audioPlayerManager?.Dispose();
        audioPlayerManager = null;
        audioRecorderManager?.Dispose();
        audioRecorderManager = null;
    }

    /// <summary>
    /// Creates the <see cref="INativeModule"/>.
    /// </summary>
    private IReadOnlyList<INativeModule> CreateNativeModules()
    {
        lock (objectLocker)
        {
            if (Context == null)
            {
                throw new InvalidOperationException("Failed to create native modules - React context is null");
            }
            if (audioPlayerManager == null)
            {
                throw new InvalidOperationException("Failed to create native modules - Audio player manager is null");
            }
            if (audioRecorderManager == null)
            {
                throw new InvalidOperationException("Failed to create native modules - Audio recorder manager is null");
            }

            audioManagerModule = new AudioManagerModule(Context, audioPlayerManager, audioRecorderManager);
            // audioDriverManager is passed as received and may be null. AudioShareDeviceModule
            // checks for null only in isUpdateRequired.
            audioShareDeviceModule = new AudioShareDeviceModule(Context, audioDriverManager);

            return new List<INativeModule>
            {
                audioManagerModule,
                audioShareDeviceModule
            };
        }
    }

    private IReadOnlyList<IViewManager> CreateViewManagers()
    {
        lock (objectLocker)
        {
            if (Context == null)
            {
                throw new InvalidOperationException("Failed to create view managers - React context is null");
            }
            if (audioRecorderManager == null)
            {
                throw new InvalidOperationException("Failed to create view managers - Audio recorder manager is null");
            }

            // The meter view needs only the recorder manager, so the player manager is not checked
            // here.
            audioMeterViewManager = new AudioMeterViewManager(audioRecorderManager);
            return new List<IViewManager>
            {
                audioMeterViewManager
            };
        }
    }

    private void DestroyNativeModules()
    {
        lock (objectLocker)
        {
            audioManagerModule?.Dispose();
            audioManagerModule = null;
            audioShareDeviceModule?.Dispose();
            audioShareDeviceModule = null;
        }
    }

    private void DestroyViewManagers()
    {
        audioMeterViewManager?.Dispose();
        audioMeterViewManager = null;
    }

    /// <summary>
    /// The modules and the view manager are disposed before the player and recorder managers they
    /// were built from. Context is detached first, so a later creation call must attach a context
    /// again.
    /// </summary>
    private void DestroyPackage()
    {
        lock (objectLocker)
        {
            UnsubscribeReactContext();
            DestroyNativeModules();
            DestroyViewManagers();
            DestroyCollaborators();
        }
    }
}
}
