/*
 * Shapes system-level settings as configuration elements, each holding a value and its data type;
 * inheriting Configuration lets the whole object be loaded from and saved to a JSON file.
 */
namespace Ion.BranoZo.Client
{
   public class CloudSystemConfigurationV1 : Configuration
   {
      #region Properties

      public ConfigurationElement OnvifGuid { get; set; }

      public ConfigurationElement Model { get; set; }

      public ConfigurationElement OemCompany { get; set; }

      public ConfigurationElement SerialNum { get; set; }

      public ConfigurationElement FwVer { get; set; }

      public ConfigurationElement Name { get; set; }

      public ConfigurationElement TimeZone { get; set; }

      public ConfigurationElement NtpServer { get; set; }

      #endregion
   }
}
