/*
 * Reads a component property and returns it as a configuration parameter holding a parsed
 * IPAddress, tagged with the data type given at construction, which is ipv4Address by default.
 */
using Ion.Cloud.Client.Configuration;
using Ion.Framework.Service;
using System.Net;

namespace Ion.Services.Cloud.BranoZo.Config.Param
{
    internal class IpParamMapper : ParamMapper
    {
        private string m_DataType;

        public IpParamMapper(string componentName, string paramId, string dataType = "ipv4Address") : base(componentName, paramId)
        {
            m_DataType = dataType;
        }

        public override ConfigurationParam GetConfigurationParam()
        {
            var pd = m_ServiceManager.GetPropertyDescription(m_ComponentAttName);

            IPAddress ipAddress;

            IPAddress.TryParse((dynamic)pd.Value, out ipAddress);

            // TryParse leaves ipAddress null when parsing fails, so a value that cannot be parsed
            // produces no parameter at all.
            if (ipAddress == null)
            {
                return null;
            }

            var cfg = new ConfigurationParam(ipAddress, m_DataType);

            SetAttributeBasedProperties(cfg, pd);

            return cfg;
        }
    }
}
