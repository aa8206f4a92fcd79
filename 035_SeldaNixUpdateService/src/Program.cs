using System.ServiceProcess;

namespace SeldaNix.UpdateService
{
    /// <summary>
    /// Main Program Entry Point
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Entry point main service started by SCM.
        /// </summary>
        public static void Main()
        {
            // ServiceBase.Run blocks until the service stops and must be started by the Service
            // Control Manager, not from a console.
            ServiceBase.Run(new ServiceBase[]
                                    {
                                        new Updater()
                                    });
        }
    }
}
