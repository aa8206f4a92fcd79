/*
 * Sets up crash reporting through the HockeyApp client and routes application exceptions to it.
 * The constructor configures the shared HockeyClient with an app key and contact info, then
 * subscribes to the AppDomain's unhandled-exception event. If asked, it also counts the stored
 * crash files and starts uploading them in the background. The three Handle methods always log and
 * only forward to the client once its telemetry is initialized. Dispose removes the event
 * subscription.
 */
using System;
using System.Linq;
using System.Security.Principal;
using SeldaNix.Interfaces;
using SeldaNix.Logging.Attributes;
using SeldaNix.Logging.Interfaces;
using Microsoft.HockeyApp;
using SeldaNix.Properties;

namespace SeldaNix.Managers
{
    [Logger(Name = "ExceptionManager")]
    sealed class HockeyExceptionManager : IExceptionManager, IDisposable
    {
        /// <summary>
        /// Fallback user name, used only when both the Windows identity name and the machine name
        /// are blank; HockeyEmail is always sent as the contact email.
        /// </summary>
        const string HockeyUser = "John Smith";
        const string HockeyEmail = "support@vendor.example";

        readonly ILogger Logger = new Logging.LazyLogger<HockeyExceptionManager>();

        /// <summary>
        /// Read from settings during field initialization, which runs before the constructor body,
        /// so the key is already set when Configure is called.
        /// </summary>
        readonly string _hockeyAppKey = Settings.Default.HockeyAppKey;
                
        /// <summary>
        /// Throws InvalidOperationException when HockeyClient.Current is not a HockeyClient.
        /// CrashesCount is read before the upload is started, so it reflects the files that were
        /// stored before sending began.
        /// </summary>
        public HockeyExceptionManager(bool bScheduleCrashUpload = false)
        {            
            var client = HockeyClient.Current as HockeyClient;
            if (client == null)
            {
                throw new InvalidOperationException("Failed to create HockeyClient");
            }

            string hockeyUserName, hockeyEmailAddress;
            GetTelemetryInfo(out hockeyUserName, out hockeyEmailAddress);

            client.Configure(_hockeyAppKey)
                .SetContactInfo(hockeyUserName, hockeyEmailAddress);            

            // hook into the domain's unhandled exception event to capture all exceptions, not only the ones from main thread
            AppDomain.CurrentDomain.UnhandledException += OnCurrentDomainUnhandledException;

            if (bScheduleCrashUpload)
            {
                // Get Count of Crash Files since last report.
                CrashesCount = GetCrashesFromLastReport();

                // Send Crashes.
                ScheduleCrashUpload();
            }
        }

        /// <summary>
        /// The IsDisposed guard makes repeated calls do nothing. Only an explicit Dispose
        /// (disposing true) removes the event subscription; the finalizer path only sets the flag.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (IsDisposed) return;

            if (disposing)
            {
                AppDomain.CurrentDomain.UnhandledException -= OnCurrentDomainUnhandledException;                    
            }
            
            IsDisposed = true;
        }

        ~HockeyExceptionManager()
        {
            Dispose(false);
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            // Cleanup is already done at this point, so the finalizer does not need to run.
            GC.SuppressFinalize(this);
        }
        #endregion

        #region members

        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Stays 0 unless the constructor was called with bScheduleCrashUpload set to true.
        /// </summary>
        public int CrashesCount { get; private set; }                 
      
        #endregion //members

        #region methods        

        #region IExceptionManager interface

        /// <summary>
        /// The three Handle methods differ only in the log tag. Logging always happens, while
        /// forwarding needs both a HockeyClient and initialized telemetry.
        /// </summary>
        public void HandleGenericException(Exception ex)
        {
            Logger.Error($"Unhandled exception[Generic]: {ex}");

            var client = HockeyClient.Current as HockeyClient;
            if (client != null && client.IsTelemetryInitialized)
            {
                client.HandleException(ex);
            }                
        }
        public void HandleNativeException(Exception ex)
        {
            Logger.Error($"Unhandled exception[Native]: {ex}");

            var client = HockeyClient.Current as HockeyClient;
            if (client != null && client.IsTelemetryInitialized)
            {
                client.HandleException(ex);
            }
        }
        public void HandleJavascriptException(Exception ex)
        {
            Logger.Error($"Unhandled exception[JavaScript]: {ex}");

            var client = HockeyClient.Current as HockeyClient;
            if (client != null && client.IsTelemetryInitialized)
            {
                client.HandleException(ex);
            }
        }       

        /// <summary>
        /// Passing false does nothing, and crash reporting is not switched off.
        /// </summary>
        public async System.Threading.Tasks.Task EnableCrashReportingAsync(bool enable)
        {
            var client = HockeyClient.Current as HockeyClient;
            // Turning crash reporting on sends the crashes stored so far.
            if (enable && client != null)
            {
                await client.SendCrashesAsync(true);
            }
        }

        #endregion IExceptionManager interface

        #region event handlers

        // Handle Unhandled AppDomain Exception Events
        void OnCurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Report to HockeyApp.            
            var client = HockeyClient.Current as HockeyClient;
            if (client != null)
            {
                // Once telemetry is initialized, the handler unsubscribes itself before reporting.
                // Any later unhandled exception in the domain then no longer reaches this handler.
                if (client.IsTelemetryInitialized)
                {
                    AppDomain.CurrentDomain.UnhandledException -= OnCurrentDomainUnhandledException;
                }

                client.HandleException(e.ExceptionObject as Exception);
            }
            else
            {                
                // With no HockeyClient, HandleNativeException fails the same client check, so the
                // exception is only logged.
                HandleNativeException(e.ExceptionObject as Exception);                
            }
        }        

        #endregion  event handlers

        #region private methods

        private int GetCrashesFromLastReport()
        {
            try
            {
                var hockeyClient = HockeyClient.Current as HockeyClient;
                if (hockeyClient == null)
                {
                    return 0;
                }

                // Blocks on the async call. A missing client or any exception gives 0.
                return hockeyClient.GetCrashFileNamesAsync().Result.Count();
            }
            catch (Exception)
            {
                return 0;
            }
        }        
           
        // Get info from the App to build Hockey App Contact Info.
        // Check OS UserName and then MachineName, otherwise generic name.
        private void GetTelemetryInfo(out string hockeyUserName, out string hockeyEmailAddress)
        {
            hockeyUserName = WindowsIdentity.GetCurrent().Name;
            if (string.IsNullOrWhiteSpace(hockeyUserName))
            {
                hockeyUserName = Environment.MachineName;
            }
            if (string.IsNullOrWhiteSpace(hockeyUserName))
            {
                hockeyUserName = HockeyUser;
            }

            // Hockey requires an email.
            hockeyEmailAddress = HockeyEmail;
        }
        // Schedule Crash Upload to HockeyApp.
        private void ScheduleCrashUpload()
        {
            var hockeyClient = HockeyClient.Current as HockeyClient;
            if (hockeyClient == null)
            {
                return;
            }
            
            // Fire-and-forget: the constructor returns without waiting, and the returned task is
            // not observed.
            System.Threading.Tasks.Task.Run(async () =>
            {                
                await hockeyClient.SendCrashesAsync(true);   // Send Crashes without user prompt.                
            });           
        }

        #endregion private methods

        #endregion methods
    }
}
