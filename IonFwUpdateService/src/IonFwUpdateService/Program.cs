using System.ServiceProcess;

namespace IonFwUpdateService
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            // Hosts the single firmware-update service under the service control manager.
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[]
            {
                new IonFwUpdateService()
            };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
