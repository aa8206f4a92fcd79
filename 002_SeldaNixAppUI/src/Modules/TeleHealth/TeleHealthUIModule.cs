using System;
using System.Linq;
using System.Threading.Tasks;
using ReactNative.Bridge;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Logging;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.AppUI.Managers.TeleHealth;
using SeldaNix.ReactExtensions.Abstract;
using SeldaNix.AppUI.Events.TeleHealth;
using SeldaNix.ReactExtensions;
using SeldaNix.AppUI.Exceptions.TeleHealth;
using Newtonsoft.Json.Linq;
using SeldaNix.AppUI.DTOs.TeleHealth;

namespace SeldaNix.AppUI.Modules.TeleHealth
{
  /// <summary>
  /// Handles the JavaScript requests regarding TeleHealth UI
  /// </summary>
  public sealed class TeleHealthUIModule : ReactNativeModuleEx
  {
    /// <summary>
    /// Logger for the class
    /// </summary>
    private readonly ILogger logger = new LazyLogger<TeleHealthUIModule>();

    /// <summary>
    /// Application manager
    /// </summary>
    private readonly IApplicationManager applicationManager;

    /// <summary>
    /// Lazy instance of the TeleHealthManager
    /// </summary>
    private readonly Lazy<TeleHealthWindowManager> lazyTeleHealthWindowManager;

    /// <summary>
    /// TeleHealth window manager
    /// </summary>
    private TeleHealthWindowManager TeleHealthWindowManager
    {
      // Returns null only when the lazy field itself is null; reading Value here runs the factory
      // on first use, so the getter creates and wires the manager.
      get { return this.lazyTeleHealthWindowManager?.Value; }
    }

    /// <summary>
    /// Creates an instance of <see cref="TeleHealthUIModule"/>
    /// </summary>
    /// <param name="reactContext">React context</param>
    /// <param name="applicationManager">Application manager</param>
    public TeleHealthUIModule(ReactContext reactContext, IApplicationManager applicationManager)
      : base(reactContext)
    {
      // Setup the application manager
      this.applicationManager = applicationManager ?? throw new ArgumentNullException(nameof(applicationManager), "Application manager argument is required");

      // Lazily create the TeleHealth window manager to avoid required some things not available during startup
      this.lazyTeleHealthWindowManager = new Lazy<TeleHealthWindowManager>(() => {
        // The manager is built on first access, not in the constructor, so anything it needs from
        // the application manager only has to be ready by the first script call.
        var teleHealthWindowManager = new TeleHealthWindowManager(this.applicationManager);
        // Handlers are attached once, inside the factory, so they are wired exactly once per
        // manager instance; DestroyTeleHealthWindowManager removes the same three.
        teleHealthWindowManager.OpenedEvent += this.OnOpenedEvent;
        teleHealthWindowManager.ClosedEvent += this.OnClosedEvent;
        teleHealthWindowManager.ContentShareCommandEvent += this.OnContentShareCommandEvent;
        return teleHealthWindowManager;
      });
    }

