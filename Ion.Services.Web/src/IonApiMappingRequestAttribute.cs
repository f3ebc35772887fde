/*
 * Attribute carrying a request path, a query and a flag that says whether the request should be
 * executed.
 */
using System;

namespace Ion.Services.Web
{
    public class IonApiMappingRequestAttribute : Attribute
    {
        private String m_Path;
        private String m_Query;
        /// <summary>
        /// Defaults to true, so the two-argument constructor marks the request for execution; only
        /// the three-argument constructor can clear it.
        /// </summary>
        private Boolean m_ExecuteRequest = true;

        public IonApiMappingRequestAttribute(String path, String query)
        {
            m_Path = path;
            m_Query = query;
        }

        public IonApiMappingRequestAttribute(String path, String query, Boolean needToExecuteRequest)
        {
            m_Path = path;
            m_Query = query;
            m_ExecuteRequest = needToExecuteRequest;
        }

        public String Path
        {
            get { return m_Path; }
        }

        public String Query
        {
            get { return m_Query; }
        }

        public Boolean NeedToExecuteRequest
        {
            get { return m_ExecuteRequest; }
        }
    }
}
