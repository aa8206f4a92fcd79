using System;
using ReactNative.Bridge;
using SeldaNix.Logging;
using SeldaNix.ReactExtensions.Abstract;
using SeldaNix.ReactExtensions.Interfaces;
using System.Threading.Tasks;
using SeldaNix.Diagnostics.Interfaces;
using SeldaNix.Diagnostics.Managers;

namespace SeldaNix.Diagnostics.Modules
{
    /// <summary>
    /// The redux recorder module used to receive redux records from React Native JavaScript using the native modules interface.
    /// </summary>
    public sealed class ReduxRecorderModule : ReactNativeModuleEx, IReduxRecorderModule
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context">The context</param>
        public ReduxRecorderModule(ReactContext context)
            : this(context, new ReduxRecorderManager())
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context">The context</param>
        /// <param name="dependency">The redux recorder manager dependency</param>
        public ReduxRecorderModule(ReactContext context, IReduxRecorderManager dependency)
            : base(context)
        {
            // A null manager is rejected at construction, as the setter also rejects it.
            if (dependency == null)
            {
                throw new ArgumentNullException("dependency", "Failed to create redux recorder manager module");
            }

            this.reduxRecorderManager = dependency;
        }

        #endregion

        #region IReduxRecorderModule Interface

        /// <summary>
        /// Gets or sets the redux recorder manager.
        /// </summary>
        /// <value>
        /// The redux recorder manager.
        /// </value>
        public IReduxRecorderManager ReduxRecorderManager
        {
            get
            {
                // The lock makes this read wait for a concurrent set to finish.
                lock (objectLocker)
                {
                    return this.reduxRecorderManager;
                }
            }
            set
            {
                SetReduxRecorderManager(value);
            }
        }

        #endregion

        #region IReactModule Interface

        /// <summary>
        /// Gets the name of the module.
        /// </summary>
        /// <returns>The name.</returns>
        public override string Name
        {
            get
            {
                return "ReduxRecorderModule";
            }
        }

        /// <summary>
        /// Destroys the module
        /// </summary>
        protected override void DestroyModule()
        {
            // For ReduxRecorderManager, Close waits for any write in progress and flushes the file
            // before the base teardown runs.
            this.reduxRecorderManager?.Close();
            base.DestroyModule();
        }

        #endregion

        #region React Native JavaScript Interface

        /// <summary>
        /// Receives the redux being recorded from React Native JavaScript.
        /// </summary>
        /// <param name="redux">The redux</param>
        [ReactMethod]
        public async void record(string redux)
        {
            if (this.reduxRecorderManager == null)
            {
                return;
            }

            // Null or empty actions are dropped here and never reach the manager.
            if (string.IsNullOrEmpty(redux))
            {
                return;
            }

            // ConfigureAwait(false) lets the write continue off the calling context; nothing in
            // this method runs after it.
            await this.reduxRecorderManager.RecordAsync(redux).ConfigureAwait(false);
        }

        /// <summary>
        /// Receives a close event from React Native JavaScript.
        /// </summary>       
        [ReactMethod]
        public async void close(IPromise promise)
        {
            if (this.reduxRecorderManager != null)
            {
                try
                {
                    await this.reduxRecorderManager.CloseAsync().ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    promise.Reject(ex);
                    return;
                }
            }

            // The promise resolves with true even when no manager is set, so the script side still
            // gets a reply.
            promise.Resolve(true);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Set the redux recorder manager
        /// </summary>
        /// <param name="dependency">The dependency</param>
        private void SetReduxRecorderManager(IReduxRecorderManager dependency)
        {
            if (dependency == null)
            {
                throw new ArgumentNullException("dependency", "Failed to set redux recorder manager dependency");
            }

            // The manager can only be replaced before the module is initialized; after
            // initialization or destruction the setter throws and the current manager stays.
            if (this.IsDestroyed)
            {
                throw new InvalidOperationException("Dependency cannot be set after the module has been destroyed");
            }

            if (this.IsInitialized)
            {
                throw new InvalidOperationException("Dependency cannot be set once the module is initialized");
            }

            lock (objectLocker)
            {
                this.reduxRecorderManager = dependency;
            }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Locker for object
        /// </summary>
        private readonly object objectLocker = new Object();

        /// <summary>
        /// The redux recorder manager.
        /// </summary>
        private IReduxRecorderManager reduxRecorderManager;

        #endregion
    }
}