    /// <summary>
    /// Opens the TeleHealth window
    /// </summary>
    /// <param name="settings">Settings for opening the TeleHealth window</param>
    /// <param name="promise">Promise to hand back to JavaScript for blocking the method</param>
    /// <returns>Asynchronous task that can be tracked</returns>
    [ReactMethod]
    public async void open(ShowTeleHealthSettings settings, IPromise promise)
    {
      // Make sure we have something to do the work on
      if (promise == null)
      {
        // This throw happens in an async void method before any await, so it surfaces on the
        // calling context rather than as a rejected promise.
        throw new ArgumentNullException(nameof(promise), "The promise argument is required");
      }

      // Track any errors
      ReactModuleError error = null;

      // The outer try catches invalid-data failures and anything thrown outside the inner try,
      // such as creating the manager in the getter.
      try
      {
        // Make sure we have a window to use
        if (this.TeleHealthWindowManager != null)
        {
          // The inner try maps each window-level exception to its own error code; only exceptions
          // escaping it fall to the outer catches.
          try
          {
            // Create the new window view and state and then show it
            this.logger.Trace("Showing TeleHealth Window...");
            // ConfigureAwait(false) means the rest of this method, including Resolve or Reject,
            // may run off the calling thread.
            var result = await this.TeleHealthWindowManager.ShowAsync(settings).ConfigureAwait(false);
            // A null result is treated as an open failure instead of resolving with an empty
            // object.
            if (result != null)
            {
              // Returning here skips the rejection in finally because error is still null, so the
              // promise is settled exactly once.
              promise.Resolve(JObject.FromObject(result));
              return;
            }

            // Failed to open the TeleHealth window
            error = new ReactModuleError((int)TeleHealthUIErrorCodes.WindowOpenFailed, "Failed to show TeleHealth window");
          }
          catch (TeleHealthAlreadyOpeningException alreadyOpeningException)
          {
            // An empty message is passed, so the wrapped exception is the only detail script
            // receives.
            error = new ReactModuleError((int)TeleHealthUIErrorCodes.WindowAlreadyOpening, string.Empty, alreadyOpeningException);
          }
          catch (TeleHealthCloseFailedException closeFailedException)
          {
            // Opening can fail while closing a window that is already open, so the close error
            // code is reported on this path too.
            error = new ReactModuleError((int)TeleHealthUIErrorCodes.WindowCloseError, "Failed to close existing TeleHealth window when opening a new TeleHealth window", closeFailedException);
          }
          catch (TeleHealthOpenFailedException openFailedException)
          {
            // Any exception type not matched above lands in the generic catch below, so these
            // specific catches must stay before it.
            error = new ReactModuleError((int)TeleHealthUIErrorCodes.WindowOpenFailed, string.Empty, openFailedException);
          }
          catch (Exception ex)
          {
            // General window failure because we likely do not know the cause
            error = new ReactModuleError((int)TeleHealthUIErrorCodes.WindowInternalError, string.Empty, ex);
          }
        }
        else
        {
          // With the current getter this branch is reached only if the lazy field were null.
          error = new ReactModuleError((int)TeleHealthUIErrorCodes.GenericError, "No window manager");
        }
      }
      catch (TeleHealthInvalidDataException invalidDataException)
      {
        // Bad data
        error = new ReactModuleError((int)TeleHealthUIErrorCodes.InvalidData, string.Empty, invalidDataException);
      }
      catch (Exception ex)
      {
        // General internal failure because we likely do not know the cause
        error = new ReactModuleError((int)TeleHealthUIErrorCodes.InternalError, string.Empty, ex);
      }
      finally
      {
        // Check if we should reject the promise
        if (error != null)
        {
          // Rejection happens in finally so every path that set an error settles the promise,
          // including the catches.
          error.RejectPromise(promise);
        }
      }
    }

    /// <summary>
    /// Closes the TeleHealth window
    /// </summary>
    /// <param name="promise">Promise to hand back to JavaScript for blocking the method</param>
    /// <returns>Asynchronous task that can be tracked</returns>
    [ReactMethod]
    public async void close(IPromise promise)
    {
      // Make sure we have something to do the work on
      if (promise == null)
      {
        // This throw happens before any await, so it escapes on the caller instead of rejecting a
        // promise.
        throw new ArgumentNullException(nameof(promise), "The promise argument is required");
      }

      // Track any errors
      ReactModuleError error = null;

      try
      {
        // Make sure we have a view model to use
        if (this.TeleHealthWindowManager != null)
        {
          try
          {
            // Close the TeleHealth window
            this.logger.Trace("Closing TeleHealth Window...");
            // A null response from CloseAsync still resolves, with an empty object.
            var response = await this.TeleHealthWindowManager.CloseAsync().ConfigureAwait(false);
            // The promise is resolved inside the try, so an exception thrown by Resolve itself
            // would be caught and lead to a later Reject.
            promise.Resolve(response != null ? JObject.FromObject(response) : new JObject());
          }
          catch (TeleHealthAlreadyClosingException alreadyClosingException)
          {
            // Every close failure is logged as well as rejected, unlike open, which only rejects.
            this.logger.Warn($"Failed to close TeleHealth window - TeleHealth window is already closing - {alreadyClosingException}");
            error = new ReactModuleError((int)TeleHealthUIErrorCodes.WindowAlreadyClosing, string.Empty, alreadyClosingException);
          }
          catch (TeleHealthCloseFailedException closeFailedException)
          {
            this.logger.Warn($"Failed to close TeleHealth window - {closeFailedException}");
            // This message mentions opening a new window even though this is the plain close path.
            error = new ReactModuleError((int)TeleHealthUIErrorCodes.WindowCloseError, "Failed to close existing TeleHealth window when opening a new tele health window", closeFailedException);
          }
          catch (Exception ex)
          {
            this.logger.Warn($"Failed to close TeleHealth window - {ex}");
            error = new ReactModuleError((int)TeleHealthUIErrorCodes.WindowInternalError, string.Empty, ex);
          }
        }
        else
        {
          // Logged as an error, while the other close failures are logged as warnings.
          this.logger.Error("Failed to close TeleHealth window - No window manager");
          error = new ReactModuleError((int)TeleHealthUIErrorCodes.GenericError, "No window manager");
        }
      }
      catch (Exception ex)
      {
        // General internal failure because we likely do not know the cause
        this.logger.Warn($"Failed to close TeleHealh window - {ex}");
        // Catches failures outside the inner try, such as the manager getter throwing during lazy
        // creation.
        error = new ReactModuleError((int)TeleHealthUIErrorCodes.InternalError, string.Empty, ex);
      }
      finally
      {
        // Check if we should reject the promise
        if (error != null)
        {
          error.RejectPromise(promise);
        }
      }
    }

