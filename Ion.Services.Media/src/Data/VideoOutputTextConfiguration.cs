/*
 * Sets up the on-screen text configuration for a video output, tied to
 * VideoOutputTextConfiguration.xml. For a non-empty root it guards VideoOutputUniqueId with -1 and
 * Name with an empty string. When String1Font is missing, it writes arial to all four string fonts
 * in one TransactionScope that commits after Enlist(true) succeeds.
 */
using System;
using System.Transactions;
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("VideoOutputTextConfiguration.xml", "configuration.xsd")]
    public class VideoOutputTextConfiguration : Configuration
    {
        public VideoOutputTextConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            if (info.RootNode.HasElements)
            {
                GenericConfigurationGuard<int>("VideoOutputUniqueId", -1);
                GenericConfigurationGuard<string>("Name", string.Empty);
                // Only String1Font is checked, so String2Font through String4Font are overwritten
                // whenever it is missing, even if they already hold values.
                if (base["String1Font"] == null)
                {
                    using TransactionScope ts = new TransactionScope(TransactionScopeOption.Required);
                    if (!Enlist(true))
                    {
                        throw new Exception("");
                    }
                    base["String1Font"] = "arial";
                    base["String2Font"] = "arial";
                    base["String3Font"] = "arial";
                    base["String4Font"] = "arial";
                    ts.Complete();
                }
            }
        }
    }
}
