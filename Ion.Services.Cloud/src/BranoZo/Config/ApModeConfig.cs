/*
 * Translates the access-point mode settings of one system component between device properties and
 * the cloud's SystemNetworkConfigurationV1AccessPointMode model. The constructor builds four
 * ParamMapper instances whose property keys share the component prefix. GetConfiguration reads
 * each mapper into a new model object. SetConfig turns the supplied model fields into PropertyInfo
 * entries and appends them to a list the caller owns, which is saved later.
 */
using System.Collections.Generic;
using Ion.Cloud.Client.Configuration;
using Ion.Cloud.Client.Configuration.Network;
using Ion.Framework.Core;
using Ion.Services.Cloud.BranoZo.Config.Param;
using Ion.Services.Core.Common;

namespace Ion.Services.Cloud.BranoZo.Config
{
    internal class ApModeConfig
    {
        private string m_CompName = null;
        private ParamMapper m_Enabled = null;
        private ParamMapper m_Ssid = null;
        private ParamMapper m_Password = null;
        private ParamMapper m_Hidden = null;

        public ApModeConfig(string name)
        {
            // For a name of "abc", the keys become "system.abc.accesspoint",
            // "system.abc.accesspointssid", "system.abc.accesspointpasskey" and
            // "system.abc.accesspointhidden".
            m_CompName = "system." + name;
            m_Enabled = new ParamMapper(m_CompName + ".accesspoint", "accessPointMode.enabled");
            m_Ssid = new ParamMapper(m_CompName + ".accesspointssid", "accessPointMode.ssid");
            m_Password = new ParamMapper(m_CompName + ".accesspointpasskey", "accessPointMode.password");
            m_Hidden = new ParamMapper(m_CompName + ".accesspointhidden", "accessPointMode.hidden");
        }

        internal SystemNetworkConfigurationV1AccessPointMode GetConfiguration()
        {
            return new SystemNetworkConfigurationV1AccessPointMode()
            {
                Enabled = m_Enabled.GetConfigurationParam(),
                Ssid = m_Ssid.GetConfigurationParam(),
                Password = m_Password.GetConfigurationParam(),
                Hidden = m_Hidden.GetConfigurationParam()
            };
        }

        /// <summary>
        /// Only non-null fields are added, so a partial model updates just those settings. A null
        /// apCfg adds nothing, and entries already in the list are left in place.
        /// </summary>
        internal void SetConfig(SystemNetworkConfigurationV1AccessPointMode apCfg, List<PropertyInfo> propertiesInfo)
        {
            if (apCfg?.Enabled != null)
            {
                propertiesInfo.Add(m_Enabled.GenerateNewProperty(apCfg?.Enabled));
            }
            if (apCfg?.Ssid != null)
            {
                propertiesInfo.Add(m_Ssid.GenerateNewProperty(apCfg?.Ssid));
            }
            if (apCfg?.Password != null)
            {
                propertiesInfo.Add(m_Password.GenerateNewProperty(apCfg?.Password));
            }
            if (apCfg?.Hidden != null)
            {
                propertiesInfo.Add(m_Hidden.GenerateNewProperty(apCfg?.Hidden));
            }
        }
    }
}
