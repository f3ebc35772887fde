/*
 * Binds the notification service settings to NotificationServiceConfiguration.xml; the constructor
 * only passes its create info to Configuration.
 */
using Ion.Framework;
using Ion.Framework.Service;


namespace Ion.Services.Core.Data
{
    [XmlDataProvider("NotificationServiceConfiguration.xml", "configuration.xsd")]
    public sealed class NotificationServiceConfiguration : Configuration
    {
        public NotificationServiceConfiguration(ConfigurationCreateInfo info) 
            : base(info)
        {
        }
    }
}
