/*
 * Holds a single process-wide wrapper around an unmanaged power-control instance. CreateInstance
 * works under a static lock: it validates its arguments, returns null on an emulator, refuses to
 * create a second instance while one exists, and obtains the unmanaged pointer through the
 * wrapper. Dispose, or the finalizer, releases that pointer and clears the singleton so a later
 * CreateInstance can succeed. SetShutdownDisable forwards to the unmanaged call under a
 * per-instance lock and reports success as true.
 */
namespace Ion.Services.Core.PowerControl
{
    using System;
    using Ion.Common;
    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Framework.Logging;
    using Ion.Services.Core.Common;

    /// <summary>
    /// This is a C# wrapper over IonServicesCoreUnmanaged.PowerControl class to give access to the HW.
    /// </summary>
    public sealed class PowerControlFacade : IPowerControlFacade, IDisposable
    {
        #region Singleton
        static PowerControlFacade ms_Inst = null;
        /// <summary>
        /// Guards creation and reset of ms_Inst.
        /// </summary>
        static readonly object ms_InstLock = new object();

        /// <summary>
        /// Creates the singleton instance of the facade. If called in an emulator, this will return null;
        /// </summary>
        /// <param name="configuration">The hardware manager configuration.</param>
        /// <param name="logger">The logger.</param>
        /// <returns>The singleton instance or null</returns>
        internal static PowerControlFacade CreateInstance(
            IConfigurationSettings configuration,
            ILogger logger)
        {
            lock (ms_InstLock)
            {
                if (null == configuration)
                {
                    throw new ArgumentNullException("configuration");
                }
                if (null == logger)
                {
                    throw new ArgumentNullException("logger");
                }
                // Checked before the existing-instance test, so repeated calls on an emulator
                // return null without throwing.
                if (configuration.IsEmulator)
                {
                    return null;
                }

                if (null != ms_Inst)
                {
                    throw new InvalidOperationException("Trying to create the PowerControl instance a second time. Check if the previous instance was correctly disposed.");
                }
                IonServicesCoreUnmanaged wrapper = IonServicesCoreUnmanaged.Wrapper;
                IntPtr uPtr = wrapper.PowerControlGetUnmanagedInstance();
                // A zero pointer leaves ms_Inst null, so null is returned after logging and a
                // later call may try again.
                if (IntPtr.Zero != uPtr)
                {
                    ms_Inst = new PowerControlFacade(uPtr, wrapper, logger);
                }
                else
                {
                    logger.Log(TraceModule.IonCoreServices, TraceLevel.Error, "Could not get an instance of the PowerControl hardware access!");
                }
                return ms_Inst;
            }
        }

        private PowerControlFacade(IntPtr hwAccessPtr, IonServicesCoreUnmanaged wrapper, ILogger logger)
            : base()
        {
            m_UnmanagedInst = hwAccessPtr;
            m_UnmanagedWrapper = wrapper;
            m_Logger = logger;
        }

        ~PowerControlFacade()
        {
            // The finalizer path also releases the unmanaged pointer and clears the singleton.
            Dispose(false);
        }
        #endregion

        #region IDisposable
        bool m_DisposedValue = false;

        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from running a second Dispose after an explicit one.
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!this.m_DisposedValue)
            {
                if (IntPtr.Zero != m_UnmanagedInst)
                {
                    m_UnmanagedWrapper.PowerControlReleaseUnmanagedInstance(m_UnmanagedInst);
                    m_UnmanagedInst = IntPtr.Zero;
                }
                ResetInstance();
            }
            // Set outside the check; once true, later calls skip both the release and the reset.
            this.m_DisposedValue = true;
        }

        private static void ResetInstance()
        {
            lock(ms_InstLock)
            {
                ms_Inst = null;
            }
        }
        #endregion

        public bool SetShutdownDisable(bool disable)
        {
            // Tests the static singleton, not this object: once any Dispose has reset it, calls
            // throw.
            if (null == ms_Inst)
            {
                throw new InvalidOperationException("The PowerControl instance no longer exists");
            }
            return SendSetShutdownDisable(disable);
        }

        private readonly IonServicesCoreUnmanaged m_UnmanagedWrapper;
        private readonly ILogger m_Logger;
        private IntPtr m_UnmanagedInst = IntPtr.Zero;

        private bool SendSetShutdownDisable(bool disable)
        {
            bool retVal = false;

            // Serializes the unmanaged calls made through this instance.
            lock (m_Lock)
            {
                // The wrapper returns 0 on success; any other code is logged as a warning and
                // reported as false.
                if (0 == m_UnmanagedWrapper.PowerControlSetShutdownDisable(m_UnmanagedInst, disable))
                {
                    retVal = true;
                }
                else
                {
                    m_Logger.Log(TraceModule.IonCoreServices, TraceLevel.Warning, "Unmanaged SendSetShutdownDisable command failed.");
                }
            }

            return retVal;
        }

        private readonly object m_Lock = new object();

    }
}
