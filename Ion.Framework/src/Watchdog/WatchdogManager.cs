/*
 * Runs one background thread that, every 25 seconds, asks each registered watchdog client to
 * validate itself. The first client that fails is logged as critical, reported through the event
 * manager as "System/ManagedWatchdog", and then checking stops for good. The manager is a lazily
 * created singleton, and constructing it is what starts the thread, except on the emulator, where
 * no validation ever runs. Clients sit in a shared static list that the thread locks for each
 * pass.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;

namespace Ion.Framework.Watchdog
{
    /// <summary>
    /// Manage Ion watchdog clients
    /// </summary>
    public class WatchdogManager : IDisposable
    {
        #region Constants
        /// <summary>
        /// Milliseconds passed to Thread.Sleep, so each validation pass begins 25 seconds after the
        /// previous one.
        /// </summary>
        private const int WATCHDOG_VALIDATION_INTERVAL = 25000;
        #endregion

        #region Member Variables
        static WatchdogManager ms_Instance = null;
        private IonLogger m_Logger;
        /// <summary>
        /// Only assigned when not on the emulator; otherwise it stays 0.
        /// </summary>
        private int m_WatchdogThreadId;
        private bool m_Disposed = false;
        #endregion

        #region Internal members
        /// <summary>
        /// Any code that changes this list must lock on it, or a validation pass enumerating it
        /// could throw.
        /// </summary>
        internal static List<WatchdogClient> ms_WatchdogClientList = new List<WatchdogClient>();
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public WatchdogManager()
        {
            m_Logger = IonLogger.GetInstance();

            // Create and start watchdog thread unless we're on emulator
            if ( !ConfigurationSettings.GetInstance().IsEmulator )
            {
                ThreadManager threadManager = ThreadManager.GetInstance();
                m_WatchdogThreadId = threadManager.CreateThread(
                    "WatchdogManagerM",
                    new ThreadStart( WatchdogClientValidationThread ) );
                threadManager.StartThread( m_WatchdogThreadId, new object[0] );
            }
        }

        /// <summary>
        /// Singleton accessor
        /// </summary>
        /// <returns>Singleton instance</returns>
        public static WatchdogManager GetInstance()
        {
            // Has no lock, so the first caller creates the instance and starts the thread.
            if ( ms_Instance == null )
            {
                ms_Instance = new WatchdogManager();
            }
            return ms_Instance;
        }

        /// <summary>
        /// Dispose 
        /// </summary>
        public void Dispose()
        {
            // Only raises the flag; the thread notices it after its current sleep, up to 25
            // seconds later.
            m_Disposed = true;
        }

        /// <summary>
        /// Thread routing to validate watchdog clients
        /// </summary>
        protected void WatchdogClientValidationThread()
        {
            // Loop until disposed
            while ( !m_Disposed )
            {
                Thread.Sleep( WATCHDOG_VALIDATION_INTERVAL );

                lock ( ms_WatchdogClientList )
                {
                    // Validate clients
                    foreach ( WatchdogClient client in ms_WatchdogClientList )
                    {
                        bool valid = client.Validate();
                        if ( !valid )
                        {
                            // Inform that watchdog client has had a problem
                            m_Logger.Log(
                                TraceModule.Framework,
                                TraceLevel.Critical,
                                "WatchdogManager: Client {0} is stalled.",
                                new object[] { client.WatchdogClientName } );

                            // Fire event - something wrong here
                            EventManagerArgs args = new EventManagerArgs( "WatchdogManager" );
                            args.Args.Add( "client", client.WatchdogClientName );
                            EventManager.GetInstance().Fire( this, "System/ManagedWatchdog", args );

                            // Reusing the dispose flag ends the loop, so after one stalled client
                            // no client is ever validated again.
                            m_Disposed = true;

                            break;
                        }
                    }
                }

            }
        }
    }
}
