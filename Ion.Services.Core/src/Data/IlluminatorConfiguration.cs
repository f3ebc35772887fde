/*
 * Sets up the illuminator settings, but only when the root node of the loaded XML has child
 * elements. In that case it guards the beam, video input, frequency and LED keys. If Enabled is
 * missing, it then writes Enabled, and on one board type also a Brightness of 100, inside a single
 * transaction.
 */
using Ion.Framework;
using Ion.Framework.Service;
using System.Transactions;

namespace Ion.Services.Core.Data
{
    /// <summary>
    /// Controls Illuminator parameters.
    /// </summary>
    [XmlDataProvider("IlluminatorConfiguration.xml", "configuration.xsd")]
    public sealed class IlluminatorConfiguration : Framework.Service.Configuration
    {
        public IlluminatorConfiguration(ConfigurationCreateInfo info) 
            : base(info)
        {
            // With an empty root node, no guard call and no write runs, so the settings stay as
            // they were read.
            if (info.RootNode.HasElements)
            {
                base.GenericConfigurationGuard("BeamWidthEnabled", true);
                base.GenericConfigurationGuard("AssociatedVideoInputId", 1);
                base.GenericConfigurationGuard("LinkToSensor", false);

                base.GenericConfigurationGuard("Frequency", 15625);
                base.GenericConfigurationGuard("Led1Brightness", 0);
                base.GenericConfigurationGuard("Led2Brightness", 0);
                base.GenericConfigurationGuard("Brightness", 2);

                if (this["Enabled"] == null)
                {
                    using (var scope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        // A failed enlistment throws before any write, and leaving the scope
                        // without Complete makes the transaction abort.
                        if (!this.Enlist())
                            throw new System.Exception("");

                        this["Enabled"] = true;

                        // The override happens only when Enabled was absent. An existing setup
                        // therefore keeps its stored Brightness, and both writes commit together.
                        if (BoardInfoWrapper.GetBoardType() == BoardInfoBoardType.SN7)
                        {
                            this["Brightness"] = 100;
                        }

                        scope.Complete();
                    }
                }
            }
        }
    }
}
