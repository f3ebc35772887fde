/*
 * Configuration for point-to-point media output connections from
 * P2PMediaOutputConnectionConfiguration.xml. When the root node has child elements, the
 * constructor guards MaximumFrameRate, ActiveStreamMode, SrcAddress and BackChannelControl with
 * defaults. Between those guards it replaces a missing or zero DstPort with 1 inside its own
 * TransactionScope.
 */
using System;
using System.Transactions;
using Ion.Framework;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Service;
using Ion.Services.Core;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("P2PMediaOutputConnectionConfiguration.xml", "configuration.xsd")]
	public class P2PMediaOutputConnectionConfiguration : Configuration
	{
		public P2PMediaOutputConnectionConfiguration(ConfigurationCreateInfo info) : base(info)
		{
		    if (info.RootNode.HasElements)
		    {
                this.GenericConfigurationGuard<int>("MaximumFrameRate", 0);
                this.GenericConfigurationGuard<P2PStreamMode>("ActiveStreamMode", P2PStreamMode.MainAndSub);
                this.GenericConfigurationGuard<string>("SrcAddress", "0.0.0.0");

                // A non-numeric stored DstPort makes Convert.ToInt32 throw FormatException; a
                // failed Enlist throws before the write, leaving the scope uncompleted so nothing
                // is committed.
                if ((this["DstPort"] == null) || (Convert.ToInt32(this["DstPort"]) == 0))
                {
                    using (var scope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        if (!Enlist(true))
                        {
                            throw new Exception("Unable to enroll DstPort");
                        }
                        this["DstPort"] = 1;
                        scope.Complete();
                    }
                }

                this.GenericConfigurationGuard<bool>("BackChannelControl", false);
            }
		}
	}
}
