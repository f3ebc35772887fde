using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using Ion.Framework.Logging;

namespace Ion.Framework.Core
{
    /// <summary>
    /// Reboots or shuts down the device: tells the services first (event System/RebootTriggered
    /// with "shutdown" and "info", the RebootInfo name), then asks the native core to restart or
    /// power off the board.
    /// </summary>
    public static class SystemReboot
    {
        private const string c_FrameworkUnmanaged = "Ion.Framework.Unmanaged.dll";
        private const string c_RebootTriggeredTopic = "System/RebootTriggered";
        private static readonly object s_LockObj = new object();
        private static bool s_Rebooting;

        [DllImport(c_FrameworkUnmanaged, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern void SystemRebootBoard(uint shutdown, uint rebootInfo);

        [DllImport(c_FrameworkUnmanaged, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern void SystemWatchdogForceReboot(uint force);

        /// <summary>
        /// Reboots for an unknown reason.
        /// </summary>
        public static void Reboot()
        {
            Reboot(false, RebootInfo.Unknown);
        }

        public static void Reboot(bool shutdown)
        {
            Reboot(shutdown, RebootInfo.Unknown);
        }

        /// <summary>
        /// Reboots (or powers off when shutdown is set); only the first request is carried out.
        /// </summary>
        public static void Reboot(bool shutdown, RebootInfo info)
        {
            lock (s_LockObj)
            {
                if (s_Rebooting)
                    return;
                s_Rebooting = true;
            }

            IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Critical, "System {0} requested: {1}", shutdown ? "shutdown" : "reboot", info);

            try
            {
                EventManagerArgs args = new EventManagerArgs("SystemReboot");
                args.Args["shutdown"] = shutdown;
                args.Args["info"] = info.ToString();
                EventManager.GetInstance().Fire("SystemReboot", c_RebootTriggeredTopic, args);
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.System, "SystemReboot: notifying the services failed", ex);
            }

            try
            {
                SystemRebootBoard(shutdown ? 1u : 0u, (uint)info);
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.System, "SystemReboot: the native reboot failed", ex);
                lock (s_LockObj)
                {
                    s_Rebooting = false;
                }
            }
        }

        /// <summary>
        /// Reboots after delay milliseconds, on a thread of its own.
        /// </summary>
        public static void DelayedReboot(int delay, RebootInfo info)
        {
            Thread thread = new Thread(() =>
            {
                Thread.Sleep(Math.Max(0, delay));
                Reboot(false, info);
            });
            thread.Name = "DelayedReboot";
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Powers the device off after delay seconds, on a thread of its own.
        /// </summary>
        public static void ShutdownSystem(int delay)
        {
            Thread thread = new Thread(() =>
            {
                Thread.Sleep(Math.Max(0, delay) * 1000);
                Reboot(true, RebootInfo.Unknown);
            });
            thread.Name = "ShutdownSystem";
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Lets the hardware watchdog expire (force set), which resets the board.
        /// </summary>
        public static void WatchdogForceReboot(bool force)
        {
            IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Critical, "Watchdog reboot forced: {0}", force);
            SystemWatchdogForceReboot(force ? 1u : 0u);
        }
    }
}
