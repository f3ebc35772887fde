/*
 * Configuration for point-to-point audio connections, stored in
 * P2PAudioConnectionConfiguration.xml, with a Retrieve that returns this type.
 */
using System;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("P2PAudioConnectionConfiguration.xml", "configuration.xsd")]
	public class P2PAudioConnectionConfiguration : Configuration
	{
		public P2PAudioConnectionConfiguration(ConfigurationCreateInfo info) : base(info)
		{
		}

        /// <summary>
        /// Hides the base Retrieve, forwards all four arguments and casts the result; a null result
        /// stays null, and a configuration of another type throws InvalidCastException.
        /// </summary>
        public new static P2PAudioConnectionConfiguration Retrieve(string uniqueId, string serviceType, Type configurationType, bool temporary)
        {
            return (P2PAudioConnectionConfiguration)Configuration.Retrieve(uniqueId, serviceType, configurationType, temporary);
        }
    }
}
