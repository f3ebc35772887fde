/*
 * Point-to-point serial connection settings whose constructor, when the XML root has child
 * elements, writes 1 into a SrcPort or DstPort that is null or converts to 0. Each write runs in
 * its own required TransactionScope after Enlist(true), and is kept by calling Complete.
 */
namespace Ion.Services.Ports.Data{
	using System;
	using System.Transactions;
	using Ion.Framework;
	using Ion.Framework.Service;
	
	[XmlDataProvider("P2PSerialConnectionConfiguration.xml", "configuration.xsd")]
	public class P2PSerialConnectionConfiguration:Configuration{
		public P2PSerialConnectionConfiguration(ConfigurationCreateInfo info):base(info){
			if(info.RootNode.HasElements){
				// Convert.ToInt32 throws on a non-numeric value such as "abc", so construction
				// fails instead of the port being replaced; null or "0" becomes 1.
				if(this["SrcPort"] == null || Convert.ToInt32(this["SrcPort"]) == 0){
					using(TransactionScope transaction = new TransactionScope(TransactionScopeOption.Required)){
						// A false enlistment throws before the write, leaving the port unchanged.
						if(this.Enlist(true) == false){
							throw new Exception("");
						}
						this["SrcPort"] = 1;
						transaction.Complete();
					}
				}
				if(this["DstPort"] == null || Convert.ToInt32(this["DstPort"]) == 0){
					using(TransactionScope transaction = new TransactionScope(TransactionScopeOption.Required)){
						if(this.Enlist(true) == false){
							throw new Exception("");
						}
						this["DstPort"] = 1;
						transaction.Complete();
					}
				}
			}
		}
	}
}
