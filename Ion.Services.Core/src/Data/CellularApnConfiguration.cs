/*
 * Keeps a stored APN password encrypted: on load, a password present in plain form is converted
 * with SetEncrypted inside a transaction, and the constructor throws if it cannot enlist in that
 * transaction.
 */
using Ion.Framework;
using Ion.Framework.Service;
using System;
using System.Transactions;

namespace Ion.Services.Core.Data
{
   [XmlDataProvider("CellularApnConfiguration.xml", "configuration.xsd")]
    public sealed class CellularApnConfiguration : Configuration
    {
        public CellularApnConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            if (this["Password"] != null && !IsEncrypted("Password"))
            {
                using (var ts = new System.Transactions.TransactionScope(TransactionScopeOption.Required))
                {
                    if (!Enlist(enlistXmlTransactionManager: true))
                    {
                        throw new Exception("");
                    }

                    SetEncrypted("Password");

                    // Without Complete the TransactionScope ends uncommitted when it is disposed.
                    ts.Complete();
                }
            }
        }
    }
}
