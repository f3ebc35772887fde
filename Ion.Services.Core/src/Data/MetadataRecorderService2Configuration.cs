/*
 * Declares a configuration type tied to its own XML file and the shared schema. Its constructor
 * only passes the creation info to the base class.
 */
using Ion.Framework;
using Ion.Framework.Service;
using System.Transactions;
using Ion.Services.Core.Common;

namespace Ion.Services.Core.Data
{
  [XmlDataProvider("MetadataRecorderService2Configuration.xml", "configuration.xsd")]
  public sealed class MetadataRecorderService2Configuration : Framework.Service.Configuration
  {
    public MetadataRecorderService2Configuration(ConfigurationCreateInfo info)
            : base(info)
    {
    }
  }
}
