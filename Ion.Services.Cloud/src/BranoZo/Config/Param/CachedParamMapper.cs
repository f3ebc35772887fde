using Ion.Cloud.Client.Configuration;

namespace Ion.Services.Cloud.BranoZo.Config.Param
{
    /// <summary>
    /// Cache IParamMapper
    /// </summary>
    internal class CachedParamMapper : IParamMapper
    {
        /// <summary>
        /// Wraps another mapper and keeps its last value so repeated reads do not query the
        /// component again.
        /// </summary>
        private IParamMapper m_ParamMapper;
        private ConfigurationParam m_CachedConfigurationParam;
        private readonly object m_LockObject = new object();

        /// <summary>
        /// Create a new CachedParamMapper that will reside in between the ParamMapper
        /// and the caller component. This class will cache the ConfigurationParam locally.
        /// </summary>
        /// <param name="paramMapper">The actual ParamMapper instance</param>
        public CachedParamMapper(IParamMapper paramMapper)
        {
            m_ParamMapper = paramMapper;
        }

        /// <summary>
        /// Clears our local ConfigurationParam cache
        /// </summary>
        public void ClearCache()
        {
            lock (m_LockObject)
            {
                // The next read reloads from the wrapped mapper.
                m_CachedConfigurationParam = null;
            }
        }

        /// <summary>
        /// override that instead of pulling the value from our component, returns the local cached value.
        /// If our local ConfigurationParam cache is null, it will create one
        /// </summary>
        /// <returns>The cached local copy of the ConfigurationParam</returns>
        public ConfigurationParam GetConfigurationParam()
        {
            lock (m_LockObject)
            {
                // Only a null cache causes a reload, so a null result from the wrapped mapper is
                // fetched again on each read.
                if (m_CachedConfigurationParam == null)
                {
                    m_CachedConfigurationParam = m_ParamMapper.GetConfigurationParam();
                }

                return m_CachedConfigurationParam;
            }
        }

        /// <summary>
        /// Will create a new PropertyInfo object that sets the given configuration to our stored ParamMapper.
        /// This will also cache a local copy of the ConfigurationParam
        /// </summary>
        /// <param name="configurationParam">the cfgParam to use to set our stored ParamMapper object with and to retreive the new cached value from</param>
        /// <returns>A new PropertyInfo object which will set the underlying ParamMapper to set the given configurationParam's value.</returns>
        public PropertyInfo GenerateNewProperty(ConfigurationParam configurationParam)
        {
            lock (m_LockObject)
            {
                // The property is built before the cache is touched, so it carries the new value
                // whatever the cache holds.
                var propertyInfo = m_ParamMapper.GenerateNewProperty(configurationParam);

                if (m_CachedConfigurationParam == null)
                {
                    // The cache is loaded first so that it can be patched below instead of being
                    // left stale.
                    m_CachedConfigurationParam = m_ParamMapper.GetConfigurationParam();
                }

                // A null incoming value leaves the cache as it was; the cached value is updated
                // before the property is saved, so a failed save still leaves the new value in the
                // cache.
                if (configurationParam?.Value != null && m_CachedConfigurationParam != null)
                {
                    m_CachedConfigurationParam.Value = configurationParam.Value;
                }

                // Points the property back at this wrapper so later handling goes through the
                // cache instead of straight to the wrapped mapper.
                propertyInfo.ParamMapper = this;

                return propertyInfo;
            }
        }

    }
}
