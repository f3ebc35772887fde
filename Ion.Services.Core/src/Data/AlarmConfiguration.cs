using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Core.Common;

namespace Ion.Services.Core.Data
{
   [XmlDataProvider("AlarmConfiguration.xml", "configuration.xsd")]
    public class AlarmConfiguration : Configuration
    {
        /// <summary>
        /// Defaults trigger balancing to off.
        /// </summary>
        public AlarmConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            GenericConfigurationGuard<bool>("TriggerBalancingEn", false); 
        }

        /// <summary>
        /// The alarm's id: the configuration's unique id as a number.
        /// </summary>
        public int ID
        {
            get { return GetUniqueIdInt(); }
        }
    }
}
