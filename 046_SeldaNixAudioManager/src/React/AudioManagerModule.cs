/*
 * Exposes audio device, volume, player and recorder operations to React Native JavaScript as the
 * bridge module named AudioManagerNativeComponent. Each [ReactMethod] first checks its arguments.
 * It then calls the static AudioDeviceManager or AudioVolumeManager, or the injected player or
 * recorder manager, and settles the JavaScript promise with a result or with a ReactModuleError
 * that carries a numeric code. Most methods record a failure in a local error and reject it in a
 * finally block, so a throw anywhere in the try still ends in a rejection. Player and recorder
 * calls confirm that the key exists, fetch the object by key and act on it. Volume watchers push
 * changes to JavaScript as device events, and the static volume state is reset when the context
 * suspends or the module is destroyed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using SeldaNix.AudioManager.DTOs;
using SeldaNix.AudioManager.Exceptions;
using SeldaNix.AudioManager.Impl;
using SeldaNix.AudioManager.Interfaces;
using SeldaNix.AudioManager.Utilities;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.ReactExtensions;
using SeldaNix.ReactExtensions.Abstract;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using ReactNative.Bridge;
using ReactNative.Modules.Core;

namespace SeldaNix.AudioManager.React
{
    /// <summary>
    /// An audio manager module implementation.
    /// </summary>
    public sealed class AudioManagerModule : ReactNativeModuleEx, IAudioManagerModule
    {
        /// <summary>
        /// Used for the trace, info and error messages below. The per-key player and recorder
        /// methods and createAudioRecorder reject without logging anything.
        /// </summary>
        private readonly ILogger logger = new LazyLogger<AudioManagerModule>();
        
        /// <summary>
        /// Built once in the constructor by CreateConstants and never replaced.
        /// ParseAudioDeviceState reads it back through Constants to translate filter strings, so
        /// JavaScript and the parser share one table.
        /// </summary>
        private readonly IReadOnlyDictionary<string, object> moduleConstants;
        /// <summary>
        /// Keyed store of audio players. HasPlayer, GetPlayer, CreatePlayerAsync and the delete
        /// calls all take the key that JavaScript supplied to createAudioPlayer.
        /// </summary>
        private readonly AudioPlayerManager audioPlayerManager;
        /// <summary>
        /// Keyed store of audio recorders, used the same way as the player manager but through
        /// HasRecorder, GetRecorder and the recorder create and delete calls.
        /// </summary>
        private readonly AudioRecorderManager audioRecorderManager;
       
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context">the react context</param>
        /// <param name="audioPlayerManager">the audio player manager</param>
        /// <param name="audioRecorderManager">the audio recorder manager</param>
        public AudioManagerModule(ReactContext context, AudioPlayerManager audioPlayerManager, AudioRecorderManager audioRecorderManager) : base(context)
        {
            // Both managers are required. Failing here means no later method needs a null check on
            // these fields.
            this.audioPlayerManager = audioPlayerManager ?? throw new ArgumentNullException("audioPlayerManager", "Failed to create audio manager module");
            this.audioRecorderManager = audioRecorderManager ?? throw new ArgumentNullException("audioRecorderManager", "Failed to create audio manager module");

            // Created here so that Constants and ParseAudioDeviceState see the same dictionary for
            // the life of the module.
            moduleConstants = CreateConstants();
        }

        /// <summary>
        /// The module name.
        /// </summary>
        public override string Name => "AudioManagerNativeComponent";
        
        /// <summary>
        /// The constants exposed by this module.
        /// </summary>
        [Obsolete("Please use `ModuleConstants` instead.")]
        public override IReadOnlyDictionary<string, object> Constants => moduleConstants;


        /// <summary>
        /// Called when the associated <see cref="ReactContext" /> is resumed.
        /// </summary>
        public override void OnResume()
        {
            // Resume only logs and defers to the base class. Nothing cleared by
            // AudioVolumeManager.Reset during OnSuspend is restored here.
            logger.Trace("Resuming module...");

            base.OnResume();
        }
        
        /// <summary>
        /// Called when the associated <see cref="ReactContext" /> is suspended.
        /// </summary>
        public override void OnSuspend()
        {
            logger.Trace("Suspending module...");

            // AudioVolumeManager is reached only through static calls, so its state is not tied to
            // this instance. It is reset here before the base class handles the suspend.
            AudioVolumeManager.Reset();

            base.OnSuspend();
        }

        /// <summary>
        /// Called when the CatalystInstance is being destroyed.
        /// </summary>
        protected override void DestroyModule()
        {
            logger.Info("Destroying module...");

            // Same reset as in OnSuspend, so teardown does not depend on a suspend having happened
            // first. The base class runs after it.
            AudioVolumeManager.Reset();

            base.DestroyModule();
        }

        /// <summary>
        /// Registers a callback to receive audio volume change events.
        /// </summary>
        /// <param name="id">The id of an audio device with desired audio volume settings (not configurable on audio devices).</param>
        /// <param name="eventName">The name of a broadcast event.</param>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public async void registerVolumeWatcher(string id, string eventName, IPromise promise)
        {
            // Checked first because every failure path below needs the promise. Because this
            // method is async void, the exception does not come back to the caller as a return
            // value; it is raised on the synchronization context captured at the start.
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // Declared outside the try so that the finally block can see it. The two argument
            // checks below reject directly and return, because they run before the try.
            ReactModuleError error = null;
            // A missing id and a missing event name both reject with code 50 and return before any
            // watcher is registered.
            if (string.IsNullOrEmpty(id))
            {
                logger.Error($"Failed to register volume watcher for audio device - No device specified");

                error = new ReactModuleError(50, "No device specified");
                error.RejectPromise(promise);

                return;
            }
            if (string.IsNullOrEmpty(eventName))
            {
                logger.Error($"Failed to register volume watcher for audio device for audio device {id} - No Event name specified");

                error = new ReactModuleError(50, "No Event name specified");
                error.RejectPromise(promise);

                return;
            }

            try
            {
                // The callback runs for each volume change reported for id. Each time, it fetches
                // the device event emitter from the context and emits eventName with the volume
                // converted to a JObject, which is how JavaScript listeners receive updates.
                await AudioVolumeManager.RegisterVolumeWatcherAsync(id, (volume) =>
                {
                    var emitter = Context.GetJavaScriptModule<RCTDeviceEventEmitter>();
                    emitter.emit(eventName, JObject.FromObject(volume));
                }).ConfigureAwait(false);

                // Resolves with the id, so the caller holds the same value it later passes to
                // unregisterVolumeWatcher.
                promise.Resolve(id);
            }
            catch(Exception e)
            {
                logger.Error($"Failed to register volume watcher for audio device for audio device {id} - {e}");
                // Every unexpected failure maps to code 100 with an empty message. The exception
                // itself travels inside the error.
                error = new ReactModuleError(100, string.Empty, e);
            }
            finally
            {
                error?.RejectPromise(promise);
            }
        }

        /// <summary>
        /// Unregisters a callback to receive audio volume events.
        /// </summary>
        /// <param name="id">The id of an audio device with desired audio volume settings (not configurable on audio devices).</param>
        [ReactMethod]
        public void unregisterVolumeWatcher(string id)
        {
            // This method has no promise, so an empty id and any failure from AudioVolumeManager
            // are only logged. JavaScript receives no signal either way.
            if (string.IsNullOrEmpty(id))
            {
                logger.Warn($"Unable to unregister volume watcher - No device specified");
                return;
            }

            try
            {
                AudioVolumeManager.UnregisterVolumeWatcher(id);
            }
            catch (Exception e)
            {
                logger.Error($"Failed to unregister volume watcher: {e}");
            }
        }

        /// <summary>
        /// Gets a snapshot of the volume of all audio devices on the system.
        /// </summary>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public async void getVolumeSnapshot(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise), "The promise argument is required!");
            }

            try
            {
                // Because of ConfigureAwait(false), the code after the await, including Resolve,
                // may run on a thread-pool thread rather than on the calling context.
                var snapshot = await AudioVolumeManager.GetSystemVolumeSnapshot().ConfigureAwait(false);
                // A null snapshot is not an exception, so it gets its own code, 406, instead of
                // the generic 100.
                if (snapshot != null)
                {
                    promise.Resolve(snapshot);
                }
                else
                {
                    var error = new ReactModuleError(406, "Failed to get volume snapshot");
                    error.RejectPromise(promise);
                }
            }
            catch (Exception e)
            {
                // Unlike most methods here, this one rejects directly in each branch instead of
                // collecting an error for a finally block.
                logger.Error($"Failed to get volume snapshot - {e}");
                var error = new ReactModuleError(100, string.Empty, e);
                error.RejectPromise(promise);
            }
        }

        /// <summary>
        /// Gets the volume of an aggregated playback device or master playback device.
        /// </summary>
        /// <param name="id">The id of an aggregated playback device or master playback device.</param>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public async void getPlaybackDeviceVolume(string id, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise), "The promise argument is required!");
            }

            // The device kind is checked synchronously before any await. An id that
            // IsPlaybackDevice refuses rejects with 302 without reaching AudioVolumeManager.
            if (!AudioDeviceManager.IsPlaybackDevice(id))
            {
                logger.Error($"Failed to get volume for playback device [{id}] - Device not found");

                var error = new ReactModuleError(302, "Playback device not found");
                error.RejectPromise(promise);

                return;
            }

            // The volume lookup is shared with getRecordingDeviceVolume; only the device-kind
            // check before it differs.
            await GetAudioDeviceVolume(id, promise).ConfigureAwait(false);
        }

        /// <summary>
        /// Sets the volume of an aggregated playback device or master playback device.
        /// </summary>
        /// <param name="id">The id of an aggregated playback device or master playback device.</param>
        /// <param name="volume">The volume.</param>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public async void setPlaybackDeviceVolume(string id, JObject volume, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise), "The promise argument is required!");
            }

            // Same 302 guard as getPlaybackDeviceVolume. The volume payload is not examined until
            // SetAudioDeviceVolume runs.
            if (!AudioDeviceManager.IsPlaybackDevice(id))
            {
                logger.Error($"Failed to set volume for plackback device [{id}] - Device not found");

                var error = new ReactModuleError(302, "Playback device not found");
                error.RejectPromise(promise);

                return;
            }

            // SetAudioDeviceVolume handles a null volume itself, so the JObject is passed through
            // unchecked here.
            await SetAudioDeviceVolume(id, volume, promise).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the volume of an aggregated recording device or master recording device.
        /// </summary>
        /// <param name="id">The id of an aggregated recording device or master recording device.</param>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public async void getRecordingDeviceVolume(string id, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise), "The promise argument is required!");
            }

            // Mirrors the playback getter, but gates on IsRecordingDevice. Only the error message
            // tells the two apart, since both use code 302.
            if (!AudioDeviceManager.IsRecordingDevice(id))
            {
                logger.Error($"Failed to get volume for recording device [{id}] - Device not found");

                var error = new ReactModuleError(302, "Recording device not found");
                error.RejectPromise(promise);

                return;
            }

            await GetAudioDeviceVolume(id, promise).ConfigureAwait(false);
        }

        /// <summary>
        /// Sets the volume of an aggregated recording device or master recording device.
        /// </summary>
        /// <param name="id">The id of an aggregated recording device or master recording device.</param>
        /// <param name="volume">The volume.</param>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public async void setRecordingDeviceVolume(string id, JObject volume, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise), "The promise argument is required!");
            }

            if (!AudioDeviceManager.IsRecordingDevice(id))
            {
                logger.Error($"Failed to set volume for recording device [{id}] - Device not found");

                var error = new ReactModuleError(302, "Recording device not found");
                error.RejectPromise(promise);

                return;
            }

            // Shares the deserialize, set and resolve path with setPlaybackDeviceVolume.
            await SetAudioDeviceVolume(id, volume, promise).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets information about an audio device.
        /// </summary>
        /// <param name="deviceId">The id of an audio device whose information is being requested.</param>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public async void getDeviceInfo(string deviceId, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // The error is collected here and rejected in finally. On success it stays null, so
            // only Resolve settles the promise.
            ReactModuleError error = null;
            try
            {
                var result = await AudioDeviceManager.GetDeviceInfoAsync(deviceId).ConfigureAwait(false);
                // A null result is replaced by a default AudioDeviceInfo, so JavaScript receives
                // an object with default field values instead of null.
                promise.Resolve(JObject.FromObject(result ?? new AudioDeviceInfo()));
            }
            catch(Exception e)
            {
                logger.Error($"Failed to get device info for {deviceId} - {e}");
                error = new ReactModuleError(100, string.Empty, e);
            }
            finally
            {
                error?.RejectPromise(promise);
            }
        }

        /// <summary>
        /// Gets an array of short audio device info.
        /// </summary>
        /// <param name="deviceIds">The ids of the audio devices.</param>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public async void getShortDeviceInfoList(string[] deviceIds, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            ReactModuleError error = null;
            try
            {
                // deviceIds is passed on as received, including a null or empty array, and
                // whatever the manager returns is resolved unchanged.
                var result = await AudioDeviceManager.GetDeviceInfoListAsync(deviceIds).ConfigureAwait(false);
                promise.Resolve(result);
            }
            catch (Exception e)
            {
                logger.Error($"Failed to get device info list: {e}");
                error = new ReactModuleError(100, string.Empty, e);
            }
            finally
            {
                error?.RejectPromise(promise);
            }
        }

        /// <summary>
        /// Sets the visibility of an audio device.
        /// </summary>
        /// <param name="deviceId">The device id.</param>
        /// <param name="visible">Make the device visible?</param>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public async void setDeviceVisibility(string deviceId, bool visible, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // A false result becomes code 1 with no message, which keeps it apart from the
                // code 100 used when the call throws.
                var result = await AudioDeviceManager.SetDeviceVisibilityAsync(deviceId, visible).ConfigureAwait(false);
                if (!result)
                {
                    logger.Error($"Failed to set device visiblity");

                    var error = new ReactModuleError(1);
                    error.RejectPromise(promise);

                    return;
                }

                // Resolves with true, not with the device id or the visibility that was applied.
                promise.Resolve(true);
            }
            catch (Exception e)
            {
                logger.Error($"Failed to set device visiblity - {e}");
                var error = new ReactModuleError(100, string.Empty, e);
                error.RejectPromise(promise);
            }
        }

        /// <summary>
        /// Gets a collection of playback devices by specifying the state filter.
        /// </summary>
        /// <param name="filter">The state filter. If no valid state is specified, then the default state filter will be used (ALL).</param>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public async void getPlaybackDevices(string filter, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            ReactModuleError error = null;
            try
            {
                // await binds tighter than ??, so a null collection from the manager becomes an
                // empty AudioDeviceInfoCollection. The filter goes through ParseAudioDeviceState:
                // for example, 'disabled' selects Disabled, while 'xyz' or an empty string selects
                // All.
                var result = await AudioDeviceManager.GetPlaybackDevicesAsync(ParseAudioDeviceState(filter)).ConfigureAwait(false) ?? new AudioDeviceInfoCollection();
                promise.Resolve(result);
            }
            catch (Exception e)
            {
                logger.Error($"Failed to get playback devices with filter {filter} - {e}");
                error = new ReactModuleError(100, string.Empty, e);
            }
            finally
            {
                error?.RejectPromise(promise);
            }
        }

        /// <summary>
        /// Gets the information about the default playback device(s).
        /// </summary>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public async void getDefaultPlaybackDevice(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            ReactModuleError error = null;
            try
            {
                var device = await AudioDeviceManager.GetDefaultPlaybackDeviceAsync().ConfigureAwait(false);
                // The device is resolved exactly as returned, with no null substitution, unlike
                // the device lists and getDeviceInfo.
                promise.Resolve(device);
            }
            catch (Exception e)
            {
                logger.Error($"Failed to get default playback device - {e}");
                error = new ReactModuleError(100, string.Empty, e);
            }
            finally
            {
                error?.RejectPromise(promise);
            }
        }

        /// <summary>
        /// Sets the default playback device for a device role.
        /// </summary>
        /// <param name="deviceId">The device id.</param>
        /// <param name="deviceRole">The device role.</param>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public async void setDefaultPlaybackDevice(string deviceId, string deviceRole, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // Parsing ignores case, so any casing of a member name matches. Enum.TryParse also
                // accepts numeric strings. A role that does not parse rejects with code 1 before
                // the manager is called.
                if (!Enum.TryParse<AudioDeviceRole>(deviceRole, true, out var role))
                {
                    logger.Error($"Failed to set default playback device - Invalid device role[{deviceRole}]");

                    var error = new ReactModuleError(1, "Invalid device role");
                    error.RejectPromise(promise);

                    return;
                }

                var result = await AudioDeviceManager.SetDefaultPlaybackDeviceAsync(deviceId, role).ConfigureAwait(false);
                // A false result from the manager is a refusal, reported as code 1 with no
                // message. A throw becomes code 100 in the catch below.
                if (!result)
                {
                    logger.Error($"Failed to set default playback device");

                    var error = new ReactModuleError(1);
                    error.RejectPromise(promise);

                    return;
                }

                promise.Resolve(true);
            }
            catch (Exception e)
            {
                logger.Error($"Failed to set default playback device - {e}");
                var error = new ReactModuleError(100, string.Empty, e);
                error.RejectPromise(promise);
            }
        }

        /// <summary>
        /// Creates an audio player.
        /// </summary>
        /// <param name="key">The audio player key.</param>
        /// <param name="jsonSettings">The settings JSON object.</param>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public async void createAudioPlayer(string key, JObject jsonSettings, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // Checked before the settings are parsed. A null or empty key rejects with 200, the
            // same code that InvalidKeyException from the manager maps to below.
            if (string.IsNullOrEmpty(key))
            {
                var parameterError = new ReactModuleError(200, "An invalid key was specified");
                parameterError.RejectPromise(promise);

                return;
            }

            ReactModuleError error = null;
            try
            {
                // A null result from the parser maps to 202. Exceptions thrown by the parser go to
                // the catch clauses instead.
                var settings = AudioManagerSettingsParser.ParseAudioPlayerSettings(jsonSettings);
                if (settings != null)
                {
                    // The settings are logged before creation, so a failed create still leaves a
                    // record of what was requested.
                    logger.Info($"Creating audio player[{key}] with settings:  Source[{settings.Source}], AudioDeviceId[{settings.AudioDeviceId}], IsVolumeSpecified[{settings.IsVolumeSpecified}], Volume[{settings.Volume}], AutoPlay[{settings.AutoPlay}], AutoDelete[{settings.AutoDelete}]");

                    var player = await audioPlayerManager.CreatePlayerAsync(key, settings).ConfigureAwait(false);
                    if (player != null)
                    {
                        logger.Info($"Audio player[{key}] was successfully created");
                        // Resolves with the PlayerInfo object itself. The other player methods
                        // that return player info resolve with an indented JSON string instead.
                        promise.Resolve(player.PlayerInfo);
                    }
                    else
                    {
                        logger.Error($"Failed to create audio player[{key}] - General Failure");
                        // A null player returned without an exception is reported as 350, separate
                        // from the typed failures caught below.
                        error = new ReactModuleError(350, "Failed to create audio player");
                    }
                }
                else
                {
                    logger.Error($"Failed to create audio player[{key}] - Invalid audio player settings");
                    error = new ReactModuleError(202, "Invalid audio player settings");
                }
            }
            catch (InvalidKeyException e)
            {
                // The specific exception types must come before the general Exception clause,
                // because C# rejects a catch for a derived type placed after a catch for its base
                // type. Each gets its own code: 200 for an invalid key, 201 for an invalid source
                // and 302 for a missing device.
                logger.Error($"Failed to create audio player[{key}] - An invalid key was specified");
                error = new ReactModuleError(200, "An invalid key was specified", e);
            }
            catch (InvalidAudioSourceException e)
            {
                logger.Error($"Failed to create audio player[{key}] - An invalid audio source was specified");
                error = new ReactModuleError(201, "An invalid audio source was specified", e);
            }
            catch (DeviceNotFoundException e)
            {
                logger.Error($"Failed to create audio player[{key}] - Audio device not found");
                error = new ReactModuleError(302, "Audio device not found", e);
            }
            catch (Exception e)
            {
                logger.Error($"Failed to create audio player[{key}] - {e}");
                error = new ReactModuleError(100, string.Empty, e);
            }
            finally
            {
                error?.RejectPromise(promise);
            }
        }

        /// <summary>
        /// Deletes the audio player.
        /// </summary>
        /// <param name="key">The key to audio player.</param>
        [ReactMethod]
        public async void deleteAudioPlayer(string key)
        {
            // This method has no promise. An unknown key is ignored silently, and JavaScript
            // cannot tell when deletion finishes or whether it failed.
            if(!audioPlayerManager.HasPlayer(key))
            {
                return;
            }

            await audioPlayerManager.DeletePlayerAsync(key).ConfigureAwait(false);
        }

        /// <summary>
        /// Deletes all of the audio players.
        /// </summary>
        [ReactMethod]
        public async void deleteAllAudioPlayers()
        {
            // Like deleteAudioPlayer, there is no promise to report completion or failure.
            await audioPlayerManager.DeleteAllPlayersAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Starts playback using the audio player.
        /// </summary>
        /// <param name="key">The audio player key.</param>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public void startPlayback(string key, IPromise promise)
        {
            // This method is synchronous, so unlike the async methods, the null-promise exception
            // goes straight to whoever invoked it.
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // An unknown key rejects with 351 before the try block.
            if (!audioPlayerManager.HasPlayer(key))
            {
                var playerNotFound = new ReactModuleError(351, "Audio player not found");
                playerNotFound.RejectPromise(promise);

                return;
            }

            ReactModuleError error = null;
            try
            {
                // The null check is repeated because HasPlayer and GetPlayer are separate calls.
                // If the player is removed between them, for example by a concurrent
                // deleteAudioPlayer, the same 351 is produced inside the try.
                var player = audioPlayerManager.GetPlayer(key);
                if (player != null)
                {
                    // PlayerInfo is read after Play returns, so the JSON sent back describes the
                    // player as it is after the start request.
                    player.Play();

                    string jsonContent = JsonConvert.SerializeObject(player.PlayerInfo, Formatting.Indented);
                    promise.Resolve(jsonContent);
                }
                else
                {
                    error = new ReactModuleError(351, "Audio player not found");
                }
            }
            catch (Exception e)
            {
                // Any exception from Play or from serialization becomes code 100 and is not
                // logged.
                error = new ReactModuleError(100, string.Empty, e);
            }
            finally
            {
                error?.RejectPromise(promise);
            }
        }

        /// <summary>
        /// Resets playback of an audio file.
        /// </summary>
        /// <param name="key">The key to audio player.</param>
        /// <param name="resumePlayback">If true, the playback will continue if the player was in a playing state.</param>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public void resetPlayback(string key, bool resumePlayback, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            if (!audioPlayerManager.HasPlayer(key))
            {
                var playerNotFound = new ReactModuleError(351, "Audio player not found");
                playerNotFound.RejectPromise(promise);

                return;
            }

            ReactModuleError error = null;
            try
            {
                var player = audioPlayerManager.GetPlayer(key);
                if (player != null)
                {
                    // resumePlayback is passed straight to the player. The promise resolves with
                    // the key, not with the player state.
                    player.Reset(resumePlayback);
                    promise.Resolve(player.Key);
                }
                else
                {
                    error = new ReactModuleError(351, "Audio player not found");
                }
            }
            catch (Exception e)
            {
                error = new ReactModuleError(100, string.Empty, e);
            }
            finally
            {
                error?.RejectPromise(promise);
            }
        }

        /// <summary>
        /// Pauses playback.
        /// </summary>
        /// <param name="key">The key to audio player.</param>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public void pausePlayback(string key, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            if (!audioPlayerManager.HasPlayer(key))
            {
                var playerNotFound = new ReactModuleError(351, "Audio player not found");
                playerNotFound.RejectPromise(promise);

                return;
            }

            ReactModuleError error = null;
            try
            {
                var player = audioPlayerManager.GetPlayer(key);
                if (player != null)
                {
                    // Like resetPlayback and stopPlayback, a successful pause resolves with only
                    // the key. Callers need getAudioPlayerInfo to see the resulting state.
                    player.Pause();
                    promise.Resolve(player.Key);
                }
                else
                {
                    error = new ReactModuleError(351, "Audio player not found");
                }
            }
            catch (Exception e)
            {
                error = new ReactModuleError(100, string.Empty, e);
            }
            finally
            {
                error?.RejectPromise(promise);
            }
        }

        /// <summary>
        /// Stops playback.
        /// </summary>
        /// <param name="key">The key to audio player.</param>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public void stopPlayback(string key, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            if (!audioPlayerManager.HasPlayer(key))
            {
                var playerNotFound = new ReactModuleError(351, "Audio player not found");
                playerNotFound.RejectPromise(promise);

                return;
            }

            ReactModuleError error = null;
            try
            {
                var player = audioPlayerManager.GetPlayer(key);
                if (player != null)
                {
                    player.Stop();
                    promise.Resolve(player.Key);
                }
                else
                {
                    error = new ReactModuleError(351, "Audio player not found");
                }
            }
            catch (Exception e)
            {
                error = new ReactModuleError(100, string.Empty, e);
            }
            finally
            {
                error?.RejectPromise(promise);
            }
        }

        /// <summary>
        /// Gets audio player information.
        /// </summary>
        /// <param name="key">The key to audio player.</param>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public void getAudioPlayerInfo(string key, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            if (!audioPlayerManager.HasPlayer(key))
            {
                var playerNotFound = new ReactModuleError(351, "Audio player not found");
                playerNotFound.RejectPromise(promise);

                return;
            }

            ReactModuleError error = null;
            try
            {
                var player = audioPlayerManager.GetPlayer(key);
                if (player != null)
                {
                    // Serialized with Formatting.Indented, so JavaScript receives a multi-line
                    // JSON string and must parse it itself.
                    var jsonContent = JsonConvert.SerializeObject(player.PlayerInfo, Formatting.Indented);
                    promise.Resolve(jsonContent);
                }
                else
                {
                    error = new ReactModuleError(351, "Audio player not found");
                }
            }
            catch (Exception e)
            {
                error = new ReactModuleError(100, string.Empty, e);
            }
            finally
            {
                error?.RejectPromise(promise);
            }
        }

        /// <summary>
        /// Sets audio player playback position.
        /// </summary>
        /// <param name="key">The key to audio player.</param>
        /// <param name="position">The number of milliseconds to offset from the beginning of the audio content being played.</param>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public void setPosition(string key, long position, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            if (!audioPlayerManager.HasPlayer(key))
            {
                var playerNotFound = new ReactModuleError(351, "Audio player not found");
                playerNotFound.RejectPromise(promise);

                return;
            }

            ReactModuleError error = null;
            try
            {
                var player = audioPlayerManager.GetPlayer(key);
                if (player != null)
                {
                    player.SetPosition(position);
                    // Key and position are read back from the player after SetPosition rather than
                    // echoed from the argument. For example, setPosition('a', 1500) resolves with
                    // a JSON string holding key 'a' and whatever Position the player reports
                    // afterwards.
                    var jsonObject = new JObject { {"key", player.Key }, { "position", player.Position } };
                    promise.Resolve(jsonObject.ToString());
                }
                else
                {
                    error = new ReactModuleError(351, "Audio player not found");
                }
            }
            catch (Exception e)
            {
                error = new ReactModuleError(100, string.Empty, e);
            }
            finally
            {
                error?.RejectPromise(promise);
            }
        }

        /// <summary>
        /// Sets audio player volume.
        /// </summary>
        /// <param name="key">The key to audio player.</param>
        /// <param name="volume">The volume scalar ranging from 0.0 (muted) to 1.0 (loudest).</param>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public void setVolume(string key, float volume, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            if (!audioPlayerManager.HasPlayer(key))
            {
                var playerNotFound = new ReactModuleError(351, "Audio player not found");
                playerNotFound.RejectPromise(promise);

                return;
            }

            ReactModuleError error = null;
            try
            {
                var player = audioPlayerManager.GetPlayer(key);
                if (player != null)
                {
                    player.SetVolume(volume);
                    // The volume argument is not range-checked here. JavaScript gets back the
                    // Volume the player reports after SetVolume, together with the key, as a JSON
                    // string.
                    var jsonObject = new JObject { {"key", player.Key }, { "volume", player.Volume } };
                    promise.Resolve(jsonObject.ToString());
                }
                else
                {
                    error = new ReactModuleError(351, "Audio player not found");
                }
            }
            catch (Exception e)
            {
                error = new ReactModuleError(100, string.Empty, e);
            }
            finally
            {
                error?.RejectPromise(promise);
            }
        }

        /// <summary>
        /// Gets audio player meter info.
        /// </summary>
        /// <param name="key">The key to audio player.</param>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public void getAudioPlayerMeterInfo(string key, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            if (!audioPlayerManager.HasPlayer(key))
            {
                var playerNotFound = new ReactModuleError(351, "Audio player not found");
                playerNotFound.RejectPromise(promise);

                return;
            }

            ReactModuleError error = null;
            try
            {
                var player = audioPlayerManager.GetPlayer(key);
                if (player != null)
                {
                    // Returns the meter values as they are at the time of this call, as an
                    // indented JSON string. Nothing is pushed, so callers must poll to follow
                    // levels.
                    var jsonContent = JsonConvert.SerializeObject(player.AudioMeterInfo, Formatting.Indented);
                    promise.Resolve(jsonContent);
                }
                else
                {
                    error = new ReactModuleError(351, "Audio Player not found");
                }
            }
            catch (Exception e)
            {
                error = new ReactModuleError(100, string.Empty, e);
            }
            finally
            {
                error?.RejectPromise(promise);
            }
        }

        /// <summary>
        /// Gets a collection of recording devices by specifying the state filter.
        /// </summary>
        /// <param name="filter">The state filter. If no valid state is specified, then the default state filter will be used (ALL).</param>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public async void getRecordingDevices(string filter, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            ReactModuleError error = null;
            try
            {
                // Same filter parsing and empty-collection fallback as getPlaybackDevices, applied
                // to recording devices.
                var result = await AudioDeviceManager.GetRecordingDevicesAsync(ParseAudioDeviceState(filter)).ConfigureAwait(false) ?? new AudioDeviceInfoCollection();
                promise.Resolve(result);
            }
            catch (Exception e)
            {
                logger.Error($"Failed to get recording devices with filter {filter} - {e}");
                error = new ReactModuleError(100, string.Empty, e);
            }
            finally
            {
                error?.RejectPromise(promise);
            }
        }

        /// <summary>
        /// Gets the information about the default recording device(s).
        /// </summary>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public async void getDefaultRecordingDevice(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            ReactModuleError error = null;
            try
            {
                var device = await AudioDeviceManager.GetDefaultRecordingDeviceAsync().ConfigureAwait(false);
                // As with the default playback device, a null result is resolved as is.
                promise.Resolve(device);
            }
            catch (Exception e)
            {
                logger.Error($"Failed to get default recording device - {e}");
                error = new ReactModuleError(100, string.Empty, e);
            }
            finally
            {
                error?.RejectPromise(promise);
            }
        }

        /// <summary>
        /// Creates an audio recorder.
        /// </summary>
        /// <param name="key">The audio recorder key.</param>
        /// <param name="jsonSettings">The settings JSON object.</param>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public async void createAudioRecorder(string key, JObject jsonSettings, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // Same empty-key guard and code 200 as createAudioPlayer.
            if (string.IsNullOrEmpty(key))
            {
                var parameterError = new ReactModuleError(200, "An invalid key was specified");
                parameterError.RejectPromise(promise);

                return;
            }

            ReactModuleError error = null;
            try
            {
                // Recorder creation uses its own codes: 370 when the parser returns null settings
                // and 360 when the manager returns no recorder.
                var settings = AudioManagerSettingsParser.ParseAudioRecorderSettings(jsonSettings);
                if (settings != null)
                {
                    var recorder = await audioRecorderManager.CreateRecorderAsync(key, settings).ConfigureAwait(false);
                    if (recorder != null)
                    {
                        // Unlike createAudioPlayer, the recorder info is resolved as an indented
                        // JSON string rather than as an object.
                        var jsonContent = JsonConvert.SerializeObject(recorder.RecorderInfo, Formatting.Indented);
                        promise.Resolve(jsonContent);
                    }
                    else
                    {
                        error = new ReactModuleError(360, "Failed to create audio recorder");
                    }
                }
                else
                {
                    error = new ReactModuleError(370, "Invalid audio recorder settings");
                }
            }
            catch (InvalidKeyException e)
            {
                // Only an invalid key (200) and a missing device (302) get specific codes here.
                // Everything else becomes 100, and none of these failures is logged.
                error = new ReactModuleError(200, "An invalid key was specified", e);
            }
            catch (DeviceNotFoundException e)
            {
                error = new ReactModuleError(302, "Audio device not found", e);
            }
            catch (Exception e)
            {
                error = new ReactModuleError(100, string.Empty, e);
            }
            finally
            {
                error?.RejectPromise(promise);
            }
        }

        /// <summary>
        /// Deletes the audio recorder.
        /// </summary>
        /// <param name="key">The key to audio recorder.</param>
        [ReactMethod]
        public async void deleteAudioRecorder(string key)
        {
            // Unknown keys are ignored without any signal to JavaScript, as in deleteAudioPlayer.
            if(!audioRecorderManager.HasRecorder(key))
            {
                return;
            }

            await audioRecorderManager.DeleteRecorderAsync(key).ConfigureAwait(false);
        }

        /// <summary>
        /// Deletes all of the audio recorders.
        /// </summary>
        [ReactMethod]
        public async void deleteAllAudioRecorders()
        {
            // Fire-and-forget, with no promise to report the result.
            await audioRecorderManager.DeleteAllRecordersAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Starts monitoring audio.
        /// </summary>
        /// <param name="key">The audio recorder key.</param>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public void startMonitoring(string key, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // Recorder lookups follow the player pattern, using code 361 for a missing recorder
            // both here and inside the try.
            if (!audioRecorderManager.HasRecorder(key))
            {
                var playerNotFound = new ReactModuleError(361, "Audio recorder not found");
                playerNotFound.RejectPromise(promise);

                return;
            }

            ReactModuleError error = null;
            try
            {
                var recorder = audioRecorderManager.GetRecorder(key);
                if (recorder != null)
                {
                    // StartMonitoring reports failure by returning false rather than by throwing.
                    // That case rejects with 375, and success resolves with the recorder info as
                    // an indented JSON string.
                    var result = recorder.StartMonitoring();
                    if(result)
                    {
                        var jsonContent = JsonConvert.SerializeObject(recorder.RecorderInfo, Formatting.Indented);
                        promise.Resolve(jsonContent);
                    }
                    else
                    {
                        error = new ReactModuleError(375, "Failed to start monitoring");
                    }
                }
                else
                {
                    error = new ReactModuleError(361, "Audio recorder not found");
                }
            }
            catch (Exception e)
            {
                error = new ReactModuleError(100, string.Empty, e);
            }
            finally
            {
                error?.RejectPromise(promise);
            }
        }

        /// <summary>
        /// Stops monitoring audio.
        /// </summary>
        /// <param name="key">The audio recorder key.</param>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public void stopMonitoring(string key, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            if (!audioRecorderManager.HasRecorder(key))
            {
                var playerNotFound = new ReactModuleError(361, "Audio recorder not found");
                playerNotFound.RejectPromise(promise);

                return;
            }

            ReactModuleError error = null;
            try
            {
                var recorder = audioRecorderManager.GetRecorder(key);
                if (recorder != null)
                {
                    // Stop ends monitoring here, and the promise resolves with the recorder key
                    // only.
                    recorder.Stop();
                    promise.Resolve(recorder.Key);
                }
                else
                {
                    error = new ReactModuleError(361, "Audio recorder not found");
                }
            }
            catch (Exception e)
            {
                error = new ReactModuleError(100, string.Empty, e);
            }
            finally
            {
                error?.RejectPromise(promise);
            }
        }

        /// <summary>
        /// Gets audio recorder meter info.
        /// </summary>
        /// <param name="key">The audio recorder key.</param>
        /// <param name="promise">The promise object.</param>
        [ReactMethod]
        public void getAudioRecorderMeterInfo(string key, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            if (!audioRecorderManager.HasRecorder(key))
            {
                var playerNotFound = new ReactModuleError(361, "Audio recorder not found");
                playerNotFound.RejectPromise(promise);

                return;
            }

            ReactModuleError error = null;
            try
            {
                var recorder = audioRecorderManager.GetRecorder(key);
                if (recorder != null)
                {
                    // Meter info is serialized as of this call. JavaScript must poll this method
                    // to track recorder levels.
                    var jsonContent = JsonConvert.SerializeObject(recorder.AudioMeterInfo, Formatting.Indented);
                    promise.Resolve(jsonContent);
                }
                else
                {
                    error = new ReactModuleError(361, "Audio recorder not found");
                }
            }
            catch (Exception e)
            {
                error = new ReactModuleError(100, string.Empty, e);
            }
            finally
            {
                error?.RejectPromise(promise);
            }
        }

        #region Implementation

        /// <summary>
        /// Creates the module constants
        /// </summary>
        /// <returns>The module constants</returns>
        private static Dictionary<string, object> CreateConstants() => new Dictionary<string, object>()
        {
            {
                "audioDeviceStates",
                new Dictionary<string, object>
                {
                    { "NONE", AudioDeviceStates.None.ToString() },
                    { "ACTIVE", AudioDeviceStates.Active.ToString() },
                    { "DISABLED", AudioDeviceStates.Disabled.ToString() },
                    { "ALL", AudioDeviceStates.All.ToString() }
                }
            }
        };

        /// <summary>
        /// Parses the string value for a <see cref="AudioDeviceStates" />.
        /// </summary>
        /// <param name="value">A string representing an <see cref="AudioDeviceStates" />.</param>
        /// <returns>The <see cref="AudioDeviceStates" />.</returns>
        private AudioDeviceStates ParseAudioDeviceState(string value)
        {
            // A null or blank filter means no filtering, so All is returned without consulting the
            // constants.
            if (string.IsNullOrWhiteSpace(value))
            {
                return AudioDeviceStates.All;
            }

            // Reads the same table that JavaScript receives as constants, so the accepted filter
            // strings are exactly its keys: NONE, ACTIVE, DISABLED and ALL, matched after the
            // input is upper-cased.
            var audioDeviceStates = Constants["audioDeviceStates"] as IReadOnlyDictionary<string, object>;
            // Falls back to All if the entry is not a read-only dictionary. As built by
            // CreateConstants it is a Dictionary, which implements IReadOnlyDictionary, so the
            // cast succeeds.
            if (audioDeviceStates == null)
            {
                return AudioDeviceStates.All;
            }
            
            // Example: 'Active' becomes 'ACTIVE', which finds the string stored from
            // AudioDeviceStates.Active.ToString() and parses back to Active. 'inactive' finds no
            // key and falls through to All.
            if (audioDeviceStates.TryGetValue(value.ToUpperInvariant(), out var state))
            {
                var stateValue = (string)state;
                if (string.IsNullOrWhiteSpace(stateValue))
                {
                    return AudioDeviceStates.All;
                }

                // The stored strings were produced by ToString on the enum, so this case-sensitive
                // parse round-trips them unchanged.
                if (Enum.TryParse<AudioDeviceStates>(stateValue, out var deviceState))
                {
                    return deviceState;
                }
            }

            return AudioDeviceStates.All;
        }

        /// <summary>
        /// Gets the volume of an audio device.
        /// </summary>
        /// <param name="id">the id of an audio device whose volume is being requested.</param>
        /// <param name="promise">the promise object</param>
        /// <returns>A <see cref="Task"/>.</returns>
        private async Task GetAudioDeviceVolume(string id, IPromise promise)
        {
            ReactModuleError error = null;
            try
            {
                // A null volume is treated as a device that was not found and rejects with 302,
                // even though the public caller's device check has already passed.
                var volume = await AudioVolumeManager.GetVolumeAsync(id).ConfigureAwait(false);
                if (volume != null)
                {
                    promise.Resolve(volume);
                    // Returning from inside the try still runs the finally block, but error is
                    // null there, so nothing is rejected.
                    return;
                }

                logger.Error($"Failed to get volume snapshot for audio device [{id}] - Audio device not found");
                error = new ReactModuleError(302, "Audio Device not found");
            }
            catch (Exception e)
            {
                logger.Error($"Failed to get volume snapshot for audio device [{id}] - {e}");
                error = new ReactModuleError(100, string.Empty, e);
            }
            finally
            {
                error?.RejectPromise(promise);
            }
        }

        /// <summary>
        /// Sets the volume of an audio device.
        /// </summary>
        /// <param name="id">The id of an audio device whose volume is being set.</param>
        /// <param name="volume">The volume.</param>
        /// <param name="promise">the promise object.</param>
        /// <returns>A <see cref="Task"/>.</returns>
        private async Task SetAudioDeviceVolume(string id, JObject volume, IPromise promise)
        {
            ReactModuleError error = null;
            // A null payload rejects with 50 and returns before the try, so it is rejected
            // directly here rather than in the finally block.
            if (volume == null)
            {
                logger.Error($"Failed to set the volume for audio device [{id}] - No volume specified");

                error = new ReactModuleError(50, "No volume specified");
                error.RejectPromise(promise);

                return;
            }

            try
            {
                // The JObject is turned back into text and deserialized into
                // AudioDeviceVolumeSettings. A payload that Json.NET cannot convert throws and
                // ends up as code 100.
                var settings = JsonConvert.DeserializeObject<AudioDeviceVolumeSettings>(volume.ToString());
 
                // A null result is treated as a device that was not found (302). Otherwise the
                // returned result, not the requested settings, is what JavaScript receives.
                var result = await AudioVolumeManager.SetVolumeAsync(id, settings).ConfigureAwait(false);
                if (result != null)
                {
                    promise.Resolve(result);
                    return;
                }

                logger.Error($"Failed to set the volume for audio device [{id}] - Audio device not found");
                error = new ReactModuleError(302, "Audio Device not found");
            }
            catch (Exception e)
            {
                logger.Error($"Failed to set the volume for audio device [{id}] - {e}");
                error = new ReactModuleError(100, string.Empty, e);
            }
            finally
            {
                error?.RejectPromise(promise);
            }
        }
        #endregion


    }
}
