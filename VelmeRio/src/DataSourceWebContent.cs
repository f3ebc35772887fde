/*
 * Represents web content as a data source with no stream or worker thread: connecting and
 * disconnecting only move the status through an intermediate state to the final one and log each
 * step, all on the caller's thread.
 */
using System;
using System.Linq;
using Ion.Framework;

namespace VelmeRio
{
    public class DataSourceWebContent : BaseDataSource
    {
        /// <summary>
        /// Counts the instance in the shared statistics; the finalizer decrements the same counter.
        /// </summary>
        public DataSourceWebContent()
        {

            System.Threading.Interlocked.Increment(ref ShellContext.GetInstance().Statistics.DataSourceWebContentCount);

        }

        ~DataSourceWebContent()
        {
            System.Threading.Interlocked.Decrement(ref ShellContext.GetInstance().Statistics.DataSourceWebContentCount);
        }

        /// <summary>
        /// Connecting is set and replaced by Connected within the same call, so observers can see
        /// Connecting only briefly; nothing is opened here.
        /// </summary>
        protected override void Connect()
        {
            // Set status
            ConnectionStatus = DataSourceConnectionStatus.Connecting;

            // Log the event.
            m_Logger.Log(Ion.Framework.Logging.TraceModule.MODULE_GRAPHIC_RTSP | Ion.Framework.Logging.TraceModule.MODULE_DECODER,
                Ion.Framework.Logging.TraceLevel.LOG_LEVEL_INFO, "DataSourceWebContent connecting to " + ConnectionUri);

            // Update the status after connection sequence
            ConnectionStatus = DataSourceConnectionStatus.Connected;
            m_Logger.Log(Ion.Framework.Logging.TraceModule.MODULE_GRAPHIC_RTSP | Ion.Framework.Logging.TraceModule.MODULE_DECODER,
                Ion.Framework.Logging.TraceLevel.LOG_LEVEL_INFO, "DataSourceWebContent connected to " + ConnectionUri);
        }

        /// <summary>
        /// Mirrors Connect: Disconnecting then Disconnected, with a log line for each step.
        /// </summary>
        protected override void Disconnect()
        {
            // Set status
            ConnectionStatus = DataSourceConnectionStatus.Disconnecting;

            // Log the event.
            m_Logger.Log(Ion.Framework.Logging.TraceModule.MODULE_GRAPHIC_RTSP | Ion.Framework.Logging.TraceModule.MODULE_DECODER,
                Ion.Framework.Logging.TraceLevel.LOG_LEVEL_INFO, "DataSourceWebContent disconnecting from " + ConnectionUri);

            // Update status.
            ConnectionStatus = DataSourceConnectionStatus.Disconnected;

            // Log the event.
            m_Logger.Log(Ion.Framework.Logging.TraceModule.MODULE_GRAPHIC_RTSP | Ion.Framework.Logging.TraceModule.MODULE_DECODER,
                Ion.Framework.Logging.TraceLevel.LOG_LEVEL_INFO, "DataSourceWebContent disconnected from " + ConnectionUri);
        }

     

        /// <summary>
        /// Status reporting for the data source
        /// </summary>
        /// <returns>String for diagnostic</returns>
        public override string GetInternalStatus()
        {
            if (Enabled)
            {
                // Reports only refcount and status; a disabled source shows Disabled instead.
                return $"{Component} (Web): \"{Name}\", Status: refCount {ConnRefCount}, {ConnectionStatus}";
            }
            else
            {
                return $"{Component} (Web): \"{Name}\", Status: Disabled";
            }
        }
    }
}
