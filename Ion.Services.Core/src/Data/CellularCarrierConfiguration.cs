/*
 * Fills in the text form of the mobile network code on load: when the file has content and holds
 * Mnc but no Mnc_str, Mnc is converted to an integer and written back as at least two digits
 * inside a transaction.
 */
using Ion.Framework;
using Ion.Framework.Service;
using System;
using System.Transactions;

namespace Ion.Services.Core.Data
{
   [XmlDataProvider("CellularCarrierConfiguration.xml", "configuration.xsd")]
    public sealed class CellularCarrierConfiguration : Configuration
    {
        public CellularCarrierConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            if (info.RootNode.HasElements)
            {
                if ((this["Mnc_str"] == null) && (this["Mnc"] != null))
                {
                    using (var ts = new System.Transactions.TransactionScope(TransactionScopeOption.Required))
                    {
                        if (!Enlist(enlistXmlTransactionManager: true))
                        {
                            throw new Exception("");
                        }

                        // D2 pads to two digits: Mnc 5 gives "05", while 410 gives "410"; Mnc must
                        // convert to an int.
                        this["Mnc_str"] = Convert.ToInt32(this["Mnc"]).ToString("D2");

                        ts.Complete();
                    }
                }
            }
        }
    }
}
