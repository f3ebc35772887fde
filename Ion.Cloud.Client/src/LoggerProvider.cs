/*
 * Process-wide holder for the ILoggerFactory behind the client's loggers. CloudClient takes its
 * logger at construction, so a factory must be set before clients are created to affect them.
 */
using Microsoft.Extensions.Logging;

namespace Ion.Cloud.Client
{
    //
    // Usage:
    //
    // var factory = LoggerFactory.Create(builder => builder.AddConsole().SetMinimumLevel(LogLevel.Trace));
    // LoggerProvider.GetInstance().LoggerFactory = factory;
    
    public class LoggerProvider
    {
        private ILoggerFactory m_LoggerFactory;
        
        public ILoggerFactory LoggerFactory { 
            get
            {
                if(m_LoggerFactory == null)
                  m_LoggerFactory = new LoggerFactory();
                return m_LoggerFactory;
            } 
            set =>  m_LoggerFactory = value;
        }

        private LoggerProvider()
        {
        }

        private static object m_Lock = new();
        private static LoggerProvider m_LoggerProvider = null;
        /// <summary>
        /// Double-checked locking: the lock is taken only while the instance is still null.
        /// </summary>
        public static LoggerProvider GetInstance()
        {
            if (m_LoggerProvider == null)
            {
                lock (m_Lock)
                {
                    if (m_LoggerProvider == null)
                        m_LoggerProvider = new LoggerProvider();
                }
            }

            return m_LoggerProvider;
        }
    }
}
