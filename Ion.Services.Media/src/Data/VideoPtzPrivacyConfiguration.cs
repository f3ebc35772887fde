/*
 * Sets up the PTZ privacy configuration tied to VideoPtzPrivacyConfiguration.xml. For a non-empty
 * root, it rewrites a negative Pan by adding 36000, inside a TransactionScope that commits after
 * Enlist(true) succeeds.
 */
using System;
using System.Transactions;
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("VideoPtzPrivacyConfiguration.xml", "configuration.xsd")]
    public class VideoPtzPrivacyConfiguration : Configuration
    {
        public VideoPtzPrivacyConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            if (info.RootNode.HasElements)
            {
                if (base["Pan"] != null)
                {
                    int pan = Convert.ToInt32(base["Pan"]);
                    if (pan < 0)
                    {
                        using TransactionScope ts = new TransactionScope(TransactionScopeOption.Required);
                        if (!Enlist(true))
                        {
                            throw new Exception("");
                        }
                        // Example: a Pan of -500 is stored as 35500, while zero and positive
                        // values stay unchanged; Convert.ToInt32 throws on text that is not a
                        // number.
                        base["Pan"] = 36000 + pan;
                        ts.Complete();
                    }
                }
            }
        }
    }
}
