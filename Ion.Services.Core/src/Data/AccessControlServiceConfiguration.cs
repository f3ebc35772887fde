using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Core.Common;

namespace Ion.Services.Core.Data
{
   [XmlDataProvider("AccessControlConfiguration.xml", "configuration.xsd")]
    public sealed class AccessControlServiceConfiguration : Configuration
    {
        /// <summary>
        /// Each guard sets a default for its key when the stored configuration has none.
        /// </summary>
        public AccessControlServiceConfiguration(ConfigurationCreateInfo info)
        : base(info)
        {
            BoardInfoOemId oemid = BoardInfoWrapper.GetOemId();

            GenericConfigurationGuard<int>("LastUserId", 0);
            GenericConfigurationGuard<string>("AuthenticationMethod", IonAuthenticationMethod.Standard.ToString());

            // Admin system passphrase
            EncryptedConfigurationGuard("SystemPassphrase", "admin");

            // Expose a flag for the UI to know a configuration has initialized. Any subsequent
            // services relying on this service will have this flag defaulted in their own
            // initialization
            GenericConfigurationGuard<bool>("SecurityInitialized", true);

            GenericConfigurationGuard<int>("PasswordValidationMinLength", SystemConstants.DefaultPasswordValidationMinLength);
            GenericConfigurationGuard<int>("PasswordValidationMaxLength", SystemConstants.DefaultPasswordValidationMaxLength);

            // Defaults the minimum password rule count to 3.
            GenericConfigurationGuard<int>("PasswordValidationMinRule", 3);
        }
    }
}
