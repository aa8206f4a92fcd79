using System;
using SeldaNix.AudioDriver;
using SeldaNix.Logging.Interfaces;
using SeldaNix.ReactExtensions.Abstract;
using ReactNative.Bridge;
using SeldaNix.Logging;

namespace SeldaNix.AudioManager.React
{
/// <summary>
/// React-Native module to install, enable and disable the AudioDriver.
/// </summary>
public sealed class AudioShareDeviceModule : ReactNativeModuleEx
{
    /// <summary>
    /// The constructor accepts null here. Only isUpdateRequired uses this instance; the other
    /// methods call static members of AudioDriverManager.
    /// </summary>
    private readonly AudioDriverManager audioDriverManager;
    private readonly ILogger logger = new LazyLogger<AudioShareDeviceModule>();

    /// <summary>
    /// Creates an instance of the <see cref="AudioShareDeviceModule"/>.
    /// </summary>
    /// <param name="reactContext"></param>
    /// <param name="audioDriverManager"></param>
    public AudioShareDeviceModule(ReactContext reactContext, AudioDriverManager audioDriverManager)
        : base(reactContext)
    {
        this.audioDriverManager = audioDriverManager;
    }

    /// <summary>
    /// Gets the name of the module for JavaScript.
    /// </summary>
    public override string Name => "AudioShareDeviceModule";

    /// <summary>
    /// Enables AudioDriver.
    /// </summary>
    /// <returns>true on success.</returns>
    [ReactMethod]
    public async void enable(IPromise promise)
    {
        // async void leaves no caller to observe errors, so every path settles the promise and
        // nothing escapes the catch.
        try
        {
            var result = await AudioDriverManager.EnableDeviceAsync();
            if (result)
            {
                promise.Resolve(true);
                return;
            }

            // A false result becomes a rejection, so JavaScript sees success only as a promise
            // resolved with true.
            promise.Reject(new Exception("General failure"));
        }
        catch (Exception exception)
        {
            logger.Error($"enable: {exception}");
            promise.Reject(exception);
        }
    }

    /// <summary>
    /// Disables AudioDriver.
    /// </summary>
    /// <returns>true on success, false otherwise.</returns>
    [ReactMethod]
    public async void disable(IPromise promise)
    {
        try
        {
            var result = await AudioDriverManager.DisableDeviceAsync();
            if (result)
            {
                promise.Resolve(true);
                return;
            }

            promise.Reject(new Exception("General failure"));
        }
        catch (Exception exception)
        {
            logger.Error($"disable: {exception}");
            promise.Reject(exception);
        }
    }

    /// <summary>
    /// Returns true if AudioDriver is installed, false otherwise.
    /// </summary>
    /// <returns>true on success, false otherwise</returns>
    [ReactMethod]
    public async void isInstalled(IPromise promise)
    {
        try
        {
            var result = await AudioDriverManager.IsInstalledAsync();
            // Resolves with both true and false; only an exception rejects.
            promise.Resolve(result);
        }
        catch (Exception exception)
        {
            logger.Error($"isInstalled: {exception}");
            promise.Reject(exception);
        }
    }

    /// <summary>
    /// Returns true if AudioDriver update is required, false otherwise.
    /// </summary>
    /// <returns>true if update required, false otherwise</returns>
    [ReactMethod]
    public async void isUpdateRequired(IPromise promise)
    {
        // The check runs before the try, so a missing manager rejects without logging an
        // exception.
        if (audioDriverManager == null)
        {
            logger.Error("AudioDriverManager wasn't created, aborting");
            promise.Reject(new InvalidOperationException("AudioDriverManager was not created."));
            return;
        }

        try
        {
            // ConfigureAwait(false) lets the promise be resolved off the captured context, unlike
            // the other methods.
            var result = await audioDriverManager.IsUpdateRequiredAsync().ConfigureAwait(false);
            promise.Resolve(result);
        }
        catch (Exception exception)
        {
            logger.Error($"isUpdateRequired: {exception}");
            promise.Reject(exception);
        }
    }
}
}
