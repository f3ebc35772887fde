/*
 * Sets AssumeIonEUICC once, on a load of a non-empty SIM info file that lacks the key: inside a
 * transaction it stores true when the board's OEM id is OEM_ION and false for any other OEM. Later
 * loads find the key present and skip the block.
 */
using Ion.Framework;
using Ion.Framework.Service;
using System;
using System.Transactions;

namespace Ion.Services.Core.Data
{
   [XmlDataProvider("CellularSimInfo.xml", "configuration.xsd")]
    public sealed class CellularSimInfo : Configuration
    {
        public CellularSimInfo(ConfigurationCreateInfo info)
            : base(info)
        {
            if (info.RootNode.HasElements && (this["AssumeIonEUICC"] == null))
            {
                using (var ts = new System.Transactions.TransactionScope(TransactionScopeOption.Required))
                {
                    Console.WriteLine("Data CellularSimInfo");
                    // Failing to enlist throws before any value is written.
                    if (!Enlist(enlistXmlTransactionManager: true))
                    {
                        throw new Exception("");
                    }

                    if (BoardInfoWrapper.GetOemId() == BoardInfoOemId.OEM_ION)
                    {
                        this["AssumeIonEUICC"] = true;
                    }
                    else
                    {
                        this["AssumeIonEUICC"] = false; 
                    }

                    ts.Complete();
                }
            }
        }
    }
}
