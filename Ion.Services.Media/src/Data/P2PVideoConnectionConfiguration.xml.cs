/*
 * Configuration for point-to-point video connections, stored in
 * P2PVideoConnectionConfiguration.xml, with a Retrieve that returns this type.
 */
using System;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("P2PVideoConnectionConfiguration.xml", "configuration.xsd")]
    public class P2PVideoConnectionConfiguration : Configuration
    {
        public P2PVideoConnectionConfiguration(ConfigurationCreateInfo info) : base(info)
        {
        }

        /// <summary>
        /// Hides the base Retrieve, forwards all four arguments and casts the result; a null result
        /// stays null, and a configuration of another type throws InvalidCastException.
        /// </summary>
        public new static P2PVideoConnectionConfiguration Retrieve(string uniqueId, string serviceType, Type configurationType, bool temporary)
        {
            return (P2PVideoConnectionConfiguration)Configuration.Retrieve(uniqueId, serviceType, configurationType, temporary);
        }
    }
}
