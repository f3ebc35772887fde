/*
 * Display view configuration for DisplayViewConfiguration.xml that supplies defaults for Type,
 * ViewSequence, ViewSequenceInterval and CustomTileLayout. The constructor checks the keys inside
 * one TransactionScope, and only when the root node has child elements. A key whose indexer value
 * is null must pass Enlist(true) and then receives its default. Keys that are already set are left
 * as they are, even when others are missing.
 */
namespace Ion.Services.Media.Data
{
    using System;
    using Ion.Framework.Service;
    using Ion.Framework;
    using System.Transactions;

    [XmlDataProvider("DisplayViewConfiguration.xml", "configuration.xsd")]
    public class DisplayViewConfiguration : Configuration
    {
        public DisplayViewConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            // If Enlist fails, the thrown exception skips Complete, so disposing the scope leaves
            // the transaction uncommitted, including any defaults already written in it.
            using (var scope = new TransactionScope(TransactionScopeOption.Required))
            {
                if (info.RootNode.HasElements)
                {
                    if (this["Type"] == null)
                    {
                        if (!Enlist(true))
                        {
                            throw new Exception("Unable to enroll Type");
                        }
                        this["Type"] = "static";
                    }

                    if (this["ViewSequence"] == null)
                    {
                        if (!Enlist(true))
                        {
                            throw new Exception("Unable to enroll ViewSequence");
                        }
                        // The default sequence is a single comma-separated string listing eight
                        // entries.
                        this["ViewSequence"] = "1,2,3,4,5,6,7,8";
                    }

                    if (this["ViewSequenceInterval"] == null)
                    {
                        if (!Enlist(true))
                        {
                            throw new Exception("Unable to enroll ViewSequenceInterval");
                        }
                        this["ViewSequenceInterval"] = 10; //[int] seconds between each View Sequence
                    }

                    if (this["CustomTileLayout"] == null)
                    {
                        if (!Enlist(true))
                        {
                            throw new Exception("Unable to enroll CustomTileLayout");
                        }
                        this["CustomTileLayout"] = ""; //[json] "[{..},{..},{..},]"
                    }
                }

                scope.Complete();
            }
        }
    }
}
