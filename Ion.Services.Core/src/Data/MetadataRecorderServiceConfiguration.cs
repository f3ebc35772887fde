/*
 * Builds the metadata recorder settings. After base construction it guards the grooming and
 * archive profile keys. It then rewrites a stored MetadataArchiveBasePath of "auto", in any letter
 * case, to an empty string inside a transaction.
 */
using Ion.Framework;
using Ion.Framework.Service;
using System.Transactions;
using Ion.Services.Core.Common;

namespace Ion.Services.Core.Data
{
    /// <summary>
    /// Controls the Metadata Recorder.
    /// </summary>
    [XmlDataProvider("MetadataRecorderServiceConfiguration.xml", "configuration.xsd")]
    public sealed class MetadataRecorderServiceConfiguration : Framework.Service.Configuration
    {
        public MetadataRecorderServiceConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
          {
            base.GenericConfigurationGuard("GroomingMethod", "RetentionTime");
            base.GenericConfigurationGuard("ArchiveProfiles", "Auto");

            if (this["MetadataArchiveBasePath"] != null)
            {
              using (var scope = new TransactionScope(TransactionScopeOption.Required))
              {
                // The compare ignores case, so "AUTO" and "Auto" both return 0. Any other path
                // leaves the scope uncompleted, with nothing written.
                if (string.Compare((string)this["MetadataArchiveBasePath"], "auto", true) == 0)
                {
                  if (!this.Enlist())
                    throw new IonException("");

                  this["MetadataArchiveBasePath"] = string.Empty;

                  scope.Complete();
                }
              }
            }
          }
        }
    }
}
