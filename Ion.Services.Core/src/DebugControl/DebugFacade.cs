/*
 * Wraps a native debug-control handle in a single process-wide instance that switches the system
 * services' dev-mode on and off. CreateInstance runs under a static lock, gets the handle from the
 * shared unmanaged wrapper and stores the new object in the static slot. Dispose releases the
 * handle and clears that slot so another instance can be created. Each call into the handle is
 * made while holding the per-instance lock, and a native result other than success becomes an
 * IonException.
 */
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;
using System;


namespace Ion.Services.Core.DebugControl
{
    public sealed class DebugFacade: IDebugFacade, IDisposable
    {
        /// <summary>
        /// Holds the one live instance; while it is non-null, CreateInstance refuses to build
        /// another until Dispose resets it.
        /// </summary>
        static DebugFacade ms_Inst = null;
        static readonly object ms_InstLock = new object();

        /// <summary>
        /// Its only caller here is Dispose, which already holds the instance lock, so on that path
        /// the instance lock is taken before the static lock.
        /// </summary>
        static void ResetInstance()
        {
            lock (ms_InstLock)
            {
                ms_Inst = null;
            }
        }

        internal static DebugFacade CreateInstance(IConfigurationSettings configuration, ILogger logger)
        {
            lock(ms_InstLock)
            {
                if (configuration == null)
                {
                    throw new ArgumentNullException("configuration");
                }

                if (logger == null)
                {
                    throw new ArgumentNullException("logger");
                }

                // On the emulator no hardware is touched, and callers get null rather than an
                // exception.
                if (configuration.IsEmulator)
                {
                    return null;
                }

                if (ms_Inst != null)
                {
                    throw new InvalidOperationException("Trying to create the Debug Control instance a second time. Check if the previous instance was correctly disposed.");
                }

                var wrapper = IonServicesCoreUnmanaged.Wrapper;
                var unmanagedInst = wrapper.DebugControlGetUnmanagedInstance();
                // A zero handle leaves ms_Inst null, so the method logs an error and returns null
                // instead of throwing.
                if (IntPtr.Zero != unmanagedInst)
                {
                    ms_Inst = new DebugFacade(unmanagedInst, wrapper);
                } 
                else
                {
                    logger.Log(TraceModule.Component, TraceLevel.Error, "Could not get an instance of the Debug Control hardware access!");
                }
                return ms_Inst;
            }
        }

        private IntPtr m_UnmanagedInst = System.IntPtr.Zero;
        private readonly object m_Lock = new object();
        private bool m_DisposedValue = false;

        private readonly IonServicesCoreUnmanaged m_UnmanagedWrapper;

        private DebugFacade(System.IntPtr hwAccessPtr, IonServicesCoreUnmanaged wrapper)
        {
            this.m_UnmanagedInst = hwAccessPtr;
            this.m_UnmanagedWrapper = wrapper;
        }

        ~DebugFacade()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The flag makes a second call do nothing, including the finalizer after an explicit
        /// Dispose; the disposing argument does not change what is released.
        /// </summary>
        void Dispose(bool disposing)
        {
            lock (m_Lock)
            {
                if (!this.m_DisposedValue)
                {
                    if (IntPtr.Zero != this.m_UnmanagedInst)
                    {
                        this.m_UnmanagedWrapper.DebugControlReleaseUnmanagedInstance(this.m_UnmanagedInst);
                        this.m_UnmanagedInst = System.IntPtr.Zero;
                    }

                    ResetInstance();
                    this.m_DisposedValue = true;
                }
            }
        }
        #region Functions for debug.debugmode property
        /// <summary>
        /// Enables or disables the "dev-mode" for system services.
        /// When enabled, a system service may allow one client to "dev-login" so that
        /// the system services does not monitor the running process closely.
        /// </summary>
        /// <param name="enable"></param>
        public void EnableDevMode(bool enable)
        {
            IonResult result;
            lock (this.m_Lock)
            {
                // The native call returns a raw code that is cast to IonResult; the exception is
                // raised only after the lock has been left.
                result = (IonResult)this.m_UnmanagedWrapper.DebugControlEnableDevMode(this.m_UnmanagedInst, enable);
            }
            if (result != IonResult.Success)
            {
                throw new IonException(String.Format("Error setting debug mode. Error code: {0}", result));
            }
        }

        /// <summary>
        /// Retrieves whether the "dev-mode" for system services is enabled or disabled.
        /// </summary>
        /// <returns>Is "dev-mode" is enabled</returns>
        public Boolean IsDevModeEnabled()
        {
            Boolean enabled = false;
            IonResult result;
            lock (this.m_Lock)
            {
                // enabled starts false and only counts when the call succeeds; on failure the
                // method throws instead of returning it.
                result = this.m_UnmanagedWrapper.DebugControlIsDevModeEnabled(this.m_UnmanagedInst, ref enabled);
            }
            if (result != IonResult.Success)
            {
                throw new IonException(String.Format("Error checking if debug mode is enabled. Error code: {0}", result));
            }
            return enabled;
        }
        #endregion
    }
}
