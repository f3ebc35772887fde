/*
 * Binds the EvraLix2 service settings to their XML file and schema through the attribute. The
 * constructor builds the base object first, then passes eight setting keys to the guard, each with
 * a value whose type fits that setting.
 */
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using System.Transactions;
using System.Xml.XPath;

namespace Ion.Services.Core.Data
{
  [XmlDataProvider("EvraLix2ServiceConfiguration.xml", "configuration.xsd")]
  public sealed class EvraLix2ServiceConfiguration : Configuration
  {
    public EvraLix2ServiceConfiguration(ConfigurationCreateInfo info)
      : base(info)
    {
      // These calls run only after base(info) has finished, so they act on a fully constructed
      // base object.
      base.GenericConfigurationGuard("Silent", false);
      base.GenericConfigurationGuard("DefaultDisplayLanguage", "en");
      base.GenericConfigurationGuard("AutoAccessPoint", false);
      base.GenericConfigurationGuard("AutoShutdownEnabled", false);
      base.GenericConfigurationGuard("AutoShutdownTime", 120);
      base.GenericConfigurationGuard("RecordOnBoot", false);
      base.GenericConfigurationGuard("AlwaysRecord", false);
      base.GenericConfigurationGuard("DisableShutdown", false);
    }
  }
}
