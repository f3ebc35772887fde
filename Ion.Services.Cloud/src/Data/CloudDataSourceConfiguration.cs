/*
 * Loads the cloud data source configuration and, only when its root node has child elements,
 * registers ProfilesManaged with a false default and replaces a zero Port with 80 and a zero
 * StreamingPort with 554.
 */
using Ion.Framework;
using Ion.Framework.Service;
using System;
using System.Transactions;

namespace Ion.Services.Cloud.Data
{
    [XmlDataProvider("CloudDataSourceConfiguration.xml", "configuration.xsd")]
    public class CloudDataSourceConfiguration : Configuration
    {
        public CloudDataSourceConfiguration(Ion.Framework.Service.ConfigurationCreateInfo info) : base(info)
        {
            if (info.RootNode.HasElements)
            {
                GenericConfigurationGuard<bool>("ProfilesManaged", false);

                // A missing port is left unchanged; only an explicit zero is replaced, and
                // non-numeric text makes Convert.ToInt32 throw.
                if (this["Port"] != null && Convert.ToInt32(this["Port"]) == 0)
                {
                    using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
                    {
                        // The write must enlist in the ambient transaction; if it cannot, the
                        // exception ends construction before Complete, so nothing is committed.
                        if (!Enlist(true))
                        {
                            throw new Exception("");
                        }
                        this["Port"] = 80; //Default OnVif port
                        ts.Complete();
                    }
                }
                
                if (this["StreamingPort"] != null && Convert.ToInt32(this["StreamingPort"]) == 0)
                {
                    using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
                    {
                        if (!Enlist(true))
                        {
                            throw new Exception("");
                        }
                        this["StreamingPort"] = 554; // Default for RTSP
                        ts.Complete();
                    }
                }
            }
        }
    }
}