    /// <summary>
    /// Activates the TeleHealth window
    /// </summary>
    [ReactMethod]
    public async void activate()
    {
      try
      {
        // Make sure we have a window manager that we created
        this.AssertTeleHealthWindowManager();

        // Bring the window to the front
        await this.TeleHealthWindowManager.BringToFrontAsync().ConfigureAwait(false);
      }
      catch (Exception ex)
      {
        this.logger.Error($"Failed to activate TeleHealth window - {ex}");
      }
    }

    /// <summary>
    /// Sets the TeleHealth window title
    /// </summary>
    /// <param name="title">Title to set</param>
    [ReactMethod]
    public async void setTitle(string title)
    {
      try
      {
        // Make sure we have a window manager that we created
        this.AssertTeleHealthWindowManager();

        // Update the window title
        await this.TeleHealthWindowManager.SetTitleAsync(title).ConfigureAwait(false);
      }
      catch (Exception ex)
      {
        this.logger.Error($"Failed to set TeleHealth window title - {ex}");
      }
    }

    /// <summary>
    /// Pushes the TeleHealth State to the UI
    /// </summary>
    /// <param name="teleHealthState">State to be updated</param>
    /// <returns>Nothing</returns>
    [ReactMethod]
    public async void updateState(TeleHealthState teleHealthState)
    {
      // Make sure we have a window manager that we created
      this.AssertTeleHealthWindowManager();

      // Collect the window state information
      try
      {
        // A null state is logged and ignored rather than thrown, so script gets no signal of the
        // failure.
        if (teleHealthState == null)
        {
          this.logger.Error("Failed to update state - No state information specified");
          return;
        }

        // Success
        await this.TeleHealthWindowManager.UpdateStateAsync(teleHealthState).ConfigureAwait(false);
      }
      catch (TeleHealthInvalidDataException invalidDataException)
      {
        // This method returns nothing to script, so errors are only logged, but the Assert above
        // can still throw out of an async void method.
        this.logger.Error($"Failed to update state - {invalidDataException}");
      }
      catch (Exception ex)
      {
        this.logger.Error($"Failed to update state - {ex}");
      }
    }

    /// <summary>
    /// Updates the sharing state
    /// </summary>
    /// <param name="teleHealthSharingState">updated sharing state parameters</param>
    [ReactMethod]
    public void updateSharingState(TeleHealthSharingState teleHealthSharingState)
    {
      // Make sure we have a window manager that we created
      this.AssertTeleHealthWindowManager();

      // Collect the window state information
      try
      {
        // A null sharing state is logged and ignored; this update runs synchronously, unlike
        // updateState.
        if (teleHealthSharingState == null)
        {
          this.logger.Error("Failed to update sharing state - No sharing state information specified");
          return;
        }

        // Success
        this.TeleHealthWindowManager.UpdateSharingState(teleHealthSharingState);
      }
      catch (TeleHealthInvalidDataException invalidDataException)
      {
        // Exceptions are logged and swallowed, so script never learns the update failed.
        this.logger.Error($"Failed to update sharing state - {invalidDataException}");
      }
      catch (Exception ex)
      {
        this.logger.Error($"Failed to update sharing state - {ex}");
      }
    }

    /// <summary>
    /// Updates the window settings
    /// </summary>
    /// <param name="teleHealthWindowSettings">settings to update</param>
    [ReactMethod]
    public void updateWindowSettings(TeleHealthWindowSettings teleHealthWindowSettings)
    {
      // Make sure we have a window manager that we created
      this.AssertTeleHealthWindowManager();

      // Collect the window state information
      try
      {
        // A null settings object is ignored after logging.
        if (teleHealthWindowSettings == null)
        {
          this.logger.Error("Failed to update window settings - No window settings information specified");
          return;
        }

        // Success
        this.TeleHealthWindowManager.UpdateWindowSettings(teleHealthWindowSettings);
      }
      catch (TeleHealthInvalidDataException invalidDataException)
      {
        // Invalid data and other failures are handled the same way here: logged only.
        this.logger.Error($"Failed to update window settings - {invalidDataException}");
      }
      catch (Exception ex)
      {
        this.logger.Error($"FFailed to update window settings - {ex}");
      }
    }

