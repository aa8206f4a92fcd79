/*
 * Registers the update service with Windows when the assembly is run by an installer tool.
 * RunInstaller(true) lets the install utility find this class. InitializeComponent then adds a
 * process installer that runs the service as LocalSystem and a service installer with automatic
 * start. The service name it sets, "SeldaNixUpdater", matches the ServiceName given in the Updater
 * class.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace SeldaNix.UpdateService
{
    /// <inheritdoc />
    [RunInstaller(true)]
    public class UpdateServiceInstaller : Installer
    {
        /// <summary>
        /// Component
        /// </summary>
        private IContainer components;

        #region Installers
        /// <summary>
        /// Updater Installer
        /// </summary>
        private ServiceProcessInstaller UpdaterProcessInstaller;

        /// <summary>
        /// Updater Service
        /// </summary>
        private ServiceInstaller UpdaterWindowsServiceInstaller;
        #endregion Installers

        /// <summary>
        /// Update Service Installer Constructor
        /// </summary>
        public UpdateServiceInstaller()
        {
            InitializeComponent();
        }


        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize Components
        /// </summary>
        private void InitializeComponent()
        {
            UpdaterProcessInstaller = new ServiceProcessInstaller();
            UpdaterWindowsServiceInstaller = new ServiceInstaller();

            //
            // UpdaterProcessInstaller
            //
            UpdaterProcessInstaller.Account = ServiceAccount.LocalSystem;
            UpdaterProcessInstaller.Password = null;
            UpdaterProcessInstaller.Username = null;

            //
            // UpdaterWindowsServiceInstaller
            //
            UpdaterWindowsServiceInstaller.Description = "Keeps SeldaNix Applications updated";
            UpdaterWindowsServiceInstaller.DisplayName = "SeldaNix Updater Service";
            UpdaterWindowsServiceInstaller.ServiceName = "SeldaNixUpdater";
            UpdaterWindowsServiceInstaller.StartType = ServiceStartMode.Automatic;

            //
            // UpdateServiceInstaller
            //
            Installers.AddRange(new Installer[] {
            this.UpdaterProcessInstaller,
            this.UpdaterWindowsServiceInstaller});

        }
    }
}
