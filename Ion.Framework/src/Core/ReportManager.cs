using System.Collections.Generic;

using Ion.Framework.Interfaces;

namespace Ion.Framework.Core
{
    /// <summary>
    /// This class contains all instances of Reports to be used by all applications.
    /// </summary>
    public class ReportManager : IReportManager
    {
        #region Constructor

        /// <summary>
        /// Prevents a default instance of the ReportManager class from being created.
        /// </summary>
        private ReportManager()
        {
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Gets the manager instance
        /// </summary>
        /// <returns></returns>
        public static IReportManager GetInstance()
        {
            // Not locked, so two threads calling at the same moment can each create an instance.
            // Only one is kept.
            if (s_Manager == null)
            {
                s_Manager = new ReportManager();
            }
            return s_Manager;
        }

        /// <summary>
        /// Gets the ReportProvider.
        /// </summary>
        /// <value>
        /// The ReportProvider.
        /// </value>
        public IReportingService this[string name]
        {
            get
            {
                lock (m_LockObject)
                {
                    // An unknown name returns null instead of throwing.
                    return (m_ReportProviders.ContainsKey(name)) ? m_ReportProviders[name] : null;
                }
            }
            set
            {
                lock (m_LockObject)
                {
                    // Overwrites any provider already stored under this name. Assigning null keeps
                    // the key, and the getter then returns null.
                    m_ReportProviders[name] = value;
                }
            }
        }

        #endregion Public Methods

        #region Private Attributes

        private static ReportManager s_Manager = null;
        private readonly Dictionary<string, IReportingService> m_ReportProviders = new Dictionary<string, IReportingService>();
        private readonly object m_LockObject = new object();

        #endregion Private Attributes
    }
}