    /// <summary>
    /// Send request to TelehealthWindowManager to request start content share settings.
    /// </summary>
    [ReactMethod]
    public void requestStartContentShareSettings()
    {
      // Make sure we have a window manager that we created
      this.AssertTeleHealthWindowManager();
      // The null-conditional is only a backstop, since the Assert above already throws when the
      // manager is null.
      this.TeleHealthWindowManager?.RequestStartContentShareSettings();
    }

    /// <summary>
    /// Handles the TeleHealth opened event
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event data</param>
    private void OnOpenedEvent(object sender, TeleHealthOpenedEventArgs e)
    {
      // Forwards the manager's opened event to script with the event args as the payload.
      new TeleHealthUIEvent(TeleHealthUIEventType.Opened).Dispatch(this.Context, e);
    }

    /// <summary>
    /// Handles the Close event
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event data</param>
    private void OnClosedEvent(object sender, TeleHealthClosedEventArgs e)
    {
      // Forwards the manager's closed event to script.
      new TeleHealthUIEvent(TeleHealthUIEventType.Closed).Dispatch(this.Context, e);
    }

    /// <summary>
    /// Handles the ContentShareCommandEvent event
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event data</param>
    private void OnContentShareCommandEvent(object sender, ContentShareCommandEventArgs e)
    {
      // Forwards content-share commands from the window to script.
      new TeleHealthUIEvent(TeleHealthUIEventType.ContentShareCommandEvent).Dispatch(this.Context, e);
    }

    /// <summary>
    /// Name of the native module to use in JavaScript and is paired with the NativeComponentRegistry.get call
    /// </summary>
    public override string Name
    {
      // Script looks up the module by this exact string, so renaming it breaks every JavaScript
      // caller.
      get { return "TeleHealthUINativeComponent"; }
    }

    /// <summary>
    /// Called when the module is resuming from a paused (backgrounded) state
    /// </summary>
    public override void OnResume()
    {
      // Logs the lifecycle change, then defers to the base behaviour.
      logger.Trace("Resuming module...");
      base.OnResume();
    }

    /// <summary>
    /// Called when the module is entering a paused (backgrounded) state
    /// </summary>
    public override void OnSuspend()
    {
      // Logs the lifecycle change, then defers to the base behaviour.
      logger.Trace("Suspending module...");
      base.OnSuspend();
    }

    /// <summary>
    /// Destroys the module causing things to dispose
    /// </summary>
    protected override void DestroyModule()
    {
      // Destroy everything
      this.logger.Info("Destroying module...");
      // The manager is torn down before the base cleanup, while the module's context still exists.
      this.DestroyTeleHealthWindowManager();

      // Do the base work
      base.DestroyModule();
    }

    /// <summary>
    /// Asserts that the module has a Window Manager that we created 
    /// </summary>
    private void AssertTeleHealthWindowManager()
    {
      // Reading the property here creates the manager on first use, so the check almost always
      // passes once the field is set.
      if (this.TeleHealthWindowManager == null)
      {
        logger.Error("The window manager manager is not configured");
        // Thrown from async void callers, this exception goes to the synchronization context
        // instead of script.
        throw new InvalidOperationException("The window manager manager is not configured");
      }
    }

    /// <summary>
    /// Destroys the TelehealthWindowManager
    /// </summary>
    private void DestroyTeleHealthWindowManager()
    {
      // Check if the lazy Teleheal Window Manager has been initialized or its value is null
      if (lazyTeleHealthWindowManager == null || !lazyTeleHealthWindowManager.IsValueCreated || lazyTeleHealthWindowManager.Value == null)
      {
        // The IsValueCreated check keeps teardown from creating a manager just to dispose it.
        return;
      }

      // Check if the Teleheal Window Manager is already disposed
      if (lazyTeleHealthWindowManager.Value.IsDisposed)
      {
        // A manager that is already disposed is skipped, so repeated destroy calls are harmless.
        return;
      }

      // Unwire any events
      var telehealthWindowManager = lazyTeleHealthWindowManager.Value;
      // The value was checked for null above, so this test is always true here.
      if (telehealthWindowManager != null)
      {
        // Handlers are removed before Dispose, so events raised during disposal do not reach a
        // module that is being destroyed.
        telehealthWindowManager.OpenedEvent -= this.OnOpenedEvent;
        telehealthWindowManager.ClosedEvent -= this.OnClosedEvent;
        telehealthWindowManager.ContentShareCommandEvent -= this.OnContentShareCommandEvent;
      }

      // Destroy the view
      lazyTeleHealthWindowManager.Value.Dispose();
    }
  }
}
