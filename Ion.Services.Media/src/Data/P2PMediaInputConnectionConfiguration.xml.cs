/*
 * Configuration for point-to-point media input connections that repairs two values once loaded,
 * but only when the root node has child elements. A missing SrcVideoSourceIndex is derived from
 * SrcEncoder, and a missing or zero DstPort becomes 1. Each change runs in its own
 * TransactionScope and commits separately.
 */
using System;
using System.Transactions;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("P2PMediaInputConnectionConfiguration.xml", "configuration.xsd")]
	public class P2PMediaInputConnectionConfiguration : Configuration
	{
		public P2PMediaInputConnectionConfiguration(ConfigurationCreateInfo info) : base(info)
		{
		    if (info.RootNode.HasElements)
		    {
		        // With an encoder set and no index: an empty encoder gives "1", one containing "_"
		        // gives 3 for mjpeg or its second segment otherwise, and any other encoder leaves
		        // the index null.
		        if (this["SrcEncoder"] != null && this["SrcVideoSourceIndex"] == null)
		        {
		            if (Convert.ToString(this["SrcEncoder"]).Equals(string.Empty))
		            {
		                using (var scope = new TransactionScope(TransactionScopeOption.Required))
		                {
		                    this["SrcVideoSourceIndex"] = "1";
                            scope.Complete();
                        }
		            }
		            else if (Convert.ToString(this["SrcEncoder"]).Contains("_"))
		            {
		                using (var scope = new TransactionScope(TransactionScopeOption.Required))
		                {
		                    if (Convert.ToString(this["SrcEncoder"]).Contains("mjpeg"))
		                    {
		                        this["SrcVideoSourceIndex"] = 3;
		                    }
		                    else
		                    {
		                        // For example "h264_2" and "a_2_b" both give "2", stored as a
		                        // string, while the mjpeg case stores the int 3.
		                        this["SrcVideoSourceIndex"] = Convert.ToString(this["SrcEncoder"]).Split('_')[1];
		                    }

                            scope.Complete();
		                }
		            }
		        }
		        else if (string.IsNullOrWhiteSpace(Convert.ToString(this["SrcVideoSourceIndex"])))
		        {
                    using (var scope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        this["SrcVideoSourceIndex"] = "1";
                        scope.Complete();
                    }
                }

		        // A non-numeric stored DstPort makes Convert.ToInt32 throw FormatException; only
		        // this write calls Enlist(true) first.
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
		    }
		}
	}
}
