using System.ServiceProcess;

namespace PantheonSync.PaSynchronizationService
{
    /// <summary>
    /// Entry point when run by the Windows service controller.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[]
            {
                new PaSynchronizationService()
            };
            // Blocks until the service stops.
            ServiceBase.Run(ServicesToRun);
        }
    }
}
