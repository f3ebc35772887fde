/*
 * When a NotificationConfiguration is built, any legacy TriggerSource and TriggerFilterSource
 * values are folded into one Triggers value, and Triggers gets a default if it is still missing.
 * Both steps run inside their own TransactionScope after Enlist(true) succeeds, and each calls
 * Complete, so each group of writes is committed together. The migration comes first, so a
 * migrated Triggers value keeps the default from being applied.
 */
using Ion.Framework;
using Ion.Framework.Service;
using System;
using System.Transactions;

namespace Ion.Services.Core.Data
{
    [XmlDataProvider("NotificationConfiguration.xml", "configuration.xsd")]
    public class NotificationConfiguration : Configuration
    {
        public NotificationConfiguration(ConfigurationCreateInfo info)
          : base(info)
        {
            if (this["TriggerSource"] != null && !string.IsNullOrEmpty(this["TriggerSource"] as string))
            {
                using (TransactionScope transaction = new TransactionScope())
                {
                    if (!Enlist(true))
                        throw new Exception("");
                    // Only a non-empty TriggerSource starts the migration; clearing both source
                    // keys afterwards keeps this block from running again.
                    this["Triggers"] = this["TriggerSource"];
                    if (!string.IsNullOrEmpty(this["TriggerFilterSource"] as string))
                        this["Triggers"] = (object)string.Format("{0}:{1}", this["Triggers"], this["TriggerFilterSource"]);
                    this["TriggerSource"] = (object)string.Empty;
                    this["TriggerFilterSource"] = (object)string.Empty;
                    transaction.Complete();
                }
            }
            // A null Triggers gets "NotDefined"; an empty string is left as it is.
            if (this["Triggers"] == null)
            {
                using (TransactionScope transaction = new TransactionScope())
                {
                    if (!Enlist(true))
                        throw new Exception("");
                    this["Triggers"] = (object)"NotDefined";
                    transaction.Complete();
                }
            }
        }
    }
}
