using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;

namespace Ion.Agent
{
    /// <summary>
    /// Runs the agent for a loader program: Launch reads the settings and the start arguments,
    /// starts the logger, brings up the board, starts the service manager with the providers of
    /// Ion.Framework.config, announces the start, and holds the calling thread until Stop is called.
    /// </summary>
    public static class IonAgent
    {
        private static readonly ManualResetEvent s_StoppedEvent = new ManualResetEvent(false);
        private static ILoader s_Loader;
        private static ServiceManager s_ServiceManager;

        /// <summary>
        /// Tells the native core that the managed services have registered.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll")]
        private static extern void ServiceManagerServicesStarted();

        /// <summary>
        /// Starts the agent and returns once it is stopped (or at once when the service manager
        /// cannot start). serverMode is handed to the native service manager.
        /// </summary>
        public static void Launch(string[] args, ILoader loader, bool serverMode)
        {
            s_Loader = loader;
            s_StoppedEvent.Reset();

            // Paths relative to the bin folder (for example ../../ionprod) are read from here.
            Directory.SetCurrentDirectory(EnvironmentInfo.GetBaseDirectory().FullName);

            ConfigurationSettings settings = ConfigurationSettings.GetInstance();
            settings.ParseGlobalArguments(args);

            IonLogger logger = IonLogger.GetInstance();
            logger.Initialize();
            logger.TraceModuleMask = settings.TraceModuleMask;
            logger.TraceConsoleLevel = settings.TraceConsoleLevel;
            logger.TraceVolatileLevel = settings.TraceVolatileLevel;
            logger.TraceSystemLevel = settings.TraceSystemLevel;
            logger.TraceUserAccessLevel = settings.TraceUserAccessLevel;
            logger.TraceBootupLevel = settings.TraceBootupLevel;
            logger.VolatileMaximumLogItems = settings.VolatileMaximumLogItems;
            logger.SystemMaximumLogItems = settings.SystemMaximumLogItems;

            // The board comes up before the services, as the device's shell brings it up: its
            // factory data (<root>/ionprod/BoardInfoData.dat), then its layout from
            // BoardInfo.<name>.<version>.config. A failure is logged and the agent goes on.
            try
            {
                BoardInfoWrapper.SetHwFields();
            }
            catch (Exception e)
            {
                logger.Log(TraceModule.Framework, TraceLevel.Error, "The board's factory data could not be set: " + e.Message);
            }
            string boardMessage;
            if (!BoardInfoWrapper.Init(out boardMessage))
            {
                logger.Log(TraceModule.Framework, TraceLevel.Error, boardMessage);
            }
            // The services read the board type the host hands on through the domain data.
            AppDomain.CurrentDomain.SetData("BoardInfoType", BoardInfoWrapper.GetBoardType());

            ServiceManager.SetServerMode(serverMode);
            ServiceManager serviceManager = ServiceManager.GetInstance();
            if (serviceManager == null)
            {
                logger.Log(TraceModule.Framework, TraceLevel.Critical, "The service manager failed to start.");
                return;
            }
            s_ServiceManager = serviceManager;
            serviceManager.Start();
            logger.Log(TraceModule.Framework, TraceLevel.Info, "The service manager has started.");
            // The native core boots the board once the services have registered (and subscribed).
            ServiceManagerServicesStarted();

            IEventManager eventManager = EventManager.GetInstance();
            eventManager.Fire(serviceManager, "System/OnAgentStarted", null);
            eventManager.Fire(serviceManager, "System/PostOnAgentStarted", null);

            s_StoppedEvent.WaitOne();
        }

        /// <summary>
        /// Stops the services (they wait on the stop handle), disposes the service manager and the
        /// event manager, lets the loader shut down and releases Launch.
        /// </summary>
        public static void Stop()
        {
            ServiceManager.s_StopServicesWaitHandle.Set();
            // The statistics stop being recorded first: a recording reads the services, and one
            // read after the service manager is gone would start a new one.
            StatisticManager.GetInstance().Dispose();
            ServiceManager serviceManager = Interlocked.Exchange(ref s_ServiceManager, null);
            if (serviceManager != null)
            {
                serviceManager.Dispose();
            }
            // Ends the thread that reads the native events, so none runs on at the exit.
            ((IDisposable)EventManager.GetInstance()).Dispose();
            if (s_Loader != null)
            {
                s_Loader.Shutdown();
            }
            s_StoppedEvent.Set();
        }

        /// <summary>
        /// Ends the process at once, without stopping the services.
        /// </summary>
        public static void Kill()
        {
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }
    }
}
