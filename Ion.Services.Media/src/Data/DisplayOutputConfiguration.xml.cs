/*
 * Display output configuration for DisplayOutputConfiguration.xml that fills in missing
 * ShowStreamDetails, ShowTileIds and Orientation values when built. All three checks share one
 * TransactionScope and run only when the root node has child elements. Each key whose indexer
 * value is null must pass Enlist(true) before it gets its default. The scope is completed at the
 * end even when nothing was written.
 */
namespace Ion.Services.Media.Data
{
    using System;
    using Ion.Framework.Service;
    using Ion.Framework;
    using System.Transactions;

    [XmlDataProvider("DisplayOutputConfiguration.xml", "configuration.xsd")]
    public class DisplayOutputConfiguration : Configuration
    {
        public DisplayOutputConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            // Required joins an ambient transaction if there is one; an exception from a failed
            // Enlist skips Complete, so the transaction is not committed when the scope is
            // disposed.
            using (var scope = new TransactionScope(TransactionScopeOption.Required))
            {
                if (info.RootNode.HasElements)
                {
                    // A key that is present with any value, including false or 0, is left
                    // unchanged.
                    if (this["ShowStreamDetails"] == null)
                    {
                        if (!Enlist(true))
                        {
                            throw new Exception("Unable to enroll ShowStreamDetails");
                        }
                        this["ShowStreamDetails"] = false;
                    }

                    if (this["ShowTileIds"] == null)
                    {
                        if (!Enlist(true))
                        {
                            throw new Exception("Unable to enroll ShowTileIds");
                        }
                        this["ShowTileIds"] = "none";
                    }

                    if (this["Orientation"] == null)
                    {
                        if (!Enlist(true))
                        {
                            throw new Exception("Unable to enroll Orientation");
                        }
                        this["Orientation"] = 0;
                    }
                }

                scope.Complete();
            }
        }
    }
}
